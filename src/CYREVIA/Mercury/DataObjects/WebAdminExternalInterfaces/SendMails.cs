/*
 * Reads and updates outgoing mail records in the SENDMAILS table. List builds its SQL by appending
 * one equality condition to the fixed gSendMails text for each filter key present in
 * pSendMailsValues, and pairs each condition with a named value. The two short overloads route to
 * the full one with no sort expression; the second one also passes -1/-1 for an unpaged read.
 * UpdateStatus writes a single status character for one SMA_ID without a transaction. Errors are
 * captured in the returned OperationResult instead of being thrown.
 */
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using System.Data;
    using System.ComponentModel;

    [Serializable]
    public static class SendMails
    {
        #region Enums

        /// <summary>
        /// Each member's underlying value is the character stored in SMA_STATUS, which UpdateStatus
        /// writes through a char cast; the Description texts are Portuguese display labels.
        /// </summary>
        public enum SendMailsStatus
        {
            [Description("Não Enviado")]
            Pending = 'N',

            [Description("Enviado com Sucesso")]
            Success = 'S',

            [Description("Inativo")]
            Inactive = 'I',

        }

        #endregion

        #region Query

        public static string gSendMails
        {
            get
            {
                // The always-true WHERE 1 = 1 lets List append every filter as AND ... without
                // tracking which condition comes first.
                return @"
                        SELECT
                            SMA_ID, SMA_FROM, SMA_TO, SMA_ERROR, SMA_STATUS, SMA_REGDATE, SMA_LASTRETRYDATE, SMA_DELIVERYDATE
                        FROM
                            SENDMAILS
                        WHERE
                             1 = 1
						";
            }
        }
        #endregion

        #region Public Methods

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pSendMailsValues, int pPage, int pRowCount)
        {
            return List(pConnInfo, string.Empty, pSendMailsValues, pPage, pRowCount);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pSendMailsValues)
        {
            // Passing -1 for both page and row count makes the full List return every matching row
            // without paging.
            return List(pConnInfo, string.Empty, pSendMailsValues, -1, -1);
        }

        /// <summary>
        /// Filters compare the string form of each value by exact equality; SMA_NBROFRETRIES can be
        /// used as a filter even though gSendMails does not select it.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, string pSortExpression, DataFieldCollection pSendMailsValues, int pPage, int pRowCount)
        {
            DataBase lDataBase;
            SelectCommand lSelectCommand;
            FieldList lFieldList = new FieldList();
            string lQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                lQuery = gSendMails;

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_FROM))
                {
                    // The marker after >> uses the same column name as the lFieldList key, which
                    // pairs each condition with its value.
                    lQuery += " AND " + SendMailsTd._SMA_FROM.Name + " = >>" + SendMailsTd._SMA_FROM.Name;
                    lFieldList.Add(SendMailsTd._SMA_FROM.Name, pSendMailsValues[SendMailsTd._SMA_FROM].DBToString());
                }

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_TO))
                {
                    lQuery += " AND " + SendMailsTd._SMA_TO.Name + " = >>" + SendMailsTd._SMA_TO.Name;
                    lFieldList.Add(SendMailsTd._SMA_TO.Name, pSendMailsValues[SendMailsTd._SMA_TO].DBToString());
                }

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_STATUS))
                {
                    lQuery += " AND " + SendMailsTd._SMA_STATUS.Name + " = >>" + SendMailsTd._SMA_STATUS.Name;
                    lFieldList.Add(SendMailsTd._SMA_STATUS.Name, pSendMailsValues[SendMailsTd._SMA_STATUS].DBToString());
                }

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_NBROFRETRIES))
                {
                    lQuery += " AND " + SendMailsTd._SMA_NBROFRETRIES.Name + " = >>" + SendMailsTd._SMA_NBROFRETRIES.Name;
                    lFieldList.Add(SendMailsTd._SMA_NBROFRETRIES.Name, pSendMailsValues[SendMailsTd._SMA_NBROFRETRIES].DBToString());
                }

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_LASTRETRYDATE))
                {
                    lQuery += " AND " + SendMailsTd._SMA_LASTRETRYDATE.Name + " = >>" + SendMailsTd._SMA_LASTRETRYDATE.Name;
                    lFieldList.Add(SendMailsTd._SMA_LASTRETRYDATE.Name, pSendMailsValues[SendMailsTd._SMA_LASTRETRYDATE].DBToString());
                }

                if (pSendMailsValues.ContainsKey(SendMailsTd._SMA_DELIVERYDATE))
                {
                    lQuery += " AND " + SendMailsTd._SMA_DELIVERYDATE.Name + " = >>" + SendMailsTd._SMA_DELIVERYDATE.Name;
                    lFieldList.Add(SendMailsTd._SMA_DELIVERYDATE.Name, pSendMailsValues[SendMailsTd._SMA_DELIVERYDATE].DBToString());
                }

                lSelectCommand = new SelectCommand(lQuery);
                lSelectCommand.Fields.AddRange(lFieldList);

                // Paging is skipped only when both values are -1; any other pair, including one
                // with a single -1, goes to a paged ReturnData overload.
                if (pPage == -1 && pRowCount == -1)
                {
                    lOperationResult.ReturnObject = lSelectCommand.ReturnData(lDataBase);
                }
                else
                {
                    // A null or empty sort expression selects the paged overload without sorting.
                    if (!string.IsNullOrEmpty(pSortExpression))
                        lOperationResult.ReturnObject = lSelectCommand.ReturnData(lDataBase, pSortExpression, pPage, pRowCount);
                    else
                        lOperationResult.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
                }
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }


        public static OperationResult UpdateStatus(ConnectionInfo pConnInfo, decimal pSmaId, SendMailsStatus pStatus)
        {
            // The result is built with the table name and entity label, and its IsValid check
            // guards the whole update.
            OperationResult lOperationResult = new OperationResult(SendMailsTd.TableName, "SendMails");
            
            if (lOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand lUpdate = new UpdateCommand(SendMailsTd.TableName);
                    // Condition and Conditions share SMA_ID's name, so the << marker binds to
                    // pSmaId.
                    lUpdate.Condition = string.Format(" WHERE {0} = <<{0} ", SendMailsTd._SMA_ID.Name);
                    lUpdate.Conditions.Add(SendMailsTd._SMA_ID.Name, pSmaId);
                    lUpdate.Fields.Add(SendMailsTd._SMA_STATUS.Name, (char)pStatus);
                    lOperationResult.Trace("SendMails: Atualizando status");

                    DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                    lUpdate.Execute(lDataBase);
                }
                catch (Exception ex)
                {
                    lOperationResult.OperationException = new SerializableException(ex);
                }
            }
            return lOperationResult;
        }

        #endregion

    }
}
