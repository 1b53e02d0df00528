using System;
using System.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Class;
using ObjectBase = CYREVIA.Mercury.Library.Base.Object;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Classe para a coleção de modais de transporte.
    /// </summary>
    [global::System.Obsolete("Não deve ser utilizada",true)]
    [Serializable()]
    public sealed class TransportProvidersCollection : CollectionBase
    {
        /// <summary>
        /// The trailing space keeps an appended filter or ORDER BY separate from the table name.
        /// </summary>
        private const string QUERYSELECTTRANSPORTPROVIDERSCOLLECTION = "SELECT TP_ID,TP_DESC,TP_PERMIS,TP_ADDRESS,TP_NAMEONCARD,TP_CNPJ,TP_EXTCODE,TP_STATUS,TP_REGDATE,TP_REGUSER,PRV_ID FROM TRANSPORTPROVIDERS ";

        #region Construtores

        #region public TransportProvidersCollection() : base()
/// <summary>
/// Carrega uma coleção de modais de transporte
/// </summary>
public TransportProvidersCollection() : base()
{
}
        #endregion

        #region public TransportProvidersCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.TransportProviders), NumberofRegs, Page, QUERYSELECTTRANSPORTPROVIDERSCOLLECTION + Filter)
/// <summary>
/// Carrega uma coleção de modais de transporte atravéns de suas características
/// </summary>
/// <param name="Page">Número da página</param>
/// <param name="NumberofRegs">Quantidade de registros por página</param>
/// <param name="Filter">Condição de filtro</param>
public TransportProvidersCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.TransportProviders), NumberofRegs, Page, QUERYSELECTTRANSPORTPROVIDERSCOLLECTION + Filter)
{
}
        #endregion

        /// <summary>
        /// When All is false, only providers with status 'A' are returned. The list is always
        /// sorted by TP_DESC.
        /// </summary>
        public TransportProvidersCollection(bool All): base(typeof(CYREVIA.Mercury.Library.Class.TransportProviders), QUERYSELECTTRANSPORTPROVIDERSCOLLECTION + (All ? "" : "WHERE TP_STATUS = 'A'") + " ORDER BY TP_DESC")
        {
        }

        /// <summary>
        /// Lists active providers linked to the type csd. Single quotes are doubled, so "O'Neil"
        /// becomes 'O''Neil', and null is treated as an empty string. The inner join drops
        /// providers with no type link and repeats a provider once per matching link row.
        /// </summary>
        public TransportProvidersCollection(string csd) : base(typeof(CYREVIA.Mercury.Library.Class.TransportProviders), "SELECT TP.TP_ID,TP.TP_DESC,TP.TP_PERMIS,TP.TP_ADDRESS,TP.TP_NAMEONCARD,TP.TP_CNPJ,TP.TP_EXTCODE,TP.TP_STATUS,TP.TP_REGDATE,TP.TP_REGUSER,TP.PRV_ID FROM TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXTYPE TPXT ON TP.TP_ID = TPXT.TP_ID WHERE TPXT.TPT_ID = '" + (csd ?? "").Replace("'", "''") + "' AND TP_STATUS = 'A' ORDER BY TP_DESC")
        {
        }
        
        #endregion
    }
}
