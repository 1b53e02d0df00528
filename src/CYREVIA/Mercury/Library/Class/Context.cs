/*
 * Builds the security principal for a signed-in user and checks login credentials against the
 * database for many kinds of logon. The constructor wraps a FormsIdentity, loads the Provider for
 * a given id, reads the client IP from the current HTTP request and creates and saves a Log for
 * that user and IP. The static Login overloads choose one of the SQL constants by LogonType and
 * fill its >>NAME markers with the uppercased login and the password passed through Crypto.Encode,
 * or with other values. They then return either a scalar id, with -1 when nothing matches, or the
 * values of the first row, with null when nothing matches. Any failure inside a Login overload
 * reaches the caller wrapped in an Exception with the message "Erro ao verificar o Login".
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Web.Security;
using System.Web;
using System.Net;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Possui informações sobre o Contexto atual
    /// </summary>
    [Serializable]
    public sealed class Context : System.Security.Principal.GenericPrincipal

    {
        /// <summary>
        /// Operador em que o contexto está vinculado
        /// </summary>
        private Provider systemUser;

        /// <summary>
        /// IP da Máquina em que o Contexto está em uso
        /// </summary>
        private IPAddress ip;

        /// <summary>
        /// Log da aplicação
        /// </summary>
        private Log log;

        /// <summary>
        /// Construtor do Contexto Padrao
        /// </summary>  
        public Context(decimal pObject, FormsIdentity objId, decimal pID): base(objId, new string[]{Convert.ToString(pID)})
        {
            // The base constructor has already run by this point, with pID turned into the only
            // role string, so IsInRole(pID.ToString()) is true for this principal. pObject is the
            // id handed to Provider, and that Provider is what UserSystem later returns.
            this.systemUser = new Provider(pObject);
            // Needs a live HttpContext.Current, so a Context can only be built while a web request
            // is being served. IPAddress.Parse throws if REMOTE_ADDR is missing or is not a valid
            // address, and in that case no Log is created.
            this.ip = System.Net.IPAddress.Parse(System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"]);
            // The log is built from the user and IP set on the two lines above, so those
            // assignments must stay before this call.
            this.log = Log.New(systemUser, ip);
            // Save is called during construction, so creating a Context always triggers a save of
            // its Log, even when the caller never reads the Log property.
            log.Save();
        }

        #region Propriedades
        /// <summary>
        /// Usuário do Sistema
        /// </summary>
        public Mercury.Library.Base.Object UserSystem
        {
            // Read-only: the Provider is fixed at construction and is exposed through its base
            // type Mercury.Library.Base.Object.
            get
            {
                // Returns the same Provider instance on every call, not a fresh load.
                return systemUser;
            }
        }

        /// <summary>
        /// Obtém o IP do cliente atual
        /// </summary>
        public IPAddress IP
        {
            // Holds the address parsed once in the constructor, so it reflects REMOTE_ADDR as it
            // was when the Context was created.
            get
            {
                // Returns the stored field. There is no setter, so the value cannot change after
                // construction.
                return ip;
            }
        }

        /// <summary>
        /// Obtém o Log da Aplicação
        /// </summary>
        public Log Log
        {
            // Exposes the Log created and saved in the constructor, so callers can keep writing to
            // the same entry.
            get
            {
                // Returns the stored field. It is never null after a successful construction,
                // because the constructor assigns it.
                return log;
            }
        }
        #endregion

        /// <summary>
        /// Used for LogonType.PJ. It matches a provider that has an active ('A') document of type 8
        /// or 14 with the given number and the encoded password, has provider type code '2', and
        /// has info status 'A' or 'L'. The result is PRV_ID.
        /// </summary>
        const string QUERYPJ = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID IN (8, 14)
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Same as QUERYPJ, except that the document types come from the caller. The &gt;&gt;DT_ID
        /// marker sits inside IN ( ), so the four-argument Login fills it with the pDocumentTypes
        /// text, for example "8,14".
        /// </summary>
        const string QUERYPJ_BY_DT_ID = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID IN (>>DT_ID)
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Like QUERYPJ restricted to document type 8, plus the condition PRV_ID = &gt;&gt;PRV_ID.
        /// Only the one provider chosen by id can match, even when several providers share the
        /// document number.
        /// </summary>
        const string QUERYDUPPJ = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID = 8
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L') AND PROVIDERS.PRV_ID = >>PRV_ID";

        /// <summary>
        /// The counterpart of QUERYDUPPJ for document type 6. It is used by
        /// LogonType.PROVIDEREXCEPTIONSPF with the same number-plus-id matching.
        /// </summary>
        const string QUERYDUPPF = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID = 6
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L') AND PROVIDERS.PRV_ID = >>PRV_ID";

        /// <summary>
        /// Used for LogonType.PF. It matches active documents of type 6 or 14 and otherwise uses
        /// the same provider type '2' and status filters as QUERYPJ.
        /// </summary>
        const string QUERYPF = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID IN (6, 14)
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' 
							AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// The PF query with the document type list taken from the caller through &gt;&gt;DT_ID,
        /// used by the four-argument Login.
        /// </summary>
        const string QUERYPF_BY_DT_ID = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID IN (>>DT_ID)
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
							AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' 
							AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Used for LogonType.TRANSPORT. It requires an active document of type 8 and provider type
        /// code '4' instead of '2'.
        /// </summary>
        const string QUERYTRANSPORT = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID = 8
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
							WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
							 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW 
							 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '4' 
							 AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Used for LogonType.ADM. It checks only the login name, the encoded password and active
        /// status 'A' in SYSTEMUSERS, with no group membership condition, and returns SU_ID.
        /// </summary>
        const string QUERYADM = @"SELECT SYSTEMUSERS.SU_ID FROM SYSTEMUSERS 
                             WHERE SU_LOGINNAME = >>SU_LOGINNAME AND SU_PASSWORD  = >>SU_PASSWORD 
                             AND SU_STATUS    = 'A'";

        /// <summary>
        /// Adds a join to user groups. The user must hold an active membership in group 1 or 9. If
        /// the user holds both, the join yields two rows with the same SU_ID, and the scalar result
        /// is unchanged.
        /// </summary>
        const string QUERYELDERS = @"SELECT SYSTEMUSERS.SU_ID FROM SYSTEMUSERS 
							JOIN SYSTEMUSERSXSYSUSERGROUPS
							ON SYSTEMUSERS.SU_ID = SYSTEMUSERSXSYSUSERGROUPS.SU_ID 
							WHERE SU_LOGINNAME = >>SU_LOGINNAME
							AND SU_PASSWORD  = >>SU_PASSWORD
							AND SU_STATUS    = 'A' 
							AND SYSTEMUSERSXSYSUSERGROUPS.SUG_ID IN (1,9)
							AND SYSTEMUSERSXSYSUSERGROUPS.SUSUG_STATUS = 'A'";

        /// <summary>
        /// Unlike the other SYSTEMUSERS queries, this one selects SUG_ID, so for
        /// LogonType.ELDERSBPLOADER the decimal returned by Login is the matching group id, not the
        /// user id. The allowed groups come from &gt;&gt;SUG_ID. The second literal starts directly
        /// with AND, so the joined text reads ")AND".
        /// </summary>
        const string QUERYELDERSBPLOADER = @"SELECT SYSTEMUSERSXSYSUSERGROUPS.SUG_ID FROM SYSTEMUSERS
							JOIN SYSTEMUSERSXSYSUSERGROUPS 
							ON SYSTEMUSERS.SU_ID = SYSTEMUSERSXSYSUSERGROUPS.SU_ID 
							WHERE SU_LOGINNAME = >>SU_LOGINNAME
							AND SU_PASSWORD  = >>SU_PASSWORD
							AND SU_STATUS    = 'A' 
							AND SYSTEMUSERSXSYSUSERGROUPS.SUG_ID IN (>>SUG_ID)" +
                            "AND SYSTEMUSERSXSYSUSERGROUPS.SUSUG_STATUS = 'A'";

        /// <summary>
        /// Used for LogonType.UCA. It requires an active membership in group 1, 7 or 3. The
        /// &gt;&gt;SU_LOGINNAME marker sits on its own line, which does not change the condition.
        /// </summary>
        const string QUERYUCA = @"SELECT SYSTEMUSERS.SU_ID FROM SYSTEMUSERS 
							JOIN SYSTEMUSERSXSYSUSERGROUPS 
							ON SYSTEMUSERS.SU_ID = SYSTEMUSERSXSYSUSERGROUPS.SU_ID 
							WHERE SU_LOGINNAME = 
							>>SU_LOGINNAME
							AND SU_PASSWORD  = >>SU_PASSWORD
							AND SU_STATUS    = 'A' 
							AND SYSTEMUSERSXSYSUSERGROUPS.SUG_ID IN (1,7,3)
							 AND SYSTEMUSERSXSYSUSERGROUPS.SUSUG_STATUS = 'A'";

        /// <summary>
        /// Used for LogonType.OPERATORAP. It requires an active membership in group 10 or 1.
        /// </summary>
        const string QUERYOPERATORAP = @"SELECT SYSTEMUSERS.SU_ID FROM SYSTEMUSERS 
							JOIN SYSTEMUSERSXSYSUSERGROUPS 
							ON SYSTEMUSERS.SU_ID = SYSTEMUSERSXSYSUSERGROUPS.SU_ID
							WHERE SU_LOGINNAME = >>SU_LOGINNAME
							AND SU_PASSWORD  = >>SU_PASSWORD
							AND SU_STATUS    = 'A' 
							AND SYSTEMUSERSXSYSUSERGROUPS.SUG_ID IN (10,1)
							 AND SYSTEMUSERSXSYSUSERGROUPS.SUSUG_STATUS = 'A'";

        /// <summary>
        /// Used for LogonType.COORDENATORAP. It requires an active membership in group 11 or 1.
        /// </summary>
        const string QUERYCOORDENATORAP = @"SELECT SYSTEMUSERS.SU_ID FROM SYSTEMUSERS 
							JOIN SYSTEMUSERSXSYSUSERGROUPS 
							ON SYSTEMUSERS.SU_ID = SYSTEMUSERSXSYSUSERGROUPS.SU_ID 
							WHERE SU_LOGINNAME = >>SU_LOGINNAME 
							AND SU_PASSWORD  = >>SU_PASSWORD
							AND SU_STATUS    = 'A' 
							AND SYSTEMUSERSXSYSUSERGROUPS.SUG_ID IN (11,1)
							 AND SYSTEMUSERSXSYSUSERGROUPS.SUSUG_STATUS = 'A'";

        /// <summary>
        /// Used for LogonType.DEALERCNPJ. It requires an active document of type 8 and provider
        /// type code '40'.
        /// </summary>
        const string QUERYDEALERCNPJ = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID = 8
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
                            WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
                            AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
                            AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '40' 
                            AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Used for LogonType.DEALERCPF. It is the same as QUERYDEALERCNPJ but with document type
        /// 6.
        /// </summary>
        const string QUERYDEALERCPF = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 
							JOIN PROVIDERDOCUMENTS 
							ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID 
							AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' 
							AND PROVIDERDOCUMENTS.DT_ID = 6
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID 
                            WHERE PROVIDERDOCUMENTS.PRVDOC_NUMBER = >>PRVDOC_NUMBER
                            AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
                            AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '40' 
                            AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";

        /// <summary>
        /// Matches a user by e-mail account and stored password through the userpassword and
        /// useremails tables and returns usr_id.
        /// </summary>
        const string QUERYRECHARGEPORTAL = @"select usr_id 
                        from userpassword ep join useremails ue 
                        on ep.usr_id = ue.usr_id 
                        where ue.usrem_account = >>USRREM_ACCOUNT and ep.usrpw_password = >>USRPW_PASSWORD";

        /// <summary>
        /// Used by the object[] Login for ADM. The two LEFT JOINs keep a user who has no provider
        /// or transport provider, so the row holds SU_ID and SU_LOGINNAME, with TP_ID empty in that
        /// case.
        /// </summary>
        const string QUERYADM2 = @"SELECT   SYSTEMUSERS.SU_ID, 
											SYSTEMUSERS.SU_LOGINNAME, 
											TRANSPORTPROVIDERS.TP_ID 
											FROM 
											SYSTEMUSERS LEFT JOIN PROVIDERS ON
												SYSTEMUSERS.PRV_ID = PROVIDERS.PRV_ID 
													LEFT JOIN TRANSPORTPROVIDERS ON 
  														PROVIDERS.PRV_ID = TRANSPORTPROVIDERS.PRV_ID
											WHERE 
												SU_LOGINNAME = >>SU_LOGINNAME AND 
												SU_PASSWORD  = >>SU_PASSWORD AND 
												SU_STATUS    = 'A'";


        /// <summary>
        /// Like QUERYRECHARGEPORTAL, but it also joins users so the row carries usr_name next to
        /// usr_id.
        /// </summary>
        const string QUERYRECHARGEPORTAL2 = @"select ep.usr_id,u.usr_name 
                        from userpassword ep join useremails ue 
                        on ep.usr_id = ue.usr_id join users u on u.usr_id = ep.usr_id
                        where ue.usrem_account = >>USRREM_ACCOUNT and ep.usrpw_password = >>USRPW_PASSWORD";

        /// <summary>
        /// Used by LoginWithProvider. It identifies the provider directly by PRV_ID instead of by
        /// document number, so there is no document join. It still requires type code '2' and
        /// status 'A' or 'L'.
        /// </summary>
        const string QUERYLOGINWITHPROVIDER = @"SELECT PROVIDERS.PRV_ID 
							FROM PROVIDERS 						
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID
                            WHERE PROVIDERS.PRV_ID = >>PRV_ID
			                 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
                				
			                 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '2' 
			                 AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";


        /// <summary>
        /// The {0} in the type code list is filled with string.Format, not with a &gt;&gt;NAME
        /// field. That is why the object[] Login runs IsCodeList on that text first. The row
        /// returns PRV_ID and PRV_DESC.
        /// </summary>
        const string QUERYPRECADSTUDENTS = @"SELECT PROVIDERS.PRV_ID, PROVIDERS.PRV_DESC  
							FROM PROVIDERS 						
							JOIN PROVIDERSINFO 
							ON PROVIDERS.PRV_ID = PROVIDERSINFO.PRV_ID 
							JOIN PROVIDERSXPROVIDERTYPES 
							ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID
                            WHERE PROVIDERS.PRV_ID = >>PRV_ID
			                 AND PROVIDERSINFO.PRVINF_PSW = >>PRVINF_PSW
                				
			                 AND PROVIDERSXPROVIDERTYPES.PRVT_CODE in ({0})
			                 AND PROVIDERSINFO.PRVINF_STATUS IN ('A','L')";



        /// <summary>
        /// Realiza o mecanismo de Login do Sistema
        /// <paramref name="login"/>
        /// <paramref name="password"/>
        /// <paramref name="logonType"/>
        /// </summary>
        /// <returns></returns>
        public static decimal Login(string login, string password, LogonType logonType)
        {
            // Every path below, including parse errors on the login text, ends up in the catch,
            // which rethrows with the original exception as InnerException.
            try
            {
                // Starts as null and is assigned by whichever case matches logonType. The
                // login2/login3 and provider2/provider3 locals are used only by the two exception
                // cases.
                SelectCommand sc = null;
                string login2;
                decimal login3;
                string provider2;
                decimal provider3;

                object obj;

                // Each case pairs one query constant with the field names its >>NAME markers use:
                // PRVDOC_NUMBER/PRVINF_PSW for provider queries and SU_LOGINNAME/SU_PASSWORD for
                // system user queries.
                switch (logonType)
                {
                    case LogonType.PJ:

                        sc = new SelectCommand(QUERYPJ);
                        // The login is uppercased before binding, so "ab12" and "AB12" look up the
                        // same document number.
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        // The plain password is never bound. Only the result of Crypto.Encode is
                        // compared with PRVINF_PSW, so stored values must be in that same encoded
                        // form.
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.PF:

                        sc = new SelectCommand(QUERYPF);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.TRANSPORT:
                        sc = new SelectCommand(QUERYTRANSPORT);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.ADM:
                        sc = new SelectCommand(QUERYADM);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.ELDERS:
                        sc = new SelectCommand(QUERYELDERS);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.ELDERSBPLOADER:
                        sc = new SelectCommand(QUERYELDERSBPLOADER);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        // Extra field for the IN (>>SUG_ID) list. Its value is whatever
                        // Settings.ReturnSPValue gives for the keys "USERGROUPS" and
                        // "WEBUCASYSTEM".
                        sc.Fields.Add("SUG_ID", Settings.ReturnSPValue("USERGROUPS", "WEBUCASYSTEM"));
                        break;
                    case LogonType.UCA:
                        sc = new SelectCommand(QUERYUCA);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.OPERATORAP:
                        sc = new SelectCommand(QUERYOPERATORAP);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.COORDENATORAP:
                        sc = new SelectCommand(QUERYCOORDENATORAP);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.DEALERCNPJ:

                        sc = new SelectCommand(QUERYDEALERCNPJ);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.DEALERCPF:

                        sc = new SelectCommand(QUERYDEALERCPF);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;

                    case LogonType.PROVIDEREXCEPTIONSPJ:

                        // The login here has the form document-id. For example, "AB12-42" gives
                        // PRVDOC_NUMBER "AB12" and PRV_ID 42.
                        sc = new SelectCommand(QUERYDUPPJ);
                        // Takes only the first piece of the split. A login without '-' makes index
                        // [1] below throw, and that error is wrapped by the catch.
                        login2 = login.ToUpper().Split('-')[0];
                        // The second piece must parse as a decimal, so "AB12-X" throws a
                        // FormatException. Any pieces after a second '-' are ignored.
                        login3 = Convert.ToDecimal(login.ToUpper().Split('-')[1]);

                        sc.Fields.Add("PRVDOC_NUMBER", login2.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        // The id is bound with ItemType.Text, while the other fields use the
                        // default overload.
                        sc.Fields.Add("PRV_ID", login3, ItemType.Text);
                        break;
                    case LogonType.PROVIDEREXCEPTIONSPF:

                        sc = new SelectCommand(QUERYDUPPF);
                        // Same document-id split as the PJ exception case, for example "CD34-7"
                        // gives "CD34" and 7.
                        provider2 = login.ToUpper().Split('-')[0];
                        provider3 = Convert.ToDecimal(login.ToUpper().Split('-')[1]);

                        sc.Fields.Add("PRVDOC_NUMBER", provider2.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        sc.Fields.Add("PRV_ID", provider3, ItemType.Text);
                        break;
                }

                // Runs the query on a database obtained from DataBase.Instance and takes the
                // scalar result, which is the first column of the first row that the query
                // returns.
                obj = sc.ReturnScalar(DataBase.Instance.CreateDatabase());

                // When no provider or user matches, the result is -1 rather than an exception, so
                // callers must test for -1 before using the id.
                if (obj == null) return -1;
                // The first column is PRV_ID, SU_ID or, for ELDERSBPLOADER, SUG_ID, converted to
                // decimal.
                return Convert.ToDecimal(obj);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar o Login", ex);
            }
        }

        /// <summary>
        /// Realiza o mecanismo de Login do Sistema
        /// <paramref name="login"/>
        /// <paramref name="password"/>
        /// <paramref name="logonType"/>
        /// </summary>
        /// <returns></returns>
        public static decimal Login(string login, string password, LogonType logonType, string pDocumentTypes)
        {
            // Only PJ and PF are handled here. They use the _BY_DT_ID queries, so the caller
            // controls which document types may match.
            try
            {
                SelectCommand sc = null;

                switch (logonType)
                {
                    case LogonType.PJ:
                        sc = new SelectCommand(QUERYPJ_BY_DT_ID);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        // pDocumentTypes fills IN (>>DT_ID). For example, "6,14" lets document
                        // types 6 and 14 match.
                        sc.Fields.Add("DT_ID", pDocumentTypes, ItemType.Text);
                        break;
                    case LogonType.PF:
                        sc = new SelectCommand(QUERYPF_BY_DT_ID);
                        sc.Fields.Add("PRVDOC_NUMBER", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        sc.Fields.Add("DT_ID", pDocumentTypes, ItemType.Text);
                        break;
                }

                // Same result rules as the three-argument overload: the scalar id of the first
                // match, or -1 below when there is none.
                object obj = sc.ReturnScalar(DataBase.Instance.CreateDatabase());

                if (obj == null) return -1;
                return Convert.ToDecimal(obj);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar o Login", ex);
            }
        }

        /// <summary>
        /// Realiza o mecanismo de Login do Sistema
        /// <paramref name="login"/>
        /// <paramref name="password"/>
        /// <paramref name="logonType"/>
        /// </summary>
        /// <returns></returns>
        public static object[] Login(string login, string password, LogonType logonType, bool overload, CYREVIA.Framework.DataBase.DataBase pDataBase)
        {
            // Returns a whole row instead of a single id, so only the logon types whose queries
            // return extra columns are supported. The rest throw, and that exception is then
            // wrapped by the catch.
            try
            {
                SelectCommand sc = null;

                switch (logonType)
                {
                    case LogonType.PJ:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.PF:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.TRANSPORT:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.ADM:
                        // QUERYADM2 returns SU_ID, SU_LOGINNAME and TP_ID, so the caller gets the
                        // transport provider id, if any, together with the user.
                        sc = new SelectCommand(QUERYADM2);
                        sc.Fields.Add("SU_LOGINNAME", login.ToUpper());
                        sc.Fields.Add("SU_PASSWORD", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                    case LogonType.ELDERS:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.ELDERSBPLOADER:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.UCA:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.OPERATORAP:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.COORDENATORAP:
                        throw new NotImplementedException("Não Implementado; utilize o login decimal");
                    case LogonType.RECHARGEPORTALSTU:
                        // The query is built inline and adds a subquery that keeps only users
                        // linked to user type 2.
                        string QUERYRECHARGEPORTALSTU = @"select ep.usr_id,u.usr_name 
                        from userpassword ep join useremails ue 
                        on ep.usr_id = ue.usr_id join users u on u.usr_id = ep.usr_id
                        where ue.usrem_account = >>USRREM_ACCOUNT and ep.usrpw_password = >>USRPW_PASSWORD AND EP.USR_ID IN (SELECT USR_ID FROM USERSXUSERTYPES WHERE UT_ID = 2)";
                        sc = new SelectCommand(QUERYRECHARGEPORTALSTU);
                        sc.Fields.Add("USRREM_ACCOUNT", login.ToUpper());
                        // In both recharge portal cases, the password is bound exactly as passed,
                        // without Crypto.Encode, and only the account is uppercased.
                        sc.Fields.Add("USRPW_PASSWORD", password);
                        break;
                    case LogonType.RECHARGEPORTALVT:
                        // The same as the STU query, except that the subquery keeps users linked
                        // to user type 5.
                        string QUERYRECHARGEPORTALVT = @"select ep.usr_id,u.usr_name 
                        from userpassword ep join useremails ue 
                        on ep.usr_id = ue.usr_id join users u on u.usr_id = ep.usr_id
                        where ue.usrem_account = >>USRREM_ACCOUNT and ep.usrpw_password = >>USRPW_PASSWORD AND EP.USR_ID IN (SELECT USR_ID FROM USERSXUSERTYPES WHERE UT_ID = 5)";

                        sc = new SelectCommand(QUERYRECHARGEPORTALVT);
                        sc.Fields.Add("USRREM_ACCOUNT", login.ToUpper());
                        sc.Fields.Add("USRPW_PASSWORD", password);
                        break;
                    case LogonType.PRECADSTUDENTS:
                        // For this type, the password argument carries two values joined by '|'.
                        // For example, "pw|'3','7'" gives the password "pw" and the code list
                        // "'3','7'". Without a '|', index [1] throws and the error is wrapped.
                        var configParam = password.Split('|');
                        var configID = configParam[1].ToString();
                        password = configParam[0].ToString();

                        // The code list goes straight into the SQL text through string.Format, so
                        // anything other than digits, commas, quotes and spaces makes the method
                        // return null without running a query.
                        if (!IsCodeList(configID)) return null;

                        // Fills the {0} in QUERYPRECADSTUDENTS, for example giving PRVT_CODE in
                        // ('3','7'). PRV_ID and the encoded password are still bound as fields.
                        sc = new SelectCommand(string.Format(QUERYPRECADSTUDENTS, configID));
                        sc.Fields.Add("PRV_ID", login.ToUpper());
                        sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
                        break;
                }

                // Unlike the decimal overloads, this one uses the database passed in by the
                // caller.
                System.Data.DataTable dt = sc.ReturnData(pDataBase);
                // Returns null when there is no match. Callers must check for null, and for the
                // DBNull values a LEFT JOIN can leave in a row.
                if (dt.Rows.Count == 0) return null;
                // Only the first row is returned. Its values are in the order of the SELECT list,
                // for example SU_ID, SU_LOGINNAME, TP_ID for ADM.
                return dt.Rows[0].ItemArray;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar o Login", ex);
            }
        }

        /// <summary>
        /// Realiza o mecanismo de Login do Sistema
        /// <paramref name="login"/>
        /// <paramref name="password"/>
        /// <paramref name="logonType"/>
        /// </summary>
        /// <returns></returns>
        public static object[] Login(string login, string password, LogonType logonType, bool overload)
        {
            // Convenience overload that supplies a database from
            // DataBase.Instance.CreateDatabase() and otherwise behaves exactly like the
            // five-argument version.
            return Login(login, password, logonType, overload, DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// CONTEXTO: PORTAL DE RECARGA DO PROVEEDOR
        /// <paramref name="providerid"/>
        /// <paramref name="password"/>
        /// </summary>
        /// <returns></returns>
        public static bool LoginWithProvider(int providerid, string password)
        {
            // Checks a provider id and password pair, with no document number involved. This
            // method has no try/catch, so database errors reach the caller as they are.
            SelectCommand sc = new SelectCommand(QUERYLOGINWITHPROVIDER);
            // providerid is an int bound with ItemType.Text, in the same way the PRV_ID values are
            // bound in Login.
            sc.Fields.Add("PRV_ID", providerid, ItemType.Text);
            // The password is encoded the same way as in the provider branches of Login, so the
            // same stored PRVINF_PSW value works for both.
            sc.Fields.Add("PRVINF_PSW", CYREVIA.Mercury.Utility.Crypto.Encode(password));
            // Any row found gives a non-null scalar, so the id value itself is never inspected.
            object objeto = sc.ReturnScalar(DataBase.Instance.CreateDatabase());

            // Returns true for any match and false when nothing matches.
            if (objeto != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Retorna o login do usuário logado no Windows
        /// </summary>
        public static string GetWindowsLoggedUserName()
        {
            // Starts empty so that the method returns an empty string whenever the principal
            // cannot be read.
            string strRetorno = string.Empty;
            try
            {
                // The cast throws when the current principal is not a WindowsPrincipal, for
                // example when it is a Context (a GenericPrincipal). The catch turns that into an
                // empty result.
                System.Security.Principal.WindowsPrincipal pUsuario
                           = (System.Security.Principal.WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;

                // Drops everything up to the last backslash. For example, "DOM\\jdoe" gives
                // "jdoe". With no backslash, LastIndexOf returns -1, so -1 + 1 = 0 and the whole
                // name is kept.
                strRetorno = pUsuario.Identity.Name.Substring(pUsuario.Identity.Name.LastIndexOf(@"\") + 1);
            }
            catch
            {
                // Covers a failed cast and a null identity name alike. Callers cannot tell these
                // cases apart from a genuinely empty name.
                strRetorno = string.Empty;
            }
            return strRetorno;
        }

        /// <summary>
        /// Verifica se o texto contém apenas códigos (dígitos, vírgulas, aspas simples e espaços)
        /// </summary>
        private static bool IsCodeList(string value)
        {
            // Checks each character of the text that Login will place into the IN ( ) list.
            foreach (char c in value)
            {
                // Allows only '0' to '9', comma, single quote and space. For example, "'3', '7'"
                // passes, while "3;x" fails at ';'.
                if ((c < '0' || c > '9') && c != ',' && c != '\'' && c != ' ')
                    return false;
            }
            // Reached only when no character was rejected. An empty string also returns true,
            // because the loop has nothing to check.
            return true;
        }

    }
}
