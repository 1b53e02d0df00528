using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
	/// <summary>
	/// Situação de Registrado/Integrado para Pré-registro
	/// </summary>
	[Serializable]
	public static class PreRegistrationSituation
	{
		/// <summary>
		/// Método responsável por listar as Situação de Registrado/Integrado para Pré-registro.
		/// </summary>
		/// <param name="pConnInfo">Informações da Conexão.</param>
		/// <returns>Retorna resultado da execução</returns>
		public static OperationResult List(ConnectionInfo pConnInfo)
		{
			// This instance is discarded right away by the assignment below; the method has no try
			// block, so exceptions from the list call reach the caller.
			OperationResult lcReturn = new OperationResult();
			lcReturn = DataObjectsDo.PreRegistrationSituationDo.List(pConnInfo);
			return lcReturn;
		}

		/// <summary>
		/// Valida os dados qua serão atualizados ou instertdos.
		/// </summary>
		/// <param name="pValues">Valores que serão atualizados ou instertdos.</param>
		/// <param name="pResult">Objeto que recebe o resultado da operação.</param>
		private static void Validate(DataFieldCollection pValues, OperationResult pResult)
		{
			// This validator is not called by List, which takes no filter values.
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
	}
}
