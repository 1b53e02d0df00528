/*
 * Reads and writes ExternalCardTemplate rows. ReturnExternalCardTemplate runs a fixed query on a
 * database opened from pConnectionInfo and returns its DataTable. CreateExternalCardTemplate
 * copies CardTemplateXApplication rows into ExternalCardTemplate inside the caller's transaction,
 * leaving out empty optional columns and numbering rows whose APP_COUNTERSAMTYPE is "2". Neither
 * method commits, and results and errors come back in an OperationResult.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    /// <summary>
    /// Implementação do módulo GarvaRo
    /// </summary>
    public static class ExternalCardTemplateBr
    {
        /// <summary>
        /// Retorna o ExternalCardTemplate que tenha o maior ECTE_VERSION de cada registro
        /// </summary>
        public static OperationResult ReturnExternalCardTemplate(ConnectionInfo pConnectionInfo)
        {
            string mQuery;
            DataTable mDataTable;

            DataBase mDataBase;
            SelectCommand mSelectCommand;

            OperationResult mOperationResult = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnectionInfo);

                // string.Format with no arguments returns the query text with any doubled braces
                // collapsed. A numbered placeholder in the text would throw FormatException, which
                // the catch below wraps.
                mQuery = string.Format(QueryDictionaries.ExternalCardTemplateQd.qExternalCardTemplateMaxVersionList);

                mSelectCommand = new SelectCommand(mQuery);

                mDataTable = mSelectCommand.ReturnData(mDataBase);

                mOperationResult.ReturnObject = mDataTable;
            }
            catch (Exception e)
            {
                mOperationResult.OperationException = new SerializableException(e);
            }

            return mOperationResult;
        }

        /// <summary>
        /// Criar ExternalCardTemplate na transação passada
        /// </summary>
        /// <param name="pRowInternalList"></param>
        /// <param name="lDataBase"></param>
        /// <param name="pTransaction"></param>
        public static OperationResult CreateExternalCardTemplate(DataRow[] pRowInternalList, DataBase lDataBase, Transaction pTransaction)
        {
            // lOperationResult holds one row's insert result and is reset for each row.
            // lOperationResult2 is the one returned, and it only gains content from a failed
            // insert or an exception, so a run where every insert succeeds returns an empty
            // result.
            OperationResult lOperationResult = new OperationResult();
            OperationResult lOperationResult2 = new OperationResult();
            DataFieldCollection mDataFieldCollection = null;

            // CTR_INDEX runs across the whole array and is never reset, so counter rows are
            // numbered from 1 in array order.
            int CTR_INDEX = 0;
            string CTRINDEX = string.Empty;

            foreach (DataRow row in pRowInternalList)
            {
                try
                {
                    lOperationResult = new OperationResult();
                    mDataFieldCollection = new DataFieldCollection();

                    mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._CTE_ID, row[TableDefinitions.CardTemplateXApplicationTd._CTE_ID.Name].ToString());
                    mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._ISS_ID, row[TableDefinitions.CardTemplateXApplicationTd._ISS_ID.Name].ToString());
                    mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._APP_ID, row[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name].ToString());

                    // DBNull converts to an empty string, so these optional fields are left out of
                    // the insert instead of being written as empty text.
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._TG_ID, row[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name].ToString());
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._PUT_ID, row[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name].ToString());
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._ECTE_PERUSELIMIT, row[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name].ToString());
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._DS_ID, row[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name].ToString());
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._VT_ID.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._VT_ID, row[TableDefinitions.CardTemplateXApplicationTd._VT_ID.Name].ToString());
                    if (!String.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name].ToString()))
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._ECTE_VALDATEQTY, row[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name].ToString());

                    mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._ECTE_VERSION, row[TableDefinitions.CardTemplateXApplicationTd._ECTE_VERSION.Name].ToString());

                    CTRINDEX = "";
                    // Example: rows with APP_COUNTERSAMTYPE 1, 2, 1, 2 get ECTE_CTRINDEX of none,
                    // "1", none and "2". The counter moves on before the insert, so a row that
                    // throws afterwards still uses up its number.
                    if (row[TableDefinitions.CardTemplateXApplicationTd._APP_COUNTERSAMTYPE.Name].ToString() == "2")
                    {
                        CTR_INDEX++;
                        CTRINDEX = CTR_INDEX.ToString();
                    }
                    if (CTRINDEX != "")
                        mDataFieldCollection.Add(TableDefinitions.ExternalCardTemplateTd._ECTE_CTRINDEX, CTRINDEX);

                    lOperationResult = ExternalCardTemplateDo.Insert(lDataBase, pTransaction, mDataFieldCollection);
                    // The first failed insert is attached as a child of the returned result, and
                    // the loop stops, so later rows are not inserted.
                    if (!lOperationResult.IsValid) 
                    {
                        lOperationResult2.ChildOperationResults.Add(lOperationResult);
                        break;
                    }
                }
                catch (Exception e)
                {
                    // An exception does not stop the loop. The next row is still tried, and a
                    // later exception replaces this one.
                    lOperationResult2.OperationException = new SerializableException(e);
                }
            }
            return lOperationResult2;
        }
    }
}
