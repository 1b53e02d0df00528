using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Collections {
    /// <summary>
    /// Coleção de Application X Card Type.
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationXCardTypeCollection : CollectionBase {
        /// <summary>
        /// Construtor padrão de Application X Card Type.
        /// </summary>
        public ApplicationXCardTypeCollection() : base() {
        }

        /// <summary>
        /// Construtor de Application X Card Type.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     CTY_ID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
        ///	<para/> Exemplo: ApplicationXCardTypeCollection collApplication = new
        /// ApplicationXCardTypeCollection( "");
        ///	<para/> Ou vazio collApplication = new ApplicationXCardTypeCollection( );
        /// </param>
        public ApplicationXCardTypeCollection(int Page, int NumberofRegs, string Filter) 
            : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationXCardType), NumberofRegs, Page, 
            new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                    @"
                SELECT CTY_ID, ISS_ID, Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID, CTYAPP_MASTERSECIDMIN, CTYAPP_MASTERSECIDMAX, CTYAPP_BUSECIDMIN, CTYAPP_BUSECIDMAX, CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS " + Filter : 
                @"
                SELECT CTY_ID, ISS_ID, Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID, CTYAPP_MASTERSECIDMIN, CTYAPP_MASTERSECIDMAX, CTYAPP_BUSECIDMIN, CTYAPP_BUSECIDMAX, CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS "  + Filter 
                )}) {
        }

        /// <summary>
        /// Construtor de Application X Card Type.
        /// </summary>
        /// <param name="All">
        /// Caso true, retorna todos os registro, caso false, retorna todos os registros
        /// </param>
        public ApplicationXCardTypeCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationXCardType), 
            new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                    @"
                SELECT CTY_ID, ISS_ID, Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID, CTYAPP_MASTERSECIDMIN, CTYAPP_MASTERSECIDMAX, CTYAPP_BUSECIDMIN, CTYAPP_BUSECIDMAX, CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS " + (All ? " ":"") : 
                @"
                SELECT CTY_ID, ISS_ID, Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID, CTYAPP_MASTERSECIDMIN, CTYAPP_MASTERSECIDMAX, CTYAPP_BUSECIDMIN, CTYAPP_BUSECIDMAX, CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS "  + (All ? " ":"") 
                )}) {
        }
    }
}
