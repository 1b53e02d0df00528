using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Collections {
    /// <summary>
    /// Coleção de Application X Card.
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationsXCardTemplateCollection : CollectionBase {

        /// <summary>
        /// Construtor padrão de ApplicationXCardTemplateCollection.
        /// </summary>
        public ApplicationsXCardTemplateCollection() : base() {
        }

        /// <summary>
        /// Construtor de ApplicationXCardTemplateCollection.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     CTE_ID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
        ///	<para/> Exemplo: ApplicationXCardTemplateCollection collCard = new
        /// ApplicationXCardTemplateCollection( "");
        ///	<para/> Ou vazio collCard = new ApplicationXCardTemplateCollection( );
        /// </param>
        public ApplicationsXCardTemplateCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationsXCardTemplate), NumberofRegs, Page, new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                    @"SELECT CTE_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS " + Filter
                    :
                 @"SELECT CTE_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS " + Filter )}) {
        }

        /// <summary>
        /// Construtor de ApplicationXCardTemplateCollection. Este construtor retorna todas as aplicações
        /// dos modelos de cartões.
        /// </summary>
        /// <param name="All">
        /// Não altera o resultado; todos os registros são retornados.
        /// </param>
        public ApplicationsXCardTemplateCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationsXCardTemplate), new object[]{
               (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                  "SELECT CTE_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,\r\n            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT \r\n            FROM CARDTEMPLATESXAPPLICATIONS"
                  :
                  @"SELECT CTE_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS "                   
               )}) {
        }
    }
}
