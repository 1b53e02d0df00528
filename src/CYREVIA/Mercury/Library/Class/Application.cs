/*
 * Maps one row of the APPLICATIONS table, keyed by issuer and application ID, onto typed
 * properties and writes it back. The two-key constructor picks Oracle or SQL Server query text by
 * database type, fills the properties from the returned row, then sets -1 where certain columns
 * are null. Add and Update split the packed origin key into issuer and product, turn unset markers
 * into nulls through MethodIsNull or MethodIsNull2, and also write the matching
 * EXTERNALAPPLICATIONS row. Other methods list active applications and manage provider links,
 * while each ADD, Get and GetBound trio rewrites or reads one link table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OracleClient;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each CrossReference attribute names an ADD, a Get and a GetBound method of this class as
    /// plain strings. The compiler does not check these strings, so renaming one of those methods
    /// without changing the matching string leaves the attribute pointing at a name that no longer
    /// exists.
    /// </summary>
    [Serializable()]
    [ClassDetails("Aplicação", new String[] { "ApplicationString", 
                                              "ApplicationVersions", 
                                              "CardTemplateXApplications", 
                                              "CardTypesxApplications", 
                                              "CardTypesXAppsSectors" ,
                                              "AppsXDeviceTypesXValidatorActions"})]
    [Attributes.CrossReference("Ações do Validador", "ADDValidatorAction", "GetValidatorAction", "GetBoundValidatorAction")]
    [Attributes.CrossReference("Condições do Validador", "ADDValidatorConditions", "GetValidatorConditions", "GetBoundValidatorConditions")]
    [Attributes.CrossReference("Estados do Validador", "ADDValidatorStates", "GetValidatorStates", "GetBoundValidatorStates")]
    [Attributes.CrossReference("Desenho do Cartão", "ADDCardDesign", "GetCardDesign", "GetBoundCardDesign")]
    [Attributes.CrossReference("Empresas", "ADDTransportProvider", "GetTransportProvider", "GetBoundTransportProvider")]
    [Attributes.CrossReference("Tipos Usuários", "ADDUserTypes", "GetUserTypes", "GetBoundUserTypes")]
    [Attributes.CrossReference("Exceções de Linhas", "ADDLinemt", "GetLinemt", "GetBoundLinemt")]
    [Attributes.CrossReference("Modo de Operação", "ADDDeviceOperationMode", "GetDeviceOperationMode", "GetBoundDeviceOperationMode")]
    [ParameterSql]
    public sealed class Application : Base.Object
    {
        #region Constants
        // Public query template. The {0} slot sits between FROM and ORDER BY and takes text
        // supplied by the caller, such as a WHERE clause. With an empty string it returns the ID,
        // short description and issuer of every application, sorted by short description.
        public const String CONST_ApplicationInfo_Reduced = @"SELECT APP_ID, APP_DESCSHORT, ISS_ID
                                                               FROM APPLICATIONS 
                                                               {0} 
                                                                ORDER BY APP_DESCSHORT";

        // Reads only the six columns that ValidatorFieldsNull tests for null. The >>APP_ID and
        // >>ISS_ID markers are bound by name to the fields added to the SelectCommand, the same
        // marker form the other query constants here use.
        private const String QUERYVALIDATORFIELDSNULL = "select SF_ID,VDM_CODE,MA_ID,SAG_ID,APP_DISPID2,SF_ID_INTEGRATION from applications where app_id = >>APP_ID and iss_id = >>ISS_ID ";
        
        // Each of these eight DELETE statements removes every link row of one application from one
        // link table. The ADD methods run them through SqlQuery inside their transaction with
        // APP_ID and ISS_ID as parameters, so one run affects exactly one issuer and application
        // pair.
        private const String QUERYADDVALIDATORDELETE = " DELETE FROM APPSXVALIDATORACTIONS WHERE ISS_ID = >>ISS_ID  AND APP_ID = >>APP_ID ";
        private const String QUERYAPPSXVALIDATORCONDITIONS = " DELETE FROM APPSXVALIDATORCONDITIONS WHERE ISS_ID = >>ISS_ID  AND APP_ID = >>APP_ID ";
        private const String QUERYAPPSXDEVICEOPERATIONMODE = " DELETE FROM APPSXDEVICEOPERATIONMODE WHERE ISS_ID = >>ISS_ID  AND APP_ID = >>APP_ID ";
        private const String QUERYValidatorstatesxapps = " DELETE FROM Validatorstatesxapps WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";
        private const String QUERYCARDDESIGNXAPPLICATIONS = " DELETE FROM CARDDESIGNXAPPLICATIONS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";
        private const String QUERYTRANSPORTPROVIDERSXAPPS = " DELETE FROM TRANSPORTPROVIDERSXAPPS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";
        private const String QUERYUSERTYPESXAPPLICATIONS = " DELETE FROM USERTYPESXAPPLICATIONS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";
        private const String QUERYAPPLICATIONSXLINEMT = " DELETE FROM APPLICATIONSXLINEMT WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";


        #region Oracle
        // APP_ID_ORIG comes back packed: the origin issuer left-padded to three digits, then the
        // origin product left-padded to five, cast to a number. Issuer 12 and product 42 give
        // '012' || '00042' = '01200042', which the cast turns into 1200042 because the leading
        // zero is lost. lpad also cuts a longer value down to the given width. Add, Update and the
        // ISS_ID_ORIG setter rely on this layout when they split the key again.
        private const string QUERYORACLE = @"SELECT APP_ID,
                                                    ISS_ID,
                                                    ISS_ID_ORIG,
                                                    Cast(lpad(CAST(ISS_ID_ORIG AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID_ORIG AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID_ORIG,
                                                    SF_ID,
                                                    MA_ID,
                                                    AF_ID,
                                                    VDM_CODE,
                                                    KT_CODE,
                                                    APP_KID,
                                                    APP_KIDBU,
                                                    APP_STRING,
                                                    APP_DESCSHORT,
                                                    APP_DESCLONG,
                                                    APP_PRIORITY,
                                                    APP_MAXVALUE,
                                                    APP_LIMVALUE,
                                                    APP_PBTIME1,
                                                    APP_PBTIME2,
                                                    APP_TRANSFERTIME,
                                                    APP_TRANSFERQTY,
                                                    APP_EXTUSEVALUE,
                                                    APP_INVALIDPERIOD,
                                                    APP_ALGID,
                                                    APP_FAREGRACEPERIOD,
                                                    APP_UPDATEABLE,
                                                    APP_CHECKVALDATE,
                                                    APP_EXPDATEEXTENSION,
                                                    APP_DISPID2VALSTART,
                                                    APP_DISPID2,
                                                    APP_DISPDIVFCT,
                                                    APP_ITGDISPLAY,
                                                    APP_FARERULE,
                                                    APP_KEYBITMASKA,
                                                    APP_KEYLEVELA,
                                                    APP_KEYBITMASKB,
                                                    APP_KEYLEVELB,
                                                    APP_SECTYPE,
                                                    APP_COUNTERSAMTYPE,
                                                    APP_STATUS,
                                                    APP_REGDATE,
                                                    APP_REGUSER,
                                                    SAG_ID,
                                                    APP_GLOEXPDATE,
                                                    APP_VALQTYDAY,
                                                    APP_NEGATIVEVALUELIMIT,
                                                    APP_EXPQTYDAYS,
                                                    APP_EXPDATEBASE,
                                                    APP_EXPQTYWARNING,
                                                    APP_EXPWARNDISPLAYID,
                                                    APP_EXPDISPLAYID,
                                                    APP_REVALIDATIONPERIOD,
                                                    SF_ID_SWALLOW,
                                                    APP_MAXUSEPERDAYWITHOUTINTEG,
                                                    SF_ID_INTEGRATION
                                               FROM APPLICATIONS  
                                               WHERE iss_id = >>ISS_ID and
                                                     app_id = >>APP_ID 
                                               ORDER BY APP_DESCSHORT";
        #endregion

        #region SQL
        // SQL Server form of the same packing. Replicate adds 3 minus LEN zeros before the issuer
        // and 5 minus LEN zeros before the product, so issuer 12 and product 42 again give
        // '01200042' and the number 1200042. Replicate does not cut a value that is already wider
        // than its slot, so for such values this text and the Oracle text do not give the same
        // number.
        private const string QUERYSQL = @"SELECT APP_ID,
                                                 ISS_ID,
                                                 ISS_ID_ORIG,
                                                 Cast(Replicate('0',3-LEN(ISS_ID_ORIG)) + CAST(ISS_ID_ORIG AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID_ORIG)) + CAST(APP_ID_ORIG AS VARCHAR(20)) as decimal) as APP_ID_ORIG ,
                                                 SF_ID,
                                                 MA_ID,
                                                 AF_ID,
                                                 VDM_CODE,
                                                 KT_CODE,
                                                 APP_KID,
                                                 APP_KIDBU,
                                                 APP_STRING,
                                                 APP_DESCSHORT,
                                                 APP_DESCLONG,
                                                 APP_PRIORITY,
                                                 APP_MAXVALUE,
                                                 APP_LIMVALUE,
                                                 APP_PBTIME1,
                                                 APP_PBTIME2,
                                                 APP_TRANSFERTIME,
                                                 APP_TRANSFERQTY,
                                                 APP_EXTUSEVALUE,
                                                 APP_INVALIDPERIOD,
                                                 APP_ALGID,
                                                 APP_FAREGRACEPERIOD,
                                                 APP_UPDATEABLE,
                                                 APP_CHECKVALDATE,
                                                 APP_EXPDATEEXTENSION,
                                                 APP_DISPID2VALSTART,
                                                 APP_DISPID2,
                                                 APP_DISPDIVFCT,
                                                 APP_ITGDISPLAY,
                                                 APP_FARERULE,
                                                 APP_KEYBITMASKA,
                                                 APP_KEYLEVELA,
                                                 APP_KEYBITMASKB,
                                                 APP_KEYLEVELB,
                                                 APP_SECTYPE,
                                                 APP_COUNTERSAMTYPE,
                                                 APP_STATUS,
                                                 APP_REGDATE,
                                                 APP_REGUSER,
                                                 SAG_ID,
                                                 APP_GLOEXPDATE,
                                                 APP_VALQTYDAY,
                                                 APP_NEGATIVEVALUELIMIT,
                                                 APP_EXPQTYDAYS,
                                                 APP_EXPDATEBASE,
                                                 APP_EXPQTYWARNING,
                                                 APP_EXPWARNDISPLAYID,
                                                 APP_EXPDISPLAYID,
                                                 APP_REVALIDATIONPERIOD,
                                                 SF_ID_SWALLOW,
                                                 APP_MAXUSEPERDAYWITHOUTINTEG,
                                                 SF_ID_INTEGRATION
                                            FROM APPLICATIONS  
                                            WHERE iss_id = >>ISS_ID and
                                                  app_id = >>APP_ID 
                                            ORDER BY APP_DESCSHORT";
        #endregion

        // Counts link rows for one provider, provider type, issuer and application, whatever their
        // PRVPRVTAPP_STATUS. AddToProvider uses the count to choose between insert and update, and
        // AppXProviderExist returns true for any count above zero, so a link marked inactive still
        // counts as existing.
        private const String QUERYCOUNT = "SELECT COUNT(1) FROM PROVXPROVTYPESXAPPS WHERE PRV_ID = >>PRV_ID AND PRVT_CODE = >>PRVT_CODE " +
                                             " AND ISS_ID = >>ISS_ID " +
                                             " AND APP_ID = >>APP_ID";
        
        // Lists active applications linked to one provider and provider type, with the issuer's
        // short name. Only APP_STATUS is filtered. The link row's own status is not tested, so
        // links that RemoveFromProvider marked inactive still match. List(decimal, string) builds
        // the same text inline from literal pieces.
        private const String QUERYAPPLICATIONS = @" SELECT APPLICATIONS.APP_ID,
                                                            APPLICATIONS.ISS_ID,
                                                            APP_DESCSHORT,
                                                            ISS_DESCSHORT 
                                                       FROM APPLICATIONS 
                                                      INNER JOIN PROVXPROVTYPESXAPPS ON APPLICATIONS.ISS_ID = PROVXPROVTYPESXAPPS.ISS_ID
                                                      AND APPLICATIONS.APP_ID = PROVXPROVTYPESXAPPS.APP_ID
                                                                                          
                                                      INNER JOIN ISSUERS ON APPLICATIONS.ISS_ID = ISSUERS.ISS_ID
                                                      WHERE APP_STATUS = 'A'
                                                        AND PROVXPROVTYPESXAPPS.PRV_ID = >>PRV_ID
                                                        AND PROVXPROVTYPESXAPPS.PRVT_CODE = >>PRVT_CODE ";

        // Returns the applications of one status with their issuer's short name and an APP label
        // built from ID and short description. List and ActiveList fill >>APP_STATUS by plain text
        // replacement with the quoted literal 'A' rather than by binding a parameter.
        private const String QUERYSTATUS = @"SELECT APP_ID,
                                                    APPLICATIONS.ISS_ID,
                                                    APP_DESCSHORT,
                                                    ISS_DESCSHORT,
                                                    APP_ID || ' - ' || APP_DESCSHORT AS APP
                                               FROM APPLICATIONS 
                                              INNER JOIN ISSUERS ON APPLICATIONS.ISS_ID = ISSUERS.ISS_ID
                                              WHERE APP_STATUS = >>APP_STATUS";

        private const string QUERYISATTENDANT = @"SELECT COUNT(APP_ID)
                                                    FROM APPLICATIONS
                                                   WHERE AF_ID IN (8,31)
                                                     AND ISS_ID = >>ISS_ID
                                                     AND APP_ID = >>APP_ID";
        #endregion

        #region Atributos
        // Backing fields for the properties at the end of the class. For decimal fields that the
        // table may leave null, 0 and -1 stand for "not set". Build and ValidatorFieldsNull put
        // these markers in on load, and MethodIsNull turns them back into nulls when Add or Update
        // writes the row.
        private decimal _ISS_ID;
        private decimal _APP_ID;
        // These two change meaning over the object's life. After a load, _APP_ID_ORIG holds the
        // packed eight-digit origin key from the query. Add and Update then overwrite it with the
        // five-digit product part and put the three-digit issuer part into _ISS_ID_ORIG before
        // writing.
        private decimal _ISS_ID_ORIG;
        private decimal _APP_ID_ORIG;
        private decimal _SF_ID;
        private decimal _SF_ID_SWALLOW;
        private decimal _MA_ID;
        private decimal _AF_ID;
        private decimal _VDM_CODE;
        private String _KT_CODE;
        private decimal _APP_KID;
        private decimal _APP_KIDBU;
        private String _APP_STRING;
        private String _APP_DESCSHORT;
        private String _APP_DESCLONG;
        private decimal _APP_PRIORITY;
        private decimal _APP_MAXVALUE;
        private decimal _APP_LIMVALUE;
        private decimal _APP_PBTIME1;
        private decimal _APP_PBTIME2;
        private decimal _APP_TRANSFERTIME;
        private decimal _APP_TRANSFERQTY;
        private decimal _APP_EXTUSEVALUE;
        private decimal _APP_INVALIDPERIOD;
        private decimal _APP_ALGID;
        private decimal _APP_FAREGRACEPERIOD;
        private decimal _APP_UPDATEABLE;
        private decimal _APP_CHECKVALDATE;
        private decimal _APP_EXPDATEEXTENSION;
        private decimal _APP_DISPID2VALSTART;
        private decimal _APP_DISPID2;
        private decimal _APP_DISPDIVFCT;
        private decimal _APP_ITGDISPLAY;
        private decimal _APP_FARERULE;
        private decimal _APP_KEYBITMASKA;
        private decimal _APP_KEYLEVELA;
        private decimal _APP_KEYBITMASKB;
        private decimal _APP_KEYLEVELB;
        private decimal _APP_SECTYPE;
        private decimal _APP_COUNTERSAMTYPE;
        private String _APP_STATUS;
        private DateTime _APP_REGDATE;
        private String _APP_REGUSER;
        private decimal _SAG_ID;
        private decimal _APP_GLOEXPDATE;
        private decimal _APP_VALQTYDAY;
        private decimal _APP_NEGATIVEVALUELIMIT;
        private decimal _APP_EXPQTYDAYS;
        private DateTime _APP_EXPDATEBASE;
        private decimal _APP_EXPQTYWARNING;
        private decimal _APP_EXPWARNDISPLAYID;
        private decimal _APP_EXPDISPLAYID;
        private decimal _APP_REVALIDATIONPERIOD;
        // Not a column of APPLICATIONS. It comes from the ISSUERS join of the list queries or from
        // the four-argument constructor, and neither Add nor Update writes it.
        private String _ISS_DESCSHORT;
        // Build takes no argument for this value, so an object made by the long constructor keeps
        // 0 here, and MethodIsNull saves that 0 as null.
        private decimal _APP_MAXUSEPERDAYWITHOUTINTEG;
        private decimal _SF_ID_INTEGRATION;
        #endregion

        #region Construtores
        // Loads one application. Two CreateDatabase calls are made: the first only to read
        // DataBaseType and pick QUERYORACLE or QUERYSQL, the second to run the select. Both
        // queries return the same columns in the same order, with APP_ID_ORIG in its packed form.
        public Application(decimal app_id, decimal iss_id)
        {
            // The SQL text depends on the database type because the origin-key packing uses
            // functions that differ between Oracle and SQL Server.
            SelectCommand sel = new SelectCommand((DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle) ? QUERYORACLE : QUERYSQL);
            sel.Fields.Add("APP_ID", app_id, ItemType.Number);
            sel.Fields.Add("ISS_ID", iss_id, ItemType.Number);

            DataRow dr = sel.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(dr);

            // Must run after ReflectRow, since it reads APP_ID and ISS_ID filled in by that call.
            ValidatorFieldsNull();
        }

        // Fills only the keys and the two short descriptions, matching the four columns the list
        // queries return. Every other field keeps its type default, so Add or Update on such an
        // object would save nulls for most numeric columns, 0 for APP_PRIORITY and
        // DateTime.MinValue for APP_REGDATE.
        public Application(decimal pAPP_ID,
                           decimal pISS_ID,
                           string pAPP_DESCSHORT,
                           string pISS_DESCSHORT)
        {
            _APP_ID = pAPP_ID;
            _ISS_ID = pISS_ID;
            _APP_DESCSHORT = pAPP_DESCSHORT;
            _ISS_DESCSHORT = pISS_DESCSHORT;
        }

        // Takes each column as it comes from a data row. Parameters typed object may carry DBNull,
        // while those typed decimal, String or DateTime are expected to hold real values.
        // Everything is handed unchanged to Build, which applies the defaults and keeps the raw
        // values in Row.
        public Application(decimal pApp_id,
                   decimal pIss_id,
                   object pIss_id_orig,
                   object pApp_id_orig,
                   object pSf_id,
                   object pMa_id,
                   decimal pAf_id,
                   object pVdm_code,
                   object pKt_code,
                   object pApp_kid,
                   object pApp_kidbu,
                   object pApp_string,
                   String pApp_descshort,
                   String pApp_desclong,
                   decimal pApp_priority,
                   object pApp_maxvalue,
                   object pApp_limvalue,
                   object pApp_pbtime1,
                   object pApp_pbtime2,
                   object pApp_transfertime,
                   object pApp_transferqty,
                   object pApp_extusevalue,
                   object pApp_invalidperiod,
                   object pApp_algid,
                   object pApp_faregraceperiod,
                   object pApp_updateable,
                   object pApp_checkvaldate,
                   object pApp_expdateextension,
                   object pApp_dispid2valstart,
                   object pApp_dispid2,
                   object pApp_dispdivfct,
                   object pApp_itgdisplay,
                   object pApp_farerule,
                   object pApp_keybitmaska,
                   object pApp_keylevela,
                   object pApp_keybitmaskb,
                   object pApp_keylevelb,
                   object pApp_sectype,
                   object pApp_countersamtype,
                   String pApp_status,
                   DateTime pApp_regdate,
                   String pApp_reguser,
                   object pSag_id,
                   object pApp_gloexpdate,
                   object pApp_valqtyday,
                   object pApp_negativevaluelimit,
                   object pApp_expqtydays,
                   object pApp_expdatebase,
                   object pApp_expqtywarning,
                   object pApp_expwarndisplayid,
                   object pApp_expdisplayid,
                   object pApp_RevalidationPeriod,
                   object psf_id_swallow,
                   object pSf_id_integration)
        {
            Build(pApp_id,
                  pIss_id,
                  pIss_id_orig,
                  pApp_id_orig,
                  pSf_id,
                  pMa_id,
                  pAf_id,
                  pVdm_code,
                  pKt_code,
                  pApp_kid,
                  pApp_kidbu,
                  pApp_string,
                  pApp_descshort,
                  pApp_desclong,
                  pApp_priority,
                  pApp_maxvalue,
                  pApp_limvalue,
                  pApp_pbtime1,
                  pApp_pbtime2,
                  pApp_transfertime,
                  pApp_transferqty,
                  pApp_extusevalue,
                  pApp_invalidperiod,
                  pApp_algid,
                  pApp_faregraceperiod,
                  pApp_updateable,
                  pApp_checkvaldate,
                  pApp_expdateextension,
                  pApp_dispid2valstart,
                  pApp_dispid2,
                  pApp_dispdivfct,
                  pApp_itgdisplay,
                  pApp_farerule,
                  pApp_keybitmaska,
                  pApp_keylevela,
                  pApp_keybitmaskb,
                  pApp_keylevelb,
                  pApp_sectype,
                  pApp_countersamtype,
                  pApp_status,
                  pApp_regdate,
                  pApp_reguser,
                  pSag_id,
                  pApp_gloexpdate,
                  pApp_valqtyday,
                  pApp_negativevaluelimit,
                  pApp_expqtydays,
                  pApp_expdatebase,
                  pApp_expqtywarning,
                  pApp_expwarndisplayid,
                  pApp_expdisplayid,
                  pApp_RevalidationPeriod,
                  psf_id_swallow,
                  pSf_id_integration);
        }

        // Leaves every field at its type default: 0 for decimals, null for strings and
        // DateTime.MinValue for dates. Properties have to be set before Add or Update. Most of
        // these defaults are saved as nulls, and a string property left null, such as KT_CODE or
        // APP_DESCSHORT, makes the save throw inside MethodIsNull.
        public Application()
        {
        }
        #endregion

        #region Métodos Estáticos
        /// <summary>
        /// Informa se a aplicação não é monetária.
        /// </summary>
        /// <param name="pAPP_ID">Código da Aplicação.</param>
        /// <param name="pISS_ID">Código do Issuer.</param>
        /// <returns>true-Não monetária ou false-Monetária</returns>
        public static bool IsAttendant(decimal pAPP_ID, decimal pISS_ID)
        {
            // COUNT always returns exactly one row, so the result is true only when the
            // application's AF_ID is 8 or 31, which the summary reads as a non-monetary
            // application.
            Transaction tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            SelectCommand sel = new SelectCommand(QUERYISATTENDANT);
            // The parameters are added without an ItemType, unlike most commands in this class, so
            // the type choice is left to SelectCommand.
            sel.Fields.Add("APP_ID", pAPP_ID);
            sel.Fields.Add("ISS_ID", pISS_ID);

            DataRow dr;
            try
            {
                // The read runs inside a transaction that is committed right after it. On any
                // failure the transaction is rolled back and the bare throw passes on the original
                // exception unchanged.
                dr = sel.ReturnDataRow(tran);
                tran.Commit();
            }
            catch
            {
                tran.Rollback();
                throw;
            }

            // A missing row is read as false, the same answer as a count of zero. Any count above
            // zero gives true.
            if (dr != null)
            {
                return (Convert.ToDecimal(dr.ItemArray[0]) > 0);
            }

            return false;
        }

        public static IObject[] List()
        {
            try
            {
                // Only active ("A") applications are listed. The status is a fixed literal put
                // into the text, not a user value.
                return List(typeof(Application), QUERYSTATUS.Replace(">>APP_STATUS", "'A'"));
            }
            catch (Exception err)
            {
                // Failures are wrapped in a plain Exception with a fixed message, and the database
                // error is kept as InnerException. Unlike ActiveList, this method throws rather
                // than returning the error in an OperationResult.
                throw new Exception("Erro ao retornar a lista de aplicações", err);
            }
        }

        // Runs on the caller's transaction and neither commits nor rolls it back. Ending the
        // transaction is left to the caller even when this method catches an error.
        public static OperationResult ActiveList(Transaction pTransaction)
        {
            OperationResult oRetorno = new OperationResult();
            try
            {
                SqlQuery query = new SqlQuery(pTransaction, QUERYSTATUS.Replace(">>APP_STATUS", "'A'"));
                DataTable dt = query.ExecuteDataTable();
                // An empty result leaves ReturnObject unset instead of holding an empty table, so
                // callers must check it for null. Errors are returned in OperationException and
                // are not thrown.
                if (dt.Rows.Count > 0)
                {
                    oRetorno.ReturnObject = dt;
                }
            }
            catch (Exception ex)
            {
                oRetorno.OperationException = new SerializableException(ex);
            }
            return oRetorno;
        }

        // Same active-application list as List(), but built inline from two text pieces and
        // without the combined APP column. Objects from this list carry only keys and short
        // descriptions.
        public static IObject[] ListofValues()
        {
            try
            {
                return List(typeof(Application), @"SELECT APP_ID,
                                                          APPLICATIONS.ISS_ID,
                                                          APP_DESCSHORT,
                                                          ISS_DESCSHORT 
                                                     FROM APPLICATIONS ",
                                                 @"INNER JOIN ISSUERS ON APPLICATIONS.ISS_ID = ISSUERS.ISS_ID 
                                                   WHERE APP_STATUS = 'A'");
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao retornar a lista de aplicações do tipo value", err);
            }
        }

        // Puts the provider filter into the SQL text rather than binding it. pPRV_ID is joined in
        // as a number, and pPRVT_CODE has each single quote doubled before it is wrapped in
        // quotes, so O'X becomes 'O''X'. A null code becomes the empty literal ''. As in
        // QUERYAPPLICATIONS, the link row's own status is not tested.
        public static IObject[] List(decimal pPRV_ID, string pPRVT_CODE)
        {
            try
            {
                return List(typeof(Application), @" SELECT APPLICATIONS.APP_ID,
                                                           APPLICATIONS.ISS_ID,
                                                           APP_DESCSHORT,
                                                           ISS_DESCSHORT 
                                                      FROM APPLICATIONS ",
                                                 @" INNER JOIN PROVXPROVTYPESXAPPS ON APPLICATIONS.ISS_ID = PROVXPROVTYPESXAPPS.ISS_ID ",
                                                 @" AND APPLICATIONS.APP_ID = PROVXPROVTYPESXAPPS.APP_ID ",
                                                 @" INNER JOIN ISSUERS ON APPLICATIONS.ISS_ID = ISSUERS.ISS_ID 
                                                   WHERE APP_STATUS = 'A' ",
                                                 @" AND PROVXPROVTYPESXAPPS.PRV_ID = ",
                                                 pPRV_ID,
                                                 @" AND PROVXPROVTYPESXAPPS.PRVT_CODE = '" + (pPRVT_CODE == null ? null : pPRVT_CODE.Replace("'", "''")) + "'");
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao retornar a lista de aplicações", err);
            }
        }

        public void AddToProvider(decimal pPRV_ID, string pPRVT_CODE, String pREGUSER, Transaction pTransaction)
        {
            // The flag is named the other way round: it becomes false when this method opens its
            // own transaction, and only in that case does the method commit. A transaction passed
            // in by the caller is left open for the caller to commit.
            bool InternalTransaction = true;
            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                InternalTransaction = false;
            }
            try
            {
                // The link is looked up and written with this object's ISS_ID and APP_ID rather
                // than with arguments, so the object's keys must be set before the call. Both the
                // select and the write run on pTransaction.
                SelectCommand query = new SelectCommand(QUERYCOUNT);
                query.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
                query.Fields.Add("PRVT_CODE", pPRVT_CODE, ItemType.String);
                query.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                query.Fields.Add("APP_ID", APP_ID, ItemType.Number);

                // Looks for an existing link first, so calling this twice turns a link that was
                // made inactive back to active instead of inserting a duplicate row.
                decimal qtde = Convert.ToDecimal(query.ReturnScalar(pTransaction));

                if (qtde == 0)
                {
                    // A new link starts active, stamped with DateTime.Now in local time and with
                    // pREGUSER as the registering user.
                    InsertCommand ins = new InsertCommand("PROVXPROVTYPESXAPPS");
                    ins.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
                    ins.Fields.Add("PRVT_CODE", pPRVT_CODE, ItemType.String);
                    ins.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                    ins.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                    ins.Fields.Add("PRVPRVTAPP_STATUS", "A", ItemType.String);
                    ins.Fields.Add("PRVPRVTAPP_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("PRVPRVTAPP_REGUSER", pREGUSER, ItemType.String);
                    ins.Execute(pTransaction);
                }
                else
                {
                    UpdateCommand upd = new UpdateCommand("PROVXPROVTYPESXAPPS");
                    upd.Fields.Add("PRVPRVTAPP_STATUS", "A");
                    // On reactivation the registering user comes from this application's
                    // APP_REGUSER, not from pREGUSER, and the registration date is left unchanged.
                    upd.Fields.Add("PRVPRVTAPP_REGUSER", APP_REGUSER, ItemType.String);
                    // The condition uses the << marker with Conditions, while the select above
                    // uses >> with Fields. In both cases the values are bound by name from the
                    // lists added next to them.
                    upd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVT_CODE = <<PRVT_CODE AND APP_ID = <<APP_ID AND ISS_ID = <<ISS_ID";
                    upd.Conditions.Add("PRV_ID", pPRV_ID, ItemType.Number);
                    upd.Conditions.Add("PRVT_CODE", pPRVT_CODE, ItemType.String);
                    upd.Conditions.Add("APP_ID", APP_ID, ItemType.Number);
                    upd.Conditions.Add("ISS_ID", ISS_ID, ItemType.Number);
                    upd.Execute(pTransaction);
                }

                if (!InternalTransaction)
                {
                    pTransaction.Commit();
                }
            }
            catch (Exception err)
            {
                // Rolls back even when the caller owns the transaction, which also undoes the
                // caller's earlier work in that transaction.
                pTransaction.Rollback();
                throw new CYREVIAException("Erro ao inserir uma aplicação para um provider", err);
            }
        }

        // Instance method that uses only its arguments and never this object's keys. It runs on a
        // fresh connection outside any transaction and answers true for any matching link, active
        // or inactive.
        public bool AppXProviderExist(decimal pPRV_ID, string pPRVT_CODE, decimal pISS_ID, decimal pAPP_ID)
        {
            try
            {
                SelectCommand query = new SelectCommand(QUERYCOUNT);
                query.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
                query.Fields.Add("PRVT_CODE", pPRVT_CODE, ItemType.String);
                query.Fields.Add("ISS_ID", pISS_ID, ItemType.Number);
                query.Fields.Add("APP_ID", pAPP_ID, ItemType.Number);

                decimal qtde = Convert.ToDecimal(query.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (qtde == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        // Static because it needs no application key: it acts on all links of one provider and
        // provider type. The transaction handling follows AddToProvider, so a caller's transaction
        // is left open and one opened here is committed.
        public static void RemoveFromProvider(decimal pPRV_ID, string pPRVT_CODE, String pREGUSER, Transaction pTransaction)
        {
            bool InternalTransaction = true;
            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                InternalTransaction = false;
            }

            try
            {
                // Marks every application linked to the provider as inactive ("I") instead of
                // deleting the rows, so AddToProvider can later bring a link back.
                UpdateCommand upd = new UpdateCommand("PROVXPROVTYPESXAPPS");
                // Zero matching rows is not an error; the update changes nothing and the commit
                // still runs. PRVPRVTAPP_REGDATE is not touched, so each link keeps the date of
                // its first insert while its user changes to pREGUSER.
                upd.Condition = " WHERE PRV_ID = <<PRV_ID AND PRVT_CODE = <<PRVT_CODE";
                upd.Fields.Add("PRVPRVTAPP_STATUS", "I", ItemType.String);
                upd.Fields.Add("PRVPRVTAPP_REGUSER", pREGUSER, ItemType.String);
                upd.Conditions.Add("PRV_ID", pPRV_ID, ItemType.Number);
                upd.Conditions.Add("PRVT_CODE", pPRVT_CODE, ItemType.String);
                // This update runs on pTransaction, so the commit or rollback below covers it.
                upd.Execute(pTransaction);

                if (!InternalTransaction)
                {
                    pTransaction.Commit();
                }

            }
            catch (Exception err)
            {
                pTransaction.Rollback();
                throw new CYREVIAException("Erro ao remover as aplicações de um provider", err);
            }

        }
        #endregion

        // Copies raw column values into the properties and replaces DBNull with a per-column
        // default: -1 for SF_ID, MA_ID, VDM_CODE, APP_DISPID2 and APP_SECTYPE, the text "-1" for
        // KT_CODE, an empty string for APP_STRING, the current time for APP_EXPDATEBASE and 0 for
        // most other numbers. The origin pair falls back to the object's own keys. MethodIsNull
        // saves both 0 and -1 decimals as null, so the choice between them shows only in the
        // property values.
        public void Build(decimal pApp_id,
                          decimal pIss_id,
                          object pIss_id_orig,
                          object pApp_id_orig,
                          object pSf_id,
                          object pMa_id,
                          decimal pAf_id,
                          object pVdm_code,
                          object pKt_code,
                          object pApp_kid,
                          object pApp_kidbu,
                          object pApp_string,
                          String pApp_descshort,
                          String pApp_desclong,
                          decimal pApp_priority,
                          object pApp_maxvalue,
                          object pApp_limvalue,
                          object pApp_pbtime1,
                          object pApp_pbtime2,
                          object pApp_transfertime,
                          object pApp_transferqty,
                          object pApp_extusevalue,
                          object pApp_invalidperiod,
                          object pApp_algid,
                          object pApp_faregraceperiod,
                          object pApp_updateable,
                          object pApp_checkvaldate,
                          object pApp_expdateextension,
                          object pApp_dispid2valstart,
                          object pApp_dispid2,
                          object pApp_dispdivfct,
                          object pApp_itgdisplay,
                          object pApp_farerule,
                          object pApp_keybitmaska,
                          object pApp_keylevela,
                          object pApp_keybitmaskb,
                          object pApp_keylevelb,
                          object pApp_sectype,
                          object pApp_countersamtype,
                          String pApp_status,
                          DateTime pApp_regdate,
                          String pApp_reguser,
                          object pSag_id,
                          object pApp_gloexpdate,
                          object pApp_valqtyday,
                          object pApp_negativevaluelimit,
                          object pApp_expqtydays,
                          object pApp_expdatebase,
                          object pApp_expqtywarning,
                          object pApp_expwarndisplayid,
                          object pApp_expdisplayid,
                          object pApp_RevalidationPeriod,
                          object psf_id_swallow,
                          object pSf_id_integration)
        {
            #region PreenchimentoDasPropriedades
            // ISS_ID is set before ISS_ID_ORIG, and ISS_ID_ORIG before APP_ID_ORIG. The
            // ISS_ID_ORIG setter reads _APP_ID_ORIG, which here still holds its earlier value. On
            // a new object that value is 0, whose one-character text makes the setter keep the
            // value passed in. On an object that already holds a packed key such as 1200042, the
            // setter would take issuer 12 from that old key instead.
            ISS_ID = pIss_id;
            APP_ID = pApp_id;
            // Build checks DBNull only, so a C# null or any other non-convertible object makes
            // Convert throw here rather than take the default.
            ISS_ID_ORIG = (pIss_id_orig == System.DBNull.Value) ? ISS_ID : Convert.ToDecimal(pIss_id_orig);
            if (pApp_id_orig == System.DBNull.Value)
            {
                // Here APP_ID_ORIG gets the plain product number, not the packed form the queries
                // return. With product 42, a later Add or Update pads 42 to '00000042' and splits
                // it into origin issuer 0, which is saved as null, and origin product 42.
                APP_ID_ORIG = APP_ID;
            }
            else
            {
                // Both a null column and the value -1 fall back to this product's own ID, so an
                // application with no origin points to itself.
                APP_ID_ORIG = (Convert.ToDecimal(pApp_id_orig) == -1) ? APP_ID : Convert.ToDecimal(pApp_id_orig);
            }
            SF_ID = (pSf_id == System.DBNull.Value) ? -1 : Convert.ToDecimal(pSf_id);
            MA_ID = (pMa_id == System.DBNull.Value) ? -1 : Convert.ToDecimal(pMa_id);
            AF_ID = pAf_id;
            VDM_CODE = (pVdm_code == System.DBNull.Value) ? -1 : Convert.ToDecimal(pVdm_code);
            // KT_CODE is a string, and MethodIsNull treats only an empty string as unset. This
            // "-1" default is therefore written back to the table as the text "-1", not as null.
            KT_CODE = (pKt_code == System.DBNull.Value) ? "-1" : Convert.ToString(pKt_code);
            APP_KID = (pApp_kid == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_kid);
            APP_KIDBU = (pApp_kidbu == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_kidbu);
            // The empty default matches Add and Update, which also write "" for APP_STRING instead
            // of passing it through MethodIsNull.
            APP_STRING = (pApp_string == System.DBNull.Value) ? "" : Convert.ToString(pApp_string);
            APP_DESCSHORT = pApp_descshort;
            APP_DESCLONG = pApp_desclong;
            APP_PRIORITY = pApp_priority;
            APP_MAXVALUE = (pApp_maxvalue == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_maxvalue);
            APP_LIMVALUE = (pApp_limvalue == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_limvalue);
            APP_PBTIME1 = (pApp_pbtime1 == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_pbtime1);
            APP_PBTIME2 = (pApp_pbtime2 == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_pbtime2);
            APP_TRANSFERTIME = (pApp_transfertime == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_transfertime);
            APP_TRANSFERQTY = (pApp_transferqty == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_transferqty);
            APP_EXTUSEVALUE = (pApp_extusevalue == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_extusevalue);
            APP_INVALIDPERIOD = (pApp_invalidperiod == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_invalidperiod);
            APP_ALGID = (pApp_algid == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_algid);
            APP_FAREGRACEPERIOD = (pApp_faregraceperiod == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_faregraceperiod);
            APP_UPDATEABLE = (pApp_updateable == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_updateable);
            APP_CHECKVALDATE = (pApp_checkvaldate == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_checkvaldate);
            APP_EXPDATEEXTENSION = (pApp_expdateextension == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_expdateextension);
            APP_DISPID2VALSTART = (pApp_dispid2valstart == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_dispid2valstart);
            APP_DISPID2 = (pApp_dispid2 == System.DBNull.Value) ? -1 : Convert.ToDecimal(pApp_dispid2);
            APP_DISPDIVFCT = (pApp_dispdivfct == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_dispdivfct);
            APP_ITGDISPLAY = (pApp_itgdisplay == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_itgdisplay);
            APP_FARERULE = (pApp_farerule == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_farerule);
            APP_KEYBITMASKA = (pApp_keybitmaska == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_keybitmaska);
            APP_KEYLEVELA = (pApp_keylevela == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_keylevela);
            APP_KEYBITMASKB = (pApp_keybitmaskb == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_keybitmaskb);
            APP_KEYLEVELB = (pApp_keylevelb == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_keylevelb);
            APP_SECTYPE = (pApp_sectype == System.DBNull.Value) ? -1 : Convert.ToDecimal(pApp_sectype);
            APP_COUNTERSAMTYPE = (pApp_countersamtype == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_countersamtype);
            APP_STATUS = pApp_status;
            APP_REGDATE = pApp_regdate;
            APP_REGUSER = pApp_reguser;
            SAG_ID = (pSag_id == System.DBNull.Value) ? 0 : Convert.ToDecimal(pSag_id);
            APP_GLOEXPDATE = (pApp_gloexpdate == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_gloexpdate);
            APP_VALQTYDAY = (pApp_valqtyday == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_valqtyday);
            APP_NEGATIVEVALUELIMIT = (pApp_negativevaluelimit == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_negativevaluelimit);
            APP_EXPQTYDAYS = (pApp_expqtydays == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_expqtydays);
            // A null expiry base date becomes the current time, and MethodIsNull will then write
            // that time back on the next save.
            APP_EXPDATEBASE = (pApp_expdatebase == System.DBNull.Value) ? DateTime.Now : Convert.ToDateTime(pApp_expdatebase);
            APP_EXPQTYWARNING = (pApp_expqtywarning == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_expqtywarning);
            APP_EXPWARNDISPLAYID = (pApp_expwarndisplayid == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_expwarndisplayid);
            APP_EXPDISPLAYID = (pApp_expdisplayid == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_expdisplayid);
            APP_REVALIDATIONPERIOD = (pApp_RevalidationPeriod == System.DBNull.Value) ? 0 : Convert.ToDecimal(pApp_RevalidationPeriod);
            // Convert.ToDecimal(0) is just 0m. SF_ID_SWALLOW and SF_ID_INTEGRATION both default to
            // 0 here, although ValidatorFieldsNull sets -1 for a null SF_ID_INTEGRATION.
            SF_ID_SWALLOW = (psf_id_swallow == System.DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(psf_id_swallow);
            SF_ID_INTEGRATION = (pSf_id_integration == System.DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pSf_id_integration);
            #endregion

            // The row is built from the raw arguments, DBNull included, not from the defaulted
            // property values set above, so the row and the properties can disagree for any null
            // column.
            BuildRow(Row, new object[]{pApp_id,
                                        pIss_id,
                                        pIss_id_orig,
                                        pApp_id_orig,
                                        pSf_id,
                                        pMa_id,
                                        pAf_id,
                                        pVdm_code,
                                        pKt_code,
                                        pApp_kid,
                                        pApp_kidbu,
                                        pApp_string,
                                        pApp_descshort,
                                        pApp_desclong,
                                        pApp_priority,
                                        pApp_maxvalue,
                                        pApp_limvalue,
                                        pApp_pbtime1,
                                        pApp_pbtime2,
                                        pApp_transfertime,
                                        pApp_transferqty,
                                        pApp_extusevalue,
                                        pApp_invalidperiod,
                                        pApp_algid,
                                        pApp_faregraceperiod,
                                        pApp_updateable,
                                        pApp_checkvaldate,
                                        pApp_expdateextension,
                                        pApp_dispid2valstart,
                                        pApp_dispid2,
                                        pApp_dispdivfct,
                                        pApp_itgdisplay,
                                        pApp_farerule,
                                        pApp_keybitmaska,
                                        pApp_keylevela,
                                        pApp_keybitmaskb,
                                        pApp_keylevelb,
                                        pApp_sectype,
                                        pApp_countersamtype,
                                        pApp_status,
                                        pApp_regdate,
                                        pApp_reguser,
                                        pSag_id,
                                        pApp_gloexpdate,
                                        pApp_valqtyday,
                                        pApp_negativevaluelimit,
                                        pApp_expqtydays,
                                        pApp_expdatebase,
                                        pApp_expqtywarning,
                                        pApp_expwarndisplayid,
                                        pApp_expdisplayid,
                                        pApp_RevalidationPeriod,
                                        psf_id_swallow,
                                        pSf_id_integration});
        }

        // Inserts this object as a new APPLICATIONS row, then inserts its EXTERNALAPPLICATIONS
        // row. The origin split changes ISS_ID_ORIG and APP_ID_ORIG on the object itself, so a
        // second Add or Update on the same object splits the already unpacked product again.
        // Product 42 becomes '00000042', which gives origin issuer 0 and product 42.
        public void Add()
        {
            #region Insert
            try
            {
                // -1 marks "no origin". Such a value skips unpacking and reaches MethodIsNull2,
                // which writes -1 as a database null.
                if (APP_ID_ORIG !=  -1)
                {
                    // APP_ID_ORIG holds issuer and product packed as eight digits: three for the
                    // issuer, five for the product. PadLeftApp_id restores lost leading zeros
                    // before slicing, so 1200042 becomes "01200042", giving ISS_ID_ORIG 12 and
                    // APP_ID_ORIG 42. Both assignments read the packed value, so the issuer must
                    // be sliced before APP_ID_ORIG is overwritten with the product part.
                    decimal apporg = Convert.ToDecimal(PadLeftApp_id(APP_ID_ORIG.ToString()).Substring(3, 5));
                    // While _APP_ID_ORIG is still packed, the ISS_ID_ORIG setter ignores this
                    // argument and recomputes the issuer from the packed key. For seven- and
                    // eight-digit keys that gives the same digits as the slice. For a short value
                    // such as 42, the setter keeps the sliced issuer, here 0.
                    ISS_ID_ORIG = Convert.ToDecimal(PadLeftApp_id(APP_ID_ORIG.ToString()).Substring(0, 3));
                    APP_ID_ORIG = apporg;
                }

                InsertCommand sql = new InsertCommand("APPLICATIONS");


                // The keys go in as they are, without MethodIsNull, so they are never turned into
                // nulls.
                sql.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                sql.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                // ISS_ID_ORIG goes through MethodIsNull, so an origin issuer of 0, as produced
                // from a short unpacked key, is saved as null. The product beside it goes through
                // MethodIsNull2 and keeps a 0.
                sql.Fields.Add("ISS_ID_ORIG", MethodIsNull(ISS_ID_ORIG), ItemType.Number);
                sql.Fields.Add("APP_ID_ORIG", MethodIsNull2(APP_ID_ORIG), ItemType.Number);
                sql.Fields.Add("SF_ID", MethodIsNull(SF_ID), ItemType.Number);
                sql.Fields.Add("SF_ID_SWALLOW", MethodIsNull(SF_ID_SWALLOW), ItemType.Number);
                sql.Fields.Add("MA_ID", MethodIsNull(MA_ID), ItemType.Number);
                sql.Fields.Add("AF_ID", MethodIsNull(AF_ID), ItemType.Number);
                sql.Fields.Add("VDM_CODE", MethodIsNull(VDM_CODE), ItemType.Number);
                sql.Fields.Add("KT_CODE", MethodIsNull(KT_CODE), ItemType.String);
                sql.Fields.Add("APP_KID", MethodIsNull(APP_KID), ItemType.Number);
                sql.Fields.Add("APP_KIDBU", MethodIsNull(APP_KIDBU), ItemType.Number);
                // An unset text is written as an empty string rather than null, unlike the other
                // string fields, which go through MethodIsNull.
                sql.Fields.Add("APP_STRING", (APP_STRING == null)?"":APP_STRING, ItemType.String);
                sql.Fields.Add("APP_DESCSHORT", MethodIsNull(APP_DESCSHORT), ItemType.String);
                sql.Fields.Add("APP_DESCLONG", MethodIsNull(APP_DESCLONG), ItemType.String);
                // APP_PRIORITY bypasses MethodIsNull, so a priority of 0 is stored as 0 rather
                // than null. It is also typed decimal in Build, so it never arrives as DBNull.
                sql.Fields.Add("APP_PRIORITY", APP_PRIORITY, ItemType.Number);
                sql.Fields.Add("APP_MAXVALUE", MethodIsNull(APP_MAXVALUE), ItemType.Number);
                sql.Fields.Add("APP_LIMVALUE", MethodIsNull(APP_LIMVALUE), ItemType.Number);
                sql.Fields.Add("APP_PBTIME1", MethodIsNull(APP_PBTIME1), ItemType.Number);
                sql.Fields.Add("APP_PBTIME2", MethodIsNull(APP_PBTIME2), ItemType.Number);
                sql.Fields.Add("APP_TRANSFERTIME", MethodIsNull(APP_TRANSFERTIME), ItemType.Number);
                sql.Fields.Add("APP_TRANSFERQTY", MethodIsNull(APP_TRANSFERQTY), ItemType.Number);
                sql.Fields.Add("APP_EXTUSEVALUE", MethodIsNull(APP_EXTUSEVALUE), ItemType.Number);
                sql.Fields.Add("APP_INVALIDPERIOD", MethodIsNull(APP_INVALIDPERIOD), ItemType.Number);
                sql.Fields.Add("APP_ALGID", MethodIsNull(APP_ALGID), ItemType.Number);
                sql.Fields.Add("APP_FAREGRACEPERIOD", MethodIsNull(APP_FAREGRACEPERIOD), ItemType.Number);
                sql.Fields.Add("APP_UPDATEABLE", MethodIsNull(APP_UPDATEABLE), ItemType.Number);
                sql.Fields.Add("APP_CHECKVALDATE", MethodIsNull(APP_CHECKVALDATE), ItemType.Number);
                sql.Fields.Add("APP_EXPDATEEXTENSION", MethodIsNull(APP_EXPDATEEXTENSION), ItemType.Number);
                sql.Fields.Add("APP_DISPID2VALSTART", MethodIsNull(APP_DISPID2VALSTART), ItemType.Number);
                sql.Fields.Add("APP_DISPID2", MethodIsNull(APP_DISPID2), ItemType.Number);
                sql.Fields.Add("APP_DISPDIVFCT", MethodIsNull(APP_DISPDIVFCT), ItemType.Number);
                sql.Fields.Add("APP_ITGDISPLAY", MethodIsNull(APP_ITGDISPLAY), ItemType.Number);
                sql.Fields.Add("APP_FARERULE", MethodIsNull(APP_FARERULE), ItemType.Number);
                sql.Fields.Add("APP_KEYBITMASKA", MethodIsNull(APP_KEYBITMASKA), ItemType.Number);
                sql.Fields.Add("APP_KEYLEVELA", MethodIsNull(APP_KEYLEVELA), ItemType.Number);
                sql.Fields.Add("APP_KEYBITMASKB", MethodIsNull(APP_KEYBITMASKB), ItemType.Number);
                sql.Fields.Add("APP_KEYLEVELB", MethodIsNull(APP_KEYLEVELB), ItemType.Number);
                sql.Fields.Add("APP_SECTYPE", MethodIsNull(APP_SECTYPE), ItemType.Number);
                sql.Fields.Add("APP_COUNTERSAMTYPE", MethodIsNull(APP_COUNTERSAMTYPE), ItemType.Number);
                sql.Fields.Add("APP_STATUS", MethodIsNull(APP_STATUS), ItemType.String);
                // APP_REGDATE is passed straight through as a DateTime. An object whose date was
                // never set therefore sends DateTime.MinValue rather than a null.
                sql.Fields.Add("APP_REGDATE", APP_REGDATE, ItemType.Date);
                sql.Fields.Add("APP_REGUSER", MethodIsNull(APP_REGUSER), ItemType.String);
                sql.Fields.Add("SAG_ID", MethodIsNull(SAG_ID), ItemType.Number);
                sql.Fields.Add("APP_GLOEXPDATE", MethodIsNull(APP_GLOEXPDATE), ItemType.Number);
                sql.Fields.Add("APP_VALQTYDAY", MethodIsNull(APP_VALQTYDAY), ItemType.Number);
                sql.Fields.Add("APP_NEGATIVEVALUELIMIT", MethodIsNull(APP_NEGATIVEVALUELIMIT), ItemType.Number);
                sql.Fields.Add("APP_EXPQTYDAYS", MethodIsNull(APP_EXPQTYDAYS), ItemType.Number);
                // APP_EXPDATEBASE goes through MethodIsNull, so it reaches the command as the text
                // of DateTime.ToString, in the current culture's format, tagged ItemType.Date.
                // Only DateTime.MinValue becomes null.
                sql.Fields.Add("APP_EXPDATEBASE", MethodIsNull(APP_EXPDATEBASE), ItemType.Date);
                sql.Fields.Add("APP_EXPQTYWARNING", MethodIsNull(APP_EXPQTYWARNING), ItemType.Number);
                sql.Fields.Add("APP_EXPWARNDISPLAYID", MethodIsNull(APP_EXPWARNDISPLAYID), ItemType.Number);
                sql.Fields.Add("APP_EXPDISPLAYID", MethodIsNull(APP_EXPDISPLAYID), ItemType.Number);
                sql.Fields.Add("APP_REVALIDATIONPERIOD", MethodIsNull(APP_REVALIDATIONPERIOD), ItemType.Number);
                sql.Fields.Add("APP_MAXUSEPERDAYWITHOUTINTEG", MethodIsNull(APP_MAXUSEPERDAYWITHOUTINTEG), ItemType.Number);
                sql.Fields.Add("SF_ID_INTEGRATION", MethodIsNull(SF_ID_INTEGRATION), ItemType.Number);

                sql.Execute(DataBase.Instance.CreateDatabase());

                // Each new application also gets a mirror row in EXTERNALAPPLICATIONS with sort
                // order -1. The two inserts run on separate connections with no shared
                // transaction, so a failure here leaves the APPLICATIONS row in place.
                InsertCommand extapp = new InsertCommand("EXTERNALAPPLICATIONS");
                extapp.Fields.Add("EXTAPP_ISS_ID", ISS_ID, ItemType.Number);
                extapp.Fields.Add("EXTAPP_ID", APP_ID, ItemType.Number);
                // The sort order is written directly rather than through MethodIsNull, so it is
                // stored as -1 and not as null. The EXTERNALAPPLICATIONS row uses the same ISS_ID
                // and APP_ID as the main row.
                extapp.Fields.Add("EXTAPP_SORTORDER", -1, ItemType.Number);
                extapp.Fields.Add("EXTAPP_SF_ID", MethodIsNull(SF_ID), ItemType.Number);
                extapp.Fields.Add("EXTAPP_AF_ID", MethodIsNull(AF_ID), ItemType.Number);
                extapp.Fields.Add("EXTAPP_DESCLONG", MethodIsNull(APP_DESCLONG), ItemType.String);
                extapp.Fields.Add("EXTAPP_STATUS", MethodIsNull(APP_STATUS), ItemType.String);
                extapp.Fields.Add("EXTAPP_REGDATE", APP_REGDATE, ItemType.Date);
                extapp.Fields.Add("EXTAPP_REGUSER", MethodIsNull(APP_REGUSER), ItemType.String);

                extapp.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Both inserts share this one catch. A failure in either is wrapped with the same
                // message, so the message alone does not tell whether the APPLICATIONS row was
                // written.
                throw new Exception("Erro ao adicionar uma Aplicação", ex);
            }
            #endregion
        }

        // Writes every non-key column back to the row matched by APP_ID and ISS_ID, then updates
        // the EXTERNALAPPLICATIONS row with the same keys. The method does not check how many rows
        // each statement changed, and it never inserts a mirror row that is missing.
        public void Update()
        {
            #region Update
            try
            {
                if (APP_ID_ORIG != -1)
                {
                    // Same unpacking as in Add: "01200042" splits into issuer 12 and product 42.
                    // The packed form is what the queries return and the combo box shows, while
                    // the table stores the two parts in separate columns.
                    decimal apporg = Convert.ToDecimal(PadLeftApp_id(APP_ID_ORIG.ToString()).Substring(3, 5));
                    ISS_ID_ORIG = Convert.ToDecimal(PadLeftApp_id(APP_ID_ORIG.ToString()).Substring(0, 3));
                    APP_ID_ORIG = apporg;
                }
                
                UpdateCommand sql = new UpdateCommand("APPLICATIONS");

                sql.Fields.Add("ISS_ID_ORIG", MethodIsNull(ISS_ID_ORIG), ItemType.Number);
                sql.Fields.Add("APP_ID_ORIG", MethodIsNull2(APP_ID_ORIG), ItemType.Number);
                sql.Fields.Add("SF_ID", MethodIsNull(SF_ID), ItemType.Number);
                sql.Fields.Add("SF_ID_SWALLOW", MethodIsNull(SF_ID_SWALLOW), ItemType.Number);
                sql.Fields.Add("MA_ID", MethodIsNull(MA_ID), ItemType.Number);
                sql.Fields.Add("AF_ID", MethodIsNull(AF_ID), ItemType.Number);
                sql.Fields.Add("VDM_CODE", MethodIsNull(VDM_CODE), ItemType.Number);
                sql.Fields.Add("KT_CODE", MethodIsNull(KT_CODE), ItemType.String);
                sql.Fields.Add("APP_KID", MethodIsNull(APP_KID), ItemType.Number);
                sql.Fields.Add("APP_KIDBU", MethodIsNull(APP_KIDBU), ItemType.Number);
                sql.Fields.Add("APP_STRING", (APP_STRING == null)?"":APP_STRING, ItemType.String);
                sql.Fields.Add("APP_DESCSHORT", MethodIsNull(APP_DESCSHORT), ItemType.String);
                sql.Fields.Add("APP_DESCLONG", MethodIsNull(APP_DESCLONG), ItemType.String);
                sql.Fields.Add("APP_PRIORITY", APP_PRIORITY, ItemType.Number);
                sql.Fields.Add("APP_MAXVALUE", MethodIsNull(APP_MAXVALUE), ItemType.Number);
                sql.Fields.Add("APP_LIMVALUE", MethodIsNull(APP_LIMVALUE), ItemType.Number);
                sql.Fields.Add("APP_PBTIME1", MethodIsNull(APP_PBTIME1), ItemType.Number);
                sql.Fields.Add("APP_PBTIME2", MethodIsNull(APP_PBTIME2), ItemType.Number);
                sql.Fields.Add("APP_TRANSFERTIME", MethodIsNull(APP_TRANSFERTIME), ItemType.Number);
                sql.Fields.Add("APP_TRANSFERQTY", MethodIsNull(APP_TRANSFERQTY), ItemType.Number);
                sql.Fields.Add("APP_EXTUSEVALUE", MethodIsNull(APP_EXTUSEVALUE), ItemType.Number);
                sql.Fields.Add("APP_INVALIDPERIOD", MethodIsNull(APP_INVALIDPERIOD), ItemType.Number);
                sql.Fields.Add("APP_ALGID", MethodIsNull(APP_ALGID), ItemType.Number);
                sql.Fields.Add("APP_FAREGRACEPERIOD", MethodIsNull(APP_FAREGRACEPERIOD), ItemType.Number);
                sql.Fields.Add("APP_UPDATEABLE", MethodIsNull(APP_UPDATEABLE), ItemType.Number);
                sql.Fields.Add("APP_CHECKVALDATE", MethodIsNull(APP_CHECKVALDATE), ItemType.Number);
                sql.Fields.Add("APP_EXPDATEEXTENSION", MethodIsNull(APP_EXPDATEEXTENSION), ItemType.Number);
                sql.Fields.Add("APP_DISPID2VALSTART", MethodIsNull(APP_DISPID2VALSTART), ItemType.Number);
                sql.Fields.Add("APP_DISPID2", MethodIsNull(APP_DISPID2), ItemType.Number);
                sql.Fields.Add("APP_DISPDIVFCT", MethodIsNull(APP_DISPDIVFCT), ItemType.Number);
                sql.Fields.Add("APP_ITGDISPLAY", MethodIsNull(APP_ITGDISPLAY), ItemType.Number);
                sql.Fields.Add("APP_FARERULE", MethodIsNull(APP_FARERULE), ItemType.Number);
                sql.Fields.Add("APP_KEYBITMASKA", MethodIsNull(APP_KEYBITMASKA), ItemType.Number);
                sql.Fields.Add("APP_KEYLEVELA", MethodIsNull(APP_KEYLEVELA), ItemType.Number);
                sql.Fields.Add("APP_KEYBITMASKB", MethodIsNull(APP_KEYBITMASKB), ItemType.Number);
                sql.Fields.Add("APP_KEYLEVELB", MethodIsNull(APP_KEYLEVELB), ItemType.Number);
                sql.Fields.Add("APP_SECTYPE", MethodIsNull(APP_SECTYPE), ItemType.Number);
                sql.Fields.Add("APP_COUNTERSAMTYPE", MethodIsNull(APP_COUNTERSAMTYPE), ItemType.Number);
                sql.Fields.Add("APP_STATUS", MethodIsNull(APP_STATUS), ItemType.String);
                sql.Fields.Add("APP_REGDATE", APP_REGDATE, ItemType.Date);
                sql.Fields.Add("APP_REGUSER", MethodIsNull(APP_REGUSER), ItemType.String);
                sql.Fields.Add("SAG_ID", MethodIsNull(SAG_ID), ItemType.Number);
                sql.Fields.Add("APP_GLOEXPDATE", MethodIsNull(APP_GLOEXPDATE), ItemType.Number);
                sql.Fields.Add("APP_VALQTYDAY", MethodIsNull(APP_VALQTYDAY), ItemType.Number);
                sql.Fields.Add("APP_NEGATIVEVALUELIMIT", MethodIsNull(APP_NEGATIVEVALUELIMIT), ItemType.Number);
                sql.Fields.Add("APP_EXPQTYDAYS", MethodIsNull(APP_EXPQTYDAYS), ItemType.Number);
                sql.Fields.Add("APP_EXPDATEBASE", MethodIsNull(APP_EXPDATEBASE), ItemType.Date);
                sql.Fields.Add("APP_EXPQTYWARNING", MethodIsNull(APP_EXPQTYWARNING), ItemType.Number);
                sql.Fields.Add("APP_EXPWARNDISPLAYID", MethodIsNull(APP_EXPWARNDISPLAYID), ItemType.Number);
                sql.Fields.Add("APP_EXPDISPLAYID", MethodIsNull(APP_EXPDISPLAYID), ItemType.Number);
                sql.Fields.Add("APP_REVALIDATIONPERIOD", MethodIsNull(APP_REVALIDATIONPERIOD), ItemType.Number);
                sql.Fields.Add("APP_MAXUSEPERDAYWITHOUTINTEG", MethodIsNull(APP_MAXUSEPERDAYWITHOUTINTEG), ItemType.Number);
                sql.Fields.Add("SF_ID_INTEGRATION", MethodIsNull(SF_ID_INTEGRATION), ItemType.Number);

                // The keys appear only in the condition, so Update cannot change an application's
                // issuer or product number. The condition uses the same >> markers as the queries,
                // bound through Conditions.
                sql.Condition = " WHERE APP_ID = >>APP_ID and ISS_ID = >>ISS_ID";
                sql.Conditions.Add("ISS_ID", ISS_ID, ItemType.Number);
                sql.Conditions.Add("APP_ID", APP_ID, ItemType.Number);

                sql.Execute(DataBase.Instance.CreateDatabase());

                // Keeps the EXTERNALAPPLICATIONS mirror row in step with the main record, and
                // resets its sort order to -1 on every save.
                UpdateCommand extapp = new UpdateCommand("EXTERNALAPPLICATIONS");
                extapp.Fields.Add("EXTAPP_SORTORDER", -1, ItemType.Number);
                extapp.Fields.Add("EXTAPP_SF_ID", MethodIsNull(SF_ID), ItemType.Number);
                extapp.Fields.Add("EXTAPP_AF_ID", MethodIsNull(AF_ID), ItemType.Number);
                extapp.Fields.Add("EXTAPP_DESCLONG", MethodIsNull(APP_DESCLONG), ItemType.String);
                extapp.Fields.Add("EXTAPP_STATUS", MethodIsNull(APP_STATUS), ItemType.String);
                extapp.Fields.Add("EXTAPP_REGDATE", APP_REGDATE, ItemType.Date);
                extapp.Fields.Add("EXTAPP_REGUSER", MethodIsNull(APP_REGUSER), ItemType.String);

                // The mirror row is found by EXTAPP_ISS_ID and EXTAPP_ID, the same pair Add wrote
                // into it.
                extapp.Condition = " WHERE EXTAPP_ISS_ID = >>EXTAPP_ISS_ID AND EXTAPP_ID = >>EXTAPP_ID ";
                extapp.Conditions.Add("EXTAPP_ISS_ID", ISS_ID, ItemType.Number);
                extapp.Conditions.Add("EXTAPP_ID", APP_ID, ItemType.Number);

                extapp.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar uma Aplicação", ex);
            }
            #endregion
        }

        public string MethodIsNull(object pValue)
        {
            // Turns the "not set" markers used by this class into a database null. For decimals
            // both 0 and -1 count as unset, so a real value of 0 can never be stored through this
            // method. Empty strings and DateTime.MinValue are also treated as unset. Any other
            // type gives back the empty string. A null argument throws on GetType.
            string strRetorno = string.Empty;

            if (pValue.GetType() == Type.GetType("System.Decimal"))
            {
                // Worked examples: 5m gives "5", 0m and -1m give null, and -2m gives "-2", because
                // only these two exact markers count as unset.
                if ((decimal)pValue == 0 || (decimal)pValue == -1)
                {
                    strRetorno = null;
                }
                else
                {
                    strRetorno = pValue.ToString();
                }
            }
            else
            {
                if (pValue.GetType() == Type.GetType("System.String"))
                {
                    // A text of spaces is not empty, so it is stored as given.
                    if ((String)pValue == "" || (String)pValue == string.Empty)
                    {
                        strRetorno = null;
                    }
                    else
                    {
                        strRetorno = pValue.ToString();
                    }
                }
                else
                {
                    if (pValue.GetType() == Type.GetType("System.DateTime"))
                    {
                        if ((DateTime)pValue == DateTime.MinValue)
                        {
                            strRetorno = null;
                        }
                        else
                        {
                            strRetorno = pValue.ToString();
                        }
                    }
                }
            }

            return strRetorno;
        }

        public string MethodIsNull2(object pValue)
        {
            // Same as MethodIsNull except that 0 is kept for decimals and only -1 becomes null. It
            // is used for APP_ID_ORIG, where 0 can be a real product number after unpacking.
            string strRetorno = string.Empty;

            if (pValue.GetType() == Type.GetType("System.Decimal"))
            {
                // Worked example: packed key 1200000 pads to '01200000', whose product slice
                // '00000' is 0. Here that 0 is saved as "0", whereas MethodIsNull would have saved
                // it as null.
                if ((decimal)pValue == -1)
                {
                    strRetorno = null;
                }
                else
                {
                    strRetorno = pValue.ToString();
                }
            }
            else
            {
                if (pValue.GetType() == Type.GetType("System.String"))
                {
                    if ((String)pValue == "" || (String)pValue == string.Empty)
                    {
                        strRetorno = null;
                    }
                    else
                    {
                        strRetorno = pValue.ToString();
                    }
                }
                else
                {
                    if (pValue.GetType() == Type.GetType("System.DateTime"))
                    {
                        if ((DateTime)pValue == DateTime.MinValue)
                        {
                            strRetorno = null;
                        }
                        else
                        {
                            strRetorno = pValue.ToString();
                        }
                    }
                }
            }

            return strRetorno;

        }

        // Static string helper. Add and Update call it twice per split, once for each slice, so
        // both slices read the same padded text.
        public static string PadLeftApp_id(string pApp_id)
        {
            // Only widens to eight characters and never cuts, so an input longer than eight digits
            // is left as it is. The later Substring(3, 5) then reads the wrong digits.
            if (pApp_id.Length < 8)
            {
                // '1200042' becomes '01200042' and '42' becomes '00000042'. A null argument throws
                // on Length. A negative value such as '-5' pads to '000000-5'.
                pApp_id = pApp_id.PadLeft(8, '0');
            }

            return pApp_id;
        }

        /// <summary>
        /// Busca os campos da aplicação que estão null na base, atribuindo o valor default -1 para o campo
        /// </summary>
        public void ValidatorFieldsNull()
        {
            // Runs after the load as a second query on its own connection and reads the six
            // columns straight from the table. Where one is null, the property becomes -1,
            // including SAG_ID and SF_ID_INTEGRATION, which Build would set to 0. Both values save
            // as null, so only code that reads the properties sees the difference.
            SelectCommand query = new SelectCommand(QUERYVALIDATORFIELDSNULL);
            query.Fields.Add("APP_ID", APP_ID, ItemType.Number);
            query.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
            DataTable dt = query.ReturnData(DataBase.Instance.CreateDatabase());
            // If no row matches, the loop body never runs and the fields keep whatever ReflectRow
            // gave them.
            foreach (DataRow row in dt.Rows)
            {
                // Each test reads the raw column, so a stored 0 is left as loaded and only a true
                // null becomes -1.
                if (row["SF_ID"] == System.DBNull.Value)
                {
                    SF_ID = -1;
                }
                if (row["VDM_CODE"] == System.DBNull.Value)
                {
                    VDM_CODE = -1;
                }
                if (row["MA_ID"] == System.DBNull.Value)
                {
                    MA_ID = -1;
                }
                if (row["SAG_ID"] == System.DBNull.Value)
                {
                    SAG_ID = -1;
                }
                if (row["APP_DISPID2"] == System.DBNull.Value)
                {
                    APP_DISPID2 = -1;
                }
                if (row["SF_ID_INTEGRATION"] == System.DBNull.Value)
                {
                    SF_ID_INTEGRATION = -1;
                }
            }
        }

        #region Métodos CrossReference
        // Replaces the validator actions bound to an application. The first entry that is not
        // marked for deletion clears every existing link, and each kept entry is then inserted
        // again. An entry marked DELETE also clears all links for that application, not just its
        // own one, so a deletion placed after some inserts removes those inserts too. Everything
        // runs in one transaction, which is rolled back on failure. An empty collection changes
        // nothing.
        public void ADDValidatorAction(CrossReferenceCollection coll)
        {
            // The transaction is opened before the loop, so even an empty collection opens and
            // commits one transaction with no statements in it.
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // cr.ID is the linked action. The application key is read per entry, so a
                    // collection can mix entries for different applications. The single clear
                    // before the first insert then applies only to the application of the first
                    // kept entry.
                    decimal VA_ID = cr.ID;
                    // Inside the loop these locals hide the APP_ID and ISS_ID properties. The IDs
                    // come from the cross reference, with SLAVEID standing in for the issuer, and
                    // not from this instance.
                    decimal APP_ID = cr.MASTERID;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    // Worked example with entries keep 5, keep 7, delete 9, keep 11. Keep 5 clears
                    // all links and inserts 5, and keep 7 inserts 7. Delete 9 clears 5 and 7. Keep
                    // 11 inserts 11 without a clear, because i is already 2, so the table ends
                    // with 11 alone. Two kept entries with the same ID are both inserted; if the
                    // table rejects the second, the whole batch is rolled back.
                    if (DELETE == false)
                    {
                        // i counts inserted rows, so the bulk delete runs once, before the first
                        // insert, and later inserts are not wiped out.
                        if (i == 0)
                        {
                            SqlQuery delete = new SqlQuery(tran, QUERYADDVALIDATORDELETE);
                            delete.AddParameter("APP_ID", APP_ID);
                            delete.AddParameter("ISS_ID", ISS_ID);
                            delete.ExecuteNonQuery();                            
                        }
                        InsertCommand insert = new InsertCommand("APPSXVALIDATORACTIONS");
                        insert.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        insert.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        insert.Fields.Add("VA_ID", VA_ID, ItemType.Number);
                        insert.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery delete = new SqlQuery(tran, QUERYADDVALIDATORDELETE);
                        delete.AddParameter("APP_ID", APP_ID);
                        delete.AddParameter("ISS_ID", ISS_ID);
                        delete.ExecuteNonQuery();                        
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {                
                tran.Rollback();
                throw err;                
            }            
        }

        #region ValidatorAction
        // Lists every active validator action as a choice. Like every Get and GetBound method
        // here, it selects the ID first and the description second.
        public IObject[] GetValidatorAction()
        {
            return List(typeof(CrossReferenceList), "SELECT VA_ID,VA_DESC FROM Validatoractions WHERE VA_STATUS = 'A'");
        }

        // The parameters APP_ID and ISS_ID hide the properties of the same names, so the values
        // passed in select the links, and they are joined into the SQL text as numbers. The joined
        // VALIDATORACTIONS row is not filtered by status, so a link to an inactive action still
        // shows here while GetValidatorAction leaves that action out.
        public IObject[] GetBoundValidatorAction(decimal APP_ID, decimal ISS_ID)
        {
            return List(typeof(CrossReferenceList), "SELECT APPXVA.VA_ID,VA.VA_DESC FROM APPSXVALIDATORACTIONS APPXVA JOIN VALIDATORACTIONS VA ON APPXVA.VA_ID = VA.VA_ID WHERE APPXVA.ISS_ID = " + ISS_ID + " AND APPXVA.APP_ID=" + APP_ID);
        }
        #endregion

        #region ValidatorConditions
        // Same replace-all pattern as ADDValidatorAction, applied to validator conditions: one
        // bulk delete before the first insert, a delete of every link for each entry marked
        // DELETE, and a single transaction.
        public void ADDValidatorConditions(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // VC_ID comes from cr.ID, while APP_ID and ISS_ID are per-entry locals that
                    // hide the properties, the same as in ADDValidatorAction.
                    decimal VC_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery delete = new SqlQuery(tran, QUERYAPPSXVALIDATORCONDITIONS);
                            delete.AddParameter("APP_ID", APP_ID);
                            delete.AddParameter("ISS_ID", ISS_ID);
                            delete.ExecuteNonQuery();
                        }
                        InsertCommand insert = new InsertCommand("APPSXVALIDATORCONDITIONS");
                        insert.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        insert.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        insert.Fields.Add("VC_ID", VC_ID, ItemType.Number);
                        insert.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery delete = new SqlQuery(tran, QUERYAPPSXVALIDATORCONDITIONS);
                        delete.AddParameter("APP_ID", APP_ID);
                        delete.AddParameter("ISS_ID", ISS_ID);
                        delete.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetValidatorConditions()
        {
            return List(typeof(CrossReferenceList), "SELECT VC_ID,VC_DESC FROM ValidatorConditions WHERE VC_STATUS = 'A'");
        }

        public IObject[] GetBoundValidatorConditions(decimal pAPP_ID, decimal pISS_ID)
        {
            // The p-prefixed parameter names hide no property. The conditions are joined without a
            // status filter, unlike GetValidatorConditions.
            return List(typeof(CrossReferenceList), "SELECT APPXVC.VC_ID,VC.VC_DESC FROM APPSXVALIDATORCONDITIONS APPXVC JOIN VALIDATORCONDITIONS VC ON APPXVC.VC_ID = VC.VC_ID WHERE APPXVC.ISS_ID = " + pISS_ID + " AND APPXVC.APP_ID=" + pAPP_ID);
        }
        #endregion

        #region ValidationStates
        // Replace-all pattern for validator states. Each inserted row is marked active and records
        // the registration date and user taken from its cross reference.
        public void ADDValidatorStates(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    decimal VS_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    // REGDATE and REGUSER come from each entry, not from this object or the clock,
                    // so the caller decides what registration data every link row carries.
                    DateTime REGDATE = cr.REGDATE;
                    string REGUSER = cr.REGUSER;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery DEL = new SqlQuery(tran, QUERYValidatorstatesxapps);
                            DEL.AddParameter("APP_ID", APP_ID);
                            DEL.AddParameter("ISS_ID", ISS_ID);
                            DEL.ExecuteNonQuery();
                        }
                        InsertCommand GRAVA = new InsertCommand("Validatorstatesxapps");
                        GRAVA.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        GRAVA.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        GRAVA.Fields.Add("VS_ID", VS_ID, ItemType.Number);
                        // Links are always inserted as active. Removed links are deleted outright,
                        // so this method never leaves inactive rows in the table.
                        GRAVA.Fields.Add("VSAPP_STATUS", "A", ItemType.String);
                        GRAVA.Fields.Add("VSAPP_REGDATE", REGDATE, ItemType.Date);
                        GRAVA.Fields.Add("VSAPP_REGUSER", REGUSER, ItemType.String);
                        GRAVA.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery DEL = new SqlQuery(tran, QUERYValidatorstatesxapps);
                        DEL.AddParameter("APP_ID", APP_ID);
                        DEL.AddParameter("ISS_ID", ISS_ID);
                        DEL.ExecuteNonQuery();
                    }
                }

                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetValidatorStates()
        {
            return List(typeof(CrossReferenceList), "SELECT VS_ID,VS_SHORTDESC FROM ValidatorStates WHERE VS_STATUS = 'A'");
        }

        public IObject[] GetBoundValidatorStates(decimal pAPP_ID, decimal pISS_ID)
        {
            // Both this method and GetValidatorStates use VS_SHORTDESC as the description column.
            return List(typeof(CrossReferenceList), "SELECT APPXVS.VS_ID,VS.VS_SHORTDESC FROM Validatorstatesxapps APPXVS JOIN VALIDATORSTATES VS ON APPXVS.VS_ID = VS.VS_ID WHERE APPXVS.ISS_ID = " + pISS_ID + " AND APPXVS.APP_ID=" + pAPP_ID);
        }
        #endregion

        #region CardDesign
        // Replace-all pattern for card designs, storing active status and the registration data of
        // each entry.
        public void ADDCardDesign(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // CD_ID comes from cr.ID. The registration date and user are taken from each
                    // entry, as for validator states.
                    decimal CD_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    DateTime REGDATE = cr.REGDATE;
                    string REGUSER = cr.REGUSER;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery DEL = new SqlQuery(tran, QUERYCARDDESIGNXAPPLICATIONS);
                            DEL.AddParameter("APP_ID", APP_ID);
                            DEL.AddParameter("ISS_ID", ISS_ID);
                            DEL.ExecuteNonQuery();
                        }
                        InsertCommand GRAVA = new InsertCommand("CARDDESIGNXAPPLICATIONS");
                        GRAVA.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        GRAVA.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        GRAVA.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                        // CDAPP_STATUS is fixed at active, so this method only ever writes active
                        // rows to this table.
                        GRAVA.Fields.Add("CDAPP_STATUS", "A", ItemType.String);
                        GRAVA.Fields.Add("CDAPP_REGDATE", REGDATE, ItemType.Date);
                        GRAVA.Fields.Add("CDAPP_REGUSER", REGUSER, ItemType.String);
                        GRAVA.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery DEL = new SqlQuery(tran, QUERYCARDDESIGNXAPPLICATIONS);
                        DEL.AddParameter("APP_ID", APP_ID);
                        DEL.AddParameter("ISS_ID", ISS_ID);
                        DEL.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetCardDesign()
        {
            return List(typeof(CrossReferenceList), "SELECT CD_ID,CD_DESC FROM CARDDESIGN WHERE CD_STATUS = 'A'");
        }

        public IObject[] GetBoundCardDesign(decimal pAPP_ID, decimal pISS_ID)
        {
            // The numbers are joined into the SQL text. Card designs are joined without a status
            // filter, so a design made inactive still appears as bound.
            return List(typeof(CrossReferenceList), "SELECT APPXCD.CD_ID,CD.CD_DESC FROM CARDDESIGNXAPPLICATIONS APPXCD JOIN CARDDESIGN CD ON APPXCD.CD_ID = CD.CD_ID WHERE APPXCD.ISS_ID = " + pISS_ID + " AND APPXCD.APP_ID=" + pAPP_ID);
        }
        #endregion

        #region TransportProvider
        // Replace-all pattern for transport providers, storing active status and the registration
        // data of each entry.
        public void ADDTransportProvider(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // TP_ID comes from cr.ID. The rest follows ADDCardDesign, using the TPAPP_
                    // columns for status and registration.
                    decimal TP_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    DateTime REGDATE = cr.REGDATE;
                    string REGUSER = cr.REGUSER;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery DEL = new SqlQuery(tran, QUERYTRANSPORTPROVIDERSXAPPS);
                            DEL.AddParameter("APP_ID", APP_ID);
                            DEL.AddParameter("ISS_ID", ISS_ID);
                            DEL.ExecuteNonQuery();
                        }
                        InsertCommand GRAVA = new InsertCommand("TRANSPORTPROVIDERSXAPPS");
                        GRAVA.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        GRAVA.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        GRAVA.Fields.Add("TP_ID", TP_ID, ItemType.Number);
                        GRAVA.Fields.Add("TPAPP_STATUS", "A", ItemType.String);
                        GRAVA.Fields.Add("TPAPP_REGDATE", REGDATE, ItemType.Date);
                        GRAVA.Fields.Add("TPAPP_REGUSER", REGUSER, ItemType.String);
                        GRAVA.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery DEL = new SqlQuery(tran, QUERYTRANSPORTPROVIDERSXAPPS);
                        DEL.AddParameter("APP_ID", APP_ID);
                        DEL.AddParameter("ISS_ID", ISS_ID);
                        DEL.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetTransportProvider()
        {
            return List(typeof(CrossReferenceList), "SELECT TP_ID,TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A'");
        }

        public IObject[] GetBoundTransportProvider(decimal APP_ID, decimal ISS_ID)
        {
            // The parameters APP_ID and ISS_ID hide the properties of the same names, so only the
            // arguments decide which links are listed.
            return List(typeof(CrossReferenceList), "SELECT APPXTP.TP_ID,TP.TP_DESC FROM TRANSPORTPROVIDERSXAPPS APPXTP JOIN TRANSPORTPROVIDERS TP ON APPXTP.TP_ID = TP.TP_ID WHERE APPXTP.ISS_ID = " + ISS_ID + " AND APPXTP.APP_ID=" + APP_ID);
        }
        #endregion

        #region UserTypes
        // Replace-all pattern for user types, with no status or registration columns.
        public void ADDUserTypes(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // UT_ID comes from cr.ID. The entry's REGDATE and REGUSER are not read, since
                    // the link table gets only the three key columns.
                    decimal UT_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery delete = new SqlQuery(tran, QUERYUSERTYPESXAPPLICATIONS);
                            delete.AddParameter("APP_ID", APP_ID);
                            delete.AddParameter("ISS_ID", ISS_ID);
                            delete.ExecuteNonQuery();
                        }
                        InsertCommand insert = new InsertCommand("USERTYPESXAPPLICATIONS");
                        insert.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        insert.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        insert.Fields.Add("UT_ID", UT_ID, ItemType.Number);
                        insert.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery delete = new SqlQuery(tran, QUERYUSERTYPESXAPPLICATIONS);
                        delete.AddParameter("APP_ID", APP_ID);
                        delete.AddParameter("ISS_ID", ISS_ID);
                        delete.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetUserTypes()
        {
            return List(typeof(CrossReferenceList), "SELECT UT_ID,UT_DESC FROM USERTYPES WHERE UT_STATUS = 'A'");
        }

        public IObject[] GetBoundUserTypes(decimal pAPP_ID, decimal pISS_ID)
        {
            // Lists the user types linked to the given application, joined without a status filter
            // on USERTYPES.
            return List(typeof(CrossReferenceList), "SELECT APPXUT.UT_ID,UT.UT_DESC FROM USERTYPESXAPPLICATIONS APPXUT JOIN USERTYPES UT ON APPXUT.UT_ID = UT.UT_ID WHERE APPXUT.ISS_ID = " + pISS_ID + " AND APPXUT.APP_ID=" + pAPP_ID);
        }
        #endregion

        #region Linemt
        // Replace-all pattern for line exceptions. Unlike the other cross references, an empty
        // collection clears every link for this instance's own APP_ID and ISS_ID, so sending
        // nothing means "no line exceptions".
        public void ADDLinemt(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;
                if (coll.Count > 0)
                {
                    foreach (CrossReference cr in coll)
                    {
                        decimal LM_ID = cr.ID;
                        decimal APP_ID = cr.MASTERID;
                        DateTime REGDATE = cr.REGDATE;
                        string REGUSER = cr.REGUSER;
                        bool DELETE = cr.DELETE;
                        decimal ISS_ID = cr.SLAVEID;

                        if (DELETE == false)
                        {
                            if (i == 0)
                            {
                                SqlQuery DEL = new SqlQuery(tran, QUERYAPPLICATIONSXLINEMT);
                                DEL.AddParameter("APP_ID", APP_ID);
                                DEL.AddParameter("ISS_ID", ISS_ID);
                                DEL.ExecuteNonQuery();
                            }
                            InsertCommand GRAVA = new InsertCommand("APPLICATIONSXLINEMT");
                            GRAVA.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                            GRAVA.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                            GRAVA.Fields.Add("LM_ID", LM_ID, ItemType.Number);
                            // Only the registration date and user are stored with each line
                            // exception; this method writes no status column.
                            GRAVA.Fields.Add("APPLM_REGDATE", REGDATE, ItemType.Date);
                            GRAVA.Fields.Add("APPLM_REGUSER", REGUSER, ItemType.String);
                            GRAVA.Execute(tran);
                            i++;
                        }
                        else
                        {
                            SqlQuery DEL = new SqlQuery(tran, QUERYAPPLICATIONSXLINEMT);
                            DEL.AddParameter("APP_ID", APP_ID);
                            DEL.AddParameter("ISS_ID", ISS_ID);
                            DEL.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // With no entry to supply the key, the clear uses this.APP_ID and this.ISS_ID,
                    // so the object must hold the application's keys. On a new object both are 0,
                    // and the delete matches application 0 of issuer 0.
                    SqlQuery DEL = new SqlQuery(tran, QUERYAPPLICATIONSXLINEMT);
                    DEL.AddParameter("APP_ID", this.APP_ID);
                    DEL.AddParameter("ISS_ID", this.ISS_ID);
                    DEL.ExecuteNonQuery();
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        public IObject[] GetLinemt()
        {
            return List(typeof(CrossReferenceList), "SELECT LM_ID,LM_DESC FROM LINEMT WHERE LM_STATUS = 'A'");
        }

        public IObject[] GetBoundLinemt(decimal APP_ID, decimal ISS_ID)
        {
            // The APP_ID and ISS_ID parameters hide the properties. Line exceptions are joined
            // without a status filter, unlike GetLinemt.
            return List(typeof(CrossReferenceList), "SELECT APPXLM.LM_ID,LM.LM_DESC FROM APPLICATIONSXLINEMT APPXLM JOIN LINEMT LM ON APPXLM.LM_ID = LM.LM_ID WHERE APPXLM.ISS_ID = " + ISS_ID + " AND APPXLM.APP_ID=" + APP_ID);
        }
        #endregion

        #region DeviceOperationMode
        /// <summary>
        /// Atualiza os relacionamentos de aplicação com modo de operação do equipamento (dispositivo).
        /// </summary>
        /// <param name="coll">Lista de relacionamentos.</param>
        public void ADDDeviceOperationMode(CrossReferenceCollection coll)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                int i = 0;

                foreach (CrossReference cr in coll)
                {
                    // DVOM_ID comes from cr.ID. As with user types, only the three key columns are
                    // inserted and the entry's registration data is not read.
                    decimal DVOM_ID = cr.ID;
                    decimal APP_ID = cr.MASTERID;
                    bool DELETE = cr.DELETE;
                    decimal ISS_ID = cr.SLAVEID;

                    if (DELETE == false)
                    {
                        if (i == 0)
                        {
                            SqlQuery delete = new SqlQuery(tran, QUERYAPPSXDEVICEOPERATIONMODE);
                            delete.AddParameter("APP_ID", APP_ID);
                            delete.AddParameter("ISS_ID", ISS_ID);
                            delete.ExecuteNonQuery();
                        }
                        InsertCommand insert = new InsertCommand("APPSXDEVICEOPERATIONMODE");
                        insert.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                        insert.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                        insert.Fields.Add("DVOM_ID", DVOM_ID, ItemType.Number);
                        insert.Execute(tran);
                        i++;
                    }
                    else
                    {
                        SqlQuery delete = new SqlQuery(tran, QUERYAPPSXDEVICEOPERATIONMODE);
                        delete.AddParameter("APP_ID", APP_ID);
                        delete.AddParameter("ISS_ID", ISS_ID);
                        delete.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception err)
            {
                tran.Rollback();
                throw err;
            }
        }

        /// <summary>
        /// Lista os modos de operação de equipamentos (dispositivos).
        /// </summary>
        /// <returns>Retorna um CrossReferenceList.</returns>
        public IObject[] GetDeviceOperationMode()
        {
            return List(typeof(CrossReferenceList), "SELECT DVOM_ID, DVOM_DESCRIPTION " +
                                                                "FROM DEVICEOPERATIONMODE WHERE DVOM_STATUS = 'A'");
        }

        /// <summary>
        /// Lista os relacionamentos de modos de operação de equipamentos com as aplicações usadas.
        /// </summary>
        /// <param name="APP_ID">Atributo APP_ID da aplicação do relacionamento.</param>
        /// <param name="ISS_ID">Atributo ISS_ID da aplicação do relacionamento.</param>
        /// <returns>Retorna um CrossReferenceList.</returns>
        public IObject[] GetBoundDeviceOperationMode(decimal APP_ID, decimal ISS_ID)
        {
            // Filters on APP_ID before ISS_ID, the reverse of the other GetBound queries, with the
            // same result. DEVICEOPERATIONMODE rows are joined without a status filter.
            return List(typeof(CrossReferenceList), "SELECT DVOM.DVOM_ID, DVOM.DVOM_DESCRIPTION " +
                                                                "FROM APPSXDEVICEOPERATIONMODE APPDVOM " +
                                                                "INNER JOIN DEVICEOPERATIONMODE DVOM ON DVOM.DVOM_ID = APPDVOM.DVOM_ID " +
                                                                "WHERE APPDVOM.APP_ID = " + APP_ID + " AND APPDVOM.ISS_ID = " + ISS_ID);
        }
        #endregion
        #endregion

        #region Propriedades
        // APP_ID and ISS_ID together form the key. Update uses them only in its WHERE clause, and
        // EXTERNALAPPLICATIONS mirrors them as EXTAPP_ID and EXTAPP_ISS_ID.
        [PropertyDetails("Aplicação", VarType.Decimal, 4), Required, PrimaryKey, Hidden(false, true, false)]
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        [PropertyDetails("Emissor", VarType.Decimal, 15, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
        [PrimaryKey, Required, Hidden(true, false, false)]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        // While the object is being edited, the value here is the packed issuer-plus-product key.
        // After Add or Update has split it, the value is the five-digit product part. -1 means no
        // origin and skips the split.
        [PropertyDetails("Aplicação Origem", VarType.Decimal, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
        [Hidden(false, false, false)]
        [HiddenDataGrid(true)]
        public decimal APP_ID_ORIG
        {
            get { return _APP_ID_ORIG; }
            set { _APP_ID_ORIG = value; }
        }

        [Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal ISS_ID_ORIG
        {
            get { return _ISS_ID_ORIG; }
            // The setter works out the issuer from the packed APP_ID_ORIG whenever that is already
            // set, and ignores the value passed in. Seven digits means the issuer lost its leading
            // zero (1200042 gives 12). Eight or more digits means a full three-digit issuer.
            // Shorter values are taken to be a plain, unpacked product ID, and only then is the
            // given value stored. Set APP_ID_ORIG first, or this reads the old one.
            set
            {
                // The length test counts the characters of the decimal's text, so a value carrying
                // decimal places such as "42.0" is measured with its point and fraction included.
                if (_APP_ID_ORIG.ToString().Length == 7)
                {
                    _ISS_ID_ORIG = Convert.ToDecimal(_APP_ID_ORIG.ToString().Substring(0, 2));
                }
                else
                {
                    if (_APP_ID_ORIG.ToString().Length > 7)
                    {
                        // '12300042' gives 123. A nine-digit text such as '123400042' also gives
                        // 123, so a fourth issuer digit is dropped.
                        _ISS_ID_ORIG = Convert.ToDecimal(_APP_ID_ORIG.ToString().Substring(0, 3));
                    }
                    else
                    {
                        // For 42, or for -1, whose text '-1' has two characters, the value passed
                        // in is stored.
                        _ISS_ID_ORIG = value;
                    }
                }
            }
        }

        // A 0 or -1 in this property is saved as null. The same list backs SF_ID_INTEGRATION,
        // while SF_ID_SWALLOW uses a separate list.
        [PropertyDetails("Contador Estatístico", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.StatisticalFamiliesCollection", "SF_DESC", "SF_ID", true, "Selecione")]
        [HiddenDataGrid(true)]
        public decimal SF_ID
        {
            get { return _SF_ID; }
            set { _SF_ID = value; }
        }

        [PropertyDetails("Contador Estatístico de Requerimento", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.StatisticalFamiliesAllowCounterCollection", "SF_DESC", "SF_ID", true, "Selecione")]
        [HiddenDataGrid(true)]
        public decimal SF_ID_SWALLOW
        {
            get { return _SF_ID_SWALLOW; }
            set { _SF_ID_SWALLOW = value; }
        }

        // The short description is also the sort key of every load query here and the second half
        // of ISS_APP_DESCSHORT. Add and Update pass it through MethodIsNull, so an empty one is
        // saved as null.
        [PropertyDetails("Desc.Curta", VarType.String, 15), Required]
        public String APP_DESCSHORT
        {
            get { return _APP_DESCSHORT; }
            set { _APP_DESCSHORT = value; }
        }

        [PropertyDetails("Desc.Longa", VarType.String, 50), Required, Hidden(true, false, false)]
        public String APP_DESCLONG
        {
            get { return _APP_DESCLONG; }
            set { _APP_DESCLONG = value; }
        }

        [PropertyDetails("Prioridade", VarType.Decimal, 5), Required, HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal APP_PRIORITY
        {
            get { return _APP_PRIORITY; }
            set { _APP_PRIORITY = value; }
        }

        [PropertyDetails("Aplicação Master", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.MasterApplicationsCollection", "MA_DESC", "MA_ID", true, "Selecione"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal MA_ID
        {
            get { return _MA_ID; }
            set { _MA_ID = value; }
        }

        [PropertyDetails("Display do Validador", VarType.Decimal, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidatordisplaysmtCollection", "VDM_DESC", "VDM_CODE", true, "Selecione"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal VDM_CODE
        {
            get { return _VDM_CODE; }
            set { _VDM_CODE = value; }
        }

        // Shares its display list with VDM_CODE. A null column loads as -1 both in Build and in
        // ValidatorFieldsNull.
        [PropertyDetails("Segundo Display do Validador", VarType.Decimal, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidatordisplaysmtCollection", "VDM_DESC", "VDM_CODE", true, "Selecione"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_DISPID2
        {
            get { return _APP_DISPID2; }
            set { _APP_DISPID2 = value; }
        }

        [PropertyDetails("Valor Inicial", VarType.Decimal, 5), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_DISPID2VALSTART
        {
            get { return _APP_DISPID2VALSTART; }
            set { _APP_DISPID2VALSTART = value; }
        }


        // IsAttendant tests this column against fixed values, and every save also copies it into
        // EXTAPP_AF_ID.
        [PropertyDetails("Função da Aplicação", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationFunctionsCollection", "AF_DESC", "AF_ID"), Required, HiddenDataGrid(true)]
        public decimal AF_ID
        {
            get { return _AF_ID; }
            set { _AF_ID = value; }
        }

        [PropertyDetails("Texto", VarType.String, 32), Hidden(true, true, true), HiddenDataGrid(true)]
        public String APP_STRING
        {
            get { return _APP_STRING; }
            set { _APP_STRING = value; }
        }

        [PropertyDetails("Tempo de Passback (L1)", VarType.Decimal, 5), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_PBTIME1
        {
            get { return _APP_PBTIME1; }
            set { _APP_PBTIME1 = value; }
        }

        [PropertyDetails("Tempo de Passback (L2)", VarType.Decimal, 5), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_PBTIME2
        {
            get { return _APP_PBTIME2; }
            set { _APP_PBTIME2 = value; }
        }

        [PropertyDetails("Tempo de Integração", VarType.Decimal, 5), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_TRANSFERTIME
        {
            get { return _APP_TRANSFERTIME; }
            set { _APP_TRANSFERTIME = value; }
        }

        [PropertyDetails("Qtd de Integração", VarType.Decimal, 5), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_TRANSFERQTY
        {
            get { return _APP_TRANSFERQTY; }
            set { _APP_TRANSFERQTY = value; }
        }

        [PropertyDetails("Vlr Limite", VarType.Decimal, 5), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_LIMVALUE
        {
            get { return _APP_LIMVALUE; }
            set { _APP_LIMVALUE = value; }
        }

        [PropertyDetails("Vlr Máximo", VarType.Decimal, 6), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_MAXVALUE
        {
            get { return _APP_MAXVALUE; }
            set { _APP_MAXVALUE = value; }
        }

        [PropertyDetails("Valor Extensão de Uso", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_EXTUSEVALUE
        {
            get { return _APP_EXTUSEVALUE; }
            set { _APP_EXTUSEVALUE = value; }
        }

        [PropertyDetails("Cód.do Algorítimo", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_ALGID
        {
            get { return _APP_ALGID; }
            set { _APP_ALGID = value; }
        }

        [PropertyDetails("Tempo Máx. de Inatividade", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_INVALIDPERIOD
        {
            get { return _APP_INVALIDPERIOD; }
            set { _APP_INVALIDPERIOD = value; }
        }

        [PropertyDetails("Valor Inicial", VarType.Decimal, 10), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_EXPDATEEXTENSION
        {
            get { return _APP_EXPDATEEXTENSION; }
            set { _APP_EXPDATEEXTENSION = value; }
        }

        [PropertyDetails("Regra do KID", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KID
        {
            get { return _APP_KID; }
            set { _APP_KID = value; }
        }

        [PropertyDetails("Regra de Backup do KID", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KIDBU
        {
            get { return _APP_KIDBU; }
            set { _APP_KIDBU = value; }
        }

        [PropertyDetails("Tipo de Chave", VarType.String, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.KeytypesCollection", "KT_DESC", "KT_CODE"), Required, HiddenDataGrid(true), Hidden(true, false, false)]
        public String KT_CODE
        {
            get { return _KT_CODE; }
            set { _KT_CODE = value; }
        }

        [PropertyDetails("Tempo de Ret.da Tarifa", VarType.Decimal, 3), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_FAREGRACEPERIOD
        {
            get { return _APP_FAREGRACEPERIOD; }
            set { _APP_FAREGRACEPERIOD = value; }
        }

        [PropertyDetails("Mostrar Perc.Saldo", VarType.Decimal, 2), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_DISPDIVFCT
        {
            get { return _APP_DISPDIVFCT; }
            set { _APP_DISPDIVFCT = value; }
        }

        [PropertyDetails("Regras de Tarifas", VarType.Decimal, 5, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseAppFareRuleCollection", "DESC", "CODE"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_FARERULE
        {
            get { return _APP_FARERULE; }
            set { _APP_FARERULE = value; }
        }

        // 'A' is the value that every list query and Get method here treats as active. The status
        // is copied to EXTAPP_STATUS on each save.
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public String APP_STATUS
        {
            get { return _APP_STATUS; }
            set { _APP_STATUS = value; }
        }

        [PropertyDetails("Tipo de Segurança", VarType.Decimal, 1), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_SECTYPE
        {
            get { return _APP_SECTYPE; }
            set { _APP_SECTYPE = value; }
        }

        // A null column loads as 0 through Build but as -1 through ValidatorFieldsNull. Both
        // values are saved back as null.
        [PropertyDetails("Grupos de Aplicação do Sam", VarType.Decimal, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.SamAppGroupsCollection", "SAG_DESC", "SAG_ID", true, "Selecione"), Hidden(false, false, false), HiddenDataGrid(true)]
        public decimal SAG_ID
        {
            get { return _SAG_ID; }
            set { _SAG_ID = value; }
        }

        [PropertyDetails("KeybitMaskA", VarType.Decimal, 2), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KEYBITMASKA
        {
            get { return _APP_KEYBITMASKA; }
            set { _APP_KEYBITMASKA = value; }
        }

        [PropertyDetails("Key Level A", VarType.Decimal, 1), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KEYLEVELA
        {
            get { return _APP_KEYLEVELA; }
            set { _APP_KEYLEVELA = value; }
        }

        [PropertyDetails("Key BitMask B", VarType.Decimal, 2), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KEYBITMASKB
        {
            get { return _APP_KEYBITMASKB; }
            set { _APP_KEYBITMASKB = value; }
        }

        [PropertyDetails("Key Level B", VarType.Decimal, 1), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_KEYLEVELB
        {
            get { return _APP_KEYLEVELB; }
            set { _APP_KEYLEVELB = value; }
        }

        [PropertyDetails("Atualização de Tabela", VarType.Decimal, 1), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_UPDATEABLE
        {
            get { return _APP_UPDATEABLE; }
            set { _APP_UPDATEABLE = value; }
        }

        [PropertyDetails("Checagem da Validade da Data", VarType.Decimal, -1, InterfaceType.CheckBox, "1"), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_CHECKVALDATE
        {
            get { return _APP_CHECKVALDATE; }
            set { _APP_CHECKVALDATE = value; }
        }

        [PropertyDetails("ITGDISPLAY", VarType.Decimal, 3), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_ITGDISPLAY
        {
            get { return _APP_ITGDISPLAY; }
            set { _APP_ITGDISPLAY = value; }
        }

        [PropertyDetails("Contador Tipo SAM", VarType.Decimal, 1), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_COUNTERSAMTYPE
        {
            get { return _APP_COUNTERSAMTYPE; }
            set { _APP_COUNTERSAMTYPE = value; }
        }

        [PropertyDetails("Exp Créd Qtd Dias", VarType.Decimal, -1)]
        public decimal APP_EXPQTYDAYS
        {
            get { return _APP_EXPQTYDAYS; }
            set { _APP_EXPQTYDAYS = value; }
        }

        // DateTime.MinValue is the only value that MethodIsNull saves as null for this date.
        [PropertyDetails("Exp Créd Data Base", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime APP_EXPDATEBASE
        {
            get { return _APP_EXPDATEBASE; }
            set { _APP_EXPDATEBASE = value; }
        }

        [PropertyDetails("Exp Créd Dias p/ Aviso", VarType.Decimal, -1)]
        public decimal APP_EXPQTYWARNING
        {
            get { return _APP_EXPQTYWARNING; }
            set { _APP_EXPQTYWARNING = value; }
        }

        [PropertyDetails("Exp Créd Diplay Aviso", VarType.Decimal, -1)]
        public decimal APP_EXPWARNDISPLAYID
        {
            get { return _APP_EXPWARNDISPLAYID; }
            set { _APP_EXPWARNDISPLAYID = value; }
        }

        [PropertyDetails("Exp Créd Diplay", VarType.Decimal, -1)]
        public decimal APP_EXPDISPLAYID
        {
            get { return _APP_EXPDISPLAYID; }
            set { _APP_EXPDISPLAYID = value; }
        }

        [PropertyDetails("Revalid Créd Qtde Dias", VarType.Decimal, -1)]
        public decimal APP_REVALIDATIONPERIOD
        {
            get { return _APP_REVALIDATIONPERIOD; }
            set { _APP_REVALIDATIONPERIOD = value; }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE"), Hidden(false, true, true), HiddenDataGrid(true)]
        public DateTime APP_REGDATE
        {
            get { return _APP_REGDATE; }
            set { _APP_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER"), Hidden(false, true, true), HiddenDataGrid(true)]
        public String APP_REGUSER
        {
            get { return _APP_REGUSER; }
            set { _APP_REGUSER = value; }
        }

        [PropertyDetails("APP_GLOEXPDATE", VarType.Decimal, 5), Hidden(true, true, true), HiddenDataGrid(true)]
        public decimal APP_GLOEXPDATE
        {
            get { return _APP_GLOEXPDATE; }
            set { _APP_GLOEXPDATE = value; }
        }

        // The validator accepts 0 to 999, but MethodIsNull saves a 0 as null, so the table cannot
        // hold an explicit zero for this column.
        [PropertyDetails("Qtd.Max. Passagens Dia", VarType.Decimal, 3), RangesValidator("Apenas número ", ValidationDataType.Double, "0", "999"), HiddenDataGrid(true)]
        public decimal APP_VALQTYDAY
        {
            get { return _APP_VALQTYDAY; }
            set { _APP_VALQTYDAY = value; }
        }

        // Same pattern with a range of 0 to 9999; a limit of 0 is likewise saved as null.
        [PropertyDetails("Valor Negativo Máximo", VarType.Decimal, 4), RangesValidator("Apenas número ", ValidationDataType.Double, "0", "9999")]
        public decimal APP_NEGATIVEVALUELIMIT
        {
            get { return _APP_NEGATIVEVALUELIMIT; }
            set { _APP_NEGATIVEVALUELIMIT = value; }
        }

        public String ISS_APP_DESCSHORT
        {
            // Read-only labels that join the issuer and product with a hyphen, for example issuer
            // 12 and product 42 give "12-42".
            get { return _ISS_DESCSHORT + "-" + _APP_DESCSHORT; }
        }

        // The decimal IDs are turned into text by string concatenation, so a value that carries
        // decimal places keeps them: 12.0 and 42 give '12.0-42'.
        public String ISS_APP_ID
        {
            get { return _ISS_ID + "-" + _APP_ID; }
        }

        // Only this setter and the four-argument constructor fill the field. When it is unset,
        // ISS_APP_DESCSHORT starts with the hyphen: a null issuer name and short description 'ABC'
        // give '-ABC'.
        public String ISS_DESCSHORT
        {
            get { return _ISS_DESCSHORT; }
            set { _ISS_DESCSHORT = value; }
        }

        // The validator allows 0 to 254. Objects made through Build keep 0 here, which is saved as
        // null.
        [PropertyDetails("Max Limite de Usos/Dia Não Integra", VarType.Decimal, 3), RangesValidator("Valor máximo 254 ", ValidationDataType.Double, "0", "254"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal APP_MAXUSEPERDAYWITHOUTINTEG
        {
            get { return _APP_MAXUSEPERDAYWITHOUTINTEG; }
            set { _APP_MAXUSEPERDAYWITHOUTINTEG = value; }
        }
        #endregion

        // Declared after the property region but saved like the other fields. A null column loads
        // as 0 through Build and as -1 through ValidatorFieldsNull, and both go back to the table
        // as null.
        [PropertyDetails("Contador Estatístico de Integração", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.StatisticalFamiliesCollection", "SF_DESC", "SF_ID", true, "Selecione")]
        [HiddenDataGrid(true)]
        public decimal SF_ID_INTEGRATION
        {
            get { return _SF_ID_INTEGRATION; }
            set { _SF_ID_INTEGRATION = value; }
        }
    }
}
