using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.DataBase;
using System;
using System.ComponentModel;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Mensagem do Teclado")]
    public sealed class KeyBoardMessages : Base.Object
    {
        #region Constantes

        /// <summary>
        /// Loads the full row by both keys; each name after &gt;&gt; matches a name given to
        /// Fields.Add.
        /// </summary>
        private const string QUERYKEYBOARDMESSAGES = "SELECT MSG_ID,KBMSG_ID,KBMSG_LINE,KBMSG_TEXT,KBMSG_REGDATE,KBMSG_REGUSER,KBMSG_STATUS FROM KEYBOARDMESSAGES WHERE MSG_ID = >>MSG_ID AND KBMSG_ID = >>KBMSG_ID";
        /// <summary>
        /// Counts only active ('A') rows of one message on one line, which is what the
        /// one-active-text-per-line rule is checked against.
        /// </summary>
        private const string QUERYCOUNT = "SELECT COUNT('X') FROM KEYBOARDMESSAGES WHERE MSG_ID = >>MSG_ID AND KBMSG_STATUS = 'A' AND KBMSG_LINE = >>KBMSG_LINE";
        /// <summary>
        /// Reads the stored line, text and status by KBMSG_ID alone, so Update can compare the new
        /// values with the saved ones.
        /// </summary>
        private const string QUERYLINE = "SELECT KBMSG_LINE,KBMSG_TEXT,KBMSG_STATUS FROM KEYBOARDMESSAGES WHERE KBMSG_ID = >>KBMSG_ID";
        /// <summary>
        /// Error raised when a write would leave two active texts on the same line.
        /// </summary>
        private const string gMaxline = "Só é permitido um texto ativo por linha.";
        /// <summary>
        /// Error raised when KBMSG_LINE is not 1 or 2.
        /// </summary>
        private const string gNumberLine = "Por gentileza utilizar 1 ou 2 para o campo Linha";

        #endregion

        /// <summary>
        /// Backing fields for the public properties, one per table column.
        /// </summary>
        private decimal _MSG_ID;
        private decimal _KBMSG_ID;
        private decimal _KBMSG_LINE;
        private string _KBMSG_TEXT;
        private DateTime _KBMSG_REGDATE;
        private string _KBMSG_REGUSER;
        private string _KBMSG_STATUS;

        /// <summary>
        /// Builds the object from the row stored under both keys and hands that row to ReflectRow
        /// to fill the properties.
        /// </summary>
        public KeyBoardMessages(decimal pMsg_id, decimal pKbMsgId)
        {
            SelectCommand pCommand = new SelectCommand(QUERYKEYBOARDMESSAGES);
            pCommand.Fields.Add("MSG_ID", pMsg_id, ItemType.Number);
            pCommand.Fields.Add("KBMSG_ID", pKbMsgId, ItemType.Number);
            DataRow Row = pCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);
        }

        public KeyBoardMessages(
            decimal pMsg_id,
            decimal pKbmsg_id,
            decimal pKbmsg_line,
            string pKbmsg_text,
            DateTime pKbmsg_regDate,
            string pKbmsg_regUser,
            string pKbmsg_status)
        {
            Build(
                pMsg_id,
                pKbmsg_id,
                pKbmsg_line,
                pKbmsg_text,
                pKbmsg_regDate,
                pKbmsg_regUser,
                pKbmsg_status);
        }

        /// <summary>
        /// Leaves every field at its default, so Build or the setters must run before Add or
        /// Update.
        /// </summary>
        public KeyBoardMessages()
        {
        }

        /// <summary>
        /// Sets each property, then passes the same values to BuildRow with the inherited Row.
        /// </summary>
        public void Build(
            decimal pMsg_id,
            decimal pKbmsg_id,
            decimal pKbmsg_line,
            string pKbmsg_text,
            DateTime pKbmsg_regDate,
            string pKbmsg_regUser,
            string pKbmsg_status)
        {
            this.MSG_ID = pMsg_id;
            this.KBMSG_ID = pKbmsg_id;
            this.KBMSG_LINE = pKbmsg_line;
            this.KBMSG_TEXT = pKbmsg_text;
            this.KBMSG_REGDATE = pKbmsg_regDate;
            this.KBMSG_REGUSER = pKbmsg_regUser;
            this.KBMSG_STATUS = pKbmsg_status;
            BuildRow(this.Row,
                pMsg_id,
                pKbmsg_id,
                pKbmsg_line,
                pKbmsg_text,
                pKbmsg_regDate,
                pKbmsg_regUser,
                pKbmsg_status);
        }

        #region CRUD

        /// <summary>
        /// Adiciona  um texto a ser apresentado no Teclado
        /// </summary>
        public void Add()
        {
            // The count is taken before the line range is checked, so an out-of-range line still
            // costs one query before it is rejected.
            SelectCommand pCommand = new SelectCommand(QUERYCOUNT);
            pCommand.Fields.Add("MSG_ID", MSG_ID);
            pCommand.Fields.Add("KBMSG_LINE", KBMSG_LINE);
            int pCount = Convert.ToInt32(pCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (KBMSG_LINE > 2 || KBMSG_LINE < 1)
                throw new Exception(gNumberLine);

            if ((pCount < 1 && KBMSG_STATUS == "A") || KBMSG_STATUS == "I")
            {
                // KBMSG_ID is not part of the insert. KBMSG_TEXT and KBMSG_STATUS must be non-null
                // because Trim is called on them.
                InsertCommand pInsert = new InsertCommand("KEYBOARDMESSAGES");
                pInsert.Fields.Add("MSG_ID", MSG_ID, ItemType.Number);
                pInsert.Fields.Add("KBMSG_LINE", KBMSG_LINE, ItemType.Number);
                pInsert.Fields.Add("KBMSG_TEXT", KBMSG_TEXT.Trim(), ItemType.String);
                pInsert.Fields.Add("KBMSG_REGDATE", KBMSG_REGDATE, ItemType.Date);
                pInsert.Fields.Add("KBMSG_REGUSER", KBMSG_REGUSER, ItemType.String);
                pInsert.Fields.Add("KBMSG_STATUS", KBMSG_STATUS.Trim(), ItemType.String);
                pInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            else
            {
                throw new Exception(gMaxline);
              
            }
        }

        public void Update()
        {
            // The count includes the row being edited whenever it is already active on this line.
            SelectCommand pCommand = new SelectCommand(QUERYCOUNT);
            pCommand.Fields.Add("MSG_ID", MSG_ID);
            pCommand.Fields.Add("KBMSG_LINE", KBMSG_LINE);
            int pCount = Convert.ToInt32(pCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

            SelectCommand pSelecr = new SelectCommand(QUERYLINE);
            pSelecr.Fields.Add("KBMSG_ID", KBMSG_ID);
            var Result = pSelecr.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // Only the first row returned for this KBMSG_ID is compared.
            decimal pLine = decimal.Parse(Result["KBMSG_LINE"].ToString());
            string pText = Result["KBMSG_TEXT"].ToString().Trim();
            string pStatus = Result["KBMSG_STATUS"].ToString().Trim();


            if (KBMSG_LINE > 2 || KBMSG_LINE < 1)
                throw new Exception(gNumberLine);

            if (pCount < 1 && KBMSG_STATUS == "A" ||
                (KBMSG_STATUS == "I") || (KBMSG_LINE == pLine && KBMSG_STATUS.Trim() == pStatus) &&
                KBMSG_TEXT.Trim() != pText)
            {
                UpdateCommand pUpdate = new UpdateCommand("KEYBOARDMESSAGES");
                pUpdate.Fields.Add("KBMSG_LINE", KBMSG_LINE, ItemType.Number);
                pUpdate.Fields.Add("KBMSG_TEXT", KBMSG_TEXT.Trim(), ItemType.String);
                pUpdate.Fields.Add("KBMSG_REGDATE", KBMSG_REGDATE, ItemType.Date);
                pUpdate.Fields.Add("KBMSG_REGUSER", KBMSG_REGUSER, ItemType.String);
                pUpdate.Fields.Add("KBMSG_STATUS", KBMSG_STATUS.Trim(), ItemType.String);
                // The names after << are bound by Conditions, which are kept apart from the SET
                // fields, so both keys only select the row and are never rewritten.
                pUpdate.Condition = "WHERE KBMSG_ID = <<KBMSG_ID AND MSG_ID = <<MSG_ID";
                pUpdate.Conditions.Add("MSG_ID", MSG_ID, ItemType.Number);
                pUpdate.Conditions.Add("KBMSG_ID", KBMSG_ID, ItemType.Number);
                pUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            else
            {
                throw new Exception(gMaxline);
               
            }
        }

        #endregion
        /// <summary>
        /// Obtém ou Define o identificador da mensagem vigente
        /// </summary>
        [DefaultValue("PARENT")]
        [Hidden(true, true, true)]
        [PropertyDetails("Id Mensagem", VarType.Decimal, -1)]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [HiddenDataGrid()]
        public decimal MSG_ID
        {
            get { return _MSG_ID; }
            set { _MSG_ID = value; }
        }

        /// <summary>
        /// Obtém ou Define o identificador das mensagens do teclado
        /// </summary>
        [Attributes.ReadOnly]
        [Hidden(true, true, true)]
        [Required()]
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal KBMSG_ID
        {
            get { return _KBMSG_ID; }
            set { _KBMSG_ID = value; }
        }

        /// <summary>
        /// Obtém ou Define o número da linha a ser impressa
        /// </summary>
        [PropertyDetails("Linha", VarType.Decimal, 1)]
        [UniLine()]
        [Required()]
        public decimal KBMSG_LINE
        {
            // Add and Update accept only 1 or 2 here.
            get { return _KBMSG_LINE; }
            set { _KBMSG_LINE = value; }
        }

        /// <summary>
        /// Obtém ou Define o texto da mensagem
        /// </summary>
        [PropertyDetails("Texto", VarType.String, 16)]
        [UniLine()]
        [Required()]
        public string KBMSG_TEXT
        {
            // Stored trimmed, and Update compares it trimmed against the saved text.
            get { return _KBMSG_TEXT; }
            set { _KBMSG_TEXT = value; }
        }

        /// <summary>
        /// Obtém ou Define o Status da Mensagem do Produto
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required()]
        public string KBMSG_STATUS
        {
            // Add and Update act on the values 'A' (active) and 'I'. Any other value allows a
            // write only through the no-active-text case in Add, or through the
            // unchanged-line-and-status case in Update.
            get { return _KBMSG_STATUS; }
            set { _KBMSG_STATUS = value; }
        }

        /// <summary>
        /// Obtém ou Define Data de Registro
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [Required()]
        public DateTime KBMSG_REGDATE
        {
            // Written as a date on every insert and update.
            get { return _KBMSG_REGDATE; }
            set { _KBMSG_REGDATE = value; }
        }

        /// <summary>
        /// Obtém ou Define o usuário responsavel pelo registro
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [Required()]
        public string KBMSG_REGUSER
        {
            // Written on every insert and update together with KBMSG_REGDATE.
            get { return _KBMSG_REGUSER; }
            set { _KBMSG_REGUSER = value; }
        }
    }
}
