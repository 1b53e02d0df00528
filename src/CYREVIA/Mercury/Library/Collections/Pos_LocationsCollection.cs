using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções dos locais onde encontram-se os POS.
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class Pos_LocationsCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="Pos_LocationsCollection"/> vazia
		/// </summary>
		public Pos_LocationsCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="Pos_LocationsCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public Pos_LocationsCollection (int Page, int NumberofRegs, string Filter) : base (typeof (Pos_Locations), NumberofRegs, Page, "SELECT PL_CODE,LOC_CODE,PL_SHORTDESC,PL_LONGDESC,PL_TYPE,PL_STATUS,PL_REGDATE,PL_REGUSER FROM POS_LOCATIONS " + Filter + " ORDER BY PL_LONGDESC")
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="Pos_LocationsCollection"/> e a preenche com todos os registros da tabela, sem paginação.
		/// </summary>
        public Pos_LocationsCollection(bool All)
            : base(typeof(Pos_Locations), "SELECT PL_CODE,LOC_CODE,PL_SHORTDESC,PL_LONGDESC,PL_TYPE,PL_STATUS,PL_REGDATE,PL_REGUSER FROM POS_LOCATIONS ORDER BY PL_LONGDESC")
		{
		}
	}	
}
