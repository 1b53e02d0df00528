namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.Data;
    using System.ComponentModel;

    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Classe que implementa as operações de UserNearZipLog
    /// </summary>
    [Serializable()]
    public sealed class UserNearZipLog
    {
        #region Private Constants

        /// <summary>
        /// Picks the row with the highest UNZL_ID for the user, treated as the latest log. NVL
        /// turns an empty subquery into 0, so a user with no logs yields an empty table rather than
        /// an error.
        /// </summary>
        private const string QUERYLASTLOGBYUSER = "SELECT UNZL.USR_ID                ,\r\n                                                           UNZL.UNZL_AUTHORIZATIONUSER,\r\n                                                           UNZL.UNZL_AUTHORIZATIONACTION\r\n                                                      FROM USERNEARZIPLOG UNZL\r\n                                                     WHERE UNZL.UNZL_ID IN (SELECT NVL(MAX(UNZL2.UNZL_ID),0)\r\n                                                                              FROM USERNEARZIPLOG UNZL2\r\n                                                                             WHERE UNZL2.USR_ID = >>USR_ID)";
        /// <summary>
        /// Counts logs whose new zip id maps to the given CEP in CEPCADASTRO and whose action is
        /// 'L' (Released). Any count above zero means this user has released that CEP before.
        /// </summary>
        private const string QUERYQTYLOGBYUSERZIP = "SELECT COUNT(1) AS QTY\r\n                                                        FROM USERNEARZIPLOG UNZL\r\n                                                       INNER JOIN CEPCADASTRO CC\r\n                                                          ON UNZL.CC_ID_NEW = CC.CC_ID\r\n                                                       WHERE UNZL.USR_ID = >>USR_ID\r\n                                                         AND CC.CC_CEP = >>CC_CEP\r\n                                                         AND UNZL.UNZL_AUTHORIZATIONACTION = 'L'";
        /// <summary>
        /// Counts every log row for a user, with no filter on the action taken.
        /// </summary>
        private const string QUERYQTYLOGBYUSER = "SELECT COUNT(1) AS QTY\r\n                                                     FROM USERNEARZIPLOG\r\n                                                    WHERE USR_ID = >>USR_ID";
        #endregion

        #region Enum

        /// <summary>
        /// The enum values are the char codes stored in UNZL_AUTHORIZATIONACTION, so 'L' is
        /// Released and 'C' is Canceled. Renumbering them would break the comparison in
        /// UserIsAuthorization and the meaning of rows already stored.
        /// </summary>
        public enum AuthorizationAction
        {
            /// <summary>Liberado</summary>
            [Description("Liberado")]
            Released = 'L',
            /// <summary>Cancelado</summary>
            [Description("Cancelado")]
            Canceled = 'C'
        }

        #endregion

        #region Attributes

        private decimal _UNZL_ID;
        private decimal _USR_ID;
        private decimal _AT_ID;
        private decimal _USRADD_SEQNBR;
        private decimal _CC_ID_OLD;
        private decimal _CC_ID_NEW;
        private decimal _PRV_ID_OLD;
        private decimal _PRV_ID_NEW;
        private string _UNZL_REQUESTUSER;
        private DateTime _UNZL_AUTHORIZATIONDATE;
        private string _UNZL_AUTHORIZATIONUSER;
        private string _UNZL_AUTHORIZATIONACTION;

        #endregion

        #region Properties

        /// <summary>
        /// ID do Log
        /// </summary>
        public decimal UNZL_ID
        {
            get { return _UNZL_ID; }
            set { _UNZL_ID = value; }
        }

        /// <summary>
        /// ID do Usuário
        /// </summary>
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        /// <summary>
        /// ID da Assistência
        /// </summary>
        public decimal AT_ID
        {
            get { return _AT_ID; }
            set { _AT_ID = value; }
        }

        /// <summary>
        /// ID do Endereço do Usuário
        /// </summary>
        public decimal USRADD_SEQNBR
        {
            get { return _USRADD_SEQNBR; }
            set { _USRADD_SEQNBR = value; }
        }

        /// <summary>
        /// ID do Cep Antigo
        /// </summary>
        public decimal CC_ID_OLD
        {
            get { return _CC_ID_OLD; }
            set { _CC_ID_OLD = value; }
        }

        /// <summary>
        /// ID do Cep Novo
        /// </summary>
        public decimal CC_ID_NEW
        {
            get { return _CC_ID_NEW; }
            set { _CC_ID_NEW = value; }
        }

        /// <summary>
        /// ID do Provdor Antigo
        /// </summary>
        public decimal PRV_ID_OLD
        {
            get { return _PRV_ID_OLD; }
            set { _PRV_ID_OLD = value; }
        }

        /// <summary>
        /// ID do Provdor Novo
        /// </summary>
        public decimal PRV_ID_NEW
        {
            get { return _PRV_ID_NEW; }
            set { _PRV_ID_NEW = value; }
        }

        /// <summary>
        /// Usuário que fez a solicitação
        /// </summary>
        public string UNZL_REQUESTUSER
        {
            get { return _UNZL_REQUESTUSER; }
            set { _UNZL_REQUESTUSER = value; }
        }

        /// <summary>
        /// Data da autorização
        /// </summary>
        public DateTime UNZL_AUTHORIZATIONDATE
        {
            get { return _UNZL_AUTHORIZATIONDATE; }
            set { _UNZL_AUTHORIZATIONDATE = value; }
        }

        /// <summary>
        /// Usuário que acpetou o aviso
        /// </summary>
        public string UNZL_AUTHORIZATIONUSER
        {
            get { return _UNZL_AUTHORIZATIONUSER; }
            set { _UNZL_AUTHORIZATIONUSER = value; }
        }

        /// <summary>
        /// Ação que o usuario tomou
        /// </summary>
        public string UNZL_AUTHORIZATIONACTION
        {
            get { return _UNZL_AUTHORIZATIONACTION; }
            set { _UNZL_AUTHORIZATIONACTION = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Construtor
        /// </summary>
        public UserNearZipLog() { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Método que adiciona o log dentro de uma determinada transação
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        public void Add(Transaction pTransaction)
        {
            try
            {
                // DateTime.MinValue means the date was never set, so the current local time is
                // used instead. A caller-supplied date is kept as given.
                if (this.UNZL_AUTHORIZATIONDATE == DateTime.MinValue)
                    this.UNZL_AUTHORIZATIONDATE = DateTime.Now;

                InsertCommand lInsertCommand = new InsertCommand("USERNEARZIPLOG");
                // Ids of zero or below are left out of the insert, so those columns take the
                // table's default or NULL. The same rule applies to every id field below.
                if (this.USR_ID > 0)
                    lInsertCommand.Fields.Add("USR_ID", this.USR_ID, ItemType.String);
                if (this.AT_ID > 0)
                    lInsertCommand.Fields.Add("AT_ID", this.AT_ID, ItemType.String);
                if (this.USRADD_SEQNBR > 0)
                    lInsertCommand.Fields.Add("USRADD_SEQNBR", this.USRADD_SEQNBR, ItemType.String);
                if (this.CC_ID_OLD > 0)
                    lInsertCommand.Fields.Add("CC_ID_OLD", this.CC_ID_OLD, ItemType.String);
                if (this.CC_ID_NEW > 0)
                    lInsertCommand.Fields.Add("CC_ID_NEW", this.CC_ID_NEW, ItemType.String);
                if (this.PRV_ID_OLD > 0)
                    lInsertCommand.Fields.Add("PRV_ID_OLD", this.PRV_ID_OLD, ItemType.String);
                if (this.PRV_ID_NEW > 0)
                    lInsertCommand.Fields.Add("PRV_ID_NEW", this.PRV_ID_NEW, ItemType.String);
                // The string fields and the date are always sent, even when null. The action
                // should hold a single AuthorizationAction code such as "L" or "C".
                lInsertCommand.Fields.Add("UNZL_REQUESTUSER", this.UNZL_REQUESTUSER, ItemType.String);
                lInsertCommand.Fields.Add("UNZL_AUTHORIZATIONDATE", this.UNZL_AUTHORIZATIONDATE, ItemType.Date);
                lInsertCommand.Fields.Add("UNZL_AUTHORIZATIONUSER", this.UNZL_AUTHORIZATIONUSER, ItemType.String);
                lInsertCommand.Fields.Add("UNZL_AUTHORIZATIONACTION", this.UNZL_AUTHORIZATIONACTION, ItemType.String);
                lInsertCommand.Execute(pTransaction);
            }
            catch (System.Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method. The caller
                // still gets the same exception object.
                throw ex;
            }
        }

        /// <summary>
        /// Método que adiciona o log, criando uma transação
        /// </summary>
        public void Add()
        {
            // Declared outside the try so the catch block can roll back a transaction that was
            // already opened.
            Transaction lTransaction = null;
            try
            {
                CYREVIA.Framework.DataBase.DataBase lDatabase = DataBase.Instance.CreateDatabase();
                lTransaction = new Transaction(lDatabase);
                // The commit only happens after the insert succeeds. Any failure rolls back and is
                // wrapped in a new exception, with the original kept as the inner exception.
                this.Add(lTransaction);
                lTransaction.Commit();
            }
            catch (System.Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();
                throw new System.Exception("Erro ao inserir um Estudante", ex);
            }
        }

        /// <summary>
        /// Método que retorna o último log de um determinado usuário
        /// </summary>
        /// <param name="pUSR_ID">ID do Usuário</param>
        /// <returns>Caso exista um log, ele será retornado, caso não, vazio. Se for uma exceção, será retornado a mesma no objeto</returns>
        public static OperationResult GetLastLog(decimal pUSR_ID)
        {
            // Errors are not thrown. They are stored in OperationException, and callers must check
            // IsValid before casting ReturnObject to a DataTable.
            OperationResult lOperationResult = new OperationResult();

            try
            {
                SqlQuery lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYLASTLOGBYUSER);
                lQuery.AddParameter("USR_ID", pUSR_ID);
                lOperationResult.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Método que retorna se o usuário já autorizou o uso (aviso de intenção de CEP diferente)
        /// </summary>
        /// <param name="pUSR_ID">ID do Usuário</param>
        /// <returns>True = Autorizou, False = Não autorizou</returns>
        public static bool UserIsAuthorization(decimal pUSR_ID)
        {
            // A failed query or an empty table returns false, as does a latest action that is not
            // 'L'. Only the newest log decides the result, so a cancel made after a release gives
            // false.
            OperationResult lOperationResult = new OperationResult();
            DataTable lDataTable = null;
            bool lResult = false;

            try
            {
                lOperationResult = UserNearZipLog.GetLastLog(pUSR_ID);

                if (lOperationResult.IsValid)
                {
                    lDataTable = (DataTable)lOperationResult.ReturnObject;

                    if (lDataTable.Rows.Count > 0)
                    {
                        // Convert.ToChar takes the one-character string from the column. A null or
                        // multi-character value throws, and that exception is rethrown to the
                        // caller.
                        if (Convert.ToChar(lDataTable.Rows[0]["UNZL_AUTHORIZATIONACTION"]) == ((char)AuthorizationAction.Released))
                            lResult = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return lResult;
        }

        /// <summary>
        /// Método que retorna se o usuário já autorizou o uso de um determinado cep (aviso de intenção de CEP diferente)
        /// </summary>
        /// <param name="pUSR_ID">ID do Usuário</param>
        /// <param name="pCC_CEP">CC_CEP</param>
        /// <returns>True = Autorizou, False = Não autorizou</returns>
        public static bool ZipIsAuthorization(decimal pUSR_ID, string pCC_CEP)
        {
            bool lResult = false;

            try
            {
                // ExecuteDataRow on the COUNT query returns a single row, so QTY is read directly
                // without checking the row count.
                SqlQuery lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYQTYLOGBYUSERZIP);
                DataRow lDataRow;

                lQuery.AddParameter("USR_ID", pUSR_ID);
                lQuery.AddParameter("CC_CEP", pCC_CEP);
                lDataRow = lQuery.ExecuteDataRow();

                if (lDataRow["QTY"].DBToDecimal() > 0)
                    lResult = true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return lResult;
        }

        #endregion
    }
}
