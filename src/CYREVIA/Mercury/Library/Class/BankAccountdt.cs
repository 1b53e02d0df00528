using System;
using System.ComponentModel;
using System.Collections.Generic;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Bankaccountdt
    /// </summary>
    [Serializable()]
    [ClassDetails("Descrição para Bankaccountdt ")]
    public sealed class BankAccountDT : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// Loads one entry row by its composite key of account id plus transaction id. The
        /// "&gt;&gt;" markers are placeholders filled from the Fields added to the SelectCommand,
        /// so each marker name must match a field name exactly.
        /// </summary>
        private const string QUERYBANKACCOUNTDT = @"SELECT BAM_ID,BAD_TRANID,BAD_DATE,BAD_OPERATIONTYPE,BAD_KEY1,BAD_VALUE,BAD_KEY2,BAD_KEY3,BAD_KEY4,BAD_KEY5,BAD_KEY6,BAD_KEY7,BAD_BANKCONFIRMATION FROM BANKACCOUNTDT WHERE BAM_ID = >>BAM_ID AND BAD_TRANID = >>BAD_TRANID";
        /// <summary>
        /// Backing fields mirror the table columns one for one. The order of the SELECT list above
        /// matches the order of the values passed to BuildRow in Build.
        /// </summary>
        private decimal _BAM_ID;
        private decimal _BAD_TRANID;
        private DateTime _BAD_DATE;
        private decimal _BAD_OPERATIONTYPE;
        private string _BAD_KEY1;
        private decimal _BAD_VALUE;
        private string _BAD_KEY2;
        private string _BAD_KEY3;
        private string _BAD_KEY4;
        private string _BAD_KEY5;
        private string _BAD_KEY6;
        private string _BAD_KEY7;
        private string _BAD_BANKCONFIRMATION;

        /// <summary>
        /// New object with constructor
        /// </summary>
        /// <param name="pBam_id"></param>
        /// <param name="pBad_tranid"></param>
        public BankAccountDT(decimal pBam_id, decimal pBad_tranid)
        {
            // Both key parts are bound as parameters rather than concatenated, so the query text
            // stays constant across calls.
            SelectCommand select = new SelectCommand(QUERYBANKACCOUNTDT);

            select.Fields.Add("BAM_ID", pBam_id, ItemType.Decimal);
            select.Fields.Add("BAD_TRANID", pBad_tranid, ItemType.Decimal);

            // A new database object is created per call from the shared DataBase instance. No
            // connection is held by this record between operations.
            var drOuput = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // ReflectRow copies the returned row's columns onto this object's properties, so the
            // column names in the query must match the property names.
            ReflectRow(drOuput);
        }

        /// <summary>        
        /// Object with constructor vazio
        /// </summary>
        public BankAccountDT()
        { }

        /// <summary>
        /// New object with all atributes
        /// </summary>
        /// <param name="pBam_id"></param>
        /// <param name="pBad_tranid"></param>
        /// <param name="pBad_date"></param>
        /// <param name="pBad_operationtype"></param>
        /// <param name="pBad_key1"></param>
        /// <param name="pBad_value"></param>
        /// <param name="pBad_key2"></param>
        /// <param name="pBad_key3"></param>
        /// <param name="pBad_key4"></param>
        /// <param name="pBad_key5"></param>
        /// <param name="pBad_key6"></param>
        /// <param name="pBad_bankconfirmation"></param>
        [Obsolete("Substituir pelo construtor que recebe\r\n                        a Bad Key 7", false)]
        public BankAccountDT(decimal pBam_id, decimal pBad_tranid, DateTime pBad_date, decimal pBad_operationtype, object pBad_key1, decimal pBad_value, object pBad_key2, object pBad_key3, object pBad_key4, object pBad_key5, object pBad_key6,  object pBad_bankconfirmation)
        {
            // Forwards to Build with an empty string for BAD_KEY7. Rows created through this
            // overload are therefore saved with an empty key 7, not a null.
            Build(pBam_id, pBad_tranid, pBad_date, pBad_operationtype, pBad_key1, pBad_value, pBad_key2, pBad_key3, pBad_key4, pBad_key5, pBad_key6, "", pBad_bankconfirmation);
        }

        /// <summary>
        /// New object with all atributes
        /// </summary>
        /// <param name="pBam_id"></param>
        /// <param name="pBad_tranid"></param>
        /// <param name="pBad_date"></param>
        /// <param name="pBad_operationtype"></param>
        /// <param name="pBad_key1"></param>
        /// <param name="pBad_value"></param>
        /// <param name="pBad_key2"></param>
        /// <param name="pBad_key3"></param>
        /// <param name="pBad_key4"></param>
        /// <param name="pBad_key5"></param>
        /// <param name="pBad_key6"></param>
        /// <param name="pBad_key7"></param>
        /// <param name="pBad_bankconfirmation"></param>
        public BankAccountDT(decimal pBam_id, decimal pBad_tranid, DateTime pBad_date, decimal pBad_operationtype, object pBad_key1, decimal pBad_value, object pBad_key2, object pBad_key3, object pBad_key4, object pBad_key5, object pBad_key6, object pBad_key7,  object pBad_bankconfirmation)
        {
            // All constructors with values go through Build, so properties and Row are always
            // filled the same way.
            Build(pBam_id, pBad_tranid, pBad_date, pBad_operationtype, pBad_key1, pBad_value, pBad_key2, pBad_key3, pBad_key4, pBad_key5, pBad_key6, pBad_key7, pBad_bankconfirmation);
        }

        /// <summary>
        /// Builds the specified p bam_id.
        /// </summary>
        /// <param name="pBam_id">The p bam_id.</param>
        /// <param name="pBad_tranid">The p bad_tranid.</param>
        /// <param name="pBad_date">The p bad_date.</param>
        /// <param name="pBad_operationtype">The p bad_operationtype.</param>
        /// <param name="pBad_key1">The p bad_key1.</param>
        /// <param name="pBad_value">The p bad_value.</param>
        /// <param name="pBad_key2">The p bad_key2.</param>
        /// <param name="pBad_key3">The p bad_key3.</param>
        /// <param name="pBad_key4">The p bad_key4.</param>
        /// <param name="pBad_key5">The p bad_key5.</param>
        /// <param name="pBad_key6">The p bad_key6.</param>
        /// <param name="pBad_key7">The p bad_key7.</param>
        /// <param name="pBad_bankconfirmation">The p bad_bankconfirmation.</param>
        public void Build(decimal pBam_id, decimal pBad_tranid, DateTime pBad_date, decimal pBad_operationtype, object pBad_key1, decimal pBad_value, object pBad_key2, object pBad_key3, object pBad_key4, object pBad_key5, object pBad_key6, object pBad_key7, object pBad_bankconfirmation)
        {
            // Properties are set first and Row second. Add and Update read only the properties, so
            // Row does not affect what is written.
            BAM_ID = pBam_id;
            BAD_TRANID = pBad_tranid;
            BAD_DATE = pBad_date;
            BAD_OPERATIONTYPE = pBad_operationtype;
            BAD_VALUE = pBad_value;
            // A DBNull key becomes an empty string, so a property never holds DBNull. Any other
            // value is stored through ToString, so for example the number 5 becomes "5". A plain
            // C# null is not DBNull and reaches ToString unchanged.
            BAD_KEY1 = pBad_key1 == DBNull.Value ? "" : pBad_key1.ToString();
            BAD_KEY2 = pBad_key2 == DBNull.Value ? "" : pBad_key2.ToString();
            BAD_KEY3 = pBad_key3 == DBNull.Value ? "" : pBad_key3.ToString();
            BAD_KEY4 = pBad_key4 == DBNull.Value ? "" : pBad_key4.ToString();
            BAD_KEY5 = pBad_key5 == DBNull.Value ? "" : pBad_key5.ToString();
            BAD_KEY6 = pBad_key6 == DBNull.Value ? "" : pBad_key6.ToString();
            BAD_KEY7 = pBad_key7 == DBNull.Value ? "" : pBad_key7.ToString();
            BAD_BANKCONFIRMATION = pBad_bankconfirmation == DBNull.Value ? "" : pBad_bankconfirmation.ToString();

            // Row gets the raw arguments, DBNull included, in column order. Row can therefore
            // differ from the string properties wherever a key was DBNull.
            BuildRow(Row, new object[] { pBam_id,
                                         pBad_tranid,
                                         pBad_date,
                                         pBad_operationtype,
                                         pBad_key1,
                                         pBad_value,
                                         pBad_key2,
                                         pBad_key3,
                                         pBad_key4,
                                         pBad_key5,
                                         pBad_key6,
                                         pBad_key7,
                                         pBad_bankconfirmation
                                        });
        }

        #region Insert    Function 001
        //Add
        /// <summary>
        /// Adds this instance.
        /// </summary>
        public void Add()
        {
            // Any failure, including one while computing the next transaction id, is rethrown
            // wrapped in CYREVIAException with the inner exception kept.
            try
            {
                //pegar o valor máximo de Bad_tranid
                List<DBItem> dbitems = new List<DBItem>();
                // The next-value lookup is scoped to this account, so transaction ids count up per
                // BAM_ID. For example, if account 7 already has ids 1, 2 and 3, the new entry gets
                // 4, whatever other accounts hold.
                dbitems.Add(new DBItem("BAM_ID", BAM_ID, ItemType.Decimal));

                // This overwrites any BAD_TRANID set before Add. The id is read and then inserted
                // in two separate steps, so two concurrent Adds for one account can compute the
                // same id.
                BAD_TRANID = Max.NextValue("BANKACCOUNTDT", "BAD_TRANID", dbitems);

                //Inserir nova ocorrencia
                InsertCommand insert = new InsertCommand("BANKACCOUNTDT");
                // BAM_ID and BAD_TRANID together form the row's key, so the insert depends on the
                // value just computed above.
                insert.Fields.Add("BAM_ID", BAM_ID, ItemType.Decimal);
                insert.Fields.Add("BAD_TRANID", BAD_TRANID, ItemType.Decimal);
                insert.Fields.Add("BAD_DATE", BAD_DATE, ItemType.Date);
                insert.Fields.Add("BAD_OPERATIONTYPE", BAD_OPERATIONTYPE, ItemType.Decimal);
                insert.Fields.Add("BAD_KEY1", BAD_KEY1, ItemType.Varchar);
                insert.Fields.Add("BAD_VALUE", BAD_VALUE, ItemType.Decimal);
                insert.Fields.Add("BAD_KEY2", BAD_KEY2, ItemType.Varchar);
                insert.Fields.Add("BAD_KEY3", BAD_KEY3, ItemType.Varchar);
                insert.Fields.Add("BAD_KEY4", BAD_KEY4, ItemType.Varchar);
                insert.Fields.Add("BAD_KEY5", BAD_KEY5, ItemType.Varchar);
                insert.Fields.Add("BAD_KEY6", BAD_KEY6, ItemType.Varchar);
                insert.Fields.Add("BAD_KEY7", BAD_KEY7, ItemType.Varchar);
                insert.Fields.Add("BAD_BANKCONFIRMATION", BAD_BANKCONFIRMATION, ItemType.Varchar);


                // The insert runs on a fresh database object, separate from the one used for the
                // max lookup, so the two steps are not shown to share a transaction.
                insert.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception e)
            {
                throw new CYREVIAException("Erro ao atualizar", e);
            }
        }

        #endregion  Function 001

        #region Update    Function 002
        //Update 
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            try
            {
                // Every non-key column is rewritten from the current property values, so any
                // property not loaded or set first is written back as its default.
                UpdateCommand edit = new UpdateCommand("BANKACCOUNTDT");
                edit.Fields.Add("BAD_TRANID", BAD_TRANID, ItemType.Decimal);
                edit.Fields.Add("BAD_DATE", BAD_DATE, ItemType.Date);
                edit.Fields.Add("BAD_OPERATIONTYPE", BAD_OPERATIONTYPE, ItemType.Decimal);
                edit.Fields.Add("BAD_KEY1", BAD_KEY1, ItemType.Varchar);
                edit.Fields.Add("BAD_VALUE", BAD_VALUE, ItemType.Decimal);
                edit.Fields.Add("BAD_KEY2", BAD_KEY2, ItemType.Varchar);
                edit.Fields.Add("BAD_KEY3", BAD_KEY3, ItemType.Varchar);
                edit.Fields.Add("BAD_KEY4", BAD_KEY4, ItemType.Varchar);
                edit.Fields.Add("BAD_KEY5", BAD_KEY5, ItemType.Varchar);
                edit.Fields.Add("BAD_KEY6", BAD_KEY6, ItemType.Varchar);
                edit.Fields.Add("BAD_KEY7", BAD_KEY7, ItemType.Varchar);
                edit.Fields.Add("BAD_BANKCONFIRMATION", BAD_BANKCONFIRMATION, ItemType.Varchar);

                //O campo BAM_ID nunca devera ser alterado, por ser parte de uma chave primaria da tabela banco de dados, criamos a condicao abaixos para ter uma segurança do registro que será atualizado.
                edit.Condition = "BAM_ID = <<BAM_ID AND BAD_TRANID = <<BAD_TRANID";
                // The condition values are bound from BAM_ID and BAD_TRANID under the same names as
                // the "<<" markers in the Condition text, so only this entry of the account changes.
                edit.Conditions.Add("BAM_ID", BAM_ID, ItemType.Decimal);
                edit.Conditions.Add("BAD_TRANID", BAD_TRANID, ItemType.Decimal);

                // Runs on a new database object. Errors are wrapped the same way as in Add.
                edit.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception e)
            {
                throw new CYREVIAException("Erro ao atualizar", e);
            }
        }
        #endregion Function 002

        #region Campos Inseridos
        /// <summary>
        /// Gets or sets the bam_id.
        /// </summary>
        /// <value>
        /// The bam_id.
        /// </value>
        [Hidden(false, false, true)]
        [Attributes.ReadOnly]
        [PrimaryKey]
        [PropertyDetails("Id", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAM_ID
        {
            get { return _BAM_ID; }
            set { _BAM_ID = value; }
        }

        /// <summary>
        /// Gets or sets the bad_tranid.
        /// </summary>
        /// <value>
        /// The bad_tranid.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAD_TRANID
        {
            get { return _BAD_TRANID; }
            set { _BAD_TRANID = value; }
        }

        /// <summary>
        /// Gets or sets the bad_date.
        /// </summary>
        /// <value>
        /// The bad_date.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1)]
        public DateTime BAD_DATE
        {
            get { return _BAD_DATE; }
            set { _BAD_DATE = value; }
        }

        /// <summary>
        /// Gets or sets the bad_operationtype.
        /// </summary>
        /// <value>
        /// The bad_operationtype.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAD_OPERATIONTYPE
        {
            get { return _BAD_OPERATIONTYPE; }
            set { _BAD_OPERATIONTYPE = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key1.
        /// </summary>
        /// <value>
        /// The bad_key1.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 40)]
        public string BAD_KEY1
        {
            get { return _BAD_KEY1; }
            set { _BAD_KEY1 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_value.
        /// </summary>
        /// <value>
        /// The bad_value.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAD_VALUE
        {
            get { return _BAD_VALUE; }
            set { _BAD_VALUE = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key2.
        /// </summary>
        /// <value>
        /// The bad_key2.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY2
        {
            get { return _BAD_KEY2; }
            set { _BAD_KEY2 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key3.
        /// </summary>
        /// <value>
        /// The bad_key3.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY3
        {
            get { return _BAD_KEY3; }
            set { _BAD_KEY3 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key4.
        /// </summary>
        /// <value>
        /// The bad_key4.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY4
        {
            get { return _BAD_KEY4; }
            set { _BAD_KEY4 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key5.
        /// </summary>
        /// <value>
        /// The bad_key5.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY5
        {
            get { return _BAD_KEY5; }
            set { _BAD_KEY5 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key6.
        /// </summary>
        /// <value>
        /// The bad_key6.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY6
        {
            get { return _BAD_KEY6; }
            set { _BAD_KEY6 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_key7.
        /// </summary>
        /// <value>
        /// The bad_key7.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_KEY7
        {
            get { return _BAD_KEY7; }
            set { _BAD_KEY7 = value; }
        }

        /// <summary>
        /// Gets or sets the bad_bankconfirmation.
        /// </summary>
        /// <value>
        /// The bad_bankconfirmation.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAD_BANKCONFIRMATION
        {
            get { return _BAD_BANKCONFIRMATION; }
            set { _BAD_BANKCONFIRMATION = value; }
        }
        #endregion

        #region Selects

        /// <summary>
        /// Tipos de informações que podem ser retornadas.
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Retorna informações básicas
            /// </summary>
            ReducedInfo,

            /// <summary>
            /// Retorna os descontos da conta extrato - Tela ClearingHouseBankAccountDT main.
            /// </summary>
            Discounts_List,

            /// <summary>
            /// Retorna os descontos da conta extrato com filtro - Tela ClearingHouseBankAccountDT main.
            /// </summary>
            Discounts_List_WithFilters
        }

        #region ReducedInfo

        /// <summary>
        /// This text ends right after "BAM_ID = ", so a value has to be appended to complete it.
        /// </summary>
        private const string QUERY_ReducedInfo = @"SELECT BAD_OPERATIONTYPE, BAD_DATE,
                                         BAD_VALUE, BAD_KEY1, BAD_TRANID
                                         FROM BANKACCOUNTDT
                                         WHERE BAM_ID = ";

        /// <summary>
        /// Informações básicas
        /// VARIÁVEIS
        /// >>BAM_ID - Código da conta extrato
        /// ![ORDER]BAM_ID"
        /// ![ORDER]BAD_TRANID"
        /// ![ORDER]BAD_DATE"
        /// ![ORDER]BAD_VALUE"
        /// ![ORDER]BAD_KEY1"
        /// </summary>
        public const string CONST_ReducedInfo = @"SELECT BAD_OPERATIONTYPE, BAD_DATE,
                                         BAD_VALUE, BAD_KEY1, BAD_TRANID
                                         FROM BANKACCOUNTDT
                                         WHERE BAM_ID = >>BAM_ID
                                         {0}
                                         ORDER BY BAM_ID,BAD_TRANID,BAD_DATE";

        #endregion

        #region Discounts_List

        /// <summary>
        /// Has no WHERE clause and returns entries of every account. BAD_KEY7 is included here,
        /// unlike in ReducedInfo.
        /// </summary>
        private const string QUERY_Discounts_List = @"SELECT BAM_ID, BAD_OPERATIONTYPE, BAD_DATE,
                                         BAD_VALUE, BAD_KEY1, BAD_KEY7, BAD_TRANID
                                         FROM BANKACCOUNTDT BA ";

        /// <summary>
        /// 
        /// VARIÁVEIS
        /// "![ORDER]BAM_ID"
        /// "![ORDER]BAD_TRANID"
        /// "![ORDER]BAD_DATE"
        /// "![ORDER]BAD_OPERATIONTYPE"
        /// "![ORDER]BAD_KEY1"
        /// "![ORDER]BAD_VALUE"
        /// "![ORDER]BAD_KEY7"
        /// </summary>
        public const string CONST_Discounts_List = @"SELECT BAM_ID, BAD_OPERATIONTYPE, BAD_DATE,
                                         BAD_VALUE, BAD_KEY1, BAD_KEY7, BAD_TRANID
                                         FROM BANKACCOUNTDT BA 
                                         {0} 
                                         ORDER BY BA.BAD_DATE DESC, BA.BAM_ID ASC, BA.BAD_TRANID ASC";

        #endregion

        #region Discounts_List_WithFilters

        /// <summary>
        /// Keeps only the entries whose key 1 is one of the two literal codes. The text has no
        /// format slot, so no further filter can be injected.
        /// </summary>
        private const string QUERY_Discounts_List_WithFilters = @"SELECT BAM_ID, BAD_OPERATIONTYPE, BAD_DATE,
                                                                            BAD_VALUE, BAD_KEY1, BAD_KEY7, BAD_TRANID
                                                                     FROM BANKACCOUNTDT BA 
                                                                     WHERE BAD_KEY1 = 'OUTROS' 
                                                                            OR BAD_KEY1 = 'RECEGE'  
                                                                     ORDER BY BAM_ID,BAD_TRANID,BAD_DATE";

        /// <summary>
        /// 
        /// VARIÁVEIS
        /// "![ORDER]BAM_ID"
        /// "![ORDER]BAD_TRANID"
        /// "![ORDER]BAD_DATE"
        /// "![ORDER]BAD_OPERATIONTYPE"
        /// "![ORDER]BAD_KEY1"
        /// "![ORDER]BAD_VALUE"
        /// "![ORDER]BAD_KEY7"
        /// </summary>
        public const string CONST_Discounts_List_WithFilters = @"SELECT BAM_ID, BAD_OPERATIONTYPE, BAD_DATE,
                                                                            BAD_VALUE, BAD_KEY1, BAD_KEY7, BAD_TRANID
                                                                     FROM BANKACCOUNTDT BA 
                                                                     WHERE BAD_KEY1 = 'OUTROS' 
                                                                            OR BAD_KEY1 = 'RECEGE'  
                                                                     ORDER BY BAM_ID,BAD_TRANID,BAD_DATE";

        #endregion

        #endregion


    }
}
