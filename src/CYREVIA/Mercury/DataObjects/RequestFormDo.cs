using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for request forms (DEPOTREQUESTFORMMT) through generic select, insert and
    /// update commands. Every method opens its own database from pConnInfo and reports failures
    /// through the OperationResult instead of throwing.
    /// </summary>
    public static class RequestFormDo
    {
        private static DataField[] gFields = new DataField[] {
            RequestFormTd._DRFM_ID, RequestFormTd._TP_ID, RequestFormTd._DRFM_DESC,
            RequestFormTd._DRFM_DATEOPEN, RequestFormTd._DRFM_DATECLOSE, RequestFormTd._DRFM_STATUS,
            RequestFormTd._DRFM_BATCHNBR, RequestFormTd._DRFM_REGDATE, RequestFormTd._DRFM_REGUSER };

        /// <summary>
        /// Select over the table with one bound AND clause per filter; dates compare by day. The
        /// status comes back as its text (ABERTO, EM ANDAMENTO, FECHADO, INATIVO), which the form
        /// compares with "FECHADO"; the filter compares the stored code.
        /// </summary>
        private static SelectCommand Filter(DataFieldCollection pValues)
        {
            string lQuery = "SELECT ";
            for (int i = 0; i < gFields.Length; i++)
                lQuery += (i > 0 ? ", " : "") + (gFields[i] == RequestFormTd._DRFM_STATUS
                    ? "DECODE(DRFM_STATUS, 'O', 'ABERTO', 'A', 'EM ANDAMENTO', 'C', 'FECHADO', 'I', 'INATIVO', DRFM_STATUS) DRFM_STATUS"
                    : gFields[i].Name);
            lQuery += " FROM " + RequestFormTd.TableName + " WHERE 1 = 1";

            FieldList lFieldList = new FieldList();
            foreach (DataField lField in pValues.Keys)
            {
                if (lField.DBType == DataFieldType.DateTime)
                {
                    lQuery += " AND TRUNC(" + lField.Name + ") = TRUNC(>>" + lField.Name + ")";
                    lFieldList.Add(lField.Name, pValues[lField].DBToDateTime());
                }
                else
                {
                    lQuery += " AND " + lField.Name + " = >>" + lField.Name;
                    lFieldList.Add(lField.Name, pValues[lField]);
                }
            }
            lQuery += " ORDER BY " + RequestFormTd._DRFM_ID.Name + " DESC";

            SelectCommand lCommand = new SelectCommand(lQuery);
            lCommand.Fields.AddRange(lFieldList);
            return lCommand;
        }

        /// <summary>
        /// One page of request forms; ReturnObject holds the Data with its paging.
        /// </summary>
        public static OperationResult ListRequestForm(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult lResult = new OperationResult(RequestFormTd.TableName, "RequestFormDo");
            try
            {
                lResult.ReturnObject = Filter(pValues).ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// The request forms matching pValues, unpaged; ReturnObject holds the DataTable.
        /// </summary>
        public static OperationResult GetRequestForm(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RequestFormTd.TableName, "RequestFormDo");
            try
            {
                lResult.ReturnObject = Filter(pValues).ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Inserts a request form under a new DRFM_ID taken from the sequence; ReturnObject holds
        /// the new id. The registration date is set here when the caller gives none.
        /// </summary>
        public static OperationResult AddRequestForm(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RequestFormTd.TableName, "RequestFormDo");
            Transaction lTransaction = null;
            try
            {
                decimal lId = DataBaseSequence.GetNext(pConnInfo, RequestFormTd._DRFM_ID.Name);
                pValues[RequestFormTd._DRFM_ID] = lId;
                if (!pValues.ContainsKey(RequestFormTd._DRFM_REGDATE))
                    pValues.Add(RequestFormTd._DRFM_REGDATE, DateTime.Now);

                InsertCommand lCommand = new InsertCommand(RequestFormTd.TableName);
                foreach (DataField lField in pValues.Keys)
                    if (Array.IndexOf(gFields, lField) >= 0)
                        lCommand.Fields.Add(lField.Name, pValues[lField]);

                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                lCommand.Execute(lTransaction);
                lTransaction.Commit();
                lResult.ReturnObject = lId;
            }
            catch (Exception ex)
            {
                if (lTransaction != null) lTransaction.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Updates the request form named by DRFM_ID with the other fields of pValues.
        /// </summary>
        public static OperationResult UpdateRequestForm(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RequestFormTd.TableName, "RequestFormDo");
            Transaction lTransaction = null;
            try
            {
                UpdateCommand lCommand = new UpdateCommand(RequestFormTd.TableName);
                lCommand.Condition = string.Format(" WHERE {0} = <<{0} ", RequestFormTd._DRFM_ID.Name);
                lCommand.Conditions.Add(RequestFormTd._DRFM_ID.Name, pValues[RequestFormTd._DRFM_ID].DBToDecimal(), ItemType.Decimal);
                foreach (DataField lField in pValues.Keys)
                    if (lField != RequestFormTd._DRFM_ID && Array.IndexOf(gFields, lField) >= 0)
                        lCommand.Fields.Add(lField.Name, pValues[lField]);

                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                lCommand.Execute(lTransaction);
                lTransaction.Commit();
                lResult.ReturnObject = pValues[RequestFormTd._DRFM_ID];
            }
            catch (Exception ex)
            {
                if (lTransaction != null) lTransaction.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
    }
}
