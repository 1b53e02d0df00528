using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Collections {
    /// <summary>
    /// Coleção de Application X Iss
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationXIssCollection : CollectionBase {
        
         /// <summary>
        /// Construtor padrão de ApplicationXIssCollection.
        /// </summary>
        public ApplicationXIssCollection() : base() {
        }

        /// <summary>
        /// Construtor de ApplicationXIssCollection.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     APP_ID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
        ///	<para/> Exemplo: ApplicationCollection collApplication = new ApplicationCollection( "");
        ///	<para/> Ou vazio collApplication = new ApplicationCollection( );
        /// </param>
        public ApplicationXIssCollection(int Page, int NumberofRegs, string Filter): base(typeof(CYREVIA.Mercury.Library.Class.ApplicationXIss), NumberofRegs, Page, 
            new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                    "SELECT lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000')||' | '|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000') || ' | ' || CAST(APP_DESCSHORT AS VARCHAR2(20)) ||' | '|| (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID_ORIG "
                    + " FROM APPLICATIONS WHERE APP_STATUS = 'A' " + Filter + " ORDER BY APP_DESCSHORT" 
                :
                "SELECT Replicate('0',3-LEN(ISS_ID_ORIG)) + CAST(ISS_ID_ORIG AS VARCHAR(20)) + ' | ' + Replicate('0',5-LEN(APP_ID_ORIG)) + CAST(APP_ID_ORIG AS VARCHAR(20)) + ' | ' + CAST(APP_DESCSHORT AS VARCHAR(20)) + ' | ' + (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(Replicate('0',3-LEN(ISS_ID_ORIG)) + CAST(ISS_ID_ORIG AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID_ORIG)) + CAST(APP_ID_ORIG AS VARCHAR(20)) as decimal) AS APP_ID_ORIG "   
                + " FROM APPLICATIONS WHERE APP_STATUS = 'A' " + Filter + " ORDER BY ISS_ID,APP_ID,APP_DESCSHORT" 
                )}) {
        }

        /// <summary>
        /// Construtor de ApplicationXIssCollection. Este construtor retorna as aplicações com
        /// a descrição do emissor; a variável All não altera o resultado.
        /// </summary>
        /// <param name="All">
        /// Não utilizado.
        /// </param>
        public ApplicationXIssCollection(bool All): base(typeof(CYREVIA.Mercury.Library.Class.ApplicationXIss), 
            new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                     @"SELECT lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000')||' | '|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000') || ' | ' || CAST(APP_DESCSHORT AS VARCHAR2(20)) ||' | '|| (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID_ORIG "
                    + " FROM APPLICATIONS ORDER BY APP_DESCSHORT"
                :
                     @"SELECT Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + ' | ' + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) + ' | ' + CAST(APP_DESCSHORT AS VARCHAR(20)) + ' | ' + (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID "       
                    + " FROM APPLICATIONS WHERE APP_STATUS = 'A' ORDER BY ISS_ID,APP_ID,APP_DESCSHORT"
                    )}) {
        }

    }
}
