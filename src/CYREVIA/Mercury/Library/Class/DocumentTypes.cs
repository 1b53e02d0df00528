/*
 * Maps rows of the DOCUMENTTYPES table to objects and offers static single-column lookups by id.
 * An instance is filled either from the database by id, through the base class's ReflectRow, or
 * from values through Build. Add and Update then write the properties back, but only after a query
 * finds no other row with the same print priority. ValidatePriority runs the same uniqueness count
 * as a validator. ValidateDocument strips a document number of its mask's literal characters
 * through ClearMask, which fetches the mask with ReturnMask, and then runs the CPF or CNPJ check.
 * Every query here opens its database with DataBase.Instance.CreateDatabase, except
 * ReturnAllowDup, which runs on the caller's transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    ///     DocumentTypes Object.
    /// </summary>
    [Serializable]
    [ClassDetails("Tipos de Documentos")]
    public sealed class DocumentTypes : Base.Object
    {
        #region Contants (Query related)

        public enum SelectType
        {
            PopulateCombo
        }

        /// <summary>
        /// Public copy of the combo query; the private QUERY_PopulateCombo below holds the same
        /// text.
        /// </summary>
        public const string CONST_PopulateCombo = "SELECT DT_ID, DT_DESC FROM DOCUMENTTYPES";

        private const string QUERY_PopulateCombo = "SELECT DT_ID, DT_DESC FROM DOCUMENTTYPES";

        //Constructor Query.
        private const string gConstructorQuery =
            "SELECT DT_ID,DT_DESC,DT_MASK,DT_PRINTPRIORITY,DT_DUPALLOWED,DT_DUPACTION,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DOCUMENTTYPES WHERE DT_ID = >>DT_ID";

        /// <summary>
        /// Counts the rows other than the current one that share its print priority; each
        /// "&gt;&gt;NAME" placeholder is bound by a Fields.Add call with the same name.
        /// </summary>
        private const string SELECT_COUNT_DOCUMENTTYPES =
            "SELECT COUNT(1) FROM DOCUMENTTYPES WHERE DT_PRINTPRIORITY = >>DT_PRINTPRIORITY AND DT_ID <> >>DT_ID";

        #endregion

        #region Attributes

        private decimal _DT_ID;
        private string _DT_DESC;
        private string _DT_MASK;
        private decimal _DT_PRINTPRIORITY;
        /// <summary>
        /// Raw stored value; the DT_DUPALLOWED property normalises it on read, so code inside the
        /// class that needs the raw text must use this field.
        /// </summary>
        private string _DT_DUPALLOWED;
        private string _DT_DUPACTION;
        private string _DT_STATUS;
        private DateTime _DT_REGDATE;
        private string _DT_REGUSER;

        #endregion

        #region Constructors / Deconstructors

        /// <summary>
        ///     Creates a new DocumentTypes Object.
        /// </summary>
        public DocumentTypes(decimal pDT_ID)
        {
            var selectCommand = new SelectCommand(gConstructorQuery);

            // The id is bound with an explicit decimal item type, unlike the static lookups below,
            // which pass no type.
            selectCommand.Fields.Add("DT_ID", pDT_ID, ItemType.Decimal);

            var row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // The base class copies the row's columns onto this object.
            ReflectRow(row);
        }

        /// <summary>
        ///     Creates a new DocumentTypes Object.
        /// </summary>
        public DocumentTypes(decimal dt_id, object dt_desc, object dt_mask, decimal dt_printpriority,
            string dt_dupallowed, string dt_dupaction, string dt_status, DateTime dt_regdate, string dt_reguser)
        {
            Build(dt_id, dt_desc, dt_mask, dt_printpriority, dt_dupallowed, dt_dupaction, dt_status, dt_regdate,
                dt_reguser);
        }

        /// <summary>
        ///     Creates a new DocumentTypes Object.
        /// </summary>
        public DocumentTypes()
        {
        }

        #endregion

        #region Methods

        public void Build(decimal pDt_id, object pDt_desc, object pDt_mask, decimal pDt_printpriority,
            string pDt_dupallowed, string pDt_dupaction, string pDt_status, DateTime pDt_regdate, string pDt_reguser)
        {

            DT_ID = pDt_id;

            // Description and mask are taken as object so that database nulls can be passed in;
            // DBNull.Value leaves the property untouched, which is null on a new object, while any
            // other value goes through ToString, so callers pass DBNull.Value rather than null.
            if (pDt_desc != DBNull.Value)
                DT_DESC = pDt_desc.ToString();

            if(pDt_mask != DBNull.Value)
                DT_MASK = pDt_mask.ToString();

            DT_PRINTPRIORITY = pDt_printpriority;
            DT_DUPALLOWED = pDt_dupallowed;
            DT_DUPACTION = pDt_dupaction;
            DT_STATUS = pDt_status;
            DT_REGDATE = pDt_regdate;
            DT_REGUSER = pDt_reguser;

            // The base Row gets the raw arguments, so a DBNull description or mask reaches the row
            // as DBNull even though the property was skipped.
            BuildRow(Row, pDt_id, pDt_desc, pDt_mask, pDt_printpriority, pDt_dupallowed, pDt_dupaction, pDt_status,
                    pDt_regdate, pDt_reguser);
        }


        /// <summary>
        /// Runs on the caller's transaction, so it sees changes made earlier in that transaction;
        /// it returns the stored text without the Y/N normalisation of the DT_DUPALLOWED getter.
        /// </summary>
        public static string ReturnAllowDup(decimal pDT_ID, Transaction pTrans)
        {
            const string query = "SELECT DT_DUPALLOWED FROM DOCUMENTTYPES WHERE DT_ID = >>DT_ID";
            var selectCommand = new SelectCommand(query);
            selectCommand.Fields.Add("DT_ID", pDT_ID);

            var returnValue = selectCommand.ReturnScalar(pTrans);
            return returnValue.ToString();
        }

        /// <summary>
        /// Element 0 holds DT_DUPALLOWED and element 1 holds DT_DUPACTION, both upper-cased, e.g. a
        /// stored "y" and "w" come back as "Y" and "W".
        /// </summary>
        public static string[] ReturnAllowDupAction(decimal pDT_ID)
        {
            var returnValue = new string[2];

            const string query = "SELECT DT_DUPALLOWED, DT_DUPACTION FROM DOCUMENTTYPES WHERE DT_ID = >>DT_ID";
            var selectCommand = new SelectCommand(query);
            selectCommand.Fields.Add("DT_ID", pDT_ID);

            var row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            returnValue[0] = row[0].ToString().ToUpper();
            returnValue[1] = row[1].ToString().ToUpper();

            return returnValue;
        }

        /// <summary>
        /// Reads the DT_DUPACTION column, the same value that ReturnAllowDupAction returns in
        /// element 1, but here without upper-casing.
        /// </summary>
        public static string ReturnMsgType(decimal pDT_ID)
        {
            const string query = "SELECT DT_DUPACTION FROM DOCUMENTTYPES WHERE DT_ID = >>DT_ID";
            var selectCommand = new SelectCommand(query);
            selectCommand.Fields.Add("DT_ID", pDT_ID);

            var returnValue = selectCommand.ReturnScalar(DataBase.Instance.CreateDatabase());
            return returnValue.ToString();
        }


        /// <summary>
        /// Used by ClearMask to learn which characters of a document number are literals.
        /// </summary>
        public static string ReturnMask(decimal pDT_ID)
        {
            const string query = "SELECT DT_MASK FROM DOCUMENTTYPES WHERE DT_ID = >>DT_ID";
            var selectCommand = new SelectCommand(query);
            selectCommand.Fields.Add("DT_ID", pDT_ID);

            var returnValue = selectCommand.ReturnScalar(DataBase.Instance.CreateDatabase());
            return returnValue.ToString();
        }

        /// <summary>
        ///     Adds a new row in the DOCUMENTTYPES table.
        /// </summary>
        public void Add()
        {
            // Rejects a print priority held by any other row; on a new object DT_ID still has
            // whatever value it held before, so only a row with that id is left out of the check.
            var selectCommand = new SelectCommand("SELECT * FROM DOCUMENTTYPES WHERE DT_PRINTPRIORITY = >>DT_PRINTPRIORITY and DT_ID <> >>DT_ID");
            selectCommand.Fields.Add("DT_PRINTPRIORITY", DT_PRINTPRIORITY);
            selectCommand.Fields.Add("DT_ID", DT_ID);
            DataTable returnedTable = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            if (returnedTable.Rows.Count == 0)
            {
                try
                {
                    // The id is generated only after the priority check passes and replaces any
                    // DT_ID set before.
                    DT_ID = Mercury.Library.DataBase.Max.NextValue("DOCUMENTTYPES", "DT_ID");

                    var command = new InsertCommand("DOCUMENTTYPES");
                    command.Fields.Add("DT_ID", DT_ID);
                    command.Fields.Add("DT_DESC", DT_DESC);
                    command.Fields.Add("DT_MASK", DT_MASK);
                    command.Fields.Add("DT_PRINTPRIORITY", DT_PRINTPRIORITY);
                    command.Fields.Add("DT_DUPALLOWED", DT_DUPALLOWED);
                    command.Fields.Add("DT_DUPACTION", DT_DUPACTION);
                    command.Fields.Add("DT_STATUS", DT_STATUS);
                    command.Fields.Add("DT_REGDATE", DT_REGDATE);
                    command.Fields.Add("DT_REGUSER", DT_REGUSER);

                    command.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception ex)
                {
                    // Failures in id generation or the insert are wrapped, with the cause kept as
                    // the inner exception.
                    throw new Exception("Erro ao inserir um tipo de documento", ex);
                }
            }
            else
            {
                // Thrown outside the try, so the priority message reaches the caller unwrapped.
                throw new Exception("A prioridade selecionada já existe");
            }
        }

        /// <summary>
        ///     Updates a row in the DOCUMENTTYPES table.
        /// </summary>
        public void Update()
        {
            // Excluding the row's own id lets an update keep its current priority while still
            // refusing one taken by another row.
            var selectCommand = new SelectCommand("SELECT * FROM DOCUMENTTYPES where DT_PRINTPRIORITY = >>DT_PRINTPRIORITY AND DT_ID <> >>DT_ID");
            selectCommand.Fields.Add("DT_PRINTPRIORITY", DT_PRINTPRIORITY);
            selectCommand.Fields.Add("DT_ID", DT_ID);
            DataTable returnedTable = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            if (returnedTable.Rows.Count == 0)
            {
                try
                {
                    // DT_ID is not in the updated columns; it serves only to select the row
                    // through the condition.
                    var command = new UpdateCommand("DOCUMENTTYPES");
                    command.Fields.Add("DT_DESC", DT_DESC);
                    command.Fields.Add("DT_MASK", DT_MASK);
                    command.Fields.Add("DT_PRINTPRIORITY", DT_PRINTPRIORITY);
                    command.Fields.Add("DT_DUPALLOWED", DT_DUPALLOWED);
                    command.Fields.Add("DT_DUPACTION", DT_DUPACTION);
                    command.Fields.Add("DT_STATUS", DT_STATUS);
                    command.Fields.Add("DT_REGDATE", DT_REGDATE);
                    command.Fields.Add("DT_REGUSER", DT_REGUSER);

                    // Condition parameters use the "<<" prefix and are bound through Conditions,
                    // not Fields.
                    command.Condition = " WHERE DT_ID = <<DT_ID";
                    command.Conditions.Add("DT_ID", DT_ID);

                    command.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao inserir", ex);
                }
            }
            else
            {
                throw new Exception("A prioridade selecionada já existe");
            }
        }

        /// <summary>
        /// Named by the CustomValidator on DT_PRINTPRIORITY; it reports a clash as a message code
        /// rather than throwing, and the pType argument does not affect the result.
        /// </summary>
        public string ValidatePriority(int pType)
        {
            var selectCommand = new SelectCommand(SELECT_COUNT_DOCUMENTTYPES);

            selectCommand.Fields.Add("DT_PRINTPRIORITY", DT_PRINTPRIORITY);
            selectCommand.Fields.Add("DT_ID", DT_ID);

            var returnedValue = selectCommand.ReturnScalar(DataBase.Instance.CreateDatabase());

            // The count scalar is compared as text, so any count other than "0", e.g. "2", means a
            // clash.
            if (returnedValue.ToString() != "0")
            {
                return "PRIORIDADE_IMPRESSAO_CADASTRADA";
            }

            return "";
        }

        /// <summary>
        /// Returns only document types whose DT_DUPALLOWED is 'N', with an empty DT_VALUE column
        /// and DT_MASK for each, ordered by description.
        /// </summary>
        public DataTable ReturnByFiltros(string pIDs)
        {
            // An empty list becomes "0", so the IN clause still has a value.
            if (string.IsNullOrEmpty(pIDs))
                pIDs = "0";

            var ids = new List<string>();
            // Each comma-separated piece is parsed as an invariant-culture decimal and written
            // back in invariant form; pieces that fail to parse are dropped, e.g. "3, x,5" becomes
            // "3,5".
            foreach (var id in pIDs.Split(','))
            {
                decimal parsedId;
                if (decimal.TryParse(id.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out parsedId))
                    ids.Add(parsedId.ToString(CultureInfo.InvariantCulture));
            }
            // If no piece parsed, the list falls back to "0".
            pIDs = ids.Count > 0 ? string.Join(",", ids) : "0";

            var query = "SELECT DT_ID, DT_DESC, NULL AS DT_VALUE, DT_MASK FROM DOCUMENTTYPES WHERE DT_DUPALLOWED = 'N' AND DT_ID IN ({0}) ORDER BY DT_DESC ";
            // The list is inserted straight into the SQL text, and it holds only numbers rebuilt
            // from the parsed decimals.
            query = string.Format(query, pIDs);

            var selectCommand = new SelectCommand(query);
            return selectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Only the Cpf and Cnpj types are checked; any other id that parses, named or numeric,
        /// leaves the result true.
        /// </summary>
        public static bool ValidateDocument(string pDT_ID, string pDocumentNumber)
        {
            bool documentValidation = true;
            
            try
            {
                // Enum.Parse accepts either a member name or a number; a string that is neither
                // throws and lands in the catch.
                switch ((DocumentTypesTd.DocumentType)Enum.Parse(typeof(DocumentTypesTd.DocumentType), pDT_ID))
                {
                    //CPF
                    case DocumentTypesTd.DocumentType.Cpf:
                        documentValidation = Validation.CPF(ClearMask(pDocumentNumber, pDT_ID));
                        break;

                    //CNPJ
                    case DocumentTypesTd.DocumentType.Cnpj:
                        documentValidation = Validation.CNPJ(ClearMask(pDocumentNumber, pDT_ID));
                        break;
                }
                
            }
            catch
            {
                // Any failure, whether enum parsing, the mask lookup or the validation itself,
                // counts as an invalid document.
                documentValidation = false;
            }

            return documentValidation;
        }

        /// <summary>
        /// Removes every literal character of the type's mask from the value; mask characters 9, x
        /// and X are placeholders and stay as data.
        /// </summary>
        public static string ClearMask(string pValue, string pDtId)
        {
            string parseValue;
            // decimal.Parse throws if the id is not numeric, and the mask is read from the
            // database on each call.
            var mask = ReturnMask(decimal.Parse(pDtId));

            // Example: a mask "999.999-99" leaves the literals "..-" here.
            mask = mask.Replace("9", "").Replace("x", "").Replace("X", "");

            parseValue = pValue;
            foreach (char item in mask.ToCharArray())
            {
                // Each literal is removed everywhere it appears, e.g. "123.456-78" becomes
                // "12345678"; a literal that repeats in the mask simply repeats a removal that has
                // already emptied it.
                parseValue = parseValue.Replace(item.ToString(), string.Empty);
            }

            return parseValue;
        }

        #endregion

        #region Properties (Mapped on data base)

        /// <summary>
        ///     Get and Set for - DT_ID
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Required]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        public decimal DT_ID
        {
            get { return _DT_ID; }
            set { _DT_ID = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_DESC
        /// </summary>
        [Required]
        [PropertyDetails("Descrição", VarType.String, 20)]
        public string DT_DESC
        {
            get { return _DT_DESC; }
            set { _DT_DESC = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_MASK
        /// </summary>
        [PropertyDetails("Máscara", VarType.String, 20)]
        [Required]
        public string DT_MASK
        {
            get { return _DT_MASK; }
            set { _DT_MASK = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_PRINTPRIORITY
        /// </summary>
        [Required]
        [PropertyDetails("Prioridade", VarType.Decimal, 2)]
        [CustomValidator("ValidatePriority")]
        public decimal DT_PRINTPRIORITY
        {
            get { return _DT_PRINTPRIORITY; }
            // Uniqueness is not enforced here; it is checked by ValidatePriority and again in Add
            // and Update.
            set { _DT_PRINTPRIORITY = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_DUPALLOWED
        /// </summary>
        [RegularExpression("^(y|Y|n|N)$", "O campo só permite a entrada de Y/N (Yes/No)")]
        [PropertyDetails("Permitir duplicidade", VarType.String, 1, InterfaceType.CheckBox, "0")]
        [Hidden(true, false, false)]
        [Required]
        public string DT_DUPALLOWED
        {
            get
            {
                // The stored value is normalised on read. "Y" in either case and "1" (the checkbox
                // value) map to "Y", and every other value, including null, maps to "N". The setter keeps
                // the raw value.
                if (string.Equals(_DT_DUPALLOWED, "Y", StringComparison.OrdinalIgnoreCase) || _DT_DUPALLOWED == "1")
                    return "Y";

                return "N";
            }
            set { _DT_DUPALLOWED = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_DUPACTION
        /// </summary>
        [Required]
        [PropertyDetails("Ação de Duplicação", VarType.String, 1, InterfaceType.ComboBox,
            "CYREVIA.Mercury.Library.Collections.BaseActionDocumentTypesCollection", "DESC", "CODE")]
        [RegularExpression("^(w|W|e|E|n|N)$", "O campo só permite a entrada de W/E/N (Warning/Error/No Action)")]
        public string DT_DUPACTION
        {
            // The regular expression limits this to W, E or N in either case; ReturnAllowDupAction
            // upper-cases the stored value when it reads it.
            get { return _DT_DUPACTION; }
            set { _DT_DUPACTION = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_STATUS
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox,
             "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string DT_STATUS
        {
            get { return _DT_STATUS; }
            set { _DT_STATUS = value; }
        }


        /// <summary>
        ///     Get and Set for - DT_REGDATE
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [HiddenDataGrid(true)]
        [DefaultValue("REGDATE")]
        [Hidden(false,true,true)]
        public DateTime DT_REGDATE
        {
            get { return _DT_REGDATE; }
            set { _DT_REGDATE = value; }
        }

        /// <summary>
        ///     Get and Set for - DT_REGUSER
        /// </summary>
        [HiddenDataGrid(true)]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false,true,true)]
        public string DT_REGUSER
        {
            get { return _DT_REGUSER; }
            set { _DT_REGUSER = value; }
        }
        #endregion
    }
}
