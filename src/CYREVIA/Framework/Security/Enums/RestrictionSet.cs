using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Security.Enums;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Framework.Security.Enums
{
    /// <summary>
    /// Kind of data a system user's restriction limits.
    /// </summary>
    public enum RestrictionType
    {
        /// <summary>
        /// The companies (providers) the user is bound to.
        /// </summary>
        COMPANY
    }
}

namespace CYREVIA.Framework.Security
{
    /// <summary>
    /// Restrictions of one system user for a module function. A COMPANY restriction lists the
    /// provider the user is bound to in SYSTEMUSERS (PRV_ID); a user with no provider has none.
    /// The same restriction holds for every function code. The database is the one named in the
    /// application's DataAccess.config.
    /// </summary>
    public class RestrictionSet
    {
        private decimal[] gRestrictionListItems;

        public decimal[] RestrictionListItems
        {
            get { return gRestrictionListItems; }
        }

        public RestrictionSet(int pSystemUserId, int pFunctionCode, RestrictionType pType)
        {
            List<decimal> lItems = new List<decimal>();

            if (pType == RestrictionType.COMPANY)
            {
                string lConfigFile = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\DataAccess.config";
                ConfigurationReader lReader = ConfigurationCache.Fetch(lConfigFile);
                DataBaseType lType = lReader.Provider.ToLower() == "oracle" ? DataBaseType.Oracle : DataBaseType.SqlServer;

                SelectCommand lCommand = new SelectCommand(string.Format(
                    "SELECT {0} FROM {1} WHERE {2} = >>{2} AND {0} IS NOT NULL",
                    SystemUserTd._PRV_ID.Name, SystemUserTd.TableName, SystemUserTd._SU_ID.Name));
                lCommand.Fields.Add(SystemUserTd._SU_ID.Name, pSystemUserId);

                foreach (DataRow lRow in lCommand.ReturnData(new CYREVIA.Framework.DataBase.DataBase(lType, lReader.ConnectionString)).Rows)
                    lItems.Add(Convert.ToDecimal(lRow[0]));
            }

            gRestrictionListItems = lItems.ToArray();
        }
    }
}
