/*
 * Keeps the links between owners and system users in OWNERXSYSTEMUSERS and holds the SQL for owner
 * lists. InsOwnerXSystemUsers rewrites a user's links on the default database. The three read
 * methods run the same active-link query against a database built from the caller's
 * ConnectionInfo. They differ only in how they return the rows: a DataTable inside an
 * OperationResult, a yes/no, or a comma-separated id list. Queries mark parameters with a >>
 * prefix, which AddParameter binds by name.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holds no instance state; each method builds its own query objects.
    /// </summary>
    public sealed class Owner : Base.Object
    {
        public enum SelectType
        {
            PopulateCombo
        }

        #region "Query Constants"

        /// <summary>
        /// Active owners only (status 'A'), with id and description, for filling a selection list.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT OWN_ID, OWN_DESC 
                                                      FROM OWNER 
                                                     WHERE OWN_STATUS = 'A'";

        /// <summary>
        /// Same two columns, limited to owners whose link to the user bound to &gt;&gt;SUID is
        /// active; OWN_ID is qualified because both tables carry it.
        /// </summary>
        public const string CONST_PopulateComboWithFilters = @"SELECT OWN.OWN_ID, OWN.OWN_DESC 
                                                              FROM OWNERXSYSTEMUSERS OXSU
                                                             INNER JOIN OWNER OWN
                                                                ON OWN.OWN_ID = OXSU.OWN_ID
                                                             WHERE OXSU_STATUS = 'A'
                                                               AND SU_ID = >>SUID";

        /// <summary>
        /// Shared by all three read methods. OWN_ID comes first so that GetFilterSystemUser can
        /// read it as column 0.
        /// </summary>
        public const string CONST_FindOWNERXSYSTEMUSERS = @"SELECT OWN_ID, SU_ID 
                                                              FROM OWNERXSYSTEMUSERS 
                                                             WHERE OXSU_STATUS = 'A'
                                                               AND SU_ID = >>SUID";

        #endregion

        /// <summary>
        /// Removes every link of the user whatever its status, so the insert loop starts from
        /// nothing.
        /// </summary>
        public const string Delete_OWNERXSYSTEMUSERS = @"DELETE FROM OWNERXSYSTEMUSERS WHERE SU_ID = >>SUID";

        /// <summary>
        /// The selection replaces the user's whole set: an empty list leaves the user with no
        /// links, and a repeated id is inserted once per occurrence.
        /// </summary>
        public void InsOwnerXSystemUsers(List<int> pSelectedItems, long pSuId, string pReguser)
        {

            try
            {
                SqlQuery mydelquery = new SqlQuery(DataBase.Instance.CreateDatabase(), Delete_OWNERXSYSTEMUSERS);
                mydelquery.AddParameter("SUID", pSuId);
                mydelquery.ExecuteNonQuery();

                foreach (int item in pSelectedItems)
                {
                    InsertCommand myQuery = new InsertCommand("OWNERXSYSTEMUSERS");
                    myQuery.Fields.Add("OWN_ID", item);
                    myQuery.Fields.Add("SU_ID", pSuId);
                    myQuery.Fields.Add("OXSU_STATUS", 'A');
                    myQuery.Fields.Add("OXSU_REGDATE", System.DateTime.Now);
                    myQuery.Fields.Add("OXSU_REGUSER", pReguser);
                    myQuery.Execute(DataBase.Instance.CreateDatabase());
                }

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Errors are not thrown here; they come back wrapped in OperationException, and
        /// ReturnObject is then not assigned, so callers must check the result.
        /// </summary>
        public OperationResult OwnerListBySuId(int pSuid, ConnectionInfo pConnInfo)
        {

            OperationResult result = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase dbClient = DataObjects.Instance.CreateDatabase(pConnInfo);

                SqlQuery SQL = new SqlQuery(dbClient, CONST_FindOWNERXSYSTEMUSERS);
                SQL.AddParameter("SUID", pSuid);
                result.ReturnObject = SQL.ExecuteDataTable();

            }
            catch (Exception ee)
            {
                result.OperationException = new DataObjects.SerializableException(ee);
            }

            return result;

        }

        public bool VerifyOwnerXSystemUser(long pSuId, ConnectionInfo pConnetioninfo)
        {

            bool result = false;


            OperationResult operationResult = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase dbClient = DataObjects.Instance.CreateDatabase(pConnetioninfo);

                SqlQuery SQL = new SqlQuery(dbClient, CONST_FindOWNERXSYSTEMUSERS);
                SQL.AddParameter("SUID", pSuId);
                DataTable datatable1 = SQL.ExecuteDataTable();

                // A null table and an empty one both count as no link.
                if (datatable1 != null && datatable1.Rows.Count > 0)
                    result = true;

            }
            catch (Exception e)
            {
                throw e;
            }

            return result;

        }

        public string GetFilterSystemUser(long pSuId, ConnectionInfo pConnetioninfo)
        {

            string result = string.Empty;

            try
            {
                CYREVIA.Framework.DataBase.DataBase dbClient = DataObjects.Instance.CreateDatabase(pConnetioninfo);

                SqlQuery SQL = new SqlQuery(dbClient, CONST_FindOWNERXSYSTEMUSERS);
                SQL.AddParameter("SUID", pSuId);
                DataTable datatable1 = SQL.ExecuteDataTable();

                // With no active links the method returns "-1" instead of an empty string.
                if (datatable1 != null && datatable1.Rows.Count > 0)
                {
                    foreach (DataRow dr in datatable1.Rows)
                    {
                        // The first id is written bare and later ones get a leading comma, so ids
                        // 3, 7 and 12 give "3,7,12".
                        if (string.IsNullOrEmpty(result))
                            result += dr[0].ToString();
                        else
                            result += "," + dr[0].ToString();
                    }
                }
                else
                    result = "-1";

            }
            catch (Exception e)
            {
                throw e;
            }

            return result;

        }

    }
}
