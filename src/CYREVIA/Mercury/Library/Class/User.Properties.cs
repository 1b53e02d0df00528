/*
 * Loads one user record by ID, by ID plus document, or by document number and type, and exposes
 * its columns as plain properties. Alongside them are read-only DataTable properties that query
 * the user's documents, emails, telephones, addresses, attendances, history, card data and
 * apartment links on every read. All of those queries bind >>USR_ID from one parameter list that
 * is filled on first use and then shared. CheckUserInfoOnAdd reads a configuration string to pick
 * which of name, mother's name and birth date must match an existing user, then reports whether
 * one was found, whether they hold a given document type, and which configured action applies.
 * TransferRechargeInfo turns the rows of a query over both users' IDs into new recharge and staff
 * records for the other user, then runs an update for this user, all in a caller-supplied
 * transaction that it rolls back on failure.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.Math;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : Mercury.Library.Base.Object
    {
        /// <summary>
        /// Every related-data property below uses this list. The first one read stores this
        /// instance's USR_ID, and each property adds only while the list is empty. So later reads
        /// keep binding that first value even if USR_ID has changed since, and all the queries
        /// share the single &gt;&gt;USR_ID parameter it holds.
        /// </summary>
        private Base.ReturnData.List_Data_Parameters gProperties_List_Parameters = new Base.ReturnData.List_Data_Parameters();

        #region Constructors

        /// <summary>
        /// Reads the user through QUERYUSERS on a database taken from DataBase.Instance, outside
        /// any transaction. After the row goes through ReflectRow, USR_STATUS is set again from the
        /// column's text: "I" gives Inactive, and any other text, including the empty string DBNull
        /// produces, gives Active.
        /// </summary>
        public User(decimal pUSR_ID)
        {
            SelectCommand cmdUser = new SelectCommand(QUERYUSERS);
            cmdUser.Fields.Add("USR_ID", pUSR_ID, ItemType.Numeric);
            DataRow rowUser = cmdUser.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(rowUser);
            // The comparison is exact and case-sensitive, so "i" or "I " also map to Active.
            if (rowUser["USR_STATUS"].ToString() == "I")
            {
                this.USR_STATUS = UserStatusType.Inactive;
            }
            else
            {
                this.USR_STATUS = UserStatusType.Active;
            }
        }

        /// <summary>
        /// Same lookup and status mapping as the ID-only constructor. The only difference is that
        /// the caller's transaction is passed to ReturnDataRow instead of a newly created database,
        /// so it can be used inside an ongoing unit of work.
        /// </summary>
        public User(decimal pUSR_ID, Framework.DataBase.Transaction pTransaction)
        {
            SelectCommand cmdUser = new SelectCommand(QUERYUSERS);
            cmdUser.Fields.Add("USR_ID", pUSR_ID, ItemType.Numeric);
            DataRow rowUser = cmdUser.ReturnDataRow(pTransaction);

            this.ReflectRow(rowUser);
            if (rowUser["USR_STATUS"].ToString() == "I")
            {
                this.USR_STATUS = UserStatusType.Inactive;
            }
            else
            {
                this.USR_STATUS = UserStatusType.Active;
            }
        }

        /// <summary>
        /// Looks the user up by ID, document number and document type with QUERYUSERS3P, adding the
        /// fields without an ItemType. Unlike the ID constructors, USR_STATUS is not remapped after
        /// ReflectRow, so it keeps whatever ReflectRow set.
        /// </summary>
        public User(decimal pUSR_ID, string pUSRDOC_NUMBER, decimal pDT_ID)
        {
            SelectCommand cmdUser = new SelectCommand(QUERYUSERS3P);
            cmdUser.Fields.Add("USR_ID", pUSR_ID);
            cmdUser.Fields.Add("USRDOC_NUMBER", pUSRDOC_NUMBER);
            cmdUser.Fields.Add("DT_ID", pDT_ID);
            DataRow rowUser = cmdUser.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(rowUser);
        }

        /// <summary>
        /// Finds a user by document number and type, further narrowed by an APP_IDS string read via
        /// Settings.ReturnSPValue("VTAPP_ID", "VTWEB"). When no row comes back, ReflectRow is
        /// skipped and the instance keeps its unset field values. This constructor does not fail on
        /// a missing user, so callers have to detect that case themselves.
        /// </summary>
        public User(string pUSRDOC_NUMBER, decimal pDT_ID)
        {
            SelectCommand cmdUser = new SelectCommand(QUERYUSERS4P);
            cmdUser.Fields.Add("USRDOC_NUMBER", pUSRDOC_NUMBER, ItemType.String);
            cmdUser.Fields.Add("DT_ID", pDT_ID, ItemType.Numeric);
            cmdUser.Fields.Add("APP_IDS", Settings.ReturnSPValue("VTAPP_ID", "VTWEB"), ItemType.String);
            DataRow rowUser = cmdUser.ReturnDataRow(DataBase.Instance.CreateDatabase());
            if (rowUser != null) this.ReflectRow(rowUser);
        }

        /// <summary>
        /// Builds the instance from values already in hand, without a database read here, by
        /// passing all sixteen arguments to Build in the same order.
        /// </summary>
        public User(decimal pUSR_ID, string pUSR_NAME, object pUSR_GENDER, object pUSR_BIRTHDATE, object pUSR_NAMEMOTHER, object pUSR_COMMENT,
                    object pUSR_PERSONALGAIN, object pUSR_FAMILYGAIN, string pUSR_STATUS, string pUSR_REGUSER, object pCS_ID, object pNAT_ID, object pUSR_USERDATE, object pUSR_USERCAD, object pFG_ID, object pSC_ID)
        {
            this.Build(pUSR_ID, pUSR_NAME, pUSR_GENDER, pUSR_BIRTHDATE, pUSR_NAMEMOTHER, pUSR_COMMENT, pUSR_PERSONALGAIN, pUSR_FAMILYGAIN,
                       pUSR_STATUS, pUSR_REGUSER, pCS_ID, pNAT_ID, pUSR_USERDATE, pUSR_USERCAD, pFG_ID, pSC_ID);
        }

        #endregion

        #region Properties
        public decimal USR_ID
        {
            get
            {
                return this._USR_ID;
            }
            set
            {
                this._USR_ID = value;
            }
        }

        public string USR_NAME
        {
            get
            {
                return this._USR_NAME;
            }
            set
            {
                this._USR_NAME = value;
            }
        }

        public string USR_NAMESOCIAL
        {
            get
            {
                return this._USR_NAMESOCIAL;
            }
            set
            {
                this._USR_NAMESOCIAL = value;
            }
        }

        public string USR_GENDER
        {
            get
            {
                return this._USR_GENDER;
            }
            set
            {
                this._USR_GENDER = value;
            }
        }

        public DateTime USR_BIRTHDATE
        {
            get
            {
                return this._USR_BIRTHDATE;
            }
            set
            {
                this._USR_BIRTHDATE = value;
            }
        }

        public string USR_NAMEMOTHER
        {
            get
            {
                return this._USR_NAMEMOTHER;
            }
            set
            {
                this._USR_NAMEMOTHER = value;
            }
        }

        public string USR_NAMEFATHER
        {
            get
            {
                return this._USR_NAMEFATHER;
            }
            set
            {
                this._USR_NAMEFATHER = value;
            }
        }

        public string USR_RESPONSIBLE
        {
            get
            {
                return this._USR_RESPONSIBLE;
            }
            set
            {
                this._USR_RESPONSIBLE = value;
            }
        }

        public string USR_COMMENT
        {
            get
            {
                return this._USR_COMMENT;
            }
            set
            {
                this._USR_COMMENT = value;
            }
        }

        public decimal USR_PERSONALGAIN
        {
            get
            {
                return this._USR_PERSONALGAIN;
            }
            set
            {
                this._USR_PERSONALGAIN = value;
            }
        }

        public decimal USR_FAMILYGAIN
        {
            get
            {
                return this._USR_FAMILYGAIN;
            }
            set
            {
                this._USR_FAMILYGAIN = value;
            }
        }

        public UserStatusType USR_STATUS
        {
            get
            {
                return this._USR_STATUS;
            }
            set
            {
                this._USR_STATUS = value;
            }
        }

        public string USR_REGUSER
        {
            get
            {
                return this._USR_REGUSER;
            }
            set
            {
                this._USR_REGUSER = value;
            }
        }

        public decimal CS_ID
        {
            get
            {
                return this._CS_ID;
            }
            set
            {
                this._CS_ID = value;
            }
        }

        public decimal NAT_ID
        {
            get
            {
                return this._NAT_ID;
            }
            set
            {
                this._NAT_ID = value;
            }
        }

        public decimal OWN_ID
        {
            get
            {
                return this._OWN_ID;
            }
            set
            {
                this._OWN_ID = value;
            }
        }

        /// <summary>
        /// FG_ID and SC_ID are nullable, unlike the other decimal IDs, so an absent value stays
        /// null instead of becoming a number.
        /// </summary>
        public Decimal? FG_ID
        {
            get
            {
                return _FG_ID;
            }
            set
            {
                _FG_ID = value;
            }
        }

        public Decimal? SC_ID
        {
            get
            {
                return _SC_ID;
            }
            set
            {
                _SC_ID = value;
            }
        }

        /// <summary>
        /// The query runs again on every read and nothing is cached, so each access is a round trip
        /// that returns a new DataTable. The inner join to DOCUMENTTYPES adds DT_DESC and
        /// DT_DUPALLOWED, and it leaves out any document whose DT_ID has no type row. Only
        /// documents with status 'A' are returned.
        /// </summary>
        public DataTable userDocuments_Detailed
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(@"SELECT USRD.DT_ID, USRDOC_NUMBER, DT_DESC,USRDOC_INSTITUTION,
                                                                USRDOC_EMISSIONDATE,USRDOC_LIVRO, USRDOC_FOLHA, USRDOC_CIRC,
                                                                USRDOC_TERMO, USRDOC_CITY, ST_CODE,USRDOC_SUBDISTRICT, 
                                                                USRDOC_COMPLEMENT,DT_DUPALLOWED
                                                            FROM USERDOCUMENTS USRD
                                                            JOIN DOCUMENTTYPES DT ON USRD.DT_ID = DT.DT_ID
                                                            WHERE USR_ID = >>USR_ID
                                                                AND USRDOC_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Uses the same active-document filter as userDocuments_Detailed, but reads USERDOCUMENTS
        /// alone. There are no type descriptions and no rows lost to a join. It also returns
        /// USRDOC_SEQNBR and USRDOC_STATUS, which is always 'A' under this filter.
        /// </summary>
        public DataTable userDocuments
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(@"SELECT DT_ID, 
                                                      USRDOC_NUMBER,
                                                      USRDOC_SEQNBR,
                                                      ST_CODE, 
                                                      USRDOC_EMISSIONDATE,
                                                      USRDOC_INSTITUTION,
                                                      USRDOC_LIVRO,
                                                      USRDOC_COMPLEMENT,
                                                      USRDOC_FOLHA,
                                                      USRDOC_TERMO,
                                                      USRDOC_CIRC,
                                                      USRDOC_CITY,
                                                      USRDOC_SUBDISTRICT,
                                                      USRDOC_STATUS 
                                                 FROM USERDOCUMENTS
			                                    WHERE USR_ID = >>USR_ID
                                                  AND USRDOC_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Unlike the other lists, emails with status 'B' come back alongside 'A'. USREM_STATUS is
        /// selected so callers can tell the two apart, and the EMAILTYPES join supplies EMT_DESC.
        /// </summary>
        public DataTable userEmails
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(@"SELECT USEREMAILS.EMT_ID, EMT_DESC,USREM_ACCOUNT,USREM_SEQNBR,USREM_STATUS   
                                                  FROM USEREMAILS
                                                        JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                  WHERE USR_ID = >>USR_ID
                                                        AND USREM_STATUS IN ('A','B')", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Returns active telephones only, with TT_DESC from TELEPHONETYPES. The inner join leaves
        /// out a phone whose TT_ID has no type row.
        /// </summary>
        public DataTable userTelephones
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(@"SELECT USERTELEPHONES.TT_ID, TT_DESC, USRTEL_AREACODE, USRTEL_NUMBER, USRTEL_COMPLEMENT,USRTEL_SEQNBR 
                                                     FROM USERTELEPHONES
                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
                                                     WHERE USR_ID = >>USR_ID
                                                            AND USRTEL_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Address types are an inner join, so an address appears only with a matching AT_ID.
        /// CITIES is a left join: an address with no CIT_ID, or one not found in CITIES, still
        /// comes back with a null CIT_EXTERNALCODE. Only addresses with status 'A' are listed.
        /// </summary>
        public DataTable userAddresses
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(@"SELECT US.USRADD_ADDRESS, US.USRADD_ZIP, US.USRADD_ADDNBR,
                                                                                    US.USRADD_ADDCOMP, US.USRADD_DISTRICT, US.USRADD_CITY,
                                                                                    US.ST_CODE, US.AT_ID, AT.AT_SHORTDESC, US.LTR_CODE, US.USRADD_SEQNBR, 
                                                                                    US.USRADD_REGUSER, US.USRADD_REGDATE, US.CIT_ID, C.CIT_EXTERNALCODE
                                                                               FROM USERADDRESSES US
  
                                                                               JOIN ADDRESSTYPES AT
                                                                                 ON US.AT_ID = AT.AT_ID
                                                                               LEFT JOIN CITIES C
                                                                                 ON US.CIT_ID = C.CIT_ID
    
                                                                              WHERE US.USR_ID = >>USR_ID
                                                                                AND US.USRADD_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// The query text lives in CONST_Get_Attendances. It can rely only on the &gt;&gt;USR_ID
        /// placeholder, because that is the only parameter the shared list carries.
        /// </summary>
        public DataTable userAttendances
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(CONST_Get_Attendances, gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Same pattern with CONST_Get_History: a fresh query on every read, bound to the USR_ID
        /// stored in the shared list.
        /// </summary>
        public DataTable userHistory
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(CONST_Get_History, gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Same pattern with CONST_QUERY_USERCARDINFO. No card data is kept on the instance, so
        /// repeated reads query again.
        /// </summary>
        public DataTable userCardInfo
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);
                return Base.ReturnData.ReturnDataTable(CONST_QUERY_USERCARDINFO, gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Lists the user's active apartment links with the apartment's CND_ID and number.
        /// APARTMENT is left-joined, but the AP.AP_STATUS = 'A' condition in WHERE discards links
        /// with no apartment row. So only links whose apartment row is active are returned.
        /// </summary>
        public DataTable userApartment
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("USR_ID", this.USR_ID);

                return Base.ReturnData.ReturnDataTable(@"SELECT AU.AU_ID,
                                                           AU.AP_ID,
                                                           AU.USR_ID,
                                                           AU.AU_FREIGHTENABLED,
                                                           AP.CND_ID,
                                                           AP.AP_APARTMENTNUMBER
                                                      FROM APARTMENTUSERS AU
                                                      LEFT JOIN APARTMENT AP
                                                        ON AU.AP_ID = AP.AP_ID 
                                                     WHERE AU.AU_STATUS = 'A'
                                                       AND AP.AP_STATUS = 'A'
                                                       AND AU.USR_ID = >>USR_ID",
                                           gProperties_List_Parameters);
            }
        }

        public DateTime USR_USERDATE
        {
            get
            {
                return _USR_USERDATE;
            }
            set
            {
                _USR_USERDATE = value;
            }
        }

        public string USR_USERCAD
        {
            get
            {
                return _USR_USERCAD;
            }
            set
            {
                _USR_USERCAD = value;
            }
        }

        #endregion
        


        #region InfoRecharge Transfer
        /// <summary>
        /// Checks whether a user with the configured data already exists and which action applies
        /// </summary>
        /// <param name="pUserName">string data</param>
        /// <param name="pUserBirthDate">birth date</param>
        /// <param name="pUserMotherName">string data</param>
        /// <param name="pDocumentIdentification">document type</param>
        /// <returns>USERID, Action, ErrorMessge, Result</returns>
        public static ExistsUserClass CheckUserInfoOnAdd(string pUserName, DateTime pUserBirthDate, string pUserMotherName, RechargeInfoDocumentType pDocumentIdentification)
        {
            // Every path below sets Result and Action on this fresh object. The catch turns any
            // exception into a returned result, so the method reports failures through the object
            // instead of throwing.
            ExistsUserClass resultadoInformacaoUsuario = new ExistsUserClass();

            try
            {
                DataFieldCollection parametros;

                // The CHKUSRINFONADD setting drives the whole check. Its expected form is
                // fields#actions, with each side split on ';'. For example,
                // "USR_NAME;USR_NAMEMOTHER#a;b" gives required fields {USR_NAME, USR_NAMEMOTHER}
                // and actions {a, b}. A null or empty setting ends with UserNotFound and NoAction,
                // with no query run.
                string sTransfUserStatus = Settings.ReturnSPValue("CHKUSRINFONADD", "VTWEB");

                if (sTransfUserStatus != null && sTransfUserStatus != string.Empty)
                {
                    string[] sTransfUserData = sTransfUserStatus.Split('#');
                    // Exactly two parts are needed. A value like "x#y#z" splits into three parts
                    // and is treated the same as a missing setting: UserNotFound, NoAction.
                    if (sTransfUserData.Length == 2)
                    {
                        string[] sRequiredFields = sTransfUserData[0].Split(';');
                        string[] sActionConfig = sTransfUserData[1].Split(';');

                        if (sRequiredFields.Length > 0 && sActionConfig.Length > 0)
                        {
                            //Colecao papa de onde será extraído os valores
                            parametros = new DataFieldCollection();

                            // Only the three names in the switch are recognized. Any other name,
                            // including one with stray spaces around it, is ignored without error.
                            // A recognized field is added only when the string its guard checks is
                            // non-empty, and a field left out drops its condition from the match
                            // below.
                            foreach (string sConfigField in sRequiredFields)
                            {
                                switch (sConfigField)
                                {
                                    case "USR_NAME":
                                        // The key is a DataField from TableDefinitions.UserTd. Its
                                        // Name later serves as both the column and the parameter
                                        // name, so the two stay in step.
                                        if (!string.IsNullOrEmpty(pUserName)) parametros.Add(TableDefinitions.UserTd._USR_NAME, pUserName);
                                        break;

                                    case "USR_NAMEMOTHER":
                                        if (!string.IsNullOrEmpty(pUserMotherName)) parametros.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, pUserMotherName);
                                        break;

                                    case "USR_BIRTHDATE":
                                        if (!string.IsNullOrEmpty(pUserName)) parametros.Add(TableDefinitions.UserTd._USR_BIRTHDATE, pUserBirthDate);
                                        break;
                                }
                            }

                            #region INFORMATION FULL

                            string sQuery = QUERY_CHECKUSERINFO;
                            string sJoin = string.Empty;

                            //Pega os campos configurados para transferencia estejam na colecao papa
                            foreach (KeyValuePair<DataField, object> dfKey in parametros)
                            {
                                // For example, a USR_NAME entry appends " AND CLEANACCENT(12001,
                                // USR_NAME) = CLEANACCENT(12001, >>USR_NAME)". The same
                                // CLEANACCENT call is applied to the column and to the parameter,
                                // so both sides of the comparison go through one transformation.
                                sJoin += string.Format(" AND CLEANACCENT(12001, {0}) = CLEANACCENT(12001, >>{0})", dfKey.Key.Name);
                            }

                            //Joga o FROM na query
                            sQuery = string.Format(sQuery, sJoin);

                            //Envia para o Select
                            SelectCommand sqlSelectUsuarios = new SelectCommand(sQuery);

                            //Preenche os parametros da busca
                            foreach (KeyValuePair<DataField, object> dfKey in parametros)
                            {
                                // Each value is bound under the same name as the >>name
                                // placeholder written above, so every condition has exactly one
                                // matching parameter.
                                sqlSelectUsuarios.Fields.Add(dfKey.Key.Name, dfKey.Value);
                            }

                            // Only the single row ReturnDataRow hands back is examined. If several
                            // users match, the others play no part in the result.
                            DataRow drSelect = sqlSelectUsuarios.ReturnDataRow(DataBase.Instance.CreateDatabase());

                            if (drSelect != null)
                            {
                                UserDocuments userDocumment = new UserDocuments();
                                // Loads every document of the matched user. The loop only asks
                                // whether any has a DT_ID equal to the numeric value of
                                // pDocumentIdentification, so several documents of that type give
                                // the same outcome as one.
                                DataTable dtDocumments = userDocumment.GetDocuments(Convert.ToDecimal(drSelect[TableDefinitions.UserTd._USR_ID.Name]));

                                bool bUserHasDocument = false;

                                foreach (DataRow drDocument in dtDocumments.Rows)
                                {
                                    if (Convert.ToDecimal(drDocument[TableDefinitions.UserDocumentsTd._DT_ID.Name]) == Convert.ToDecimal(pDocumentIdentification))
                                    {
                                        bUserHasDocument = true; 
                                    }
                                }

                                // A user found with the document takes the second action entry,
                                // and one found without it takes the first. Convert.ToChar needs
                                // an entry of exactly one character, or it throws and the catch
                                // applies. The character's code is then cast to ExistsUserAction;
                                // for example, an entry "a" yields the enum value numbered 97.
                                if (bUserHasDocument)
                                {
                                    resultadoInformacaoUsuario.Result = ExistsUserResult.UserFoundWithDocument;
                                   
                                    //Se encontrar o usuario com o Documento, ira na segunda posição do vetor de configuração
                                    if (sActionConfig.Length >= 2)
                                        resultadoInformacaoUsuario.Action = (ExistsUserAction)Convert.ToChar(sActionConfig[1]);
                                    else
                                        resultadoInformacaoUsuario.Action = ExistsUserAction.Error;
                                }
                                else
                                {
                                    resultadoInformacaoUsuario.Result = ExistsUserResult.UserFoundWithoutDocument;

                                    //Caso encontre o usuario sem o Documento, ira na primeira posição do vetor de configuracao
                                    if (sActionConfig.Length >= 1)
                                        resultadoInformacaoUsuario.Action = (ExistsUserAction)Convert.ToChar(sActionConfig[0]);
                                    else
                                        resultadoInformacaoUsuario.Action = ExistsUserAction.Error;
                                }
                                

                                // USERID is set only on this found-user path. On every other path
                                // it keeps the default of ExistsUserClass.
                                resultadoInformacaoUsuario.USERID = Convert.ToDecimal(drSelect[TableDefinitions.UserTd._USR_ID.Name]);
                            }
                            else
                            {
                                resultadoInformacaoUsuario.Result = ExistsUserResult.UserNotFound;
                                resultadoInformacaoUsuario.Action = ExistsUserAction.NoAction;
                            }
                            #endregion
                        }
                        else
                        {
                            resultadoInformacaoUsuario.Result = ExistsUserResult.UserNotFound;
                            resultadoInformacaoUsuario.Action = ExistsUserAction.NoAction;
                        }
                    }
                    else
                    {
                        resultadoInformacaoUsuario.Result = ExistsUserResult.UserNotFound;
                        resultadoInformacaoUsuario.Action = ExistsUserAction.NoAction;
                    }
                }
                else
                {
                    resultadoInformacaoUsuario.Result = ExistsUserResult.UserNotFound;
                    resultadoInformacaoUsuario.Action = ExistsUserAction.NoAction;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here, such as a malformed action entry, a format error in the
                // query or a database failure. Result becomes UserNotFound even if a user had
                // already been matched, Action becomes Error, and ErrorMessge carries the
                // exception text.
                resultadoInformacaoUsuario.Result = ExistsUserResult.UserNotFound;
                resultadoInformacaoUsuario.Action = ExistsUserAction.Error;
                resultadoInformacaoUsuario.ErrorMessge = ex.Message;
            }
            
            return resultadoInformacaoUsuario;
        }

        /// <summary>
        /// Deslocar informações de recarga de um usuário para outro
        /// </summary>
        /// <param name="pUserFicaraAtivo">O usuario que ficara ativo</param>
        /// <param name="transaction">Transaction</param>
        /// <param name="pDocuments">Documentos do usuario que ficara ativo</param>
        public void TransferRechargeInfo(User pUserFicaraAtivo, Framework.DataBase.Transaction transaction, DataTable pDocuments)
        {
            // All writes go through the caller's transaction. On any exception this method rolls
            // that transaction back itself and throws a new Exception with the original as
            // InnerException, so the caller receives an already rolled-back transaction and must
            // not go on using it.
            try
            {
                #region Analisa e traz informação de documentos
                string sCpfReceptor = string.Empty;
                string sRGReceptor = string.Empty;

                // Scans the receiving user's documents: the USRDOC_NUMBER of a DT_ID 6 row goes to
                // sCpfReceptor, and that of a DT_ID 1 row goes to sRGReceptor. A later row of the
                // same type overwrites an earlier one. A type that is absent leaves an empty
                // string, which is still written into the staff record below.
                foreach (DataRow drDocumento in pDocuments.Rows)
                {
                    // The DBNull test comes first and && short-circuits, so Convert.ToDecimal
                    // never receives DBNull, which would throw InvalidCastException.
                    if (drDocumento["DT_ID"] != DBNull.Value && Convert.ToDecimal(drDocumento["DT_ID"]) == 6)
                        sCpfReceptor = drDocumento["USRDOC_NUMBER"].ToString();

                    if (drDocumento["DT_ID"] != DBNull.Value && Convert.ToDecimal(drDocumento["DT_ID"]) == 1)
                        sRGReceptor = drDocumento["USRDOC_NUMBER"].ToString();
                }
                #endregion

                #region RECHARGEINFO
                // Both IDs are placed into CONST_DiffRechargeInfo by text replacement with
                // ToString rather than bound as parameters; for example, IDs 15 and 8 become the
                // literals 15 and 8. This read uses a database from DataBase.Instance, not the
                // transaction passed in.
                SqlQuery sqlSelectRechargeInfo = new SqlQuery(DataBase.Instance.CreateDatabase(),
                                                                   CONST_DiffRechargeInfo.Replace(">>USR_IDQueFicaraAtivo", pUserFicaraAtivo.USR_ID.ToString())
                                                                                         .Replace(">>USR_IDQueSeraInativado", this.USR_ID.ToString()));

                DataTable dtRechargeRecords = sqlSelectRechargeInfo.ExecuteDataTable();

                decimal iUserTypeNext;

                // Each returned row produces one RECHARGEINFO insert followed by one
                // RECHARGEINFOSTAFFS insert. An empty result inserts nothing, but the final update
                // for this user still runs.
                foreach (DataRow drRecord in dtRechargeRecords.Rows)
                {
                    decimal iRechargeInfoNext = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("RI_ID", "RECHARGEINFO", "RI_ID");
                    // Called once per copied row. The value AddType returns is stored as
                    // USRUT_SEQNBR of the new record, so every record gets its own AddType call on
                    // the receiving user.
                    iUserTypeNext = pUserFicaraAtivo.AddType(5, transaction);

                    #region INSERT RECHARGEINFO

                    InsertCommand cmdRECHARGEINFO = new InsertCommand("RECHARGEINFO");
                    // The new record belongs to the receiving user. UT_ID, PRV_ID and RI_QTYPERDAY
                    // come from the RI-prefixed columns of the source row, while status 'A',
                    // registration date and registering user are set fresh.
                    cmdRECHARGEINFO.Fields.Add("RI_ID", iRechargeInfoNext, ItemType.Numeric);
                    cmdRECHARGEINFO.Fields.Add("USR_ID", pUserFicaraAtivo.USR_ID, ItemType.Numeric);

                    if (drRecord["RIUT_ID"] != null)
                        cmdRECHARGEINFO.Fields.Add("UT_ID", drRecord["RIUT_ID"], ItemType.Numeric);

                    cmdRECHARGEINFO.Fields.Add("USRUT_SEQNBR", iUserTypeNext, ItemType.Numeric);

                    if (drRecord["RIPRV_ID"] != null)
                        cmdRECHARGEINFO.Fields.Add("PRV_ID", drRecord["RIPRV_ID"], ItemType.Numeric);

                    if (drRecord["RIRI_QTYPERDAY"] != null)
                        cmdRECHARGEINFO.Fields.Add("RI_QTYPERDAY", drRecord["RIRI_QTYPERDAY"], ItemType.Numeric);

                    cmdRECHARGEINFO.Fields.Add("RI_STATUS", "A", ItemType.String);
                    // DateTime.Now is the local clock of the machine running this code, and it is
                    // read separately for each insert, so the two tables' dates can differ
                    // slightly.
                    cmdRECHARGEINFO.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                    cmdRECHARGEINFO.Fields.Add("RI_REGUSER", pUserFicaraAtivo.USR_REGUSER, ItemType.String);

                    cmdRECHARGEINFO.Execute(transaction);
                    #endregion

                    #region INSERT STAFF
                    List<DBItem> itens = new List<DBItem>();
                    itens.Add(new DBItem("RI_ID", iRechargeInfoNext, ItemType.Numeric));
                    itens.Add(new DBItem("RISTF_STATUS", "A", ItemType.String));

                    // RISTF_ID is taken from Max.NextValue on RECHARGEINFOSTAFFS. The items passed
                    // to it are the new RI_ID and status 'A'.
                    decimal iRISTF_ID = Mercury.Library.DataBase.Max.NextValue("RECHARGEINFOSTAFFS", "RISTF_ID", itens);

                    InsertCommand cmdRECHARGEINFOSTAFFS = new InsertCommand("RECHARGEINFOSTAFFS");
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RI_ID", iRechargeInfoNext, ItemType.Numeric);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ID", iRISTF_ID, ItemType.Numeric);

                    // DT_ID is written as 6, the same type number that filled sCpfReceptor, which
                    // goes into RISTF_DOCNBR. DT_ID2 and RISTF_DOCNBR2 pair 1 with sRGReceptor in
                    // the same way.
                    if (drRecord["RISFDT_ID"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("DT_ID", 6, ItemType.Numeric);

                    // Name, birth date and mother's name come from the receiving user object, not
                    // from the source row. They reflect whatever that instance holds at call time.
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_NAME", pUserFicaraAtivo.USR_NAME, ItemType.String);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_BIRTHDATE", pUserFicaraAtivo.USR_BIRTHDATE, ItemType.Date);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_NAMEMOTHER", pUserFicaraAtivo.USR_NAMEMOTHER, ItemType.String);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_DOCNBR", sCpfReceptor, ItemType.String);

                    // The remaining staff columns are copied from the RISF-prefixed columns of the
                    // source row. From RISFRISTF_EMAIL onward they are added without an ItemType.
                    if (drRecord["RISFRISTF_HRID"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_HRID", drRecord["RISFRISTF_HRID"], ItemType.String);

                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_STATUS", "A", ItemType.String);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_REGUSER", pUserFicaraAtivo.USR_REGUSER);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_REGDATE", DateTime.Now, ItemType.Date);

                    if (drRecord["RISFRISTF_QTDPERDAY"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_QTDPERDAY", drRecord["RISFRISTF_QTDPERDAY"], ItemType.Numeric);

                    if (drRecord["RISFPRVGRP_SEQNBR"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("PRVGRP_SEQNBR", drRecord["RISFPRVGRP_SEQNBR"], ItemType.Numeric);

                    if (drRecord["RISFRISTF_ST_CODE"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ST_CODE", drRecord["RISFRISTF_ST_CODE"], ItemType.String);

                    if (drRecord["RISFRISTF_ADDRESS"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ADDRESS", drRecord["RISFRISTF_ADDRESS"], ItemType.String);
                    if (drRecord["RISFRISTF_ADDNBR"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ADDNBR", drRecord["RISFRISTF_ADDNBR"], ItemType.String);
                    if (drRecord["RISFRISTF_ADDCOMP"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ADDCOMP", drRecord["RISFRISTF_ADDCOMP"], ItemType.String);
                    if (drRecord["RISFRISTF_DISTRICT"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_DISTRICT", drRecord["RISFRISTF_DISTRICT"], ItemType.String);
                    if (drRecord["RISFRISTF_CITY"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_CITY", drRecord["RISFRISTF_CITY"], ItemType.String);
                    if (drRecord["RISFRISTF_ZIP"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_ZIP", drRecord["RISFRISTF_ZIP"], ItemType.String);

                    cmdRECHARGEINFOSTAFFS.Fields.Add("DT_ID2", 1, ItemType.Numeric);
                    cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_DOCNBR2", sRGReceptor, ItemType.String);

                    if (drRecord["RISFRISTF_EMAIL"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_EMAIL", drRecord["RISFRISTF_EMAIL"]);

                    if (drRecord["RISFRISTF_TEL_AREACODE"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_TEL_AREACODE", drRecord["RISFRISTF_TEL_AREACODE"]);

                    if (drRecord["RISFRISTF_TEL_NUMBER"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_TEL_NUMBER", drRecord["RISFRISTF_TEL_NUMBER"]);

                    if (drRecord["RISFRISTF_GENDER"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_GENDER", drRecord["RISFRISTF_GENDER"]);

                    if (drRecord["RISFFG_ID"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("FG_ID", drRecord["RISFFG_ID"]);

                    if (drRecord["RISFSC_ID"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("SC_ID", drRecord["RISFSC_ID"]);

                    if (drRecord["RISFRISTF_STATUSGENERATIONCARD"] != null)
                        cmdRECHARGEINFOSTAFFS.Fields.Add("RISTF_STATUSGENERATIONCARD", drRecord["RISFRISTF_STATUSGENERATIONCARD"]);

                    // Executed on the caller's transaction, like the RECHARGEINFO insert, so both
                    // rows for a record stand or fall together with the rest of the transfer.
                    cmdRECHARGEINFOSTAFFS.Execute(transaction);
                    #endregion
                }
                #endregion

                #region UPDATE TRANSFERENCIAS DE CARGA (RECHARGEINFO) PARA USUARIO INATIVADO
                // This update for the retired record runs within the caller's transaction, after
                // all inserts have been issued.
                string sTransferenciasUpdateUsrInativo = CONST_UpdateRechargeInfoForInative;
                // Replace changes every occurrence of >>USR_ID, including one that begins a longer
                // placeholder. CONST_UpdateRechargeInfoForInative should therefore contain only
                // this one placeholder. This user's ID is inserted as text, like the IDs in the
                // earlier query.
                string sSql = sTransferenciasUpdateUsrInativo.Replace(">>USR_ID", USR_ID.ToString());
                SqlQuery sqlTransferenciasUpdateUsrInativo = new SqlQuery(transaction, sSql);
                sqlTransferenciasUpdateUsrInativo.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                // The rollback is issued before rethrowing, so the error surfaces to the caller
                // with the transaction already undone, the message "Erro ao atualizar um usuário",
                // and the original exception as its cause.
                transaction.Rollback();
                throw new Exception("Erro ao atualizar um usuário", ex);
            }
        } 
        #endregion

    }
}
