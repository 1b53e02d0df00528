/*
 * Maps one row of the SYSTEMUSERS table, the login account that links a USERS record to a
 * provider, and runs its reads and writes through the framework's Select, Insert and Update
 * commands. Instances are filled in one of two ways: the constructor that loads an active row by
 * SU_ID, or values passed to the other constructors and Build. Add, Update and AddGroups then
 * write the current property values inside a Transaction, which is committed on success and, on
 * failure, rolled back with the error wrapped. Delete makes removal a soft change of SU_STATUS
 * from 'A' to 'I', and the lookup queries read only 'A' rows, so an inactive user drops out of
 * lists, login checks and login info. Login names are upper-cased on every write and lookup, which
 * keeps those comparisons case-insensitive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.Library.Base; 
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using CYREVIA.Mercury.Utility;
using InterfaceDataBase = CYREVIA.Framework.DataBase.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
	public sealed class SystemUser : global::CYREVIA.Mercury.Library.Base.Object
	{
        #region Constants

        #region SQLPassword
        /// <summary>
        /// {0} is filled by string formatting with whatever text belongs between the FROM and ORDER
        /// BY clauses, so a filter passed in must be complete SQL, including its WHERE keyword.
        /// </summary>
        public const string CONST_Get_Logins = @"SELECT SU_LOGINNAME,SU_ID,SU_STATUS
                                                 FROM SYSTEMUSERS
                                                 {0} 
                                                 ORDER BY SU_LOGINNAME"; 
        #endregion
        //Consulta os usuários de sistema de acordo com o filtro por provedor
        public const string QUERYSELECTSYSTEMUSERSBYPROVIDER = 
                                    @"SELECT SU.SU_LOGINNAME,SU.SU_ID,SU.SU_STATUS, SU.USRUT_SEQNBR
                                                                   FROM SYSTEMUSERS SU
                                                                  INNER JOIN USERTYPES UT
                                                                     ON UT.UT_ID = SU.UT_ID
                                                                  WHERE SU.SU_STATUS = >>SU_STATUS
                                                                        AND UT.UT_TYPE = >>UT_TYPE
                                                                        AND SU.LNG_ID = >>LNG_ID
                                                                        AND SU.SU_HRID = >>SU_HRID  
                                                                        AND SU.PRV_ID = >>PRV_ID  
                                                                  ORDER BY SU.SU_LOGINNAME"; 
        /// <summary>
        /// Loads one active user by SU_ID, joined with its provider, for the constructor that takes
        /// only an id; because the join is an inner join, a user whose PRV_ID has no PROVIDERS row
        /// is not found.
        /// </summary>
        private const string QUERYSELECTSYSTEMUSERS = "SELECT SU_ID, LNG_ID, SU_HRID, SU_LOGINNAME, PROVIDERS.PRV_ID,PRV_DESC, SU_PASSWORD,USR_ID FROM SYSTEMUSERS JOIN PROVIDERS ON SYSTEMUSERS.PRV_ID = PROVIDERS.PRV_ID WHERE SU_ID = >>SU_ID AND SU_STATUS = 'A'";
        /// <summary>
        /// Counts active users that hold the given login, other than the one identified by SU_ID;
        /// the parameter is named SU_LOGINNANE here, and haveSuLogin adds it under that exact
        /// spelling.
        /// </summary>
        private const string QUERYSELECTSYSTEMUSERS1 = "SELECT COUNT(1) FROM SYSTEMUSERS WHERE SU_LOGINNAME = >>SU_LOGINNANE AND SU_STATUS = 'A' AND SU_ID != >>SU_ID";
        /// <summary>
        /// Reads the link sequence for the pair of USR_ID and UT_ID, which Add stores in
        /// USRUT_SEQNBR.
        /// </summary>
        private const string QUERYSELECTUSERSXUSERTYPES = "SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        /// <summary>
        /// Both joins are LEFT joins, so an active login still returns a row when it has no
        /// provider or transport provider, with TP_ID then null; a provider with several transport
        /// providers yields one row per transport provider.
        /// </summary>
        private const string QUERYLOGININFO = @"SELECT SU.SU_ID, SU.SU_LOGINNAME, TP.TP_ID 
										      FROM SYSTEMUSERS SU LEFT JOIN PROVIDERS PRV
                                                    ON PRV.PRV_ID = SU.PRV_ID
                                                  LEFT JOIN TRANSPORTPROVIDERS TP 
                                                    ON TP.PRV_ID = PRV.PRV_ID
                                                 WHERE SU.SU_LOGINNAME = >>SU_LOGINNAME
                                                   AND SU.SU_STATUS    = 'A'";
        private const string CONST_HasOwner = "SELECT COUNT(1) FROM OWNER";
        private const string CONST_GetSystemUserByUserId = @"SELECT SU_ID
                                                               FROM SYSTEMUSERS SU
                                                              WHERE SU.USR_ID = >>USR_ID";
        #endregion 
        #region Private properties
		private decimal _SU_ID;
        private decimal _PRV_ID;
        private string  _PRV_DESC;
        private decimal _LNG_ID;
        private decimal _SU_HRID;
        private string _SU_LOGINNAME;
        /// <summary>
        /// Holds the password in the form produced by Crypto.Encode; Add and Update write this
        /// stored form straight to SU_PASSWORD, while the public property hands out Crypto.Decode
        /// of it.
        /// </summary>
        private string _SU_PASSWORD;
		private string _SU_REGUSER;
        private decimal _USR_ID;
		private string _SU_STATUS;
		/// <summary>
		/// Public field, not a property; Add reads it both to find USRUT_SEQNBR and to fill UT_ID,
		/// so it must be set before Add is called.
		/// </summary>
		public  decimal UT_ID;
		#endregion
        /// <summary>
        /// Nothing in this class assigns this field, so it stays null and every read of
        /// systemUserGroups queries the groups again.
        /// </summary>
        private IObject[] _systemUserGroups = null;
        #region Public Properties

        #region SU_ID
        /// <summary>
        /// Identificador do usuário no sistema. Utilizado como FK na SystemUserGroups
        /// </summary>
        public decimal SU_ID
		{
			get {return _SU_ID;}
            set { _SU_ID = value; }
		}
        #endregion
        #region USR_ID
        /// <summary>
        /// Identificador do usuário na entidade Users
        /// </summary>
        public decimal USR_ID
		{
			get {return _USR_ID;}
			set { _USR_ID = value; }
		}
        #endregion
        #region PRV_ID
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }
        #endregion
        #region PRV_DESC
        public string PRV_DESC
        {
            get { return _PRV_DESC; }
            set { _PRV_DESC = value; }
        }
        #endregion
        #region LNG_ID
        public decimal LNG_ID
        {
            get { return _LNG_ID; }
            set { _LNG_ID = value; }
        }
        #endregion
        #region SU_HRID
        public decimal SU_HRID
        {
            get { return _SU_HRID; }
            set { _SU_HRID = value; }
        }
        #endregion
        #region SU_LOGINNAME
        public string SU_LOGINNAME
        {
            get { return _SU_LOGINNAME; }
            set { _SU_LOGINNAME = value; }
        }
        #endregion
        #region SU_STATUS
        public string SU_STATUS
        {
            get { return _SU_STATUS; }
            set { _SU_STATUS = value; }
        }
        #endregion
        #region SU_PASSWORD
        public string SU_PASSWORD
        {
			// Reading decodes and writing encodes, so assigning a plain password and reading it
			// back gives the plain text, while the field keeps only the encoded form.
			get {return Crypto.Decode(_SU_PASSWORD);}
            set { _SU_PASSWORD = Crypto.Encode(value); }
        }
        #endregion
        #region SU_REGUSER
        public string SU_REGUSER
        {
            get { return _SU_REGUSER; }
            set { _SU_REGUSER = value; }
        }
        #endregion

        /// <summary>
        /// Lista de grupos de usuários do system. A remoçã de uma grupo é realizada via update de indicador
        /// Este objeto é preenchido pelo próprio objeto, sob demanda.
        /// </summary>
        public IObject[] systemUserGroups
        {
            get {
                // While the cache is null, each read fetches the groups for the current SU_ID, so
                // the result follows later changes to SU_ID or to the stored links.
                if (_systemUserGroups == null)
                    return SystemUserGroups.List(this.SU_ID);
                return _systemUserGroups;
                }
        }
		#endregion

        #region Methods
         /// <summary>
         /// Construtor Comum
         /// </summary>
        public SystemUser()
        {
        }
        /// <summary>
        /// Fills only the id, login and provider columns, which are the same columns the List
        /// queries return.
        /// </summary>
        public SystemUser(decimal pSU_ID,string pSU_LOGINNAME,decimal pPRV_ID,string pPRV_DESC)
        {
            SU_ID = pSU_ID;
            SU_LOGINNAME = pSU_LOGINNAME;
            PRV_ID = pPRV_ID;
            PRV_DESC = pPRV_DESC;
        }

        //Construtor do SystemUsers para a Collection
        public SystemUser(decimal pSU_ID)
        {
            //Passsar qual a consulta é feita e receber os valores do banco
            InterfaceDataBase _Database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
            // The row is read outside any transaction through a fresh database object, and
            // ReflectRow then copies its columns into this object.
            SelectCommand _CommandSelect = new SelectCommand(QUERYSELECTSYSTEMUSERS);
            _CommandSelect.Fields.Add("SU_ID", pSU_ID);
            DataRow _Row = _CommandSelect.ReturnDataRow(_Database);
            ReflectRow(_Row);
        }

        public SystemUser(string pSu_loginname, decimal pSu_id, string pSu_status)
        {
            // Delegates to Build, so this constructor and a later Build call leave the object in
            // the same state.
            Build(pSu_loginname, pSu_id, pSu_status);
        }

        public void Build(string pSu_loginname, decimal pSu_id, string pSu_status)
        {
            #region Preenche as propriedades
            //Preenche as propriedades das caixas de texto com as respectivas colunas do banco
            SU_ID = pSu_id;
            // The properties are set first, and BuildRow then writes the same three values into
            // the inherited Row, so both views of the object agree.
            SU_LOGINNAME = pSu_loginname;
            SU_STATUS = pSu_status;
            #endregion
            #region Preenche os campos
            //É passado a coluna por todas as colunas do banco, e não cada uma separa para desenvolver de forma mais rapida
            BuildRow(this.Row, pSu_loginname, pSu_id, pSu_status);
            #endregion
        }

        #region List
        /// <summary>
        /// Lista de Provedores aos quais o usuário está vinculado.
        /// Pode ser utilizado para validação antes de executar uma nova transação
        /// </summary>
        /// <param name="pUSR_ID">Id do Usuário (Da tabela USERS)</param>
        /// <returns>Lista de Provedores (PRV_ID, PRV_DESC)</returns>
        public static IObject[] List(decimal pUSR_ID)
        {
            try
            {
                // Passes the SELECT, the WHERE text and the user id as separate pieces to the
                // inherited List, which builds objects of the given type; only active users whose
                // provider exists are returned. For example, a USERS record with active logins on
                // two providers yields two objects, one per provider.
                return List(typeof(SystemUser), "SELECT SU_ID,SU_LOGINNAME, PROVIDERS.PRV_ID,PROVIDERS.PRV_DESC FROM SYSTEMUSERS JOIN PROVIDERS ON SYSTEMUSERS.PRV_ID = PROVIDERS.PRV_ID " ,
                                                    "WHERE USR_ID = ", pUSR_ID, " AND SU_STATUS = 'A'");
            }
            catch (Exception ex)
            {
                // The database error is kept as the inner exception.
                throw new Exception("Erro ao retornar a lista de provider de um usuário de sistema",ex);
            }
        }
        public static IObject[] List()
        {
            try
            {
                // Same columns and join as the overload above but without the user filter, so
                // every active login with an existing provider is listed.
                return List(typeof(SystemUser), "SELECT SU_ID,SU_LOGINNAME, PROVIDERS.PRV_ID,PROVIDERS.PRV_DESC FROM SYSTEMUSERS JOIN PROVIDERS ON SYSTEMUSERS.PRV_ID = PROVIDERS.PRV_ID ",
                                                    "WHERE SU_STATUS = 'A'");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de provider de um usuário de sistema", ex);
            }
        }
        #endregion

        public void Add(string pREGUSER)
        {
            // The transaction gets its own database object; the commands below run on it, so the
            // insert commits or rolls back as one unit.
            Transaction _transac = new Transaction(DataBase.Instance.CreateDatabase());
            //Preenche o Sequencial do ID
                SU_ID = SequenceControl.NextValue("SU_ID");
            try
            {
                //Preenche o Sequencial do USRUT_SEQNBR
                SelectCommand _CommandSelect = new SelectCommand(QUERYSELECTUSERSXUSERTYPES);
                _CommandSelect.Fields.Add("USR_ID", USR_ID);
                _CommandSelect.Fields.Add("UT_ID", UT_ID);
                // The link sequence is read inside the same transaction; if the scalar comes back
                // null, Convert.ToDecimal gives 0 and that value is stored.
                decimal _sequencial = Convert.ToDecimal(_CommandSelect.ReturnScalar(_transac));

                #region Preenche  o Insert
                InsertCommand _CommandInsert = new InsertCommand("SYSTEMUSERS");
                _CommandInsert.Fields.Add("SU_ID", SU_ID);
                _CommandInsert.Fields.Add("PRV_ID", PRV_ID);
				_CommandInsert.Fields.Add("USR_ID", USR_ID);
                _CommandInsert.Fields.Add("UT_ID", UT_ID);
                _CommandInsert.Fields.Add("USRUT_SEQNBR", _sequencial);
                _CommandInsert.Fields.Add("LNG_ID", LNG_ID);
                _CommandInsert.Fields.Add("SU_HRID", SU_HRID); 
                // Upper-casing here matches haveSuLogin and GetLoginInfo, which upper-case their
                // input before comparing; a null SU_LOGINNAME throws inside the try and is rolled
                // back.
                _CommandInsert.Fields.Add("SU_LOGINNAME", SU_LOGINNAME.ToUpper());
                // The stored, already encoded value is written, not the decoded property.
                _CommandInsert.Fields.Add("SU_PASSWORD", _SU_PASSWORD);
                // New rows always start active, whatever SU_STATUS holds on the object.
                _CommandInsert.Fields.Add("SU_STATUS", "A");
                _CommandInsert.Fields.Add("SU_REGDATE", DateTime.Now, ItemType.Date);
                _CommandInsert.Fields.Add("SU_REGUSER", pREGUSER);
                #endregion 
                _CommandInsert.Execute(_transac);
                _transac.Commit();

                // SU_REGUSER is set only after the commit, so a failed insert leaves it unchanged;
                // AddGroups reads this value.
                SU_REGUSER = pREGUSER;
            }
            catch (Exception ex)
            {
                _transac.Rollback();
                throw new Exception("Erro ao inserir um Usuário de Sistema", ex);
            }
        }

        public void Update(string pREGUSER, bool pUpdateCollections)
        {
            Transaction _transac = new Transaction(DataBase.Instance.CreateDatabase());
            UpdateCommand _CommandUpdate = null;
            try
            {
                #region Preenche o Update
                _CommandUpdate = new UpdateCommand("SYSTEMUSERS");
                _CommandUpdate.Fields.Add("PRV_ID", PRV_ID);
                _CommandUpdate.Fields.Add("LNG_ID", LNG_ID);
                _CommandUpdate.Fields.Add("SU_HRID", SU_HRID);
                _CommandUpdate.Fields.Add("SU_LOGINNAME", SU_LOGINNAME.ToUpper());
                // A null or empty stored password leaves the column untouched, so the row keeps
                // its current password unless a new one has been assigned.
                if (!string.IsNullOrEmpty(_SU_PASSWORD)) _CommandUpdate.Fields.Add("SU_PASSWORD", _SU_PASSWORD, ItemType.String);
                _CommandUpdate.Fields.Add("SU_REGUSER", pREGUSER);
                // Update conditions use the <<name marker while select parameters use >>name; the
                // name must match the key added to Conditions.
                _CommandUpdate.Condition = "WHERE SU_ID = <<SU_ID";
                _CommandUpdate.Conditions.Add("SU_ID", SU_ID);
                #endregion 
                _CommandUpdate.Execute(_transac);
                #region Atualiza as coleções
                // Marks every group link of this user as inactive, in the same transaction as the
                // user update; links can then be written again with AddGroups, which inserts fresh
                // rows rather than reactivating these.
                if (pUpdateCollections)
                {
                    _CommandUpdate = new UpdateCommand("SYSTEMUSERSXSYSUSERGROUPS");
                    _CommandUpdate.Fields.Add("SUSUG_STATUS", "I");
                    _CommandUpdate.Condition = "WHERE SU_ID = <<SU_ID";
                    _CommandUpdate.Conditions.Add("SU_ID", SU_ID);
                    _CommandUpdate.Execute(_transac);
                }
                #endregion
                _transac.Commit();

                SU_REGUSER = pREGUSER;
            }
            catch (Exception ex)
            {
                _transac.Rollback();
                throw new Exception("Erro ao inserir um Usuário de Sistema", ex);
            }
        }

        public void AddGroups(decimal pSUG_ID)
        {
            Transaction _transac = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                List<DBItem> _itens = new List<DBItem>();
                _itens.Add(new DBItem("SU_ID", SU_ID));
                // The next SUSUG_SEQNBR is computed from rows filtered by this SU_ID, so numbering
                // runs per user; this call is not given the transaction opened above.
                decimal _seq = CYREVIA.Mercury.Library.DataBase.Max.NextValue("SYSTEMUSERSXSYSUSERGROUPS", "SUSUG_SEQNBR", _itens);

                #region Preenche  o Insert
                InsertCommand _CommandInsert = new InsertCommand("SYSTEMUSERSXSYSUSERGROUPS");
                _CommandInsert.Fields.Add("SU_ID", SU_ID);
                _CommandInsert.Fields.Add("SUG_ID", pSUG_ID);
                _CommandInsert.Fields.Add("SUSUG_SEQNBR", _seq);
                _CommandInsert.Fields.Add("SUSUG_STATUS", "A");
                _CommandInsert.Fields.Add("SUSUG_REGDATE", DateTime.Now, ItemType.Date);
                // SU_REGUSER must already be set, for example by a successful Add or Update; if it
                // is null, ToUpper throws, the transaction is rolled back and the error is
                // wrapped.
                _CommandInsert.Fields.Add("SUSUG_REGUSER", SU_REGUSER.ToUpper());
                #endregion 
                _CommandInsert.Execute(_transac);
                _transac.Commit();
            }
            catch (Exception ex)
            {
                _transac.Rollback();
                throw new Exception("Erro ao inserir novo grupo para o usuario de sistema", ex);
            }
        }

        public void Delete(string pREGUSER)
        {
            #region Executa o Update
                // Deletion is a status change to 'I', not a row removal, so the user drops out of
                // every query here that filters on SU_STATUS = 'A'.
                UpdateCommand _CommandDelete = new UpdateCommand("SYSTEMUSERS");
                #region Preenche o Update
				_CommandDelete.Fields.Add("SU_STATUS", "I", ItemType.String);
				_CommandDelete.Fields.Add("SU_REGDATE", DateTime.Now, ItemType.Date);
				_CommandDelete.Fields.Add("SU_REGUSER", pREGUSER, ItemType.String);
                _CommandDelete.Condition = "WHERE SU_ID = <<SU_ID";
                _CommandDelete.Conditions.Add("SU_ID", SU_ID);
                #endregion
                // Runs directly on a new database object without a Transaction, so there is
                // nothing to roll back and database errors reach the caller unwrapped.
                _CommandDelete.Execute(Instance.CreateDatabase());
            #endregion
        }

        public static bool haveSuLogin(string pSU_LOGINNANE,decimal pSU_ID)
        {
            // Returns true when another active user already has this login. For example, checking
            // "jsmith" for SU_ID 12 while SU_ID 9 holds an active "JSMITH" counts 1 and returns
            // true; the row of SU_ID 12 itself is never counted, so an edit may keep its own name.
            SelectCommand _Command = new SelectCommand(QUERYSELECTSYSTEMUSERS1);
            _Command.Fields.Add("SU_LOGINNANE", pSU_LOGINNANE.ToUpper());
            _Command.Fields.Add("SU_ID", pSU_ID);
            decimal _return = Convert.ToDecimal(_Command.ReturnScalar(Instance.CreateDatabase()));

            if (_return > 0)
            {
                return true;
            }
            return false;
        }
        #region Recupera o Login do Dono do CrewDesk
        /// <summary>
        /// Verifica se já existe um Proprietário cadastrado no CrewDesk
        /// </summary>
        /// <returns></returns>
        public bool HasOwner()
        {
            // Counts all OWNER rows, so the answer does not depend on this instance.
            SelectCommand _Command = new SelectCommand(CONST_HasOwner);
            decimal _return = Convert.ToDecimal(_Command.ReturnScalar(Instance.CreateDatabase()));
            if (_return > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Atribui a permissão de criar um novo usuário de sistema (WindowPermission)
        /// </summary>
        /// <param name="pREGUSER"></param>
        /// <param name="pUSR_ID"></param>
        public void InsertOwnerPermissionForUser(string pREGUSER, decimal pUSR_ID)
        {
            Transaction _transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                //Recupera o SU_ID do Proprietário (último que criou)
                SelectCommand _Command = new SelectCommand(CONST_GetSystemUserByUserId);
                _Command.Fields.Add("USR_ID", pUSR_ID);
                // The SU_ID is read outside the transaction through its own database object, as is
                // the table on the next line; only the insert takes part in the transaction.
                decimal _return = Convert.ToDecimal(_Command.ReturnScalar(Instance.CreateDatabase()));
                DataTable dt = _Command.ReturnData(Instance.CreateDatabase());
                InsertCommand _insert = new InsertCommand("SECURITYUSERSDT");
                // Adds one active SECURITYUSERSDT row for the SU_ID found above, with the fixed
                // permission and object values set here; no check is made for an existing row.
                _insert.Fields.Add("SUD_PERMISSION", "1111", ItemType.String);
                _insert.Fields.Add("SUD_REGDATE", DateTime.Now, ItemType.Date);
                _insert.Fields.Add("SUD_REGUSER", pREGUSER, ItemType.String);
                _insert.Fields.Add("SUD_STATUS", "A", ItemType.String);
                _insert.Fields.Add("SU_ID", _return);
                _insert.Fields.Add("SO_OBJECTID", 55021);
                _insert.Execute(_transaction);
                _transaction.Commit();
            }
            catch (Exception ex)
            {
                _transaction.Rollback();
                throw new Exception("Erro ao inserir a permissão de Mini Sistemas Permitidos para o usuário", ex);
            }
        }
        /// <summary>
        /// Retorna as informações do login no sistema
        /// </summary>
        /// <param name="pLogin"></param>
        /// <returns></returns>
        public static object[] GetLoginInfo(string pLogin)
        {
            SelectCommand _Command = new SelectCommand(QUERYLOGININFO);
            // A null pLogin throws before any query runs.
            _Command.Fields.Add("SU_LOGINNAME", pLogin.ToUpper());
            decimal _return = Convert.ToDecimal(_Command.ReturnScalar(Instance.CreateDatabase()));
            DataTable _dt = _Command.ReturnData(Instance.CreateDatabase());
            // Returns null when no active user has this login, compared upper-cased. Otherwise it
            // returns the first row's values in query order (SU_ID, SU_LOGINNAME, TP_ID), where
            // TP_ID is DBNull.Value when the LEFT joins found no transport provider.
            if (_dt.Rows.Count == 0)
                return null;
            return _dt.Rows[0].ItemArray;
        }
        #endregion
        #endregion
    }
}
