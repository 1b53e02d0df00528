using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Informações do histórico do aluno.
    /// </summary>
    [Serializable]
    public static class StudentHistory
    {
        /// <summary>
        /// Método responsável por obter informações sobre histórico de um aluno.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para consulta</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                // Every operation in this class validates type conversion only, before it calls
                // the data-access layer.
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    lcReturn = DataObjectsDo.StudentHistoryDo.Get(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }

        /// <summary>
        /// Método responsável por obter lista de informações detalhadas sobre histórico de um aluno.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para consulta</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPageSize, int pRowCount, out int pTotalCount)
        {
            // pPageSize and pRowCount are passed to the data-access layer unchanged; their meaning
            // is defined there.
            OperationResult lcReturn = null;
            // The local total lets the out parameter be assigned on every path, including
            // validation failure and exceptions, where it ends up as zero.
            int TotalCount = 0;

            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    lcReturn = DataObjectsDo.StudentHistoryDo.List(pConnInfo, pValues, pPageSize, pRowCount, out pTotalCount); 
                    // The data-access call has already set pTotalCount; copying it here keeps the
                    // final assignment below from overwriting it with zero.
                    TotalCount = pTotalCount;
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            // An out parameter must be assigned before return; when validation fails or an
            // exception occurs the caller receives zero.
            pTotalCount = TotalCount;

            return lcReturn;
        }

        /// <summary>
        /// Método responsável por alterar informações sobre histórico de um aluno.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para alteração</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    lcReturn = DataObjectsDo.StudentHistoryDo.Update(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }

        /// <summary>
        /// Método responsável por excluir informações sobre histórico de um aluno.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para exclusão</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    // Delete uses the same conversion-only validation, so an empty collection
                    // passes here and reaches the data-access layer.
                    lcReturn = DataObjectsDo.StudentHistoryDo.Delete(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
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
