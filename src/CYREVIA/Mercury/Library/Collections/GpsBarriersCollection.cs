using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções de Barreiras de controle de acesso
    /// Desenvolvimento eliminado.
	/// </summary>
	[Serializable()]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class GpsBarriersCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="GpsBarriersCollection"/> vazia
		/// </summary>
		public GpsBarriersCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="GpsBarriersCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public GpsBarriersCollection (int Page, int NumberofRegs, string Filter) : base ( typeof (GpsBarriers), NumberofRegs, Page, "SELECT GB_ID,GB_LONGDESC,GB_SHORTDESC,GB_LATITUDE,GB_LONGITUDE,GB_WIDTH,GB_LENGTH,GB_ANGLE,GB_STATUS,GB_REGDATE,GB_REGUSER FROM GPSBARRIERS " + Filter )
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="GpsBarriersCollection"/> e a preenche com somente os registros ativos da tabela, com paginação.
		/// </summary>
		public GpsBarriersCollection (int Page, int NumberofRegs) : base ( typeof (GpsBarriers), NumberofRegs, Page, "SELECT GB_ID,GB_LONGDESC,GB_SHORTDESC,GB_LATITUDE,GB_LONGITUDE,GB_WIDTH,GB_LENGTH,GB_ANGLE,GB_STATUS,GB_REGDATE,GB_REGUSER FROM GPSBARRIERS WHERE GB_STATUS = 'A'" )
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="GpsBarriersCollection"/> e a preenche pesquisando todos os registros da tabela.
		/// </summary>
		public GpsBarriersCollection (bool All) : base ( typeof (GpsBarriers), 1000, 1, "SELECT GB_ID,GB_LONGDESC,GB_SHORTDESC,GB_LATITUDE,GB_LONGITUDE,GB_WIDTH,GB_LENGTH,GB_ANGLE,GB_STATUS,GB_REGDATE,GB_REGUSER FROM GPSBARRIERS " + (All ? " " : "WHERE GB_STATUS = 'A'")+ " ORDER BY GB_LONGDESC "  )
		{
		}
	}	
}
