/*
 * Maps one row of the VALIDATORDISPLAYSDT table, keyed by VDM_CODE, VDD_LINE and VDD_COLUMN, to an
 * object with one property per column. An instance is either loaded by the key constructor, or
 * filled in memory by Build and then written with Add. Update writes the non-key columns to the
 * row matching the current key properties, so those must hold the stored key when it runs. Each
 * database call opens its connection through Library.DataBase.Instance.CreateDatabase.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
namespace CYREVIA.Mercury.Library.Class

{
    /// <summary>
    /// Display do Validador
    /// </summary>
    [Serializable]
    [ClassDetails("Display do Validador")]
    public sealed class ValidatorDisplaysdt : Base.Object
    {
        private decimal _VDM_CODE;
        private decimal _VDD_LINE;
        private decimal _VDD_COLUMN;
        private decimal _VDD_FONT;
        private string _VDD_TEXT;
        private string _VDD_STATUS;
        private DateTime _VDD_REGDATE;
        private string _VDD_REGUSER;

        /// <summary>
        /// The three &gt;&gt; placeholders are bound by name to the Fields added in the key
        /// constructor, so the names there must match these exactly.
        /// </summary>
        private const string QUERYVALIDATORDISPLAYSDT = "SELECT VDM_CODE,VDD_LINE,VDD_COLUMN,VDD_FONT,VDD_TEXT,VDD_STATUS,VDD_REGDATE,VDD_REGUSER FROM VALIDATORDISPLAYSDT WHERE VDM_CODE = >>VDM_CODE AND VDD_LINE = >>VDD_LINE AND VDD_COLUMN = >>VDD_COLUMN";

        /// <summary>
        /// Looks up one row by the full composite key and hands the returned DataRow to ReflectRow
        /// from the base class.
        /// </summary>
        public ValidatorDisplaysdt(decimal pVdm_code, decimal pVdd_line, decimal pVdd_column)
        {
            SelectCommand oSelectCommand = new SelectCommand(QUERYVALIDATORDISPLAYSDT);
            oSelectCommand.Fields.Add("VDM_CODE", pVdm_code);
            oSelectCommand.Fields.Add("VDD_LINE", pVdd_line);
            oSelectCommand.Fields.Add("VDD_COLUMN", pVdd_column);
            DataRow oDataRow = oSelectCommand.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            ReflectRow(oDataRow);
        }

        /// <summary>
        /// Only builds the object in memory; nothing is read or written until Add or Update is
        /// called.
        /// </summary>
        public ValidatorDisplaysdt(decimal pVdm_code, decimal pVdd_line, decimal pVdd_column, object pVdd_font, string pVdd_text, string pVdd_status, DateTime pVdd_regdate, string pVdd_reguser)
        {
            Build(pVdm_code, pVdd_line, pVdd_column, pVdd_font, pVdd_text, pVdd_status, pVdd_regdate, pVdd_reguser);
        }

        public ValidatorDisplaysdt()
        {
        }

        public void Build(decimal pVdm_code, decimal pVdd_line, decimal pVdd_column, object pVdd_font, string pVdd_text, string pVdd_status, DateTime pVdd_regdate, string pVdd_reguser)
        {
            VDM_CODE = pVdm_code;
            VDD_LINE = pVdd_line;
            VDD_COLUMN = pVdd_column;
            // Database nulls become 0; any other value must be a boxed decimal, since the cast
            // unboxes it. For example DBNull.Value gives 0 and (object)12m gives 12, while a boxed
            // int or a null reference makes the cast throw.
            VDD_FONT = pVdd_font == DBNull.Value ? 0 : (decimal)pVdd_font;
            VDD_TEXT = pVdd_text;
            VDD_STATUS = pVdd_status;
            VDD_REGDATE = pVdd_regdate;
            VDD_REGUSER = pVdd_reguser;
            // BuildRow gets the raw pVdd_font, not the converted value, so after a DBNull font the
            // Row can hold DBNull while VDD_FONT holds 0.
            BuildRow(Row, pVdm_code,pVdd_line, pVdd_column, pVdd_font, pVdd_text, pVdd_status, pVdd_regdate, pVdd_reguser);
        }

        /// <summary>
        /// Inserts all eight columns, key columns included, from the current property values;
        /// numeric columns are added without an ItemType, while text and date columns name theirs.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand oInsertCommand = new InsertCommand("VALIDATORDISPLAYSDT");
                oInsertCommand.Fields.Add("VDM_CODE",VDM_CODE);
                oInsertCommand.Fields.Add("VDD_LINE",VDD_LINE);
                oInsertCommand.Fields.Add("VDD_COLUMN",VDD_COLUMN);
                oInsertCommand.Fields.Add("VDD_FONT", VDD_FONT);
                oInsertCommand.Fields.Add("VDD_TEXT", VDD_TEXT, ItemType.String);
                oInsertCommand.Fields.Add("VDD_STATUS",VDD_STATUS,ItemType.String);
                oInsertCommand.Fields.Add("VDD_REGDATE",VDD_REGDATE,ItemType.Date);
                oInsertCommand.Fields.Add("VDD_REGUSER", VDD_REGUSER, ItemType.String);
                oInsertCommand.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Add wraps failures in a plain Exception, while Update uses CYREVIAException. A
                // handler that catches only CYREVIAException will not see insert errors.
                throw new Exception("Erro ao adicionar um Detalhe de Display",ex);
            }

        }
        /// <summary>
        /// Writes only the five non-key columns; the key properties are never written to the table,
        /// they only select the row through the condition.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand oUpdateCommand = new UpdateCommand("VALIDATORDISPLAYSDT");
                oUpdateCommand.Fields.Add("VDD_FONT", VDD_FONT);
                oUpdateCommand.Fields.Add("VDD_TEXT", VDD_TEXT, ItemType.String);
                oUpdateCommand.Fields.Add("VDD_STATUS", VDD_STATUS, ItemType.String);
                oUpdateCommand.Fields.Add("VDD_REGDATE", VDD_REGDATE, ItemType.Date);
                oUpdateCommand.Fields.Add("VDD_REGUSER", VDD_REGUSER, ItemType.String);
                // The << names in this condition must match the names added to Conditions below.
                // If the key properties were changed after loading, the update targets the row
                // with the new key, not the one that was loaded.
                oUpdateCommand.Condition = "WHERE VDM_CODE = <<VDM_CODE AND VDD_LINE = <<VDD_LINE and VDD_COLUMN = <<VDD_COLUMN";
                oUpdateCommand.Conditions.Add("VDM_CODE", VDM_CODE);
                oUpdateCommand.Conditions.Add("VDD_LINE", VDD_LINE);
                oUpdateCommand.Conditions.Add("VDD_COLUMN",VDD_COLUMN);
                oUpdateCommand.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar um Detalhe de Display",ex);
            }
        }
        #region "Atributos"

        ///<summary>
        /// Código do display do validador
        ///</summary>
        [PrimaryKey]
        [Required]
        [PropertyDetails("Código", VarType.Decimal, -1)]
        [HiddenDataGrid(true)]
        [Hidden(true, true, true)]
        [ReadOnly]
        [System.ComponentModel.DefaultValue("PARENT")]
        public decimal VDM_CODE
        {
            // The attributes above only describe the column to the rest of the library, marking it
            // key, required, hidden and read-only with the default marker PARENT; the accessor
            // itself stores any value unchecked.
            get { return _VDM_CODE; }
            set { _VDM_CODE = value; }
        }

        ///<summary>
        ///Linha do painel
        ///</summary>
        [PrimaryKey]
        [Required]
        [PropertyDetails("Linha", VarType.Decimal, -1)]
        [Hidden(true, false, false)]
        public decimal VDD_LINE
        {
            get { return _VDD_LINE; }
            set { _VDD_LINE = value; }
        }

        ///<summary>
        /// Coluna do painel
        ///</summary>
        [PrimaryKey]
        [Required]
        [PropertyDetails("Coluna", VarType.Decimal, -1)]
        [Hidden(true, false, false)]
        public decimal VDD_COLUMN
        {
            get { return _VDD_COLUMN; }
            set { _VDD_COLUMN = value; }
        }

        /// <summary>
        /// Fonte do texto no painel
        /// </summary>
        [PropertyDetails("Fonte", VarType.Decimal, -1)]
        public decimal VDD_FONT
        {
            get { return _VDD_FONT; }
            set { _VDD_FONT = value; }
        }

        /// <summary>
        /// Texto a ser exibido no painel
        /// </summary>
        [PropertyDetails("Texto", VarType.String, 50)]
        [Required]
        public string VDD_TEXT
        {
            // The 50-character length in PropertyDetails is not checked here; a longer text is
            // stored as given and passed on unchanged to Add or Update.
            get { return _VDD_TEXT; }
            set { _VDD_TEXT = value; }
        }

        ///<summary>
        /// Status do registro "A" = "Ativo" e "I" = "Inativo"
        ///</summary>
        [PropertyDetails("Status", VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string VDD_STATUS
        {
            get { return _VDD_STATUS; }
            set { _VDD_STATUS = value; }
        }

        ///<summary>
        /// Data do registro
        ///</summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        [Hidden(true, true, true)]
        [Required]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime VDD_REGDATE
        {
            // REGDATE, like REGUSER below, is a marker named in the DefaultValue attribute;
            // nothing in this class fills the date in, so Build or the caller must set it.
            get { return _VDD_REGDATE; }
            set { _VDD_REGDATE = value; }
        }

        ///<summary>
        /// Usuário do registro
        ///</summary>
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [Hidden(true, true, true)]
        [Required]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string VDD_REGUSER
        {
            get { return _VDD_REGUSER; }
            set { _VDD_REGUSER = value; }
        }

        #endregion
    }
}
