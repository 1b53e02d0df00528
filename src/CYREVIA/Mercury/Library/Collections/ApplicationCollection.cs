using System;
using System.Collections;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Collections {
    /// <summary>
    /// Coleção de Application.
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    [ParameterSql()]
    public sealed class ApplicationCollection : CollectionBase {

        /// <summary>
        /// Construtor padrão de ApplicationCollection.
        /// </summary>
        public ApplicationCollection() : base() {
        }

        /// <summary>
        /// Construtor de ApplicationCollection.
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
        public ApplicationCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.Application), NumberofRegs, Page, new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                @"SELECT APP_ID,ISS_ID,ISS_ID_ORIG,Cast(lpad(CAST(ISS_ID_ORIG AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID_ORIG AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID_ORIG,
                    SF_ID,MA_ID,AF_ID,VDM_CODE,KT_CODE,APP_KID,APP_KIDBU,APP_STRING,APP_DESCSHORT,
                    APP_DESCLONG,APP_PRIORITY,APP_MAXVALUE,APP_LIMVALUE,APP_PBTIME1,APP_PBTIME2,APP_TRANSFERTIME,
                    APP_TRANSFERQTY,APP_EXTUSEVALUE,APP_INVALIDPERIOD,APP_ALGID,APP_FAREGRACEPERIOD,APP_UPDATEABLE,APP_CHECKVALDATE,
                    APP_EXPDATEEXTENSION,APP_DISPID2VALSTART,APP_DISPID2,APP_DISPDIVFCT,APP_ITGDISPLAY,APP_FARERULE,APP_KEYBITMASKA,
                    APP_KEYLEVELA,APP_KEYBITMASKB,APP_KEYLEVELB,APP_SECTYPE,APP_COUNTERSAMTYPE,APP_STATUS,APP_REGDATE,APP_REGUSER,SAG_ID,
                    APP_GLOEXPDATE,APP_VALQTYDAY,APP_NEGATIVEVALUELIMIT,APP_EXPQTYDAYS,APP_EXPDATEBASE,APP_EXPQTYWARNING,APP_EXPWARNDISPLAYID,
                    APP_EXPDISPLAYID,APP_REVALIDATIONPERIOD,SF_ID_SWALLOW, SF_ID_INTEGRATION
                FROM APPLICATIONS " + Filter + " ORDER BY APP_DESCSHORT"
                :
                @"SELECT APP_ID,ISS_ID,ISS_ID_ORIG, Cast(Replicate('0',3-LEN(ISS_ID_ORIG)) + CAST(ISS_ID_ORIG AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID_ORIG)) + CAST(APP_ID_ORIG AS VARCHAR(20)) as decimal) as APP_ID_ORIG ,
                    SF_ID,MA_ID,AF_ID,VDM_CODE,KT_CODE,APP_KID,APP_KIDBU,APP_STRING,APP_DESCSHORT,APP_DESCLONG,APP_PRIORITY,
                    APP_MAXVALUE,APP_LIMVALUE,APP_PBTIME1,APP_PBTIME2,APP_TRANSFERTIME,APP_TRANSFERQTY,APP_EXTUSEVALUE,APP_INVALIDPERIOD,
                    APP_ALGID,APP_FAREGRACEPERIOD,APP_UPDATEABLE,APP_CHECKVALDATE,APP_EXPDATEEXTENSION,APP_DISPID2VALSTART,APP_DISPID2,
                    APP_DISPDIVFCT,APP_ITGDISPLAY,APP_FARERULE,APP_KEYBITMASKA,APP_KEYLEVELA,APP_KEYBITMASKB,APP_KEYLEVELB,APP_SECTYPE,
                    APP_COUNTERSAMTYPE,APP_STATUS,APP_REGDATE,APP_REGUSER,SAG_ID,APP_GLOEXPDATE,APP_VALQTYDAY,APP_NEGATIVEVALUELIMIT,
                    APP_EXPQTYDAYS,APP_EXPDATEBASE,APP_EXPQTYWARNING,APP_EXPWARNDISPLAYID,APP_EXPDISPLAYID,APP_REVALIDATIONPERIOD,SF_ID_SWALLOW
                FROM APPLICATIONS " + Filter + " ORDER BY APP_DESCSHORT")
                                                                             }) {
        }

        /// <summary>
        /// Construtor de ApplicationCollection. Este construtor retorna todas as aplicações de
        /// acordo com a variável All, caso seja true, ela retorna todos os registros, caso
        /// contrário, retornará todos os registros com APP_STATUS = 'A'.
        /// </summary>
        /// <param name="All">
        /// Caso true, retorna todos os registro, caso false, retorna todos os registros com
        /// APP_STATUS="A".
        /// </param>
        public ApplicationCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.Application), new object[]{
                (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                @"SELECT APP_ID,ISS_ID,ISS_ID_ORIG,Cast(lpad(CAST(ISS_ID_ORIG AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID_ORIG AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID_ORIG ,
                    SF_ID,MA_ID,AF_ID,VDM_CODE,KT_CODE,APP_KID,APP_KIDBU,APP_STRING,APP_DESCSHORT,APP_DESCLONG,
                    APP_PRIORITY,APP_MAXVALUE,APP_LIMVALUE,APP_PBTIME1,APP_PBTIME2,APP_TRANSFERTIME,APP_TRANSFERQTY,
                    APP_EXTUSEVALUE,APP_INVALIDPERIOD,APP_ALGID,APP_FAREGRACEPERIOD,APP_UPDATEABLE,APP_CHECKVALDATE,
                    APP_EXPDATEEXTENSION,APP_DISPID2VALSTART,APP_DISPID2,APP_DISPDIVFCT,APP_ITGDISPLAY,APP_FARERULE,
                    APP_KEYBITMASKA,APP_KEYLEVELA,APP_KEYBITMASKB,APP_KEYLEVELB,APP_SECTYPE,APP_COUNTERSAMTYPE,APP_STATUS,
                    APP_REGDATE,APP_REGUSER,SAG_ID,APP_GLOEXPDATE,APP_VALQTYDAY,APP_NEGATIVEVALUELIMIT,APP_EXPQTYDAYS,
                    APP_EXPDATEBASE,APP_EXPQTYWARNING,APP_EXPWARNDISPLAYID,APP_EXPDISPLAYID,APP_REVALIDATIONPERIOD,SF_ID_SWALLOW,SF_ID_SWALLOW
                 FROM APPLICATIONS " + (All ? " " : "WHERE APP_STATUS = 'A'") + " ORDER BY APP_DESCSHORT"
                :
                @"SELECT APP_ID,ISS_ID,ISS_ID_ORIG, Cast(Replicate('0',3-LEN(ISS_ID_ORIG)) + CAST(ISS_ID_ORIG AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID_ORIG)) + CAST(APP_ID_ORIG AS VARCHAR(20)) as decimal) as APP_ID_ORIG ,
                    SF_ID,MA_ID,AF_ID,VDM_CODE,KT_CODE,APP_KID,APP_KIDBU,APP_STRING,APP_DESCSHORT,APP_DESCLONG,
                    APP_PRIORITY,APP_MAXVALUE,APP_LIMVALUE,APP_PBTIME1,APP_PBTIME2,APP_TRANSFERTIME,APP_TRANSFERQTY,
                    APP_EXTUSEVALUE,APP_INVALIDPERIOD,APP_ALGID,APP_FAREGRACEPERIOD,APP_UPDATEABLE,APP_CHECKVALDATE,
                    APP_EXPDATEEXTENSION,APP_DISPID2VALSTART,APP_DISPID2,APP_DISPDIVFCT,APP_ITGDISPLAY,APP_FARERULE,
                    APP_KEYBITMASKA,APP_KEYLEVELA,APP_KEYBITMASKB,APP_KEYLEVELB,APP_SECTYPE,APP_COUNTERSAMTYPE,APP_STATUS,
                    APP_REGDATE,APP_REGUSER,SAG_ID,APP_GLOEXPDATE,APP_VALQTYDAY,APP_NEGATIVEVALUELIMIT,APP_EXPQTYDAYS,
                    APP_EXPDATEBASE,APP_EXPQTYWARNING,APP_EXPWARNDISPLAYID,APP_EXPDISPLAYID,APP_REVALIDATIONPERIOD,SF_ID_SWALLOW 
                 FROM APPLICATIONS " + (All ? " " : "WHERE APP_STATUS = 'A'") + "  ORDER BY APP_DESCSHORT")}) {
        }
    }
}
