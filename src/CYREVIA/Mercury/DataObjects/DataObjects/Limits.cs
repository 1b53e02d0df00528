using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Responsável por Listar, Inserir, Alterar e Deletar um Limite de Validação para um determinado serviço.
    /// </summary>
    public static class Limits
    {
        /// <summary>
        ///Método responsável por Listar um Limite de Validação de um determinado Serviço.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult ListLimits(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            // The methods in this class open no transaction; each data-access call manages its own
            // database work.
            OperationResult lcReturn = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    // pPage and pRowCount go straight to the data-access layer for paging.
                    lcReturn = DataObjectsDo.LimitsDo.ListLimits(pConnInfo, pValues, pPage, pRowCount);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Método reponsável por Inserir um Limite para um determinado serviço.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Retorna resultado da operação</returns>
        public static OperationResult InsertLimit(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn   = null;
            DataRow         lcDataRow  = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    // The returned result replaces the validation result, so its validity reflects
                    // only the insert.
                    lcReturn = DataObjectsDo.LimitsDo.InsertLimit(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Método reponsável por atualizar o status de um Limite para um determinado serviço.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Retorna resultado da operação</returns>
        public static OperationResult UpdateStatusLimit(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;
            DataRow lcDataRow = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    // Only conversion is validated; the fields needed to change the status are not
                    // checked here.
                    lcReturn = DataObjectsDo.LimitsDo.UpdateStatusLimit(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Método reponsável por Alterar um Limite de Validação para um determinado serviço.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Retorna resultado da operação</returns>
        public static OperationResult UpdateLimit(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null; 
            DataRow         lcDataRow = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    lcReturn = DataObjectsDo.LimitsDo.UpdateLimit(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            // This always replaces the data-access return object with null, because lcDataRow is
            // never assigned in this method.
            lcReturn.ReturnObject = lcDataRow;
            return lcReturn;
        }

        /// <summary>
        ///Método responsável por retornar os Limites de Validação de um determinado Serviço.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult GetLimit(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;
            DataRow         lcDataRow = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    // The cast assumes the data-access layer always returns a DataTable; a null or
                    // other type throws and is caught below.
                    lcReturn = DataObjectsDo.LimitsDo.GetLimits(pConnInfo, pValues);
                    // Only the first row is kept; with zero rows the caller receives a null
                    // ReturnObject.
                    if (((DataTable)lcReturn.ReturnObject).Rows.Count > 0)
                        lcDataRow = ((DataTable)lcReturn.ReturnObject).Rows[0];
                }
                
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            // Callers receive a DataRow or null, never the DataTable itself.
            lcReturn.ReturnObject = lcDataRow;
            return lcReturn;
        }

        /// <summary>
        ///Método responsável por verificar se existe manipulaões pendentes de retorno.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pValues">Dados que devem ser preenchidos.</param>
        /// <returns>Resultado da operação</returns>
        public static bool VerifyLimit(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;
            DataRow lcDataRow = null;
            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);
                if (lcReturn.IsValid)
                {
                    // The data-access answer is returned directly, so true and false mean whatever
                    // VerifyLimits decides.
                    return DataObjectsDo.LimitsDo.VerifyLimits(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                // The error is recorded on a local result that is not returned, so the exception
                // is not visible to the caller.
                lcReturn.OperationException = new SerializableException(ex);
            }
            lcReturn.ReturnObject = lcDataRow;
            // False is returned both when validation fails and when an exception occurs, so
            // callers cannot tell those cases apart from a plain negative answer.
            return false;
        }

        /// <summary>
        /// Valida os dados qua serão atualizados ou instertdos.
        /// </summary>
        /// <param name="pValues">Valores que serão atualizados ou instertdos.</param>
        /// <param name="pResult">Objeto que recebe o resultado da operação.</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
    }
}
