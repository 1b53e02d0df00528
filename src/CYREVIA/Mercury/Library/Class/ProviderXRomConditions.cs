/*
 * Maps one row of PROVIDERSXCONDITIONS, which links a provider (PRV_ID) to a provider condition
 * (PC_ID) with an optional interval mode (PCIM_ID). An object is loaded either by its key PRVC_ID
 * or by the provider and condition pair. It is then changed through its properties and written
 * back with Insert or Update. Both writes run inside the caller's transaction when one is passed;
 * otherwise they create, commit and roll back their own. The query methods return raw rows inside
 * an OperationResult and record errors there instead of throwing. They use only their parameter,
 * not the object's fields.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa as operações da entidade ProviderXRomConditions.
    /// </summary>
    public sealed class ProviderXRomConditions : CYREVIA.Mercury.Library.Base.Object
    {
        #region Atributos

        /// <summary>
        /// Primary key of the link row; Update uses it as the only row selector.
        /// </summary>
        private decimal _PRVC_ID;
        private decimal _PRV_ID;
        private decimal _PC_ID;
        private string _PRVC_STATUS;
        private DateTime _PRVC_REGDATE;
        private string _PRVC_REGUSER;
        /// <summary>
        /// A value of 0 or less means that no interval mode is set, and Insert and Update then
        /// write NULL to the column.
        /// </summary>
        private decimal _PCIM_ID;

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public ProviderXRomConditions() { }

        /// <summary>
        /// Construtor da classe ProviderXRomConditions
        /// </summary>
        /// <param name="pPRVC_ID">Código único do registro</param>
        public ProviderXRomConditions(string pPRVC_ID)
        {
            #region Query
            // This query also selects PCIM_ID, and a NULL value is kept as 0.
            string lQueryContructorPk =
                            @"SELECT PRVC_ID,
                                     PRV_ID,
                                     PC_ID,
                                     PRVC_STATUS,
                                     PRVC_REGDATE,
                                     PRVC_REGUSER,
                                     PCIM_ID
                                FROM PROVIDERSXCONDITIONS
                               WHERE PRVC_ID = >>PRVC_ID";
            #endregion

            // The key is passed as a bound field, not concatenated into the SQL text.
            SelectCommand command = new SelectCommand(lQueryContructorPk);
            command.Fields.Add("PRVC_ID", pPRVC_ID);
            DataRow row = command.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // The row is copied into the object by the base class's ReflectRow, unlike the other
            // constructor, which assigns each field by hand.
            ReflectRow(row);
        }

        /// <summary>
        /// Construtor da classe ProviderXRomConditions
        /// </summary>
        public ProviderXRomConditions(decimal pPRV_ID, decimal pPC_ID)
        {
            #region Query
            // PCIM_ID is read here too, so a later Update keeps the stored value.
            string lQueryContructorFk =
                            @"SELECT PRVC_ID,
                                     PRV_ID,
                                     PC_ID,
                                     PRVC_STATUS,
                                     PRVC_REGDATE,
                                     PRVC_REGUSER,
                                     PCIM_ID
                                FROM PROVIDERSXCONDITIONS
                               WHERE PRV_ID = >>PRV_ID
                                 AND PC_ID = >>PC_ID";
            #endregion

            DataRow lDataRow = null;

            try
            {
                // Both the provider and the condition must match, so this loads the link for
                // exactly that pair.
                SelectCommand command = new SelectCommand(lQueryContructorFk);
                command.Fields.Add("PRV_ID", pPRV_ID);
                command.Fields.Add("PC_ID", pPC_ID);
                lDataRow = command.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // When no row is found, the object is left with default values such as
                // PRVC_ID = 0, and the caller gets no signal. Errors are rethrown below.
                if (lDataRow != null)
                {
                    // Convert.ToDecimal throws on DBNull, so a NULL in any of these columns raises
                    // an error that the catch block passes on. Only PCIM_ID below is checked for
                    // NULL.
                    this._PRVC_ID = Convert.ToDecimal(lDataRow["PRVC_ID"]);
                    this._PRV_ID = Convert.ToDecimal(lDataRow["PRV_ID"]);
                    this._PC_ID = Convert.ToDecimal(lDataRow["PC_ID"]);
                    this._PRVC_STATUS = Convert.ToString(lDataRow["PRVC_STATUS"]);
                    this._PRVC_REGUSER = Convert.ToString(lDataRow["PRVC_REGUSER"]);
                    this._PRVC_REGDATE = Convert.ToDateTime(lDataRow["PRVC_REGDATE"]);
                    // A NULL interval mode is stored as 0. Insert and Update treat 0 as "none", so
                    // a NULL survives a load followed by a save.
                    this._PCIM_ID = lDataRow["PCIM_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(lDataRow["PCIM_ID"]);
                }
            }
            catch
            {
                lDataRow = null;
                // A bare throw passes on the original exception and keeps its stack trace.
                throw;
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Código único da tabela PROVIDERSXCONDITIONS 
        /// </summary>
        public decimal PRVC_ID
        {
            get { return this._PRVC_ID; }
            set { this._PRVC_ID = value; }
        }

        /// <summary>
        /// Código único da tabela PROVIDER 
        /// </summary>
        public decimal PRV_ID
        {
            get { return this._PRV_ID; }
            set { this._PRV_ID = value; }
        }

        /// <summary>
        /// Código único da tabela PROVIDERCONDITIONS 
        /// </summary>
        public decimal PC_ID
        {
            get { return this._PC_ID; }
            set { this._PC_ID = value; }
        }

        /// <summary>
        /// Status do lancamento
        /// </summary> 
        public string PRVC_STATUS
        {
            get { return this._PRVC_STATUS; }
            set { this._PRVC_STATUS = value; }
        }

        /// <summary>
        /// Data de registro dos dados
        /// </summary>
        public DateTime PRVC_REGDATE
        {
            get { return this._PRVC_REGDATE; }
            set { this._PRVC_REGDATE = value; }
        }

        /// <summary>
        /// Usuário registrador dos dados
        /// </summary>
        public string PRVC_REGUSER
        {
            get { return this._PRVC_REGUSER; }
            set { this._PRVC_REGUSER = value; }
        }

        /// <summary>
        /// Código da tabela PROVIDERCONDITIONSINTERVALMODE
        /// </summary>
        public decimal PCIM_ID
        {
            get { return this._PCIM_ID; }
            set { this._PCIM_ID = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Insere os dados na tabela PROVIDERSXCONDITIONS
        /// </summary>
        public void Insert()
        {
            // Passing null makes the transactional overload create, commit and roll back its own
            // transaction.
            Insert(null);
        }

        /// <summary>
        /// Altera os dados na tabela PROVIDERSXCONDITIONS
        /// </summary>
        public void Update()
        {
            Update(null);
        }

        /// <summary>
        /// Insere os dados na tabela PROVIDERSXCONDITIONS usando transação
        /// </summary>
        public void Insert(Transaction pTransaction)
        {
            // The flag is true when the caller supplied the transaction and false when this method
            // created it. Only in the false case does this method commit or roll back; otherwise
            // the caller decides.
            bool lIsDynamicTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    lIsDynamicTransaction = false;
                }

                // PRVC_ID is not added to the insert, and this method does not write any new key
                // back into the object, so PRVC_ID keeps its previous value after the insert.
                InsertCommand command = new InsertCommand("PROVIDERSXCONDITIONS");
                command.Fields.Add("PRV_ID", this._PRV_ID);
                command.Fields.Add("PC_ID", this._PC_ID);
                command.Fields.Add("PRVC_STATUS", this._PRVC_STATUS);
                command.Fields.Add("PRVC_REGDATE", this._PRVC_REGDATE);
                command.Fields.Add("PRVC_REGUSER", this._PRVC_REGUSER);
				
                // For example, PCIM_ID = 3 stores 3, while PCIM_ID = 0 (never set, or loaded from
                // NULL) stores NULL.
                if (this._PCIM_ID > 0)
                    command.Fields.Add("PCIM_ID", this._PCIM_ID);
                else
                    command.Fields.Add("PCIM_ID", DBNull.Value);

                // On the caller's transaction nothing is final until the caller commits.
                command.Execute(pTransaction);

                // The commit only happens for a transaction created here, so a caller's
                // transaction stays open for further work.
                if (!lIsDynamicTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!lIsDynamicTransaction)
                    pTransaction.Rollback();
                // The new exception carries only the original message appended to the prefix; the
                // original exception object is not attached.
                throw new Exception("Erro ao inserir ProviderXRomConditions " + ex.Message);
            }
        }

        /// <summary>
        /// Altera os dados na tabela PROVIDERSXCONDITIONS usando transação
        /// </summary>
        public void Update(Transaction pTransaction)
        {
            bool lIsDynamicTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    lIsDynamicTransaction = false;
                }

                // Every column is rewritten from the object's fields, so fields that were never
                // loaded or set overwrite the stored values with their defaults.
                UpdateCommand command = new UpdateCommand("PROVIDERSXCONDITIONS");
                command.Fields.Add("PRV_ID", this._PRV_ID);
                command.Fields.Add("PC_ID", this._PC_ID);
                command.Fields.Add("PRVC_STATUS", this._PRVC_STATUS);
                command.Fields.Add("PRVC_REGDATE", this._PRVC_REGDATE);
                command.Fields.Add("PRVC_REGUSER", this._PRVC_REGUSER);
				
                // The same rule as in Insert applies: 0 or less clears the interval mode to NULL.
                if (this._PCIM_ID > 0)
                    command.Fields.Add("PCIM_ID", this._PCIM_ID);
                else
                    command.Fields.Add("PCIM_ID", DBNull.Value);

                // If PRVC_ID is still 0, for example after the pair constructor found no row, the
                // update targets rows whose PRVC_ID is 0.
                command.Condition = "WHERE PRVC_ID = <<PRVC_ID";
                command.Conditions.Add("PRVC_ID", this._PRVC_ID);
                // The update runs inside the given or newly created transaction.
                command.Execute(pTransaction);

                // A commit or rollback happens here only when this method created the transaction,
                // the same as in Insert.
                if (!lIsDynamicTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!lIsDynamicTransaction)
                    pTransaction.Rollback();
                // As in Insert, the prefix is combined only with the original message text.
                throw new Exception("Erro ao atualizar ProviderXRomConditions " + ex.Message);
            }
        }

        /// <summary>
        /// Seleciona os Ids de Condição do Provider
        /// </summary>
        /// <param name="pPRV_ID">Id </param>
        public OperationResult List(decimal pPRV_ID)
        {
            OperationResult lOperationResult = null;
            #region Query

            // The inner join to SOFTWARES drops conditions with no SF_ID. Only active links to
            // updateable conditions of the 'WEBCLIENT' software are returned.
            string lQueryProviderXConditions =
@"SELECT PC.PC_ID            ,
        PRVC.PRV_ID         ,
        PRVC.PCIM_ID        ,
        PRVC.PRVC_ID        ,
        PC.PCIT_ID
   FROM PROVIDERSXCONDITIONS PRVC
   JOIN PROVIDERCONDITIONS PC
     ON PRVC.PC_ID = PC.PC_ID
    JOIN SOFTWARES SO 
     ON SO.SF_ID = PC.SF_ID  
  WHERE PRVC.PRV_ID = >>PRV_ID
    AND PC.PC_UPDATEABLE = 1
    AND PRVC.PRVC_STATUS = 'A'
    AND SO.SF_COD = 'WEBCLIENT'";
            #endregion

            try
            {
                // The result object is created inside the try block, and errors caught below are
                // stored on it.
                lOperationResult = new OperationResult();
                SelectCommand lSelectCommand = new SelectCommand(lQueryProviderXConditions);
                lSelectCommand.Fields.Add("PRV_ID", pPRV_ID);
                lOperationResult.ReturnObject = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Errors are stored rather than thrown, so callers must check the result before
                // using ReturnObject.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }

        #region CORPORATE CONDITIONS - APP_ELO

        /// <summary>
        /// Busca a condição corporate associada ao provider
        /// </summary>
        /// <param name="pPRV_ID">Código provider</param>
        /// <returns>OperationResult retorno</returns> 
        public OperationResult GetConditionCorporate(decimal pPRV_ID)
        {
            OperationResult lOperationResult = null;
            try
            {
                lOperationResult = new OperationResult();
                // The 'WEBCORPORATE' software is required, and both the condition and the link
                // must be active, so inactive rows on either side are left out.
                SelectCommand lSelectCommand = new SelectCommand(@"SELECT  PROVIDERCONDITIONS.PC_ID  
                                                                       ,PROVIDERSXCONDITIONS.PRV_ID
                                                                       ,PROVIDERSXCONDITIONS.PCIM_ID
                                                                       ,PROVIDERSXCONDITIONS.PRVC_ID
                                                                       ,PROVIDERCONDITIONS.PCIT_ID  
                                                                  FROM PROVIDERCONDITIONS 
                                                                 INNER JOIN SOFTWARES 
                                                                    ON SOFTWARES.SF_ID = PROVIDERCONDITIONS.SF_ID 
                                                                   AND SOFTWARES.SF_COD = 'WEBCORPORATE' 
                                                                 INNER JOIN PROVIDERSXCONDITIONS 
                                                                    ON PROVIDERSXCONDITIONS.PC_ID = PROVIDERCONDITIONS.PC_ID 
                                                                   AND PROVIDERSXCONDITIONS.PRVC_STATUS = 'A'
                                                                 WHERE PROVIDERCONDITIONS.PC_STATUS = 'A'  
                                                                   AND PROVIDERCONDITIONS.PC_UPDATEABLE = 1
                                                                   AND PROVIDERSXCONDITIONS.PRV_ID = >> PRV_ID");
                // The parameter is bound by name to the PRV_ID placeholder in the query.
                lSelectCommand.Fields.Add("PRV_ID", pPRV_ID);
                lOperationResult.ReturnObject = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                // As in List, the exception is captured in the result instead of being thrown.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }

        /// <summary>
        /// Busca a condição não corporate associada ao provider
        /// </summary>
        /// <param name="pPRV_ID">Código provider</param>
        /// <returns>OperationResult retorno</returns>
        public OperationResult GetCondition(decimal pPRV_ID)
        {
            OperationResult lOperationResult = null;
            try
            {
                lOperationResult = new OperationResult();
                // The left join keeps conditions with no SF_ID through the IS NULL branch. A
                // condition whose SF_ID matches no SOFTWARES row has a NULL SF_COD, so the != test
                // is not true for it and the row is excluded. This query does not filter on
                // PC_STATUS, unlike GetConditionCorporate.
                SelectCommand lSelectCommand = new SelectCommand(@"SELECT  PROVIDERCONDITIONS.PC_ID
                                                                           ,PROVIDERSXCONDITIONS.PRV_ID
                                                                           ,PROVIDERSXCONDITIONS.PCIM_ID
                                                                           ,PROVIDERSXCONDITIONS.PRVC_ID
                                                                           ,PROVIDERCONDITIONS.PCIT_ID 
                                                                      FROM  PROVIDERCONDITIONS 
                                                                      LEFT JOIN SOFTWARES 
                                                                        ON SOFTWARES.SF_ID = PROVIDERCONDITIONS.SF_ID  
                                                                     INNER JOIN PROVIDERSXCONDITIONS  
                                                                        ON PROVIDERSXCONDITIONS.PC_ID = PROVIDERCONDITIONS.PC_ID 
                                                                     WHERE (SOFTWARES.SF_COD != 'WEBCORPORATE'
                                                                        OR PROVIDERCONDITIONS.SF_ID IS NULL)
                                                                       AND PROVIDERCONDITIONS.PC_UPDATEABLE = 1 
                                                                       AND PROVIDERSXCONDITIONS.PRVC_STATUS = 'A' 
                                                                       AND PROVIDERSXCONDITIONS.PRV_ID = >>PRV_ID");
                // The same provider binding is used as in GetConditionCorporate, so the two
                // methods split a provider's updateable links by software.
                lSelectCommand.Fields.Add("PRV_ID", pPRV_ID);
                lOperationResult.ReturnObject = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                // Errors are returned in the result, so an empty ReturnObject alone does not tell
                // an error apart from no matching rows.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion
        #endregion
    }
}
