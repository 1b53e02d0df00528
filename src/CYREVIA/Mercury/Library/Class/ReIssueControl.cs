/*
 * Loads, creates and checks records in REISSUECONTROL, each linking a blocked card to the card
 * issued in its place. NewReIssue blocks the old card, issues a replacement that carries the old
 * card's applications and recharge info, inserts the control row and then reloads it through the
 * key constructor. The key constructor reads a row whose columns follow Build's parameter order,
 * and Build sets the properties and also passes the raw values to BuildRow. ProtocolNumber turns a
 * record into a text code, and the static VerifyProtocol reads the RIC_ID back out of such a code
 * and checks it against a document number to return the record's status.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Reissuecontrol ")]
    public sealed class ReIssueControl : Base.Object
    {
        /// <summary>
        /// Reads one row by key; &gt;&gt;RIC_ID is a named placeholder filled from cmd.Fields, and
        /// the columns come back in the same order as Build's parameters.
        /// </summary>
        private const string QUERYREISSUECONTROL = @"SELECT RIC_ID,RIC_REGDATE,RIC_REGUSER,USR_ID,RIC_HL_ISS_ID,RIC_HL_CD_ID,RIC_HL_CRD_SNR,RIC_NEW_ISS_ID,RIC_NEW_CD_ID,RIC_NEW_CRD_SNR,RIC_HL_CARDCREDITS,RIC_STATUS,RIC_REQUEST_DATE FROM REISSUECONTROL WHERE ric_id = >>RIC_ID";
        /// <summary>
        /// A status comes back only when the record's user reaches, through RECHARGEINFO and
        /// RECHARGEINFOSTAFFS, a staff entry whose RISTF_DOCNBR equals the given document; any
        /// other pairing yields no row.
        /// </summary>
        private const string QUERYVERIFYPROTOCOL = @"SELECT RC.RIC_STATUS FROM REISSUECONTROL RC JOIN USERS U ON U.USR_ID = RC.USR_ID JOIN RECHARGEINFO RI ON RI.USR_ID = U.USR_ID JOIN RECHARGEINFOSTAFFS RIS ON RIS.RI_ID = RI.RI_ID WHERE RIS.RISTF_DOCNBR = >>RISTF_DOCNBR AND RC.RIC_ID = >>RIC_ID";

        #region Atributos
        private decimal _RIC_ID;
        private DateTime _RIC_REGDATE;
        private string _RIC_REGUSER;
        private decimal _USR_ID;
        /// <summary>
        /// The three RIC_HL_ fields hold the issuer, design and serial of the card that NewReIssue
        /// blocks, and the three RIC_NEW_ fields hold those of its replacement.
        /// </summary>
        private decimal _RIC_HL_ISS_ID;
        private decimal _RIC_HL_CD_ID;
        private decimal _RIC_HL_CRD_SNR;
        private decimal _RIC_NEW_ISS_ID;
        private decimal _RIC_NEW_CD_ID;
        private decimal _RIC_NEW_CRD_SNR;
        private decimal _RIC_HL_CARDCREDITS;
        private string _RIC_STATUS;
        private DateTime _RIC_REQUEST_DATE;
        #endregion

        #region Construtores

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReIssueControl()
        {
            // Only the key is set, to -1, the same value its PropertyDetails attribute carries;
            // every other field keeps its type default.
            this.RIC_ID = -1;
        }

        /// <summary>
        /// Preenche a classe a partir da chave primária
        /// </summary>
        public ReIssueControl(decimal pRic_id)
        {
            SelectCommand cmd = new SelectCommand(ReIssueControl.QUERYREISSUECONTROL);
            cmd.Fields.Add("RIC_ID", pRic_id);

            this.ReflectRow(cmd.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Reflection Constructor 
        /// </summary>
        public ReIssueControl(decimal pRic_id, DateTime pRic_regdate, string pRic_reguser, decimal pUsr_id, decimal pRic_hl_iss_id, decimal pRic_hl_cd_id, decimal pRic_hl_crd_snr, decimal pRic_new_iss_id, decimal pRic_new_cd_id, decimal pRic_new_crd_snr, decimal pRic_hl_cardcredits, string pRic_status, DateTime pRic_request_date)
        {
            // The decimal credit amount is boxed into Build's object parameter, so Build's DBNull
            // branch never applies on this path.
            this.Build(pRic_id, pRic_regdate, pRic_reguser, pUsr_id, pRic_hl_iss_id, pRic_hl_cd_id, pRic_hl_crd_snr, pRic_new_iss_id, pRic_new_cd_id, pRic_new_crd_snr, pRic_hl_cardcredits, pRic_status, pRic_request_date);
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Constructor Interno
        /// </summary>
        public void Build(decimal pRic_id, DateTime pRic_regdate, string pRic_reguser, decimal pUsr_id, decimal pRic_hl_iss_id, decimal pRic_hl_cd_id, decimal pRic_hl_crd_snr, decimal pRic_new_iss_id, decimal pRic_new_cd_id, decimal pRic_new_crd_snr, object pRic_hl_cardcredits, string pRic_status, DateTime pRic_request_date)
        {
            this.RIC_ID = pRic_id;
            this.RIC_REGDATE = pRic_regdate;
            this.RIC_REGUSER = pRic_reguser;
            this.USR_ID = pUsr_id;
            this.RIC_HL_ISS_ID = pRic_hl_iss_id;
            this.RIC_HL_CD_ID = pRic_hl_cd_id;
            this.RIC_HL_CRD_SNR = pRic_hl_crd_snr;
            this.RIC_NEW_ISS_ID = pRic_new_iss_id;
            this.RIC_NEW_CD_ID = pRic_new_cd_id;
            this.RIC_NEW_CRD_SNR = pRic_new_crd_snr;
            // A database row may carry DBNull for credits, which becomes 0 here, while the array
            // passed to BuildRow below keeps the original object, so the property and the row can
            // differ (0 against DBNull).
            this.RIC_HL_CARDCREDITS = (pRic_hl_cardcredits == DBNull.Value ? 0M : Convert.ToDecimal(pRic_hl_cardcredits));
            this.RIC_STATUS = pRic_status;
            this.RIC_REQUEST_DATE = pRic_request_date;

            BuildRow(this.Row, new Object[] { pRic_id, pRic_regdate, pRic_reguser, pUsr_id, pRic_hl_iss_id, pRic_hl_cd_id, pRic_hl_crd_snr, pRic_new_iss_id, pRic_new_cd_id, pRic_new_crd_snr, pRic_hl_cardcredits, pRic_status, pRic_request_date });
        }

        /// <summary>
        /// Retorna o número de protocolo do controle de reissue
        /// </summary>
        public string ProtocolNumber
        {
            get
            {
                string Protocol = string.Empty;
                // PadLeft only widens: issuer 3, user 1234 and RIC_ID 57 give "03001234-57", while
                // issuer 123 keeps all three digits, so the prefix has no fixed length.
                Protocol += RIC_HL_ISS_ID.ToString().PadLeft(2, '0');
                Protocol += USR_ID.ToString().PadLeft(6, '0');
                Protocol = Protocol + "-" + RIC_ID.ToString();

                return Protocol;
            }
        }

        /// <summary>
        /// Verifica se o número de protocolo informado confere com o CPF informado
        /// </summary>
        /// <param name="pProtocol">Número do protocolo</param>
        /// <param name="pCPF">Número do CPF</param>
        public static string VerifyProtocol(string pProtocol, string pCPF)
        {
            // A null protocol throws here, outside the try; a code with no dash skips the query
            // and gets the same error text as a malformed one.
            if (pProtocol.IndexOf('-') != -1)
            {
                try
                {
                    // Only the text after the last dash is used; the issuer and user digits are
                    // not compared, so "03001234-57" and "99-57" look up the same record.
                    string RICID = pProtocol.Substring(pProtocol.LastIndexOf('-') + 1);
                    SqlQuery sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), ReIssueControl.QUERYVERIFYPROTOCOL);

                    IDataParameter ristfdocnbr = sqlQuery.DataBase.CreateParameter();
                    IDataParameter ricid = sqlQuery.DataBase.CreateParameter();

                    ristfdocnbr.DbType = DbType.String;
                    ristfdocnbr.ParameterName = "RISTF_DOCNBR";
                    ristfdocnbr.Value = pCPF;

                    ricid.DbType = DbType.Decimal;
                    ricid.ParameterName = "RIC_ID";
                    // The key is sent as text under a decimal type; text that is not a number
                    // fails inside the try and returns the error string.
                    ricid.Value = RICID;

                    sqlQuery.Parameters.Add(ristfdocnbr);
                    sqlQuery.Parameters.Add(ricid);

                    // Runs after both parameters are added, so the >>RISTF_DOCNBR and >>RIC_ID
                    // placeholders have values.
                    sqlQuery.ParseQuery();

                    object Status = sqlQuery.ExecuteScalar();

                    // Callers get the status text, null when ExecuteScalar returns null, or the
                    // error string, and must tell an error from a status by its text.
                    return (Status == null ? null : Status.ToString());
                }
                catch
                {
                    return "ERRO: Formatação incorreta";
                }
            }

            return "ERRO: Formatação incorreta";
        }

        /// <summary>
        /// Cria uma nova entrada de reemissão a partir do card_snr informado no campo old
        /// </summary>
        public ReIssueControl NewReIssue(decimal pUSR_ID, string pREGUSER, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pHLR_ID)
        {
            // The steps run in order block, issue, insert; nothing here undoes the block if a
            // later step throws, and each exception is rethrown as a new Exception with the
            // original as its inner exception.
            try
            {
                Card cardOld = new Card(pISS_ID, pCD_ID, pCRD_SNR);
                HotlistReason hr = new HotlistReason(pHLR_ID);

                Hotlist.Block(cardOld, hr, pREGUSER);

                // Builds a new array of the same length so Card.Add receives its own array rather
                // than the old card's.
                CardApplication[] cap = new CardApplication[cardOld.CardApplications.Length];
                int i = 0;

                foreach (CardApplication ca in cardOld.CardApplications)
                {
                    cap[i] = ca;
                    i++;
                }

                // The replacement takes the caller's user and design id with the old card's type
                // and recharge info; Card.Add returns the new serial as text, which is then loaded
                // as a full Card.
                string newCardSnr = Card.Add(InsertCardType.RechargeInfo, pUSR_ID, pREGUSER, pCD_ID, cardOld.Type.CTY_ID, cap, cardOld.RechargeInfo.RI_ID);
                Card cardNew = new Card(newCardSnr);

                decimal RIC_ID = Mercury.Library.DataBase.Max.NextValue("REISSUECONTROL", "RIC_ID");

                decimal cardCredits = 0M;

                InsertCommand cmd = new InsertCommand("REISSUECONTROL");
                cmd.Fields.Add("RIC_ID", RIC_ID);
                cmd.Fields.Add("USR_ID", pUSR_ID);
                cmd.Fields.Add("RIC_HL_ISS_ID", pISS_ID);
                cmd.Fields.Add("RIC_HL_CD_ID", pCD_ID);
                cmd.Fields.Add("RIC_HL_CRD_SNR", pCRD_SNR);
                cmd.Fields.Add("RIC_NEW_ISS_ID", cardNew.Issuer.ISS_ID);
                cmd.Fields.Add("RIC_NEW_CD_ID", cardNew.Design.CD_ID);
                cmd.Fields.Add("RIC_NEW_CRD_SNR", cardNew.CRD_SNR);
                // Credits are stored as 0; the old card's balance is not read here.
                cmd.Fields.Add("RIC_HL_CARDCREDITS", cardCredits);
                // RIC_STATUS, RIC_REGDATE and RIC_REQUEST_DATE are not written by this insert, so
                // their values come from the table itself.
                cmd.Fields.Add("RIC_REGUSER", pREGUSER, ItemType.String);

                cmd.Execute(DataBase.Instance.CreateDatabase());

                // Reloads the stored row so the returned object holds what the database holds,
                // including columns this insert leaves out.
                return new ReIssueControl(RIC_ID);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Reemissor", ex);
            }
        }

        public void Update()
        {
        }

        #endregion

        #region Propriedades

        [PrimaryKey]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal RIC_ID
        {
            get { return _RIC_ID; }
            set { _RIC_ID = value; }
        }

        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime RIC_REGDATE
        {
            get { return _RIC_REGDATE; }
            set { _RIC_REGDATE = value; }
        }

        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 40)]
        public string RIC_REGUSER
        {
            get { return _RIC_REGUSER; }
            set { _RIC_REGUSER = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_HL_ISS_ID
        {
            get { return _RIC_HL_ISS_ID; }
            set { _RIC_HL_ISS_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_HL_CD_ID
        {
            get { return _RIC_HL_CD_ID; }
            set { _RIC_HL_CD_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_HL_CRD_SNR
        {
            get { return _RIC_HL_CRD_SNR; }
            set { _RIC_HL_CRD_SNR = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_NEW_ISS_ID
        {
            get { return _RIC_NEW_ISS_ID; }
            set { _RIC_NEW_ISS_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_NEW_CD_ID
        {
            get { return _RIC_NEW_CD_ID; }
            set { _RIC_NEW_CD_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_NEW_CRD_SNR
        {
            get { return _RIC_NEW_CRD_SNR; }
            set { _RIC_NEW_CRD_SNR = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RIC_HL_CARDCREDITS
        {
            get { return _RIC_HL_CARDCREDITS; }
            set { _RIC_HL_CARDCREDITS = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RIC_STATUS
        {
            get { return _RIC_STATUS; }
            set { _RIC_STATUS = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime RIC_REQUEST_DATE
        {
            get { return _RIC_REQUEST_DATE; }
            set { _RIC_REQUEST_DATE = value; }
        }

        #endregion
    }
}
