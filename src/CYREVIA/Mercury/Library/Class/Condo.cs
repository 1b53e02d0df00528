/*
 * Maps the CONDO table as a Mercury object labelled "Condominio", and offers a query that lists
 * the id and description of rows whose status is 'A', for filling a combo.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class 
{
	/// <summary>
	/// Classe que representa a tabela CONDO.
	/// </summary>
	[Serializable()]
    [ClassDetails("Condominio")]
	public sealed class Condo : CYREVIA.Mercury.Library.Base.Object
	{
		#region Constructors
		public Condo() {}
		#endregion Constructors
        #region Consts
        public static string CONST_PopulateCombo = "SELECT CND_ID, CND_DESC FROM CONDO WHERE CND_STATUS = 'A'";

        #endregion
    }
}
