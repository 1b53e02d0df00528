/*
 * Builds collections of Cedente from the CEDENTE table by passing the element type and a ready
 * SELECT statement to its CollectionBase base. There are three query shapes: a two-column list of
 * active rows, a paged query over 34 columns with a caller filter, and the same 34 columns with or
 * without the active-status condition. The two 34-column lists are written out twice. They must
 * stay identical and in the same order, so that both paths supply the same fields.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Obsolete with the error flag, so the compiler rejects any use of this sealed, serializable
	/// type.
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class CedenteCollection : CollectionBase
	{
		/// <summary>
		/// Selects only CED_ID and CED_DESCSHORT, and only rows whose CED_STATUS is 'A'. There is
		/// no ORDER BY, so row order is whatever the database returns.
		/// </summary>
		public CedenteCollection():base(typeof(Cedente),
                                        @"SELECT CED_ID,
                                                 CED_DESCSHORT 
                                            FROM CEDENTE 
                                           WHERE CED_STATUS = 'A'")
		{}
		/// <summary>
		/// Page and NumberofRegs are passed to the base in swapped order, NumberofRegs first.
		/// Filter follows "FROM CEDENTE " directly, so it must be empty or a whole clause such as
		/// "WHERE BK_ID = 1". No status condition is added here, so inactive rows appear unless
		/// Filter excludes them.
		/// </summary>
		public CedenteCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(Cedente), NumberofRegs, Page,
                                        @"SELECT BK_ID,
                                                 CED_ID,
                                                 CED_DESC,
                                                 CED_DESCSHORT,
                                                 CED_AGENCY,
                                                 CED_CODCEDENTE,
                                                 CED_ESPECIE,
                                                 CED_OBS01,
                                                 CED_OBS02,
                                                 CED_OBS03,
                                                 CED_OBS04,
                                                 CED_OBS05,
                                                 CED_LOCALPGTO,
                                                 CED_ACEITE,
                                                 CED_USOBANCO,
                                                 CED_CARTEIRA,
                                                 CED_QTDE,
                                                 CED_INSTRUCT1,
                                                 CED_INSTRUCT2,
                                                 CED_STATUS,
                                                 CED_REGDATE,
                                                 CED_REGUSER,
                                                 CED_CC,
                                                 CED_FIMNOSSONUMERO,
                                                 CED_ARQUIVOLICENCA,
                                                 CED_REGEXNOSSONUMERO,
                                                 CED_VALORBOLETO, 
                                                 CED_LOGOURL,
                                                 CED_PENALTYTYPE,
                                                 CED_PENALTYVALUE,
                                                 CED_INTERESTTYPE,
                                                 CED_INTERESTVALUE,
                                                 CED_HASPARTICULARCONTRACT,
                                                 CED_ADDRESS
                                            FROM CEDENTE " + Filter)
		{}

        /// <summary>
        /// All decides the tail of the query. With All = false the statement ends "FROM CEDENTE
        /// WHERE CED_STATUS = 'A'" and returns active rows only. With All = true only a space is
        /// appended, leaving "FROM CEDENTE  " with no condition, so every row is read. Neither
        /// branch adds an ORDER BY.
        /// </summary>
        public CedenteCollection(bool All):
            base(typeof(Cedente),
                                        @"SELECT BK_ID,
                                                 CED_ID,
                                                 CED_DESC,
                                                 CED_DESCSHORT,
                                                 CED_AGENCY,
                                                 CED_CODCEDENTE,
                                                 CED_ESPECIE,
                                                 CED_OBS01,
                                                 CED_OBS02,
                                                 CED_OBS03,
                                                 CED_OBS04,
                                                 CED_OBS05,
                                                 CED_LOCALPGTO,
                                                 CED_ACEITE,
                                                 CED_USOBANCO,
                                                 CED_CARTEIRA,
                                                 CED_QTDE,
                                                 CED_INSTRUCT1,
                                                 CED_INSTRUCT2,
                                                 CED_STATUS,
                                                 CED_REGDATE,
                                                 CED_REGUSER,
                                                 CED_CC,
                                                 CED_FIMNOSSONUMERO,
                                                 CED_ARQUIVOLICENCA,
                                                 CED_REGEXNOSSONUMERO,
                                                 CED_VALORBOLETO, 
                                                 CED_LOGOURL,
                                                 CED_PENALTYTYPE,
                                                 CED_PENALTYVALUE,
                                                 CED_INTERESTTYPE,
                                                 CED_INTERESTVALUE,
                                                 CED_HASPARTICULARCONTRACT,
                                                 CED_ADDRESS
                                            FROM CEDENTE " + (All ? " " : "WHERE CED_STATUS = 'A'"))
        { }
	}
}
