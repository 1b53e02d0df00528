using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
	/// <summary>
	/// Responsável por LER os /ALTERAR dados do recurso aluno.
	/// </summary>
	[Serializable]
	public static class Student
    {
        /// <summary>
        /// Método responsável por validar e consultar as informações sobre um aluno, a partir dele serão feitar a configurações iniciais.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para consulta</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Get (ConnectionInfo pConnInfo, DataFieldCollection pValues)
		{
			OperationResult lcReturn = null;

			try
			{
				lcReturn = new OperationResult();
				// Validation runs before any database work; when it fails, the result carries the
				// conversion errors and no query is issued.
				Validate(pValues, lcReturn);

				if (lcReturn.IsValid)
				{
					lcReturn = DataObjectsDo.StudentDo.Get(pConnInfo, pValues);
				}
			}
			catch (Exception ex)
			{
				// The exception is stored on the result instead of being rethrown, so callers must
				// check the returned result rather than rely on a catch.
				lcReturn.OperationException = new SerializableException(ex);
			}

			return lcReturn;
		}


        /// <summary>
        /// Método responsável por validar e atualizar as informações sobre um aluno.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para atualização</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                // Update uses the same conversion-only check as Get, so no field is required here;
                // required-field rules, if any, belong to the data-access layer.
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    // The result returned by the data-access call replaces the one built here, so
                    // any messages added earlier are not kept.
                    lcReturn = DataObjectsDo.StudentDo.Update(pConnInfo, pValues);                   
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
