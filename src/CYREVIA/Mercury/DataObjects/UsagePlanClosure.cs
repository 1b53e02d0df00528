/*
 * Runs a paged, filtered query over usage plan closure detail rows. The base query from
 * UsagePlanClosureDtQd is extended with one AND clause per filter key found in pValues, and each
 * clause's value is stored in lFieldList under the name its ">>" marker uses. Rows are always
 * limited to status 'A'. The command then runs with the given page and row count, and any
 * exception is stored in the returned OperationResult instead of being thrown.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public class UsagePlanClosure
    {
        /// <summary>
        /// pValues is only checked for keys, so an empty collection gives the base query with just
        /// the status filter.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            DataBase lDatabase;
            SelectCommand lCommand;
            FieldList lFieldList = new FieldList();
            String lQuery;

            OperationResult lResult = new OperationResult();
            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);
                lQuery = UsagePlanClosureDtQd.qUsagePlanClosureDtList;

                #region Parâmetros de Filtro

                if (pValues.ContainsKey(UsagePlanClosureDtTd._USR_ID))
                {
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._USR_ID.Name + " = >>" + UsagePlanClosureDtTd._USR_ID.Name;
                    lFieldList.Add(UsagePlanClosureDtTd._USR_ID.Name, pValues[UsagePlanClosureDtTd._USR_ID]);
                }

                if (pValues.ContainsKey(UsagePlanClosureDtTd._UPCDT_USRNAME))
                {
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._UPCDT_USRNAME.Name + " LIKE >>" + UsagePlanClosureDtTd._UPCDT_USRNAME.Name;
                    // The value is upper-cased and wrapped in wildcards, so "ana" is bound as
                    // "%ANA%" and matches any name containing it.
                    lFieldList.Add(UsagePlanClosureDtTd._UPCDT_USRNAME.Name, "%" + pValues[UsagePlanClosureDtTd._UPCDT_USRNAME].ToString().ToUpper() + "%");
                }

                // Issuer, CD and card serial are applied only as a set; if any one of the three
                // keys is missing, none of them filters.
                if (pValues.ContainsKey(UsagePlanClosureDtTd._ISS_ID) && pValues.ContainsKey(UsagePlanClosureDtTd._CD_ID) && pValues.ContainsKey(UsagePlanClosureDtTd._CRD_SNR))
                {
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._ISS_ID.Name + " = >>" + UsagePlanClosureDtTd._ISS_ID.Name;
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._CD_ID.Name + " = >>" + UsagePlanClosureDtTd._CD_ID.Name;
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._CRD_SNR.Name + " = >>" + UsagePlanClosureDtTd._CRD_SNR.Name;
                    lFieldList.Add(UsagePlanClosureDtTd._ISS_ID.Name, pValues[UsagePlanClosureDtTd._ISS_ID]);
                    lFieldList.Add(UsagePlanClosureDtTd._CD_ID.Name, pValues[UsagePlanClosureDtTd._CD_ID]);
                    lFieldList.Add(UsagePlanClosureDtTd._CRD_SNR.Name, pValues[UsagePlanClosureDtTd._CRD_SNR]);
                }

                if (pValues.ContainsKey(UsagePlanClosureDtTd._UPCDT_USAGEDATE_INI))
                {
                    // Both date bounds test the same usage date column but bind separate parameter
                    // names, so they can be used together, or alone for an open-ended range.
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._UPCDT_USAGEDATE.Name + " >= >>" + UsagePlanClosureDtTd._UPCDT_USAGEDATE_INI.Name;
                    lFieldList.Add(UsagePlanClosureDtTd._UPCDT_USAGEDATE_INI.Name, pValues[UsagePlanClosureDtTd._UPCDT_USAGEDATE_INI]);
                }

                if (pValues.ContainsKey(UsagePlanClosureDtTd._UPCDT_USAGEDATE_FIM))
                {
                    lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._UPCDT_USAGEDATE.Name + " <= >>" + UsagePlanClosureDtTd._UPCDT_USAGEDATE_FIM.Name;
                    lFieldList.Add(UsagePlanClosureDtTd._UPCDT_USAGEDATE_FIM.Name, pValues[UsagePlanClosureDtTd._UPCDT_USAGEDATE_FIM]);
                }

                #endregion

                // This is added whatever filters were given, so rows with any other status are
                // never listed.
                lQuery += " AND " + UsagePlanClosureDtTd.TableAlias + "." + UsagePlanClosureDtTd._UPCDT_STATUS.Name + " = 'A'";

                lCommand = new SelectCommand(lQuery);
                // The fields are attached only after the query text is complete, so every ">>"
                // marker has its value.
                lCommand.Fields.AddRange(lFieldList);
                lResult.ReturnObject = lCommand.ReturnData(lDatabase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // ReturnObject stays unset on failure, so callers should check OperationException
                // first.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

    }
}
