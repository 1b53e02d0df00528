using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Plain reads: the rows of a query with its parameters given as a DataFieldCollection, and
    /// the value of a system parameter.
    /// </summary>
    public static class Select
    {
        #region TableFrom

        public static DataTable TableFrom(string pQuery, DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            return TableFrom(pQuery, pFields, Instance.CreateDatabase(pConnInfo));
        }

        /// <summary>
        /// Rows of pQuery; each field of pFields is bound to the parameter of its name (>>NAME).
        /// </summary>
        public static DataTable TableFrom(string pQuery, DataFieldCollection pFields, DataBase pDataBase)
        {
            return Command(pQuery, pFields).ReturnData(pDataBase);
        }

        public static DataTable TableFrom(string pQuery, DataFieldCollection pFields, Transaction pTransaction)
        {
            return Command(pQuery, pFields).ReturnData(pTransaction);
        }

        private static SelectCommand Command(string pQuery, DataFieldCollection pFields)
        {
            SelectCommand lCommand = new SelectCommand(pQuery);
            if (pFields != null)
            {
                foreach (DataField lField in pFields.Keys)
                    lCommand.Fields.Add(lField.Name, pFields[lField], (ItemType)lField.DBType);
            }
            return lCommand;
        }

        /// <summary>
        /// The rows of TableFrom as the only table of a DataSet (a copy: TableFrom's table belongs to
        /// its query's DataSet).
        /// </summary>
        public static DataSet From(ConnectionInfo pConnInfo, string pQuery, DataFieldCollection pFields)
        {
            DataSet lDataSet = new DataSet();
            lDataSet.Tables.Add(TableFrom(pQuery, pFields, pConnInfo).Copy());
            return lDataSet;
        }

        #endregion

        #region Scalar

        /// <summary>
        /// First column of the first row of pQuery (null when it returns no row).
        /// </summary>
        public static object Scalar(ConnectionInfo pConnInfo, string pQuery)
        {
            return new SelectCommand(pQuery).ReturnScalar(Instance.CreateDatabase(pConnInfo));
        }

        #endregion

        #region SystemParameter

        public static OperationResult SystemParameter(string pType, string pCode, ConnectionInfo pConnInfo)
        {
            return SystemParameter(pType, pCode, false, pConnInfo);
        }

        /// <summary>
        /// SP_VALUE of the parameter pType/pCode in ReturnObject; with pOnlyActive only an active
        /// parameter (SP_STATUS 'A') counts. A parameter not found leaves ReturnObject null and an
        /// error message on the result.
        /// </summary>
        public static OperationResult SystemParameter(string pType, string pCode, bool pOnlyActive, ConnectionInfo pConnInfo)
        {
            OperationResult lResult = new OperationResult(SystemParameterTd.TableName, "Select.SystemParameter");
            try
            {
                string lQuery = "SELECT " + SystemParameterTd._SP_VALUE.Name + " FROM " + SystemParameterTd.TableName
                              + " WHERE " + SystemParameterTd._SP_TYPE.Name + " = >>" + SystemParameterTd._SP_TYPE.Name
                              + " AND " + SystemParameterTd._SP_CODE.Name + " = >>" + SystemParameterTd._SP_CODE.Name;
                if (pOnlyActive)
                    lQuery += " AND " + SystemParameterTd._SP_STATUS.Name + " = 'A'";

                SelectCommand lCommand = new SelectCommand(lQuery);
                lCommand.Fields.Add(SystemParameterTd._SP_TYPE.Name, pType, ItemType.String);
                lCommand.Fields.Add(SystemParameterTd._SP_CODE.Name, pCode, ItemType.String);

                DataTable lTable = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
                if (lTable.Rows.Count > 0)
                    lResult.ReturnObject = lTable.Rows[0][0] == DBNull.Value ? string.Empty : lTable.Rows[0][0].ToString();
                else
                    lResult.AddErrorMessage("SYSTEMPARAMETER_NOTFOUND " + pType + "." + pCode);
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        #endregion
    }
}
