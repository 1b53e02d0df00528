using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções da Configuração da utilização do led's dos eventos dos validadoradores.
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ValidatorLedSettingsDtCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorLedSettingsDtCollection"/> vazia
		/// </summary>
		public ValidatorLedSettingsDtCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorLedSettingsDtCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public ValidatorLedSettingsDtCollection (int Page, int NumberofRegs, string Filter) : base (typeof (ValidatorLedSettingsDt), NumberofRegs, Page, "SELECT VLSD_ID,VLS_ID,VDE_ID,VLSD_COUNTER,VLSD_TIMEON,VLSD_TIMEOFF,VLSD_STATUS,VLSD_REGDATE,VLSD_REGUSER FROM VALIDATORLEDSETTINGSDT " + Filter )
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorLedSettingsDtCollection"/> e a preenche pesquisando todos os registros da tabela.
		/// </summary>
		public ValidatorLedSettingsDtCollection (bool All) : base ( typeof (ValidatorLedSettingsDt), "SELECT VLSD_ID,VLS_ID,VDE_ID,VLSD_COUNTER,VLSD_TIMEON,VLSD_TIMEOFF,VLSD_STATUS,VLSD_REGDATE,VLSD_REGUSER FROM VALIDATORLEDSETTINGSDT"  )
		{
		}
	}	
}
