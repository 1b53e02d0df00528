using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe das regras de movimentação de bônus
    // Descontinuado
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class SchedulerestrtemplatemtCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="SchedulerestrtemplatemtCollection"/> vazia
		/// </summary>
		public SchedulerestrtemplatemtCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="SchedulerestrtemplatemtCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public SchedulerestrtemplatemtCollection (int Page, int NumberofRegs, string Filter) : base (typeof (Schedulerestrtemplatemt), NumberofRegs, Page, "SELECT SRTM_ID,SRTM_DESC FROM SCHEDULERESTRTEMPLATEMT " + Filter )
		{
		}
		
		/// <summary>
		/// /// Inicializa uma instância da classe <see cref="SchedulerestrtemplatemtCollection"/> e a preenche com todos os valores de uma tabela
		/// </summary>
		public SchedulerestrtemplatemtCollection (bool All) : base ( typeof (Schedulerestrtemplatemt), 1000, 1, "SELECT SRTM_ID,SRTM_DESC FROM SCHEDULERESTRTEMPLATEMT"  )
		{
		}
	}	
}
