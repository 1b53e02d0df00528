using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Software de Aplicação p/Combo.
	/// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationComboCollection : CollectionBase
	{
		/// <summary>
		/// Construtor padrão de ApplicationComboCollection.
		/// </summary>
		public ApplicationComboCollection() : base()
		{
		}


		/// <summary>
		/// Construtor de ApplicationComboCollection.
		/// </summary>
		/// <param name="Page">Página.</param>
		/// <param name="NumberofRegs">Número de registros por página.</param>
		/// <param name="Filter">
		/// Condição para realizar um filtro na pesquisa.
		/// </param>
        public ApplicationComboCollection(int Page, int NumberofRegs, string Filter):base(typeof(ApplicationCombo), NumberofRegs, Page, 
			   new object[]{	@"SELECT 
				   T.CTE_ID,
				   D.CD_ID,
				   D.APP_ID,
				   A.APP_DESCSHORT,
				   A.APP_DESCLONG, 
                   D.ISS_ID
			FROM
				   CARDTEMPLATESXAPPLICATIONS T RIGHT OUTER JOIN CARDDESIGNXAPPLICATIONS D ON
					   T.APP_ID = D.APP_ID

				   INNER JOIN APPLICATIONS A ON
						 A.APP_ID = D.APP_ID " + Filter})
		{
		}


		/// <summary>
		/// Construtor de ApplicationComboCollection, realiza a filtragem de acordo com o modelo
		/// de cartão e o desenho do cartão.
		/// </summary>
		public ApplicationComboCollection(decimal cte_id, decimal cd_id): base(typeof(ApplicationCombo), 
			   new object[]{string.Format(@"SELECT 
										T.CTE_ID,
										D.CD_ID,
										D.APP_ID,
										A.APP_DESCSHORT,
										A.APP_DESCLONG,
                                        D.ISS_ID
								FROM
										CARDTEMPLATESXAPPLICATIONS T RIGHT OUTER JOIN CARDDESIGNXAPPLICATIONS D ON
											T.APP_ID = D.APP_ID AND T.ISS_ID = D.ISS_ID

										INNER JOIN APPLICATIONS A ON
   								 			A.APP_ID = D.APP_ID and A.ISS_ID = D.ISS_ID
										   
								WHERE D.CD_ID = {1} AND (T.CTE_ID is NULL OR T.CTE_ID = {0})
								",cte_id,cd_id)
		                            })
		{
		}
	}
}
