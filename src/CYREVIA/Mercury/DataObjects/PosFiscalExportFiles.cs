using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for fiscal export files that are waiting to be exported. Each method returns
    /// failures in OperationResult.OperationException instead of throwing.
    /// </summary>
    public class PosFiscalExportFiles
    {
        /// <summary>
        /// Esse método busca os jornais pendentes de exportação com paginação.
        /// </summary>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <param name="pPage">Número da página</param>
        /// <param name="pRowCount">Número de registro por página</param>
        /// <returns>Lista de exportações pendentes</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, int pPage, int pRowCount)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(PosFiscalExportFilesQd.qPosFiscalExportFiles);
                // Paged form of the unpaged List below. It runs the same query, and pPage and
                // pRowCount are handed to ReturnData, which limits the rows returned.
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Esse método busca os jornais pendentes de exportação.
        /// </summary>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <returns>Lista de exportações pendentes</returns>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(PosFiscalExportFilesQd.qPosFiscalExportFiles);
                // This overload has no paging, so every pending row of qPosFiscalExportFiles is
                // returned.
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Esse método busca o detalhamento de um regsitro de exportação.
        /// </summary>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <param name="pRSR_Id">Id do registro da exportação</param>
        /// <returns>Detalhamento</returns>
        public static OperationResult ListDet(ConnectionInfo pConnInfo, decimal pRSR_Id)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(PosFiscalExportFilesQd.qPosFiscalExportFilesDetLog);
                // The field name "RSR_ID" must match the parameter name used inside
                // qPosFiscalExportFilesDetLog, or the filter is not bound.
                vSelectCommand.Fields.Add("RSR_ID", pRSR_Id);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }       

    }
}
