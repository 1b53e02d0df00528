/*
 * Reads and saves line detail records, and every outcome is returned inside an OperationResult
 * instead of being thrown. The unpaged List builds its SQL text by adding an AND clause and a
 * matching parameter value for each filter key the caller supplied. The paged List and Save hand
 * the data work to LineDetailsDo, and GetRow reuses the paged List with only the identifier set
 * and keeps the first row. Save runs Validate before touching the database. Only a valid input
 * opens a transaction, and the result's validity then decides whether that transaction is
 * committed or rolled back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public class LineDetails
    {
        /// <summary>
        /// Reports through pResult instead of a return value. The conversion check runs first, and
        /// the required-field checks run only when it leaves pResult valid, so required fields are
        /// judged only on values that converted. LD_ID is not among the required fields, which lets
        /// Save treat its absence as an insert. An exception is stored on pResult rather than
        /// thrown, so callers see it through IsValid.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                GenericDataObject.ValidateConversion(pValues, pResult);
                if (pResult.IsValid)
                {
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_DESC, pValues, pResult);
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_DESCSHORT, pValues, pResult);
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_SECTIONSQTY, pValues, pResult);
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(LineDetailsTd._LD_REGUSER, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Default List Method
        /// </summary>
        /// <param name="pConnInfo">Database connection parameters </param>
        /// <param name="pLineDetails">Field values for a table</param>
        /// <returns>OperationResult DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pLineDetails)
        {
            //Declare variables
            DataBase vDB;
            SelectCommand vCommand;
            FieldList vFildList = new FieldList();
            OperationResult vOpResult = new OperationResult();
           
            string vQuery;

            try
            {
                #region Assigns the values​​of the query 
                vDB = Instance.CreateDatabase(pConnInfo);
                // Each optional filter below starts with " AND ", so the base search query must
                // already end in a condition that another AND can follow.
                vQuery = LineDetailsQd.qLineDetailsPopUpSearch;

                if (pLineDetails.ContainsKey(TransportProvidersTd._TP_ID))
                {
                  // The SQL refers to the parameter by writing >> before the field name, and the
                  // value is added to vFildList under that same field name, which ties the two
                  // together.
                  vQuery += " AND " + TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                  vFildList.Add(TransportProvidersTd._TP_ID.Name, pLineDetails[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                //Primary key
                if (pLineDetails.ContainsKey(LineDetailsTd._LD_ID))
                {
                    vQuery += " AND " + LineDetailsTd.TableAlias + "." + LineDetailsTd._LD_ID.Name + " = >>" + LineDetailsTd._LD_ID.Name;
                    // The identifier filter uses equality with a decimal value, so it matches at
                    // most the rows with that exact key.
                    vFildList.Add(LineDetailsTd._LD_ID.Name, pLineDetails[LineDetailsTd._LD_ID].DBToDecimal());
                }
                if (pLineDetails.ContainsKey(LineDetailsTd._LD_DESC))
                {
                    vQuery += " AND " + LineDetailsTd.TableAlias + "." + LineDetailsTd._LD_DESC.Name + " LIKE >>" + LineDetailsTd._LD_DESC.Name;
                    // The description is wrapped in wildcards for LIKE. For example, the input
                    // "abc" becomes "%abc%" and matches any description that contains abc
                    // anywhere.
                    vFildList.Add(LineDetailsTd._LD_DESC.Name, "%" + pLineDetails[LineDetailsTd._LD_DESC].DBToString() + "%");
                }
                if (pLineDetails.ContainsKey(LineDetailsTd._LD_STATUS))
                {
                    vQuery += " AND " + LineDetailsTd.TableAlias + "." + LineDetailsTd._LD_STATUS.Name + " = >>" + LineDetailsTd._LD_STATUS.Name;
                    // Status is compared as a string, by exact equality.
                    vFildList.Add(LineDetailsTd._LD_STATUS.Name, pLineDetails[LineDetailsTd._LD_STATUS].DBToString());
                }
                #endregion
                
                //Create an instance for the DbCommand object 
                vCommand = new SelectCommand(vQuery);
                //Add the fields to the DbCommand 
                vCommand.Fields.AddRange(vFildList);
                //Retorna los datos
                vOpResult.ReturnObject = vCommand.ReturnData(vDB);
            }
            catch (Exception ex)
            {
                // On failure ReturnObject stays unset and the exception travels on the result.
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }
        /// <summary>
        /// Lists all Line Details
        /// </summary>
        /// <param name="pConnectionInfo">Database connection parameters</param>
        /// <returns>OperationResult DataTable</returns>
        public static OperationResult ListLineXSection(ConnectionInfo pConnectionInfo)
        {
            OperationResult vResult = new OperationResult();

            try
            {
                // Runs a fixed query with no filters or parameters, so every row that query yields
                // is returned.
                SelectCommand pCommand = new SelectCommand(LineDetailsQd.qLineXSections);

                vResult.ReturnObject = pCommand.ReturnData(Instance.CreateDatabase(pConnectionInfo));

            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;

        }
        /// <summary>
        /// Gets a collection of LineDetails from the database according the filter values,the page and the rowcount parameters.
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFilterValues"></param>
        /// <param name="pPage"></param>
        /// <param name="pRowCount"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
          // Paging and filtering are done entirely by LineDetailsDo. GetRow calls this overload
          // with 0 for both page and row count.
          return LineDetailsDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
        /// <summary>
        /// Return a Line Details row
        /// </summary>
        /// <param name="pConnInfo">Database connection parameters</param>
        /// <param name="pLD_ID">Line Details Identifier</param>
        /// <returns></returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pLD_ID)
        {
            DataBase vDB;
            OperationResult vOpResult = new OperationResult();
            DataFieldCollection vFields = null;
            DataRow vRow = null;

            try
            {
                vFields = new DataFieldCollection();
                // The identifier is the only filter, so at most the rows for that LD_ID come back.
                vFields.Add(LineDetailsTd._LD_ID, pLD_ID);
                vDB = Instance.CreateDatabase(pConnInfo);
                // vOpResult is replaced by the paged List result, so its validity and any
                // exception come from that call.
                vOpResult = List(pConnInfo, vFields, 0, 0);
                if (vOpResult.IsValid)
                {
                    DataTable pDT = (DataTable)vOpResult.ReturnObject;
                    // An empty table leaves vRow null, which becomes the returned value.
                    if (pDT.Rows.Count > 0)
                        vRow = pDT.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            // ReturnObject is overwritten with the single DataRow, or with null when nothing was
            // found, when List failed or when an exception was thrown. Callers therefore receive a
            // row, not the DataTable.
            vOpResult.ReturnObject = vRow;
            return vOpResult;
        }
        /// <summary>
        /// Add and Update Information to Line Details - If pValues has the PRIMARY KEY(LD_ID) then the Save Method will perfomr an UPDATE
        /// else The Save Methos will try to INSERT a new record
        /// </summary>
        /// <param name="pConnInfo">Database connection info</param>
        /// <param name="pValues">Values for Add and Update Information</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vOpResult = new OperationResult();

            try
            {
                // Validation happens before any connection or transaction is created, so invalid
                // input costs no database work.
                Validate(pValues, vOpResult);
                if (vOpResult.IsValid)
                {
                    vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The transaction is passed to LineDetailsDo.Save, so its write is kept or
                    // undone by the Commit or Rollback below.
                    vOpResult.ChildOperationResults.Add(LineDetailsDo.Save(pValues, vTransaction));

                    if (vOpResult.IsValid)
                    {
                        vTransaction.Commit();
                        // The message depends only on whether the caller's values held the LD_ID
                        // key, which is the same test that separates insert from update.
                        if (!pValues.ContainsKey(LineDetailsTd._LD_ID))
                            vOpResult.AddOperationMessage("LD_INSERT_SUCCESSFULLY");
                        else
                            vOpResult.AddOperationMessage("LD_UPDATE_SUCCESSFULLY");

                        // The last child result is the one just added from LineDetailsDo.Save, and
                        // its ReturnObject is handed back converted to decimal.
                        vOpResult.ReturnObject = Convert.ToDecimal(vOpResult.ChildOperationResults[vOpResult.ChildOperationResults.Count - 1].ReturnObject);
                    }
                    else
                    {
                        vTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // vTransaction is still null if the exception came before the transaction was
                // created, for example from CreateDatabase, so the rollback is skipped in that
                // case.
                if (vTransaction != null)
                    vTransaction.Rollback();
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }

    }
}
