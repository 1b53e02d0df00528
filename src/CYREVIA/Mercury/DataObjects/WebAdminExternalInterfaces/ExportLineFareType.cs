using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Data.Common;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions.Queries;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Business layer for per-line fare export settings.
    /// </summary>
    [Serializable()]
    public static class ExportLineFareType
    {
        /// <summary>
        /// Valida os campos respectivos de tabela ExportLineFareType para incluir na tabela.
        /// </summary>
        /// <param name="pValues">Campos a serem validados antes de incluir na tabela.</param>
        /// <param name="pResult">Recebe as mensagens de erro caso os campos nao passem pela validacao.</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Both the destination line and the external code are required on insert and on
                // update alike.
                GenericDataObject.ValidateRequired(TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE, pValues, pResult);
            }
        }

        /// <summary>
        /// Insere e Atualiza os tipos de Exportação de Tarifas por Linha.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pValues">Coleção de DataFields incluir na tabela.</param>
        /// <returns>Operation Result</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lTransaction = null;
            // The null start is harmless because the first statement in the try creates the
            // result.
            OperationResult lResult = null;
            try
            {
                lResult = new OperationResult();
                //valida os campos
                Validate(pValues, lResult);
                if (lResult.IsValid)
                {
                    // Created only after validation, so the rollback in the catch guards only
                    // failures in the save itself.
                    lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    lResult.ChildOperationResults.Add(ExportLineFareTypeDo.Save(pValues, lTransaction));
                    if(lResult.IsValid)
                    {
                        lTransaction.Commit();
                        // Insert and update are told apart only by whether ELFT_ID was supplied.
                        if (!pValues.ContainsKey(TableDefinitions.ExportLineFareTypeTd._ELFT_ID))
                            lResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            lResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                    else
                    {
                        lTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rolls back only if the transaction was opened; validation errors never reach
                // this point.
                if (lTransaction != null) lTransaction.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Retorna os registros correspondentes na tabela ExportLineFareType.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">DataFieldCollection</param>
        /// <param name="pPage">Integer</param>
        /// <param name="pRowCount">Integer</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult lResult = new OperationResult();
            try
            {
                // The data layer's result replaces the local one. The catch covers only exceptions
                // thrown from that call.
                lResult = ExportLineFareTypeDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            }
            catch(Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Retorna um único registro DataRow
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pELFT_ID">Integer, ID do tipo de Exportação de Tarifas por Linha</param>
        /// <returns>DataRow.</returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pELFT_ID)
        {
            DataBase pConn;
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = null;
            DataRow lRow = null;
            try
            {
                lFilter = new DataFieldCollection();
                // The lookup is by ELFT_ID alone; only the first matching row is returned.
                lFilter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ID, pELFT_ID);
                // The database handle created here is not used afterwards.
                pConn = Instance.CreateDatabase(pConnInfo);
                lResult = ExportLineFareTypeDo.List(pConnInfo, lFilter);
                if (lResult.IsValid)
                {
                    System.Data.DataTable lTable = (System.Data.DataTable)lResult.ReturnObject;
                    if (lTable.Rows.Count > 0)
                        lRow = lTable.Rows[0];
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            // ReturnObject is null when no row matches, when the lookup fails, or when an
            // exception occurs.
            lResult.ReturnObject = lRow;
            return lResult;
        }
    }
}
