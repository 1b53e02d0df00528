/*
 * Reads and writes rows of the CARDDESIGN table and the links in CARDDESIGNXAPPLICATIONS between a
 * design and issuer applications. An instance loads itself by CD_ID or is filled through Build,
 * and Add and Update send its property values to the database; Update and GetBoundApplication
 * filter on the instance's CD_ID. An application travels as one eight-digit number, three digits
 * of issuer id followed by five of application id. GetApplication and GetBoundApplication build
 * that number in SQL, and AddApplication splits it back apart. The static members list active
 * designs and check a configured list of design pairs that a user may not hold together.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;

using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [
    ClassDetails("Desenho de Cartão"),
    Serializable,
    Attributes.CrossReference("Desenho do Cartão com Aplicação", "AddApplication", "GetApplication", "GetBoundApplication")
    ]
    public sealed class CardDesign : Base.Object
    {
        #region Private Fields
        /// <summary>
        /// Backing fields of the CD_* properties, one per column of QUERYCARDDESIGN and in the same
        /// order.
        /// </summary>
        private decimal _CD_ID;
        private string _CD_DESC;
        private decimal _CD_CERTIFICATE;
        private string _CD_STATUS;
        private System.DateTime _CD_REGDATE;
        private string _CD_REGUSER;
        #endregion

        #region Construction
        /// <summary>
        /// Loads the design with the given id through QUERYCARDDESIGN, whose &gt;&gt;CD_ID
        /// placeholder is bound from the field added under the same name, and passes the resulting
        /// row to ReflectRow.
        /// </summary>
        public CardDesign(decimal pCd_id)
        {
            SelectCommand objCommand = new SelectCommand(QUERYCARDDESIGN);
            objCommand.Fields.Add("CD_ID", pCd_id, ItemType.Number);
            DataRow objRow = objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(objRow);
        }

        /// <summary>
        /// Builds an instance from values already at hand without querying the database; Build also
        /// passes them to BuildRow.
        /// </summary>
        public CardDesign(decimal pCd_id, string pCd_desc, decimal pCd_certificate, string pCd_status, System.DateTime pCd_regdate, string pCd_reguser)
        {
            Build(pCd_id, pCd_desc, pCd_certificate, pCd_status, pCd_regdate, pCd_reguser);
        }

        /// <summary>
        /// Sets only the id and description and leaves the other fields at their defaults and Row
        /// untouched; CardImage uses it to attach a design from columns it has already selected, so
        /// no second query runs.
        /// </summary>
        public CardDesign(decimal pID, string pName)
        {
            _CD_ID = pID;
            _CD_DESC = pName;
        }

        public CardDesign() { }
        #endregion

        #region Query
        /// <summary>
        /// The column order here matches the order of the values that Build passes to BuildRow.
        /// </summary>
        private const string QUERYCARDDESIGN = "SELECT CD_ID,CD_DESC,CD_CERTIFICATE,CD_STATUS,CD_REGDATE,CD_REGUSER FROM CARDDESIGN WHERE CD_ID = >>CD_ID ";
        /// <summary>
        /// Removes every application link of one design, whatever the issuer or application;
        /// AddApplication runs it before the first change of a call.
        /// </summary>
        private const string QUERYDELETECARDDESIGNXAPPLICATIONS = "DELETE FROM CARDDESIGNXAPPLICATIONS WHERE CD_ID = >>CD_ID";
        #endregion

        #region Public Static Functions
        /// <summary>
        /// Returns only active designs (status 'A') and selects just the id and description
        /// columns.
        /// </summary>
        public static IObject[] List()
        {
            return Base.Object.List(typeof(CardDesign), "SELECT CD_ID, CD_DESC FROM CARDDESIGN WHERE CD_STATUS = 'A'");
        }

        /// <summary>
        /// DESIGN joins the id and the description for display, so CD_ID 5 with CD_DESC 'Gold'
        /// gives '5 - Gold'.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT CD_ID, CD_DESC, CD_ID || ' - ' || CD_DESC AS DESIGN FROM CARDDESIGN WHERE CD_STATUS = 'A'";

        /// <summary>
        /// Lista os Desenhos de Cartão disponiveis no sistema
        /// </summary>
        public static Mercury.DataObjects.OperationResult ActiveList(Transaction pTransaction)
        {
            DataTable DT;
            SqlQuery objCommand;

            Mercury.DataObjects.OperationResult objOperationResult = new Mercury.DataObjects.OperationResult();
            // Errors are not thrown here: any exception is wrapped into OperationException, so
            // callers must check it as well as ReturnObject.
            try
            {
                objCommand = new SqlQuery(pTransaction, CONST_PopulateCombo);
                DT = objCommand.ExecuteDataTable();

                // ReturnObject is set only when at least one active design exists; with no rows it
                // is left as the new OperationResult had it.
                if (DT.Rows.Count > 0)
                {
                    objOperationResult.ReturnObject = DT;
                }
            }
            catch (Exception Err)
            {
                objOperationResult.OperationException = new Mercury.DataObjects.SerializableException(Err);
            }

            return objOperationResult;
        }

        /*Método(pFilter) para trazer os tipos de cartão disponiveis no Cliente Web*/
        private const string gGETCARDDESIGNWEBCLIENT = "SELECT CD_ID, CD_DESC FROM CARDDESIGN WHERE CD_ID IN(>>CD_ID) AND CD_STATUS = 'A'";

        /// <summary>
        /// pFilter is a comma-separated list of ids, which may be quoted, such as "'3', 7"; the
        /// method returns the active designs among them, or null on any failure.
        /// </summary>
        public static System.Data.DataTable GetCardDesignsWebClient(string pFilter)
        {
            SelectCommand objCommand = null;
            System.Data.DataTable myDt = null;

            try
            {
                // Each id is stripped of spaces and single quotes and parsed with the invariant
                // culture, so "'3', 7" gives "3" and "7". An empty or non-numeric entry throws,
                // and so does the single empty entry that a null pFilter produces, and the method
                // then returns null.
                string[] ids = (pFilter ?? string.Empty).Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    ids[i] = Convert.ToDecimal(ids[i].Trim().Trim('\''), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }

                // Only the re-formatted numbers reach the IN list, joined back as "3,7" and put in
                // place of the >>CD_ID text rather than bound as a field.
                objCommand = new SelectCommand(gGETCARDDESIGNWEBCLIENT.Replace(">>CD_ID", string.Join(",", ids)));

                myDt = objCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (Exception)
            {


            }

            // myDt stays null whenever parsing or the query failed, because the catch discards the
            // exception.
            return myDt;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Sets every property, then passes the same six values, in QUERYCARDDESIGN column order,
        /// to BuildRow together with Row.
        /// </summary>
        public void Build(decimal pCd_id, string pCd_desc, decimal pCd_certificate, string pCd_status, System.DateTime pCd_regdate, string pCd_reguser)
        {
            CD_ID = pCd_id;
            CD_DESC = pCd_desc;
            CD_CERTIFICATE = pCd_certificate;
            CD_STATUS = pCd_status;
            CD_REGDATE = pCd_regdate;
            CD_REGUSER = pCd_reguser;
            BuildRow(Row, new object[] { pCd_id, pCd_desc, pCd_certificate, pCd_status, pCd_regdate, pCd_reguser });
        }

        public void Add()
        {
            try
            {
                // The id comes from DataBase.Max.NextValue for CARDDESIGN.CD_ID, so any CD_ID set
                // earlier is replaced, and the instance keeps the new id afterwards.
                CD_ID = DataBase.Max.NextValue("CARDDESIGN", "CD_ID");

                InsertCommand objCommand = new InsertCommand("CARDDESIGN");

                objCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                objCommand.Fields.Add("CD_DESC", CD_DESC, ItemType.Text);
                objCommand.Fields.Add("CD_CERTIFICATE", CD_CERTIFICATE, ItemType.Number);
                objCommand.Fields.Add("CD_STATUS", CD_STATUS, ItemType.Text);
                objCommand.Fields.Add("CD_REGDATE", CD_REGDATE, ItemType.Date);
                objCommand.Fields.Add("CD_REGUSER", CD_REGUSER, ItemType.Text);

                objCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception Err)
            {
                // Any failure while inserting, including the id lookup, surfaces as a
                // CYREVIAException that holds the original exception as its inner exception.
                throw new CYREVIAException("Erro ao inserir", Err);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand objCommand = new UpdateCommand("CARDDESIGN");

                objCommand.Fields.Add("CD_DESC", CD_DESC, ItemType.Text);
                objCommand.Fields.Add("CD_CERTIFICATE", CD_CERTIFICATE, ItemType.Number);
                objCommand.Fields.Add("CD_STATUS", CD_STATUS, ItemType.Text);
                objCommand.Fields.Add("CD_REGDATE", CD_REGDATE, ItemType.Date);
                objCommand.Fields.Add("CD_REGUSER", CD_REGUSER, ItemType.Text);

                // CD_ID goes only into Conditions, bound to the <<CD_ID placeholder of the WHERE
                // text, so the key is matched and is never among the written fields.
                objCommand.Conditions.Add("CD_ID", CD_ID, ItemType.Number);

                objCommand.Condition = "WHERE CD_ID = <<CD_ID";

                objCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception Err)
            {
                throw new CYREVIAException("Erro ao atualizar", Err);
            }
        }
        #endregion

        #region Associacoes
        #region Aplicações
        #region Associacao Desenho Cartão X Aplicações
        /// <summary>
        /// Replaces the application links of a design from a collection of CrossReference items.
        /// The first item handled, whether inserted or deleted, first deletes every link of the
        /// design named by its MASTERID. After that, later items not marked DELETE are inserted one
        /// by one, and later deleted items do nothing. An empty collection changes nothing, so a
        /// design's links can only be cleared by passing at least one item.
        /// </summary>
        public void AddApplication(CrossReferenceCollection coll)
        {
            try
            {
                int bCountItens = 0;
                string vAPP_ID;
                decimal iAPP_ID, iISS_ID, iCDID;
                DateTime dateTimeREGDATE;
                string strREGUSER;
                Boolean bIsExclusion;

                foreach (CrossReference objCrossReference in coll)
                {
                    //Retiro o 0 para pegar os campos chave
                    vAPP_ID = objCrossReference.ID.ToString().PadLeft(8, '0');
                    //Convevrções
                    iAPP_ID = Convert.ToDecimal(vAPP_ID.Substring(3, 5));
                    // ID is padded to eight digits and split into three issuer digits and then
                    // five application digits, the layout GetApplication builds; ID 100042 becomes
                    // "00100042", which gives ISS_ID 1 and APP_ID 42.
                    iISS_ID = Convert.ToDecimal(vAPP_ID.Substring(0, 3));
                    // The design comes from each item's MASTERID, not from this instance's CD_ID.
                    iCDID = objCrossReference.MASTERID;
                    dateTimeREGDATE = objCrossReference.REGDATE;
                    strREGUSER = objCrossReference.REGUSER;
                    bIsExclusion = objCrossReference.DELETE;

                    if (bIsExclusion == false)
                    {
                        // bCountItens is zero only until the first delete or insert, so the
                        // clearing DELETE runs once per call, for the design of the first item.
                        if (bCountItens == 0)
                        {
                            SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYDELETECARDDESIGNXAPPLICATIONS);
                            query.AddParameter("CD_ID", iCDID);

                            query.ExecuteNonQuery();

                            bCountItens++;
                        }

                        InsertCommand objCommand = new InsertCommand("CARDDESIGNXAPPLICATIONS");

                        objCommand.Fields.Add("CD_ID", iCDID, ItemType.Number);
                        objCommand.Fields.Add("ISS_ID", iISS_ID, ItemType.Number);
                        objCommand.Fields.Add("APP_ID", iAPP_ID, ItemType.Number);
                        // Links are always inserted as active, whatever status they had before the
                        // clearing DELETE.
                        objCommand.Fields.Add("CDAPP_STATUS", "A", ItemType.Text);
                        objCommand.Fields.Add("CDAPP_REGDATE", dateTimeREGDATE, ItemType.Date);
                        objCommand.Fields.Add("CDAPP_REGUSER", strREGUSER, ItemType.Text);

                        objCommand.Execute(DataBase.Instance.CreateDatabase());
                        bCountItens++;
                    }
                    else
                    {
                        // A deleted entry removes every link for the design, not only its own
                        // pair, but only when nothing has been deleted or inserted yet in this call.
                        if (bCountItens == 0)
                        {
                            SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYDELETECARDDESIGNXAPPLICATIONS);
                            query.AddParameter("CD_ID", iCDID);

                            query.ExecuteNonQuery();

                            bCountItens++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region Lista Todos os Tipos de cartões            
        /// <summary>
        /// Lists every active application with its issuer id and application id combined into one
        /// eight-digit number: ISS_ID 1 with APP_ID 42 gives '00100042', cast to 100042. Oracle
        /// uses lpad and ||, and other databases use Replicate, LEN and +. The result does not
        /// depend on this instance.
        /// </summary>
        public IObject[] GetApplication()
        {
            return Base.Object.List(typeof(CrossReferenceList),
                DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                @"
            SELECT Cast(lpad(CAST(APPLICATIONS.ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APPLICATIONS.APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID , APP_DESCSHORT FROM APPLICATIONS WHERE APP_STATUS = 'A' ORDER BY APP_DESCSHORT" :
                @"
            SELECT Cast(Replicate('0',3-LEN(APPLICATIONS.ISS_ID)) + CAST(APPLICATIONS.ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APPLICATIONS.APP_ID)) + CAST(APPLICATIONS.APP_ID AS VARCHAR(20)) as decimal) AS APP_ID , APP_DESCSHORT FROM APPLICATIONS WHERE APP_STATUS = 'A' ORDER BY APP_DESCSHORT");
        }
        #endregion

        #region Lista somente os Tipos de Cartões cadastrados com o desenho
        /// <summary>
        /// Uses the same combined key as GetApplication, limited to the applications linked to this
        /// instance's CD_ID; that value is concatenated into the SQL text, so CD_ID must be set
        /// before the call.
        /// </summary>
        public IObject[] GetBoundApplication(decimal pTG_ID)
        {
            return Base.Object.List(typeof(CrossReferenceList),
                DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                @"
            SELECT Cast(lpad(CAST(APPLICATIONS.ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APPLICATIONS.APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID , APPLICATIONS.APP_DESCSHORT " +
                " FROM CARDDESIGNXAPPLICATIONS JOIN APPLICATIONS ON " +
                @" CARDDESIGNXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID AND " +
                @" CARDDESIGNXAPPLICATIONS.ISS_ID = APPLICATIONS.ISS_ID AND CD_ID = " + CD_ID + " ORDER BY APP_DESCSHORT" :
                @"
            SELECT Cast(Replicate('0',3-LEN(APPLICATIONS.ISS_ID)) + CAST(APPLICATIONS.ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APPLICATIONS.APP_ID)) + CAST(APPLICATIONS.APP_ID AS VARCHAR(20)) as decimal) AS APP_ID , APPLICATIONS.APP_DESCSHORT " +

                " FROM CARDDESIGNXAPPLICATIONS JOIN APPLICATIONS ON " +
                @" CARDDESIGNXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID AND " +
                @" CARDDESIGNXAPPLICATIONS.ISS_ID = APPLICATIONS.ISS_ID AND CD_ID = " + CD_ID + " ORDER BY APP_DESCSHORT");
        }
        #endregion

        #region Verifica se existe o registro
        /// <summary>
        /// Tells whether a link exists for the given issuer, design and application; it uses only
        /// its arguments, not this instance.
        /// </summary>
        public bool CardDesignXApplication(decimal pISS_ID, decimal pCD_ID, decimal pAPP_ID)
        {
            try
            {

                SelectCommand objCommand = new SelectCommand(
                        @"SELECT COUNT(*)
                                                            FROM CARDDESIGNXAPPLICATIONS 
                                                           WHERE ISS_ID = >>ISS_ID
                                                             AND CD_ID = >>CD_ID
                                                             AND APP_ID = >>APP_ID");

                objCommand.Fields.Add("ISS_ID", pISS_ID, ItemType.Number);
                objCommand.Fields.Add("CD_ID", pCD_ID, ItemType.Number);
                objCommand.Fields.Add("APP_ID", pAPP_ID, ItemType.Number);

                // ReturnScalar yields the first column of the first row, which here is the number
                // of matching rows. The method therefore returns false only when no row exists.
                decimal Ret = Convert.ToDecimal(objCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (Ret == 0)
                    return false;

                return true;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
        }
        #endregion
        #endregion Aplicações
        #endregion Associacoes

        #region FIDELIDADE
        /// <summary>
        /// Runs the same query as the id constructor but only returns the row and leaves this
        /// instance unchanged.
        /// </summary>
        public DataRow GetCardDesign(decimal pCd_id)
        {
            SelectCommand objCommand = new SelectCommand(QUERYCARDDESIGN);
            objCommand.Fields.Add("CD_ID", pCd_id, ItemType.Number);
            return objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }
        #endregion

        #region VALIDAÇÃO DE USUÁRIO RESTRITO
        /// <summary>
        /// Returns the designs of the cards bound to a user whose CARDSXUSERS status is 'A' or 'T';
        /// a user holding several cards of one design gets one row per card.
        /// </summary>
        private const string gQuery_ListCardDesignByUser = @"SELECT CD.CD_ID, 
                                                                    CD.CD_DESC 
                                                               FROM CARDSXUSERS CRDUSR 
                                                              INNER JOIN CARDDESIGN CD 
                                                                 ON CD.CD_ID = CRDUSR.CD_ID 
                                                              WHERE CRDUSR.CRDUSR_STATUS IN ('A', 'T') 
                                                                AND USR_ID = >>USR_ID";

        private static DataTable GetCardDesignByUser(int pUsrId)
        {
            // Define a Sql Query
            SelectCommand query = new SelectCommand(gQuery_ListCardDesignByUser);

            //adiciona os parâmetros
            query.Fields.Add("USR_ID", pUsrId);

            //Retorna o Datarow
            return query.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Verifica se no User da transaçao nao existe um CARDDESIGN e nenhum outro que esteja bloqueado para ser utilizado
        /// </summary>
        public static bool ValidateUserRestrictedCardDesign(ref string pUserCdDesc, decimal pNewCardDesign, int pUserId)
        {
            // The result starts as valid and only turns false when a configured pair matches; when
            // the setting is empty or "0", no query runs and the method returns true.
            bool isValid = true;

            // RESTRICTBETWEENCDIDS is read as pairs of design ids separated by ';', each pair
            // written as 'a-b', such as "3-7;4-9".
            string _ValidadeUserCardDesignResult = Settings.ReturnSPValue("RESTRICTBETWEENCDIDS", "VTWEB");

            string[] _arr1 = null;
            string[] _arr2 = null;
            string _req1 = string.Empty;
            string _req2 = string.Empty;

            //Utiliza a configuracao da chave RESTRICTBETWEENCDIDS para identificar se o usuario possui restricao
            if (!string.IsNullOrEmpty(_ValidadeUserCardDesignResult) && _ValidadeUserCardDesignResult != "0")
            {
                _arr1 = _ValidadeUserCardDesignResult.Split(';');

                //Obtem os Design de usuario que o usuario nao pode possuir
                DataTable _UserCardDesigns = GetCardDesignByUser(pUserId);
                foreach (DataRow onRw in _UserCardDesigns.Rows)
                {
                    foreach (string _arr in _arr1)
                    {
                        _arr2 = _arr.Split('-');

                        // An entry that does not split into exactly two parts on '-' is ignored.
                        if (_arr2.Length == 2)
                        {
                            _req1 = _arr2[0];
                            _req2 = _arr2[1];

                            // A pair blocks in both directions and is compared as text. With
                            // "3-7", a user already holding design 7 who asks for 3 fails, and so
                            // does a user holding 3 who asks for 7. '&&' binds tighter than '||',
                            // so each side of the test is one whole ordered match.
                            if (_req1 == onRw["CD_ID"].ToString() && _req2 == pNewCardDesign.ToString() ||
                                _req2 == onRw["CD_ID"].ToString() && _req1 == pNewCardDesign.ToString())
                            {
                                // Hands the description of the conflicting held design back
                                // through the ref parameter.
                                pUserCdDesc = onRw["CD_DESC"].ToString();
                                isValid = false;
                            }

                            // break leaves only the pair loop; the outer loop continues over the
                            // user's remaining designs.
                            if (!isValid) { break; };
                        }
                    }
                }
            }

            return isValid;
        }
        #endregion

        #region Propriedades

        /// <value>Numérico 3 posições/Chave</value>
        /// <summary>
        /// Recebe/Retorna o Código do Desenho de Cartão
        /// </summary>
        [
        PrimaryKey,
        ReadOnly,
        Hidden(false, true, true),
        PropertyDetails("Id", VarType.Decimal, -1)
        ]
        public decimal CD_ID
        {
            // Add overwrites this with the next free id, and Update and GetBoundApplication filter
            // on it.
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }

        /// <value>Texto 15 posições/Não Nulo</value>
        /// <summary>
        /// Recebe/Retorna a Descrição do Desenho de Cartão
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 15)]
        public string CD_DESC
        {
            get { return _CD_DESC; }
            set { _CD_DESC = value; }
        }

        /// <summary>
        /// Recebe/Retorna o Certificado do Desenho de Cartão
        /// </summary>
        [PropertyDetails("Certificado", VarType.Decimal, -1)]
        public decimal CD_CERTIFICATE
        {
            get { return _CD_CERTIFICATE; }
            set { _CD_CERTIFICATE = value; }
        }

        /// <value>Texto 1 posições (ArmazenaCodigo) / Não Nulo</value>
        /// <summary>
        /// Recebe/Retorna o Status do Desenho de Cartão
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CD_STATUS
        {
            // 'A' marks the designs that List, ActiveList and GetCardDesignsWebClient return.
            get { return _CD_STATUS; }
            set { _CD_STATUS = value; }
        }

        /// <summary>
        /// Recebe/Retorna a data de registro do desenho do cartão
        /// </summary>
        [
        PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date),
        System.ComponentModel.DefaultValue("REGDATE"),
        Hidden(false, true, true)
        ]
        public System.DateTime CD_REGDATE
        {
            get { return _CD_REGDATE; }
            set { _CD_REGDATE = value; }
        }

        /// <value>Texto 20 posições/Não Nulo/ Somente Leitura</value>
        /// <summary>
        /// Recebe/Retorna o usuário que registrou o desenho do cartão
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 20), System.ComponentModel.DefaultValue("REGUSER"), Hidden(false, true, true)]
        public string CD_REGUSER
        {
            get { return _CD_REGUSER; }
            set { _CD_REGUSER = value; }
        }
        #endregion
    }
}
