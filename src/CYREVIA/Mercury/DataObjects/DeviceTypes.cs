/*
 * Reads device types from the database through static methods that report failure inside an
 * OperationResult instead of throwing. Each public method builds a database from the connection
 * info, runs a query taken from DeviceTypesQd, and puts the returned data in ReturnObject. If any
 * step throws, the exception is wrapped in a SerializableException on the result. Callers
 * therefore have to check OperationException before using ReturnObject.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;


    [Serializable]
    public class DeviceTypes
    {
        public DeviceTypes()
        {
        }

        /// <summary>
        /// Required-field checks run only when the conversion check left pResult valid, so a value
        /// that fails conversion is reported without also being reported as missing.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DeviceTypesTd._DVT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DeviceTypesTd._DVT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(DeviceTypesTd._DVT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DeviceTypesTd._DVT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DeviceTypesTd._DVT_DVT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// The whole input collection is bound as query parameters, so its keys have to match the
        /// placeholders in qListActives. On success ReturnObject holds the DataTable; on failure it
        /// stays unset.
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo, DataFieldCollection pDeviceTypesValues)
        {
            DataBase dataBase;
            SqlQuery query;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                query = new SqlQuery(dataBase, DeviceTypesQd.qListActives);
                query.AddParameter(pDeviceTypesValues);

                result.ReturnObject = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }

        /// <summary>
        /// Takes no filter values and returns every row that qLoadCombo selects, through
        /// SelectCommand rather than SqlQuery.
        /// </summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo)
        {
            DataBase dataBase;
            SelectCommand query;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                query = new SelectCommand(DeviceTypesQd.qLoadCombo);
                result.ReturnObject = query.ReturnData(dataBase);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }
    }
}
