using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using _framework = CYREVIA.Framework;
using Collection = CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Persisted entity for one validator message row in VALIDATORMESSAGES. The LED, beep, set and
    /// or fields are each stored as separate decimal columns, and every screen, insert and update
    /// reads and writes them one by one.
    /// </summary>
    [Serializable()]
    [ClassDetails("Mensagens do	Validador",
                  new string[] { "KeyBoardMessages" })]
    public sealed class ValidatorMessages : Base.Object
    {
        #region Constantes

        // MSG_ID is selected twice so that the loaded row fills MSG_ID_OLD with the stored key.
        // Update later uses that copy in its WHERE clause even if MSG_ID has been edited. The
        // >>MSG_ID marker is filled from the field named MSG_ID that the constructor adds.
        const string QUERYVALIDATORMESSAGES = @"SELECT MSG_ID AS MSG_ID_OLD, MSG_ID, MSG_DESC,MSG_KIND,MSG_COLOR,MSG_BLINKYELLOW,MSG_BLINKRED,MSG_SHORTBEEP,MSG_RED,MSG_YELLOW,MSG_GREEN,MSG_LONGBEEP,MSG_SETLEDS,MSG_ORLEDS,MSG_COMMENT,MSG_BLINKGREEN,MSG_STATUS,MSG_REGDATE,MSG_REGUSER	FROM VALIDATORMESSAGES WHERE msg_id	= >>MSG_ID";

        // Comandos realizados pelo leitor ótico para LED!
        const short _piscavermelho = 1;
        // The command values are powers of two, so each one occupies its own bit. For example,
        // blinking red with a short beep is 1 + 8 = 9.
        const short _piscaamarelo = 2;
        // Blink green is bit 4. In the database it is stored as the separate MSG_BLINKGREEN
        // column, not as part of a combined mask.
        const short _piscaverde = 4;
        // Short beep is bit 8.
        const short _beepcurto = 8;
        // Solid red is bit 16.
        const short _vermelho = 16;
        // Solid yellow is bit 32.
        const short _amarelo = 32;
        // Solid green is bit 64. Green on together with a long beep gives 64 + 128 = 192.
        const short _verde = 64;
        // Long beep is bit 128, the highest bit that still fits in one byte.
        const short _beeplongo = 128;
        // Set-leds is bit 256, the first value that needs more than eight bits, so the combined
        // mask no longer fits in a byte once it is set.
        const short _setleds = 256;
        // Or-leds is bit 512. Combining every flag listed here gives 1023.
        const short _orleds = 512;
        
        #endregion

        #region member

        // Holds the key the row had when it was loaded or built. It is kept separate from _MSG_ID
        // so the update can still find a row whose code was changed on screen.
        private decimal _MSG_ID_OLD;
        private decimal _MSG_ID;
        private string _MSG_DESC;
        private decimal _MSG_KIND;
        private decimal _MSG_COLOR;
        private decimal _MSG_BLINKYELLOW;
        private decimal _MSG_BLINKRED;
        private decimal _MSG_SHORTBEEP;
        private decimal _MSG_RED;
        private decimal _MSG_YELLOW;
        private decimal _MSG_GREEN;
        private decimal _MSG_LONGBEEP;
        private decimal _MSG_SETLEDS;
        private decimal _MSG_ORLEDS;
        private String _MSG_COMMENT;
        private decimal _MSG_BLINKGREEN;
        private string _MSG_STATUS;
        private DateTime _MSG_REGDATE;
        private string _MSG_REGUSER;
        #endregion

        #region constructors

        // Loads one message by its code. ReflectRow fills the properties from the returned row, so
        // the database column names have to match the property names, including MSG_ID_OLD, which
        // the query aliases for this purpose.
        public ValidatorMessages(decimal pMsg_id)
        {
            ///<summary>
            /// It constructs a complete object from database.
            ///<para>Cria objeto completo a partir do banco de dados.</para>
            ///</summary>
            ///<parameter>
            /// pMsg_id = Código da mensagem
            ///<para>code of message</para>
            ///</parameter>

            var oSelectCommand = new _framework.DataBase.SelectCommand(QUERYVALIDATORMESSAGES);
            // The key is bound as Integer even though it is held as a decimal, so any fractional
            // part of the code has no effect on the lookup.
            oSelectCommand.Fields.Add("MSG_ID", pMsg_id, _framework.DataBase.ItemType.Integer);

            // The row comes back through whatever DataBase.Instance connection is current. Every
            // load opens its own database object instead of sharing one.
            DataRow oDataRow = oSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(oDataRow);
        }



        // Builds an in-memory message from explicit values without touching the database.
        // Everything is delegated to Build, so MSG_ID_OLD starts out equal to pMsg_id.
        public ValidatorMessages(decimal pMsg_id, string pMsg_desc, decimal pMsg_kind, decimal pMsg_color, decimal pMsg_blinkyellow, decimal pMsg_blinkred, decimal pMsg_shortbeep, decimal pMsg_red, decimal pMsg_yellow, decimal pMsg_green, decimal pMsg_longbeep, decimal pMsg_setleds, decimal pMsg_orleds, Object pMsg_comment, decimal pMsg_blinkgreen, string pMsg_status, DateTime pMsg_regdate, string pMsg_reguser)
        {
            ///<summary>
            /// It constructs a complete object with all arguments.
            ///<para>Cria objeto completo com todos os valores especificados.</para>
            ///</summary>
            ///<parameter>
            /// Código da Mensagem
            ///<para>Code message</para>
            ///</parameter>
            /// Descrição da Mensagem
            ///<para>Description message</para>
            ///</parameter>
            /// Tipo da mesagem
            ///<para>type of message</para>
            ///</parameter>
            /// Cor do Led
            ///<para>Color of Led</para>
            ///</parameter>
            /// Pisca Led amarelo
            ///<para>Blink yellow Led</para>
            ///</parameter>
            /// Pisca Led vermelho
            ///<para>Blink red Led</parameter>
            ///</parameter>
            /// Bip curto
            ///<para>Short Bip</para>
            ///</parameter>
            /// Red
            ///</parameter>
            /// Yellow
            ///</parameter>
            /// Green
            ///</parameter>
            /// Bip longo
            ///<para>Long Bip</para>
            ///</parameter>
            /// Setar Led
            ///<para>Set Led status</para>
            ///</parameter>
            /// Leds on/off
            ///<para>Leds status</para>
            ///</parameter>
            /// Comentario
            ///<para>Comment</para>
            ///</parameter>
            /// Pisca Led verde
            ///<para>Blink Green led</para>
            ///</parameter>
            /// Status
            ///</parameter>
            /// data de registro
            ///<para>Registred date</para>
            ///</parameter>
            /// Usuario de registro
            ///<para>Registred user</parameter>
            ///</parameter>
           
            Build(pMsg_id, pMsg_desc, pMsg_kind, pMsg_color, pMsg_blinkyellow, pMsg_blinkred, pMsg_shortbeep, pMsg_red, pMsg_yellow, pMsg_green, pMsg_longbeep, pMsg_setleds, pMsg_orleds, pMsg_comment, pMsg_blinkgreen, pMsg_status, pMsg_regdate, pMsg_reguser);
        }
        // Creates an empty object. The fields hold their language defaults: zero decimals, null
        // strings, and DateTime.MinValue.
        public ValidatorMessages()
        {
            ///<summary>
            /// It constructs a empty objetct.
            ///<para>Cria objeto vazio.</para>
            ///</summary>
            ///<parameter>
            /// No parameters
            ///<para>Sem parametros</para>
            ///<parameter>
        }
       
        #endregion

        #region functions

        // Assigns every field and also copies the values into Row in the same parameter order.
        // That array order must match the column order BuildRow expects for Row.
        public void Build(decimal pMsg_id, string pMsg_desc, decimal pMsg_kind, decimal pMsg_color, decimal pMsg_blinkyellow, decimal pMsg_blinkred, decimal pMsg_shortbeep, decimal pMsg_red, decimal pMsg_yellow, decimal pMsg_green, decimal pMsg_longbeep, decimal pMsg_setleds, decimal pMsg_orleds, Object pMsg_comment, decimal pMsg_blinkgreen, string pMsg_status, DateTime pMsg_regdate, string pMsg_reguser)
        {
            ///<summary>
            /// It constructs a complete object with all arguments in a exisiting object.
            ///<para>Cria objeto com todos os valores passados por parametro.</para>
            ///</summary>
            ///<parameter>
            /// code of message
            ///<para>Código da Mensagem</para>
            ///</parameter>
            /// description of message
            ///<para>Descrição da Mensagem</para>
            ///</parameter>
            /// type of message
            ///<para>Tipo da mesagem</para>
            ///</parameter>
            /// Color of Led
            ///<para>Cor do Led</para>
            ///</parameter>
            /// Blink yellow Led
            ///<para>Pisca Led amarelo</para>
            ///</parameter>
            /// Blink red Led
            ///<para>Pisca Led vermelho</parameter>
            ///</parameter>
            /// Short Bip
            ///<para>Bip curto</para>
            ///</parameter>
            /// Red
            ///</parameter>
            /// Yellow
            ///</parameter>
            /// Green
            ///</parameter>
            /// Long Bip
            ///<para>Bip longo</para>
            ///</parameter>
            /// Set Led status
            ///<para>Setar Led</para>
            ///</parameter>
            /// Leds status
            ///<para>Leds on/off</para>
            ///</parameter>
            /// Comment
            ///<para>Comentario</para>
            ///</parameter>
            /// Blink Green led
            ///<para>Pisca Led verde</para>
            ///</parameter>
            /// Status
            ///</parameter>
            /// Registred date
            ///<para>data de registro</para>
            ///</parameter>
            /// Registred user
            ///<para>Usuario de registro</parameter>
            ///</parameter>

            MSG_ID_OLD = pMsg_id;
            // MSG_ID_OLD is set from the same argument just above, so a freshly built object has
            // no pending key change.
            MSG_ID = pMsg_id;
            MSG_DESC = pMsg_desc;
            MSG_KIND = pMsg_kind;
            MSG_COLOR = pMsg_color;
            MSG_BLINKYELLOW = pMsg_blinkyellow;
            MSG_BLINKRED = pMsg_blinkred;
            MSG_SHORTBEEP = pMsg_shortbeep;
            MSG_RED = pMsg_red;
            MSG_YELLOW = pMsg_yellow;
            MSG_GREEN = pMsg_green;
            MSG_LONGBEEP = pMsg_longbeep;
            MSG_SETLEDS = pMsg_setleds;
            MSG_ORLEDS = pMsg_orleds;
            // A comment that arrives as DBNull becomes an empty string, so a database NULL is
            // written back as an empty comment. Any other value that is not a string throws an
            // InvalidCastException here.
            MSG_COMMENT = pMsg_comment == DBNull.Value ? "" : (String)pMsg_comment;
            MSG_BLINKGREEN = pMsg_blinkgreen;
            MSG_STATUS = pMsg_status;
            MSG_REGDATE = pMsg_regdate;
            MSG_REGUSER = pMsg_reguser;

            // The original pMsg_comment is passed here, so Row can still hold DBNull even though
            // the MSG_COMMENT property holds an empty string.
            BuildRow(Row, new object[] { pMsg_id, pMsg_desc, pMsg_kind, pMsg_color, pMsg_blinkyellow, pMsg_blinkred, pMsg_shortbeep, pMsg_red, pMsg_yellow, pMsg_green, pMsg_longbeep, pMsg_setleds, pMsg_orleds, pMsg_comment, pMsg_blinkgreen, pMsg_status, pMsg_regdate, pMsg_reguser });
        }
        // Inserts the current field values as a new row. A failure is rethrown with a message key,
        // and the original exception is kept as the inner exception.
        public void Add()
        {
            ///<summary>
            /// It inserts a object into the database.
            ///<para>Insere objeto no banco de dados.</para>
            ///</summary>
            ///<parameter>
            /// No parameters.
            ///<para>Sem parametros.</para>
            ///<parameter>

            try
            {
                // Criando comando
                var oInsertCommand = new _framework.DataBase.InsertCommand("VALIDATORMESSAGES");
                // preenchendo campos que serão inseridos
                oInsertCommand.Fields.Add("MSG_ID",  MSG_ID,  _framework.DataBase.ItemType.Integer);
                // Add writes the description, status and user as they are. Update uppercases them,
                // so the same record can be stored with different casing depending on which path
                // saved it.
                oInsertCommand.Fields.Add("MSG_DESC",  MSG_DESC,  _framework.DataBase.ItemType.String);
                // MSG_KIND is always inserted as 1, whatever the property holds. Update, by
                // contrast, writes the property value.
                oInsertCommand.Fields.Add("MSG_KIND",  1,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_COLOR",  MSG_COLOR,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_BLINKYELLOW",  MSG_BLINKYELLOW,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_BLINKRED",  MSG_BLINKRED,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_SHORTBEEP",  MSG_SHORTBEEP,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_RED",  MSG_RED,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_YELLOW",  MSG_YELLOW,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_GREEN",  MSG_GREEN,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_LONGBEEP",  MSG_LONGBEEP,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_SETLEDS",  MSG_SETLEDS,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_ORLEDS",  MSG_ORLEDS,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_COMMENT",  MSG_COMMENT,  _framework.DataBase.ItemType.String);
                oInsertCommand.Fields.Add("MSG_BLINKGREEN",  MSG_BLINKGREEN,  _framework.DataBase.ItemType.Integer);
                oInsertCommand.Fields.Add("MSG_STATUS",  MSG_STATUS,  _framework.DataBase.ItemType.String);
                // The registration date is inserted from the property. It is not filled in by this
                // class.
                oInsertCommand.Fields.Add("MSG_REGDATE",  MSG_REGDATE,  _framework.DataBase.ItemType.Date );
                oInsertCommand.Fields.Add("MSG_REGUSER",  MSG_REGUSER,  _framework.DataBase.ItemType.String );
                // executar comando
                oInsertCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                String message = String.Empty;
                // A duplicate key is recognised only by matching the text "UNIQUE CONSTRAINT" in
                // the provider's error message. If the provider reports it in other wording, the
                // failure falls through to the generic insert error key.
                if (ex.Message.ToUpper().Contains("UNIQUE CONSTRAINT"))
                    message = "VALIDATOR_MESSAGE_CODE_ALREADY_EXISTS";
                else
                    message = "VALIDATOR_MESSAGE_INSERT_ERROR";

                // The message is a resource key rather than display text, so the caller is
                // expected to translate it.
                throw new Exception(message, ex);
            }
        }
        // Updates the row whose key equals MSG_ID_OLD. MSG_ID is written as a plain field, which
        // means the primary key itself can be changed, as the AllowChangePK attribute permits.
        public void Update()
        {
            ///<summary>
            /// It updates a object into the database.
            ///<para>Atualiza objeto no banco de dados.</para>
            ///</summary>
            ///<parameter>
            /// No parameters.
            ///<para>Sem parametros.</para>
            ///<parameter>

            try
            {
                // Criando comando de atualização
                _framework.DataBase.UpdateCommand oUpdateCommand = new _framework.DataBase.UpdateCommand("VALIDATORMESSAGES");
                // preenchendo campos que serão atualizados
                oUpdateCommand.Fields.Add("MSG_ID", MSG_ID, _framework.DataBase.ItemType.Integer);
                // ToUpper on a null description, status or user throws a NullReferenceException
                // before the command runs. That exception is then reported under the update error
                // key.
                oUpdateCommand.Fields.Add("MSG_DESC", MSG_DESC.ToUpper(), _framework.DataBase.ItemType.String);
                oUpdateCommand.Fields.Add("MSG_KIND", MSG_KIND, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_COLOR", MSG_COLOR, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_BLINKYELLOW", MSG_BLINKYELLOW, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_BLINKRED", MSG_BLINKRED, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_SHORTBEEP", MSG_SHORTBEEP, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_RED", MSG_RED, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_YELLOW", MSG_YELLOW, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_GREEN", MSG_GREEN, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_LONGBEEP", MSG_LONGBEEP, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_SETLEDS", MSG_SETLEDS, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_ORLEDS", MSG_ORLEDS, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_COMMENT", MSG_COMMENT, _framework.DataBase.ItemType.String);
                oUpdateCommand.Fields.Add("MSG_BLINKGREEN", MSG_BLINKGREEN, _framework.DataBase.ItemType.Integer);
                oUpdateCommand.Fields.Add("MSG_STATUS", MSG_STATUS.ToUpper(), _framework.DataBase.ItemType.String);
                oUpdateCommand.Fields.Add("MSG_REGDATE", MSG_REGDATE, _framework.DataBase.ItemType.Date);
                oUpdateCommand.Fields.Add("MSG_REGUSER", MSG_REGUSER.ToUpper(), _framework.DataBase.ItemType.String);
                // adicionando condição WHERE
                oUpdateCommand.Condition = "WHERE MSG_ID = <<MSG_ID_OLD";
                // MSG_ID_OLD is not refreshed after a successful update. A second update issued
                // after the key has changed will therefore look for the old key and match no row.
                oUpdateCommand.Conditions.Add("MSG_ID_OLD", MSG_ID_OLD, _framework.DataBase.ItemType.Integer);
                // executar comando
                oUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                String message = String.Empty;
                // Changing MSG_ID to a code that already exists raises the unique-constraint
                // error, which is reported as the code-already-exists key.
                if (ex.Message.ToUpper().Contains("UNIQUE CONSTRAINT"))
                    message = "VALIDATOR_MESSAGE_CODE_ALREADY_EXISTS";
                else
                    message = "VALIDATOR_MESSAGE_UPDATE_ERROR";

                // The thrown exception keeps the original as its inner exception, which carries
                // the provider's details.
                throw new Exception(message, ex);
            }
        }
        
        #endregion

        #region Properties

        // This field is hidden on every screen and in the grid. It exists only to carry the loaded
        // key through to Update.
        [PropertyDetails("Id_OLD", VarType.Decimal, -1)]
        [Hidden(true, true, true)]
        [HiddenDataGrid]
        public decimal MSG_ID_OLD
        {
            ///<summary>
            /// Gets or Sets the value of Identity Old
            ///<para>Retorna ou Atribui o valor do Código da Mensagem OLD</para>
            ///</summary>
            get { return _MSG_ID_OLD; }
            set { _MSG_ID_OLD = value; }
        }

        // The editable primary key. A length of -1 is the same marker that the numeric and date
        // fields use.
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [AllowChangePK]
        [Required]
        public decimal MSG_ID
        {
            ///<summary>
            /// Gets or Sets the value of Identity
            ///<para>Retorna ou Atribui o valor do Código da Mensagem</para>
            ///</summary>
            get { return _MSG_ID; }
            set { _MSG_ID = value; }
        }
       // The type field is required but hidden on every screen. Add overrides whatever value it
       // holds with 1.
       [PropertyDetails("Tipo", VarType.Decimal, 5)]
        [HiddenDataGrid]
        [Hidden(true, true, true)]
        [Required]
        [UniLine]
        public decimal MSG_KIND
        {
            ///<summary>
            /// Gets or Sets the value of Kind
            ///<para>Retorna ou Atribui o valor do Tipo</para>
            ///</summary>
            get { return _MSG_KIND; }
            set { _MSG_KIND = value; }
        }
        // The description allows at most 50 characters on the data-entry form.
        [PropertyDetails("Descrição", VarType.String, 50)]
        [UniLine]
        [Required]
        public string MSG_DESC
        {
            ///<summary>
            /// Gets or Sets the value of Description
            ///<para>Retorna ou Atribui o valor da Descrição da Mesagem</para>
            ///</summary>
            get { return _MSG_DESC; }
            set { _MSG_DESC = value; }
        }
        // Each LED and beep field is shown as a checkbox with a default of "0". The stored value
        // is a decimal flag, not the bit weight from the constants above.
        [PropertyDetails("Cor", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_COLOR
        {
            ///<summary>
            /// Gets or Sets the value of color
            ///<para>Retorna ou Atribui o valor da Cor</para>
            ///</summary>
            get { return _MSG_COLOR; }
            set { _MSG_COLOR = value; }
        }
        [PropertyDetails("Pisca	Amarelo", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_BLINKYELLOW
        {
            ///<summary>
            /// Gets or Sets the value of Blink yellow
            ///<para>Retorna ou Atribui o valor do pisca Led Amarelo</para>
            ///</summary>
            get { return _MSG_BLINKYELLOW; }
            set { _MSG_BLINKYELLOW = value; }
        }
        [PropertyDetails("Pisca	Vermelho", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_BLINKRED
        {
            ///<summary>
            /// Gets or Sets the value of Blink Red 
            ///<para>Retorna ou Atribui o valor do pisca Led Vermelho</para>
            ///</summary>
            get { return _MSG_BLINKRED; }
            set { _MSG_BLINKRED = value; }
        }
        [PropertyDetails("Beep Curto", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_SHORTBEEP
        {
            ///<summary>
            /// Gets or Sets the value of short beep
            ///<para>Retorna ou Atribui o valor do Bip Curto</para>
            ///</summary>
            get { return _MSG_SHORTBEEP; }
            set { _MSG_SHORTBEEP = value; }
        }
        [PropertyDetails("Vermelho", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [Required]
        public decimal MSG_RED
        {
            ///<summary>
            /// Gets or Sets the value of Red Led status
            ///<para>Retorna ou Atribui o valor do Status do Led Vermelho</para>
            ///</summary>
            get { return _MSG_RED; }
            set { _MSG_RED = value; }
        }
        [PropertyDetails("Amarelo", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_YELLOW
        {
            ///<summary>
            /// Gets or Sets the value of Yellow Led status
            ///<para>Retorna ou Atribui o valor do Status do Led Amarelo</para>
            ///</summary>
            get { return _MSG_YELLOW; }
            set { _MSG_YELLOW = value; }
        }
        [PropertyDetails("Verde", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_GREEN
        {
            ///<summary>
            /// Gets or Sets the value of Green Led status
            ///<para>Retorna ou Atribui o valor do Status do Led Verde</para>
            ///</summary>
            get { return _MSG_GREEN; }
            set { _MSG_GREEN = value; }
        }
        [PropertyDetails("Beep Longo", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_LONGBEEP
        {
            ///<summary>
            /// Gets or Sets the value of Long bip
            ///<para>Retorna ou Atribui o valor do Bip Longo</para>
            ///</summary>
            get { return _MSG_LONGBEEP; }
            set { _MSG_LONGBEEP = value; }
        }
        [PropertyDetails("Set Leds", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_SETLEDS
        {
            ///<summary>
            /// Gets or Sets the value of Set led
            ///<para>Retorna ou Atribui o valor do Setar Led</para>
            ///</summary>
            get { return _MSG_SETLEDS; }
            set { _MSG_SETLEDS = value; }
        }
        [PropertyDetails("Or Leds", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_ORLEDS
        {
            ///<summary>
            /// Gets or Sets the value of leds status
            ///<para> Retorna ou Atribui o valor do Leds on/off</para>
            ///</summary>
            get { return _MSG_ORLEDS; }
            set { _MSG_ORLEDS = value; }
        }
        // The comment is the only optional field and allows up to 512 characters. Build turns a
        // DBNull comment into an empty string.
        [PropertyDetails("Comentário", VarType.String, 512)]
        [Hidden(true, false, false)]
        public string MSG_COMMENT
        {
            ///<summary>
            /// Gets or Sets the value of Comment
            ///<para>Retorna ou Atribui o valor do Comentario</para>
            ///</summary>
            get { return _MSG_COMMENT; }
            set { _MSG_COMMENT = value; }
        }
        [PropertyDetails("Pisca	Verde", VarType.Decimal, -1, InterfaceType.CheckBox, "0")]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [Required]
        public decimal MSG_BLINKGREEN
        {
            ///<summary>
            /// Gets or Sets the value of Blink Green
            ///<para>Retorna ou Atribui o valor do pisca Led Verde</para>
            ///</summary>
            get { return _MSG_BLINKGREEN; }
            set { _MSG_BLINKGREEN = value; }
        }
        // The status is a one-character code picked from BaseStatusCollection, where the combo
        // displays DESC and stores CODE.
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string MSG_STATUS
        {
            ///<summary>
            /// Gets or Sets the value of Status
            ///<para>Retorna ou Atribui o valor do Status</para>
            ///</summary>
            get { return _MSG_STATUS; }
            set { _MSG_STATUS = value; }
        }
        // The default marker "REGDATE" is resolved elsewhere by name. Hidden(false, true, true)
        // marks this field with the same pattern as the user field.
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Required]
        [Hidden(false, true, true)]
        public DateTime MSG_REGDATE
        {
            ///<summary>
            /// Gets or Sets the value of Registred date.
            ///<para>Retorna ou Atribui o valor da Data de Registro</para>
            ///</summary>
            get { return _MSG_REGDATE; }
            set { _MSG_REGDATE = value; }
        }
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [Required]
        [Hidden(false, true, true)]
        public string MSG_REGUSER
        {
            ///<summary>
            /// Gets or Sets the value of REGUSER
            ///<para>Retorna ou Atribui o valor do Usuario de Registro</para>
            ///</summary>
            get { return _MSG_REGUSER; }
            set { _MSG_REGUSER = value; }
        }
        #endregion
    }
}
