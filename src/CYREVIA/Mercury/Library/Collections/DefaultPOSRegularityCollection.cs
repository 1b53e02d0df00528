using System;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Interface;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções de DefaultPOSRegularityCollection
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class DefaultPOSRegularityCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="DefaultPOSRegularityCollection"/> vazia
		/// </summary>
		public DefaultPOSRegularityCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="DefaultPOSRegularityCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public DefaultPOSRegularityCollection (int Page, int NumberofRegs, string Filter) : base (typeof (DefaultPOSRegularity), NumberofRegs, Page, "SELECT DPR_ID,DPR_TYPE,DPR_INITDATE,DPR_QUANTITY,DPR_STATUS,DPR_REGDATE,DPR_REGUSER FROM DEFAULTPOSREGULARITY " + Filter )
		{
		}

        /// <summary>
		/// /// Inicializa uma instância da classe <see cref="DefaultPOSRegularityCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
        public DefaultPOSRegularityCollection(bool All)
            : base(typeof(DefaultPOSRegularity), "SELECT DPR_ID,DPR_TYPE,DPR_INITDATE,DPR_QUANTITY,DPR_STATUS,DPR_REGDATE,DPR_REGUSER FROM DEFAULTPOSREGULARITY ")
		{
		}
	}	
}
