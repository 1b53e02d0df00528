using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções com a Configuração dos led's dos validadoradores.
    // NÃO ESTÁ SENDO UTILIZADA.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ValidatordisplaysmtCustomCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatordisplaysmtCustomCollection"/> vazia
		/// </summary>
		public ValidatordisplaysmtCustomCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatordisplaysmtCustomCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
        public ValidatordisplaysmtCustomCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(ValidatorDisplaysmtCustom), NumberofRegs, Page, "SELECT CAST(VDM_CODE AS DECIMAL) VDM_CODE,VDM_DESC,CAST(VDM_OPTIONS AS DECIMAL) VDM_OPTIONS,VDM_STATUS,VDM_REGDATE,VDM_REGUSER,VLS_ID FROM VALIDATORDISPLAYSMT " + Filter)
		{
		}

		/// <summary>
		/// Field initializers run before the base constructor, so this database lookup happens on
		/// every construction. It yields NVL for Oracle and ISNULL for any other database type.
		/// </summary>
		private string gNVL_ISNULL = DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle ? "NVL" : "ISNULL";
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatordisplaysmtCustomCollection"/> e a preenche com somente os registros ativos da tabela, sem paginação.
		/// </summary>
		public ValidatordisplaysmtCustomCollection (bool All) : base ( typeof (ValidatorDisplaysmtCustom), "SELECT cast(VDM_CODE as decimal)VDM_CODE,\r\n" +
			"       VDM_DESC,\r\n" +
			"       cast(VDM_LEDSETTINGS as decimal)VDM_LEDSETTINGS,\r\n" +
			"       cast(VDM_OPTIONS as decimal)VDM_OPTIONS,\r\n" +
			"       VDM_STATUS,\r\n" +
			"       VDM_REGDATE,\r\n" +
			"       VDM_REGUSER \r\n" +
			"       FROM VALIDATORDISPLAYSMT "  + (All ? " " : "WHERE VDM_STATUS = 'A'")+ " ORDER BY VDM_DESC"  )
		{
		}
	}	
}
