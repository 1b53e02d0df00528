using System;
using System.ComponentModel;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Bankaccountmt
    /// </summary>
    [Serializable()]
    [ClassDetails("Descrição para Bankaccountmt ")]
    public sealed class BankAccountMT : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// Loads one account summary row by BAM_ID. TP_DESC is not in this column list, so loading
        /// by id leaves it unset.
        /// </summary>
        private const string QUERYBANKACCOUNTMT = @"SELECT BAM_ID,BAM_BALANCE,BAM_BALANCEUPDATED,BAM_REGUSER,BAM_ACTIVE,BAM_CREDIT,BAM_DEBIT FROM BANKACCOUNTMT WHERE BAM_ID = >>BAM_ID";
        private decimal _BAM_ID;
        private decimal _BAM_BALANCE;
        private DateTime _BAM_BALANCEUPDATED;
        private string _BAM_REGUSER;
        private string _BAM_ACTIVE;
        private decimal _BAM_CREDIT;
        private decimal _BAM_DEBIT;
        /// <summary>
        /// TP_DESC is not a column of BANKACCOUNTMT. It is filled only through Build or through the
        /// joined ReducedInfo query.
        /// </summary>
        private string _TP_DESC;

        /// <summary>
        /// New object with constructor
        /// </summary>
        /// <param name="pBam_id"></param>
        public BankAccountMT(decimal pBam_id)
        {
            // The parameter name must match the ">>BAM_ID" marker in the query.
            SelectCommand select = new SelectCommand(QUERYBANKACCOUNTMT);

            select.Fields.Add("BAM_ID", pBam_id, ItemType.Decimal);

            var drOuput = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Fills the properties from the returned row by column name.
            ReflectRow(drOuput);
        }

        /// <summary>
        /// New object with all atributes
        /// </summary>
        /// <param name="pBam_id"></param>
        /// <param name="pBam_balance"></param>
        /// <param name="pBam_balanceupdated"></param>
        /// <param name="pBam_reguser"></param>
        /// <param name="pBam_active"></param>
        /// <param name="pBam_credit"></param>
        /// <param name="pBam_debit"></param>
        /// <param name="pTP_DESC"></param>
        public BankAccountMT(decimal pBam_id, decimal pBam_balance, DateTime pBam_balanceupdated, string pBam_reguser, string pBam_active, decimal pBam_credit, decimal pBam_debit, string pTP_DESC)
        {
            Build(pBam_id, pBam_balance, pBam_balanceupdated, pBam_reguser, pBam_active, pBam_credit, pBam_debit, pTP_DESC);
        }

        //construtor para facilitar a manipulação dos dados.
        /// <summary>
        /// Builds the specified p bam_id.
        /// </summary>
        /// <param name="pBam_id">The p bam_id.</param>
        /// <param name="pBam_balance">The p bam_balance.</param>
        /// <param name="pBam_balanceupdated">The p bam_balanceupdated.</param>
        /// <param name="pBam_reguser">The p bam_reguser.</param>
        /// <param name="pBam_active">The p bam_active.</param>
        /// <param name="pBam_credit">The p bam_credit.</param>
        /// <param name="pBam_debit">The p bam_debit.</param>
        /// <param name="pTP_DESC">The p_tP_DESC</param>
        public void Build(decimal pBam_id, decimal pBam_balance, DateTime pBam_balanceupdated, string pBam_reguser, string pBam_active, decimal pBam_credit, decimal pBam_debit, string pTP_DESC)
        {
			// Properties are set first. Row is then built from the same arguments, including
			// TP_DESC, in this order.
			BAM_ID = pBam_id;
			BAM_BALANCE = pBam_balance;
			BAM_BALANCEUPDATED = pBam_balanceupdated;
			BAM_REGUSER = pBam_reguser;
			BAM_ACTIVE = pBam_active;
			BAM_CREDIT = pBam_credit;
			BAM_DEBIT = pBam_debit;
            TP_DESC = pTP_DESC;
			
			BuildRow(Row, new object[] { pBam_id,
										pBam_balance,
										pBam_balanceupdated,
										pBam_reguser,
										pBam_active,
										pBam_credit,
										pBam_debit,
                                        pTP_DESC
										});
        }

        #region Add    Function 001
        /// <summary>
        /// Adds this instance.
        /// </summary>
        public void Add()
        {
            try
            {
			
				// Writes the seven table columns only. TP_DESC is never inserted.
				InsertCommand insert = new InsertCommand("BANKACCOUNTMT");
				insert.Fields.Add("BAM_ID", BAM_ID, ItemType.Decimal);
				insert.Fields.Add("BAM_BALANCE", BAM_BALANCE, ItemType.Decimal);
				// The date is written as given, so a DateTime left at its default is stored as
				// that value.
				insert.Fields.Add("BAM_BALANCEUPDATED", BAM_BALANCEUPDATED,ItemType.Date);
				insert.Fields.Add("BAM_REGUSER", BAM_REGUSER, ItemType.Varchar);
				insert.Fields.Add("BAM_ACTIVE", BAM_ACTIVE, ItemType.Varchar);
				insert.Fields.Add("BAM_CREDIT", BAM_CREDIT, ItemType.Decimal);
				insert.Fields.Add("BAM_DEBIT", BAM_DEBIT, ItemType.Decimal);
				

                insert.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception e)
            {
                throw new CYREVIAException("Erro ao inserir", e);
            }
        }
        #endregion  Function 001

        #region Update    Function 002
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            try
            {
                // Rewrites every non-key column from the current properties. BAM_ID appears only
                // in the condition and is never changed.
                UpdateCommand edit = new UpdateCommand("BANKACCOUNTMT");
				edit.Fields.Add("BAM_BALANCE", BAM_BALANCE, ItemType.Decimal);
				edit.Fields.Add("BAM_BALANCEUPDATED", BAM_BALANCEUPDATED,ItemType.Date);
				edit.Fields.Add("BAM_REGUSER", BAM_REGUSER, ItemType.Varchar);
				edit.Fields.Add("BAM_ACTIVE", BAM_ACTIVE, ItemType.Varchar);
				edit.Fields.Add("BAM_CREDIT", BAM_CREDIT, ItemType.Decimal);
				edit.Fields.Add("BAM_DEBIT", BAM_DEBIT, ItemType.Decimal);
				

				edit.Condition = "WHERE BAM_ID = <<BAM_ID";
                // Binds the value for the "<<BAM_ID" marker used in the condition text.
                edit.Conditions.Add("BAM_ID", BAM_ID, ItemType.Decimal);

                edit.Execute(DataBase.Instance.CreateDatabase());


            }
            catch (Exception e)
            {
                // Failures are rethrown as CYREVIAException with the cause kept as the inner
                // exception.
                throw new CYREVIAException("Erro ao ataulizar", e);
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
        [Attributes.ReadOnly]
          [Hidden(false, false, true)]
          [PrimaryKey]
          [PropertyDetails("Id", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAM_ID
        {
            get { return _BAM_ID; }
            set { _BAM_ID = value; }
        }

        /// <summary>
        /// Gets or sets the bam_balance.
        /// </summary>
        /// <value>
        /// The bam_balance.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAM_BALANCE
        {
            get { return _BAM_BALANCE; }
            set { _BAM_BALANCE = value; }
        }

        /// <summary>
        /// Gets or sets the bam_balanceupdated.
        /// </summary>
        /// <value>
        /// The bam_balanceupdated.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1)]
        public DateTime BAM_BALANCEUPDATED
        {
            get { return _BAM_BALANCEUPDATED; }
            set { _BAM_BALANCEUPDATED = value; }
        }

        /// <summary>
        /// Gets or sets the bam_reguser.
        /// </summary>
        /// <value>
        /// The bam_reguser.
        /// </value>
        [System.ComponentModel.DefaultValue("REGUSER")]
          [Hidden(false, true, true)]
          [PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string BAM_REGUSER
        {
            get { return _BAM_REGUSER; }
            set { _BAM_REGUSER = value; }
        }

        /// <summary>
        /// Gets or sets the bam_active.
        /// </summary>
        /// <value>
        /// The bam_active.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.String, 1)]
        public string BAM_ACTIVE
        {
            get { return _BAM_ACTIVE; }
            set { _BAM_ACTIVE = value; }
        }

        /// <summary>
        /// Gets or sets the bam_credit.
        /// </summary>
        /// <value>
        /// The bam_credit.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAM_CREDIT
        {
            get { return _BAM_CREDIT; }
            set { _BAM_CREDIT = value; }
        }

        /// <summary>
        /// Gets or sets the bam_debit.
        /// </summary>
        /// <value>
        /// The bam_debit.
        /// </value>
        [PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal BAM_DEBIT
        {
            get { return _BAM_DEBIT; }
            set { _BAM_DEBIT = value; }
        }

        /// <summary>
        /// Gets or sets the TP_DESC.
        /// </summary>
        /// <value>
        /// The TP_DESC.
        /// </value>
        [PropertyDetails("Transportadora", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public string TP_DESC
        {
            get { return _TP_DESC; }
            set { _TP_DESC = value; }
        }

        #endregion

        #region "Selects"

        #region ReducedInfo
        /// <summary>
        /// Informações básicas
        /// VARIÁVEIS
        /// </summary>
        public const string CONST_ReducedInfo = @"SELECT 
                                                    BANKACCOUNTMT.BAM_ID,
                                                    TP_DESC,
                                                    BAM_BALANCE, 
                                                    BAM_CREDIT,
                                                    BAM_DEBIT
                                                 FROM BANKACCOUNTMT 
                                                    JOIN TRANSPORTPROVIDERXBANKACCOUNTS on BANKACCOUNTMT.BAM_ID = TRANSPORTPROVIDERXBANKACCOUNTS.BAM_ID 
                                                    JOIN TRANSPORTPROVIDERS ON TRANSPORTPROVIDERXBANKACCOUNTS.TP_ID = TRANSPORTPROVIDERS.TP_ID
                                                 WHERE 1=1
                                                 {0}
                                                 ORDER BY BANKACCOUNTMT.BAM_ID";
    
        #endregion

        #endregion

    }
}
