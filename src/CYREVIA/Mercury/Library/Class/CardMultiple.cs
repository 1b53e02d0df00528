/*
 * Parses card codes split by '-' or '.' into the three numbers pIssID, pCdID and pCrdSnr, then
 * either blocks that card through Hotlist or pages through CardMultipleDo records. Both public
 * paths call SplitCardCode first, and a failed parse skips the data call. GetCards runs its query
 * on a Transaction it creates itself. In finally it commits when the result is valid and rolls
 * back otherwise, and it copies the returned table into ReturnObjectDataTable only when that table
 * has rows.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.Library.Class
{
    public class CardMultiple
    {
        /// <summary>
        /// Returns false instead of throwing on any parse failure: null input, fewer than three
        /// parts, a third part shorter than eight characters, or numbers outside the Int16/Int32
        /// range. The third part keeps its last eight characters unless it has more than eight
        /// significant digits, in which case only its leading zeros are dropped; for example,
        /// "1-2-000012345678" gives pCrdSnr 12345678.
        /// </summary>
        private bool SplitCardCode(string pCardCode,out int pIssID, out int pCdID, out int pCrdSnr)
        {
            bool retorno = true;
            // Outputs are zeroed first, so callers read 0 in each of them when parsing fails.
            pIssID = 0;
            pCdID = 0;
            pCrdSnr = 0;

            try
            {
                string[] textos = pCardCode.Split('-', '.');
                if (textos[2].ToString().TrimStart('0').Length > 8)
                {
                    textos[2] = textos[2].ToString().TrimStart('0');
                }
                else
                {
                    textos[2] = textos[2].ToString().Substring((textos[2].ToString().Length - 8), 8);
                }

                //Separo o código do cartão
                pIssID = Convert.ToInt16(textos[0]);
                pCdID = Convert.ToInt16(textos[1]);
                pCrdSnr = Convert.ToInt32(textos[2]);
            }
            catch (Exception)
            {
                retorno = false;
            }

            return retorno;
        }

        public OperationResult Block(string pCardCode, int pHlrID, string pUser)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                int pIssID = 0;
                int pCdID = 0;
                int pCrdSnr = 0;

                // When the code cannot be split, no block is attempted and the newly created
                // result is returned unchanged.
                if (this.SplitCardCode(pCardCode, out pIssID, out pCdID, out pCrdSnr))
                {
                    operationResult = new Hotlist().BlockCardMultiple(pIssID, pCdID, pCrdSnr, pHlrID, pUser);
                }                
            }
            catch (Exception) {
                operationResult.AddErrorMessage("Unexpected Error in BlockCardMultiple - Error  {0}");
            }
            return operationResult;
        }

        /// <summary>
        /// Unfiltered variant: an empty code makes the overload below pass null for all three
        /// filters.
        /// </summary>
        public OperationResult GetCards(int pPage, int pNumberOfRegister)
        {
            return GetCards(string.Empty, pPage, pNumberOfRegister);
        }

        public OperationResult GetCards(string pCardCode, int pPage, int pNumberOfRegister)
        {
            OperationResult pOperationResult = new OperationResult();
            Framework.DataBase.Transaction pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {                
                CardMultipleDo pCardMultipleDo = new CardMultipleDo();

                if (String.IsNullOrEmpty(pCardCode))
                {
                    pOperationResult = pCardMultipleDo.GetList(null, null, null, pTransaction, pPage, pNumberOfRegister);
                }
                else
                {
                    int pIssId = 0, pCdId = 0, pCrdSnr = 0;

                    if (this.SplitCardCode(pCardCode, out pIssId, out pCdId, out pCrdSnr))
                    {                    
                        pOperationResult = pCardMultipleDo.GetList(pIssId, pCdId, pCrdSnr, pTransaction, pPage, pNumberOfRegister);
                    }
                    else
                    {
                        pOperationResult.AddErrorMessage("Error SplitCardCode.");
                    }
                }

                if (pOperationResult.IsValid)
                {
                    // ReturnObjectDataTable is set only for a non-empty table, so an empty page
                    // leaves it as the result already had it.
                    if (pOperationResult.ReturnObject != null && ((Data)pOperationResult.ReturnObject).dataTable.Rows.Count > 0)
                        pOperationResult.ReturnObjectDataTable = ((Data)pOperationResult.ReturnObject).dataTable;
                }

            }
            catch (Exception ex)
            {
                pOperationResult.AddErrorMessage("Error Get CardMultiples: {0} - {1} ", ex.Message, ex.StackTrace);
            }
            finally
            {
                // Commit or rollback happens only while the connection is still open; a valid
                // result commits and an invalid one rolls back.
                if (pTransaction.DataBase.Connection.State == ConnectionState.Open)
                {
                    //commit or rollback
                    if (pOperationResult.IsValid)
                    {
                        pTransaction.Commit();
                    }
                    else
                        pTransaction.Rollback();
                }

                pTransaction = null;
            }

            return pOperationResult;
        }

    }
}
