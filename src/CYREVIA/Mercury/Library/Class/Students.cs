/*
 * Loads, inserts, updates and soft-deletes rows of the STUDENTS table, and attaches session, line,
 * route and financial-info rows to a student through the Framework database commands. A typical
 * flow fills the properties and calls Add or Add_Belnetec, which take a new STU_ID from the
 * sequence and record the login in STU_REGUSER. AddSessions, AddLines, AddRoutes or AddStudentInfo
 * are then called on the same instance and read that STU_ID and STU_REGUSER. Each Belnetec variant
 * differs from its plain counterpart only in reading or writing SE_ID. Methods that open their own
 * Transaction commit it at the end, roll it back on an exception and rethrow the error wrapped
 * with a Portuguese message. Status columns use 'A' for active and 'I' for inactive, and the
 * loading and listing queries keep only 'A' rows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;

using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.DataObjects;
using DBItem = CYREVIA.Framework.DataBase.DBItem;
using InsertCommand = CYREVIA.Framework.DataBase.InsertCommand;
using UpdateCommand = CYREVIA.Framework.DataBase.UpdateCommand;
using SelectCommand = CYREVIA.Framework.DataBase.SelectCommand;
using Transaction = CYREVIA.Framework.DataBase.Transaction;
using SqlQuery = CYREVIA.Framework.DataBase.SqlQuery;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Summary description for Students.
	/// </summary>
	[Serializable]
	public sealed class Students : User
	{
		#region Const

		/// <summary>
		/// Loads one active student by STU_ID, together with the provider description from
		/// PROVIDERS. The &gt;&gt;STU_ID marker pairs with the STU_ID field that the constructors
		/// add to the SelectCommand. Because of STU_STATUS = 'A', a student inactivated by Delete
		/// is not found through this query.
		/// </summary>
		private const string QUERYSELECTSTUDENTS = @"SELECT STU_ID, USR_ID, UT_ID, USRUT_SEQNBR, STUDENTS.PRV_ID, STU_CLASS, STU_REGISTRATIONNBR, STU_DTACTIVE, STU_DTINACTIVE, STU_CYCLE, STU_STAGE, STU_SERIES, STU_REGISTRATIONDATE, STU_STATUS, STU_REGDATE, STU_REGUSER, COU_ID, STU_COUDESC, STUTP_ID,RES_ID,PRV_DESC,RQ_ID FROM STUDENTS JOIN PROVIDERS ON STUDENTS.PRV_ID = PROVIDERS.PRV_ID WHERE STU_ID = >>STU_ID AND STU_STATUS = 'A'";

        /// <summary>
        /// Same columns and filter as QUERYSELECTSTUDENTS plus SE_ID. Only the constructor called
        /// with pIsBelnetec true uses it, so SE_ID is filled from the database only on that path.
        /// </summary>
        private const string QUERYSELECTSTUDENTS_Belnetec = @"SELECT STU_ID, USR_ID, UT_ID, USRUT_SEQNBR, STUDENTS.PRV_ID, STU_CLASS, STU_REGISTRATIONNBR, STU_DTACTIVE, STU_DTINACTIVE, STU_CYCLE, STU_STAGE, STU_SERIES, STU_REGISTRATIONDATE, STU_STATUS, STU_REGDATE, STU_REGUSER, COU_ID, STU_COUDESC, STUTP_ID,RES_ID,PRV_DESC,RQ_ID, SE_ID FROM STUDENTS JOIN PROVIDERS ON STUDENTS.PRV_ID = PROVIDERS.PRV_ID WHERE STU_ID = >>STU_ID AND STU_STATUS = 'A'";

        /// <summary>
        /// Reads the sequence number of the user-to-user-type link for the student's USR_ID and
        /// UT_ID. Add and Add_Belnetec store that number in STUDENTS.USRUT_SEQNBR.
        /// </summary>
        private const string QUERYSELECTSCALARUSRUT_SEQNBR = "SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";

        /// <summary>
        /// Highest STUINF_SEQNBR recorded in STUDENTSXLINEMT for one line and one student, with no
        /// status filter. AddLines starts from it when it has to work out the info link itself.
        /// </summary>
        private const string QUERYSELECTSCALARSTUINF_SEQNBR_TEMP = "SELECT MAX(STUINF_SEQNBR) FROM STUDENTSXLINEMT WHERE LM_ID = >>LM_ID AND STU_ID = >>STU_ID";

        /// <summary>
        /// Fetches the whole STUDENTSINFO row for one student and sequence number, also without a
        /// status filter, so AddLines can reuse its document, batch, payment code and import-file
        /// values.
        /// </summary>
        private const string QUERYSELECTSTUDENTSINFO = "SELECT * FROM STUDENTSINFO WHERE STUINF_SEQNBR = >>STUINF_SEQNBR AND STU_ID = >>STU_ID";

        /// <summary>
        /// Active SERIESBLM entries belonging to one SE_ID, returned as id and description pairs.
        /// </summary>
        public const string CONST_PopulateComboSeries_Belnetec = @"SELECT SEB_ID, SEB_DESC 
                                                                  FROM SERIESBLM 
                                                                 WHERE SEB_STATUS = 'A'
                                                                   AND SE_ID = >>SE_ID";

        /// <summary>
        /// All active SERIES rows as SE_ID and SE_DESC pairs; the query takes no parameters.
        /// </summary>
        public const string CONST_PopulateComboSeId_Belnetec = @"SELECT SE_ID, SE_DESC 
                                                                FROM SERIES 
                                                               WHERE SE_STATUS = 'A'";

        /// <summary>
        /// Active PREREGISTRATIONCLASS rows whose PRCT_CODE is 'T', returning the external code and
        /// the short description instead of a numeric id.
        /// </summary>
        public const string CONST_PopulateComboCycle_Belnetec = @"SELECT PRC_EXTERNALCODE, PRC_DESCSHORT 
                                                                 FROM PREREGISTRATIONCLASS 
                                                                WHERE PRC_STATUS = 'A'
                                                                  AND PRCT_CODE = 'T'";

		/// <summary>
		/// Query select
		/// </summary>
		private const string QUERYSELECTSTUDENTSADD = @"SELECT USR.USR_ID          ,
                                                               STU.PRV_ID          ,
                                                               USRADD.AT_ID        ,
                                                               USRADD.USRADD_ZIP   ,
                                                               USRADD.USRADD_SEQNBR,
                                                               CC.CC_ID
                                                          FROM USERS USR
                                                         INNER JOIN STUDENTS STU
                                                            ON STU.USR_ID = USR.USR_ID
                                                         INNER JOIN USERADDRESSES USRADD
                                                            ON USRADD.USR_ID = USR.USR_ID
                                                         INNER JOIN CEPCADASTRO CC
                                                            ON CAST(CC_CEP AS VARCHAR(9)) = USRADD.USRADD_ZIP
                                                         WHERE USR.USR_ID = >>USR_ID
                                                           AND STU.STU_STATUS = 'A'
                                                           AND USR.USR_STATUS = 'A' 
                                                           AND USRADD.USRADD_STATUS = 'A' 
                                                           AND CC.CC_STATUS = 'A' ";
		#endregion

		#region Properties
		
		/// <summary>
		/// Student ID
		/// </summary>
		private decimal _STU_ID;
		/// <summary>
		/// Key used by every write, condition and child insert in this class. Add and Add_Belnetec
		/// replace it with a new sequence value, so any value set before calling them is lost.
		/// </summary>
		public decimal STU_ID
		{
			get
			{ 
				return this._STU_ID;
			}
			set
			{
				this._STU_ID = value;
			}
		}

        private decimal _SE_ID;
        /// <summary>
        /// Stays 0 unless the Belnetec constructor loads it or the caller sets it. Add_Belnetec and
        /// Update_Belnetec write it as it is, 0 included, while Add and Update ignore it.
        /// </summary>
        public decimal SE_ID
        {
            get
            {
                return this._SE_ID;
            }
            set
            {
                this._SE_ID = value;
            }
        }
		
		/// <summary>
		/// STU_REGISTRATIONDATE
		/// </summary>
		private DateTime _STU_REGISTRATIONDATE;
		/// <summary>
		/// DateTime.MinValue, the default of an unset field, means "no date". Add leaves such a
		/// date out of the insert and Update writes NULL instead. STU_DTACTIVE and STU_DTINACTIVE
		/// follow the same rule.
		/// </summary>
		public DateTime STU_REGISTRATIONDATE
		{ 
			get
			{
				return this._STU_REGISTRATIONDATE;
			}
			set
			{
				this._STU_REGISTRATIONDATE = value;
			}
		}

		/// <summary>
		/// STU_DTAGENDA
		/// </summary>
		private DateTime _STU_DTAGENDA;
		public DateTime STU_DTAGENDA
		{ 
			get
			{
				return this._STU_DTAGENDA;
			}
			set
			{
				this._STU_DTAGENDA = value;
			}
		}
		
		/// <summary>
		/// STU_SERIES
		/// </summary>
		private string _STU_SERIES;
		/// <summary>
		/// STU_SERIES, STU_STAGE and STU_CYCLE are written exactly as given by every insert and
		/// update, with no check for an empty value.
		/// </summary>
		public string STU_SERIES
		{ 
			get
			{
				return this._STU_SERIES;
			}
			set
			{
				this._STU_SERIES = value;
			}
		}
		
		/// <summary>
		/// STU_STAGE
		/// </summary>
		private string _STU_STAGE;
		public string STU_STAGE
		{ 
			get
			{
				return this._STU_STAGE;
			}
			set
			{
				this._STU_STAGE = value;
			}
		}
		
		/// <summary>
		/// STU_CYCLE
		/// </summary>
		private string _STU_CYCLE;
		public string STU_CYCLE
		{ 
			get
			{
				return this._STU_CYCLE;
			}
			set
			{
				this._STU_CYCLE = value;
			}
		}
		
		/// <summary>
		/// STU_DTINACTIVE
		/// </summary>
		private DateTime _STU_DTINACTIVE;
		public DateTime STU_DTINACTIVE
		{ 
			get
			{
				return this._STU_DTINACTIVE;
			}
			set
			{
				this._STU_DTINACTIVE = value;
			}
		}
		
		/// <summary>
		/// STU_DTACTIVE
		/// </summary>
		private DateTime _STU_DTACTIVE;
		public DateTime STU_DTACTIVE
		{ 
			get
			{
				return this._STU_DTACTIVE;
			}
			set
			{
				this._STU_DTACTIVE = value;
			}
		}
		
		/// <summary>
		/// STU_REGISTRATIONNBR
		/// </summary>
		private string _STU_REGISTRATIONNBR;
		public string STU_REGISTRATIONNBR
		{ 
			get
			{
				return this._STU_REGISTRATIONNBR;
			}
			set
			{
				this._STU_REGISTRATIONNBR = value;
			}
		}
		
		/// <summary>
		/// STU_CLASS
		/// </summary>
		private string _STU_CLASS;
		public string STU_CLASS
		{ 
			get
			{
				return this._STU_CLASS;
			}
			set
			{
				this._STU_CLASS = value;
			}
		}
		
		/// <summary>
		/// RES_ID
		/// </summary>
		private decimal _RES_ID;
		/// <summary>
		/// RES_ID, like COU_ID, STUTP_ID and RQ_ID, uses 0 to mean "not set": Add omits the column
		/// and Update writes NULL.
		/// </summary>
		public decimal RES_ID
		{ 
			get
			{
				return this._RES_ID;
			}
			set
			{
				this._RES_ID = value;
			}
		}

        /// <summary>
        /// PRV_ID
        /// </summary>
        private decimal _PRV_ID;
        public decimal PRV_ID
        {
            get
            {
                return this._PRV_ID;
            }
            set
            {
                this._PRV_ID = value;
            }
        }

        /// <summary>
        /// UT_ID
        /// </summary>
        private decimal _UT_ID;
        /// <summary>
        /// Together with USR_ID, inherited from User, picks the USERSXUSERTYPES row whose sequence
        /// number is stored with the student. List(pUSR_ID, pUT_ID) also filters on it.
        /// </summary>
        public decimal UT_ID
        {
            get
            {
                return this._UT_ID;
            }
            set
            {
                this._UT_ID = value;
            }
        }

        /// <summary>
        /// STUTP_ID - Student Type
        /// </summary>
		private decimal _STUTP_ID;
		public decimal STUTP_ID
		{ 
			get
			{
				return this._STUTP_ID;
			}
			set
			{
				this._STUTP_ID = value;
			}
		}

		/// <summary>
		/// STU_COUDESC
		/// </summary>
		private string _STU_COUDESC;
		public string STU_COUDESC
		{ 
			get
			{
				return this._STU_COUDESC;
			}
			set
			{
				this._STU_COUDESC = value;
			}
		}
		
		/// <summary>
		/// COU_ID
		/// </summary>
		private decimal _COU_ID;
		public decimal COU_ID
		{ 
			get
			{
				return this._COU_ID;
			}
			set
			{
				this._COU_ID = value;
			}
		}
        /// <summary>
        /// PRV_DESC
        /// </summary>
        private string _PRV_DESC;
        /// <summary>
        /// Filled by the PROVIDERS join in the load and list queries or by the three-argument
        /// constructor. No write in this class stores it.
        /// </summary>
        public string PRV_DESC
        {
            get
            {
                return this._PRV_DESC;
            }
            set
            {
                this._PRV_DESC = value;
            }
        }

        /// <summary>
        /// Login User
        /// </summary>
        private string _STU_REGUSER;
        /// <summary>
        /// Add, Add_Belnetec, Update and Update_Belnetec set this only after their statements
        /// succeed, so a failed call leaves the earlier login in place. AddLines and AddStudentInfo
        /// store it unchanged, while AddSessions and AddRoutes upper-case it.
        /// </summary>
        public string STU_REGUSER
        {
            get
            {
                return this._STU_REGUSER;
            }
            set
            {
                this._STU_REGUSER = value;
            }
        }

        /// <summary>
        /// While the field is null, each read calls Sessions.List with the current STU_ID, so the
        /// list is fetched again on every access.
        /// </summary>
        private IObject[] _studentSessions = null;
        public IObject[] studentSessions
        {
            get
            {
                if (this._studentSessions == null)
                    return Sessions.List(this.STU_ID);
                else
                    return this._studentSessions;
            }
        }

        /// <summary>
        /// Parameter bag for studentsInfoCollection; it keeps its contents across reads on this
        /// instance.
        /// </summary>
        private Base.ReturnData.List_Data_Parameters gProperties_List_Parameters = new Base.ReturnData.List_Data_Parameters();

        /// <summary>
        /// Returns the student's active STUDENTSINFO rows with the import file name. Because of the
        /// LEFT JOIN, rows without an IMPFIL_ID still appear, with IMPFIL_NAME as DBNull.
        /// </summary>
        public System.Data.DataTable studentsInfoCollection
        {
            get
            {
                // STU_ID is added only while the bag is empty, that is on the first read. Later
                // reads reuse the value captured then, even if STU_ID has since changed, for
                // example after Add assigns a new id.
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("STU_ID", this.STU_ID);

                return Base.ReturnData.ReturnDataTable(@"SELECT STUDENTSINFO.IMPFIL_ID, STUINF_DOCNBR, STUINF_BATCHNBR, STUINF_PAYMENTCODE, IMPFIL_NAME
                                        FROM STUDENTSINFO
                                            LEFT JOIN IMP_FILES 
                                                ON STUDENTSINFO.IMPFIL_ID = IMP_FILES.IMPFIL_ID 
                                        WHERE STU_ID = >>STU_ID 
                                            AND STUINF_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        private IObject[] _studentLineMasters = null;
        /// <summary>
        /// Same pattern as studentSessions: while the field is null, each read calls
        /// LineMaster.List with the current STU_ID.
        /// </summary>
        public IObject[] studentLineMasters
        {
            get
            {
                if (this._studentLineMasters == null)
                    return LineMaster.List(this.STU_ID);
                else
                    return this._studentLineMasters;
            }
        }

        private IObject[] _studentRoutes = null;
        /// <summary>
        /// Same pattern again: while the field is null, each read calls Routes.List with the
        /// current STU_ID.
        /// </summary>
        public IObject[] studentRoutes
        {
            get
            {
                if (this._studentRoutes == null)
                    return Routes.List(this.STU_ID);
                else
                    return this._studentRoutes;
            }
        }

        /// <summary>
        /// RQ_ID
        /// </summary>
        private decimal _RQ_ID = 0;
        /// <summary>
        /// Starts at 0 explicitly, the value Add treats as absent and Update writes as NULL.
        /// </summary>
        public decimal RQ_ID
        {
            get
            {
                return this._RQ_ID;
            }
            set
            {
                this._RQ_ID = value;
            }
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão, que não seta nenhuma propriedade
        /// </summary>
        public Students()
		{
		}

        /// <summary>
        /// Construtor que informa apenas o provedor e o código do estudante.
        /// </summary>
        public Students(decimal pPrv_id, string pPrv_desc, decimal pStu_id)
        {
            // Builds the instance without touching the database. Only these three values are set,
            // and STU_REGUSER stays null, so it must be set before AddSessions or AddRoutes is
            // called.
            this.STU_ID = pStu_id;
            this.PRV_ID = pPrv_id;
            this.PRV_DESC = pPrv_desc;
        }

        /// <summary>
        /// Construtor padrão, que popula o estudante a partir do banco de dados
        /// </summary>
        /// <param name="pSTU_ID">Studend id</param>
        public Students(decimal pSTU_ID)
        {
            // Uses the query without SE_ID, so SE_ID stays 0 after this constructor.
            SelectCommand vCommand = new SelectCommand(QUERYSELECTSTUDENTS);
            vCommand.Fields.Add("STU_ID", pSTU_ID, ItemType.Number);

            // Opens a database through DataBase.Instance and reads a single row; the STU_STATUS =
            // 'A' filter applies.
            DataRow dataRow = vCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Passes the row to ReflectRow, inherited through User, to fill this instance.
            this.ReflectRow(dataRow);
        }

        /// <summary>
        /// When pIsBelnetec is true, SE_ID is also loaded. Otherwise it keeps its default of 0.
        /// </summary>
        public Students(decimal pSTU_ID, bool pIsBelnetec)
        {
            SelectCommand vCommand;

            // The choice of query is the only difference between the two loading constructors;
            // both bind STU_ID in the same way.
            if (pIsBelnetec)
                vCommand = new SelectCommand(QUERYSELECTSTUDENTS_Belnetec);
            else
                vCommand = new SelectCommand(QUERYSELECTSTUDENTS);

            vCommand.Fields.Add("STU_ID", pSTU_ID, ItemType.Number);

            DataRow dataRow = vCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(dataRow);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método para inserir um novo estudante no banco de dados
        /// </summary>
        /// <param name="pTransaction">Transaction</param>
        /// <param name="pREGUSER">Login do usuário</param>
        public void Add(Transaction pTransaction, string pREGUSER)
        {
            //Obtém o próximo código de estudante
            this.STU_ID = DataBase.SequenceControl.NextValue("STU_ID");

            // The new STU_ID is taken before this try block, so it stays on the instance even if
            // the insert below fails. The statements run in the caller's transaction, and this
            // overload neither commits nor rolls back.
            try
            {
                //Cria o command para retornar a sequência do relacionamento usuário x tipo de usuário
                SelectCommand vCommandUsrUt = new SelectCommand(QUERYSELECTSCALARUSRUT_SEQNBR);
                // USR_ID and UT_ID are read here to find the user-type link whose sequence goes
                // into USRUT_SEQNBR.
                vCommandUsrUt.Fields.Add("USR_ID", this.USR_ID, ItemType.Number);
                vCommandUsrUt.Fields.Add("UT_ID", this.UT_ID, ItemType.Number);

                //Retorna a sequência do relacionamento usuário x tipo de usuário
                decimal vUsrUt_SeqNbr = Convert.ToDecimal(vCommandUsrUt.ReturnScalar(pTransaction));

                //Cria o command para inserir um estudante 
                InsertCommand vCommand = new InsertCommand("STUDENTS");
                vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
                vCommand.Fields.Add("USR_ID", this.USR_ID, ItemType.Number);
                vCommand.Fields.Add("UT_ID", this.UT_ID, ItemType.Number);
                vCommand.Fields.Add("USRUT_SEQNBR", vUsrUt_SeqNbr, ItemType.Number);
                vCommand.Fields.Add("PRV_ID", this.PRV_ID, ItemType.Number);
                vCommand.Fields.Add("STU_CLASS", this.STU_CLASS);
                vCommand.Fields.Add("STU_REGISTRATIONNBR", this.STU_REGISTRATIONNBR);
                // Unset dates (MinValue) are left out of the INSERT instead of being sent, so the
                // column gets the table's default or NULL.
                if (this.STU_DTACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTACTIVE", this.STU_DTACTIVE, ItemType.Date);
                if (this.STU_DTINACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTINACTIVE", this.STU_DTINACTIVE, ItemType.Date);
                vCommand.Fields.Add("STU_CYCLE", this.STU_CYCLE);
                vCommand.Fields.Add("STU_STAGE", this.STU_STAGE);
                vCommand.Fields.Add("STU_SERIES", this.STU_SERIES);
                if (this.STU_REGISTRATIONDATE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", this.STU_REGISTRATIONDATE, ItemType.Date);
                // Every new student starts active, and STU_REGDATE is stamped from this process's
                // local clock through DateTime.Now.
                vCommand.Fields.Add("STU_STATUS", "A");
                vCommand.Fields.Add("STU_REGDATE", DateTime.Now, ItemType.Date);
                vCommand.Fields.Add("STU_REGUSER", pREGUSER);
                // Zero ids are left out of the insert. For example, a student with COU_ID 0 and
                // STUTP_ID 3 gets only STUTP_ID in the INSERT.
                if (this.COU_ID != 0)
                    vCommand.Fields.Add("COU_ID", this.COU_ID, ItemType.Number);
				if (this.STUTP_ID != 0)
					vCommand.Fields.Add("STUTP_ID", this.STUTP_ID, ItemType.Number);
				if (this.RES_ID != 0)
					vCommand.Fields.Add("RES_ID", this.RES_ID, ItemType.Number);
                if (this.RQ_ID != 0)
                    vCommand.Fields.Add("RQ_ID", this.RQ_ID, ItemType.Number);

                //Executa o comando de acordo com o comando recebido
                vCommand.Execute(pTransaction);

                // Recorded only after Execute returns, so child inserts made later on this
                // instance carry the same login.
                this.STU_REGUSER = pREGUSER;
            }
            catch (Exception vException)
            {
                //Lança no método de chamada qualquer erro que ocorra na rotina de inserção
                throw new Exception("Erro ao inserir um Estudante", vException);
            }

        }

        /// <summary>
        /// Same insert as Add(Transaction, string) in the caller's transaction, with SE_ID added;
        /// the caller decides whether to commit or roll back.
        /// </summary>
        public void Add_Belnetec(Transaction pTransaction, string pREGUSER)
        {
            //Obtém o próximo código de estudante
            this.STU_ID = DataBase.SequenceControl.NextValue("STU_ID");

            try
            {
                //Cria o command para retornar a sequência do relacionamento usuário x tipo de usuário
                SelectCommand vCommandUsrUt = new SelectCommand(QUERYSELECTSCALARUSRUT_SEQNBR);
                vCommandUsrUt.Fields.Add("USR_ID", this.USR_ID, ItemType.Number);
                vCommandUsrUt.Fields.Add("UT_ID", this.UT_ID, ItemType.Number);

                //Retorna a sequência do relacionamento usuário x tipo de usuário
                decimal vUsrUt_SeqNbr = Convert.ToDecimal(vCommandUsrUt.ReturnScalar(pTransaction));

                //Cria o command para inserir um estudante 
                InsertCommand vCommand = new InsertCommand("STUDENTS");
                vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
                vCommand.Fields.Add("USR_ID", this.USR_ID, ItemType.Number);
                vCommand.Fields.Add("UT_ID", this.UT_ID, ItemType.Number);
                vCommand.Fields.Add("USRUT_SEQNBR", vUsrUt_SeqNbr, ItemType.Number);
                vCommand.Fields.Add("PRV_ID", this.PRV_ID, ItemType.Number);
                vCommand.Fields.Add("STU_CLASS", this.STU_CLASS);
                vCommand.Fields.Add("STU_REGISTRATIONNBR", this.STU_REGISTRATIONNBR);
                if (this.STU_DTACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTACTIVE", this.STU_DTACTIVE, ItemType.Date);
                if (this.STU_DTINACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTINACTIVE", this.STU_DTINACTIVE, ItemType.Date);
                vCommand.Fields.Add("STU_CYCLE", this.STU_CYCLE);
                // Always included, so an SE_ID of 0 is stored as 0 instead of being left out like
                // the zero ids below.
                vCommand.Fields.Add("SE_ID", this.SE_ID, ItemType.Number);
                vCommand.Fields.Add("STU_STAGE", this.STU_STAGE);
                vCommand.Fields.Add("STU_SERIES", this.STU_SERIES);
                if (this.STU_REGISTRATIONDATE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", this.STU_REGISTRATIONDATE, ItemType.Date);
                vCommand.Fields.Add("STU_STATUS", "A");
                vCommand.Fields.Add("STU_REGDATE", DateTime.Now, ItemType.Date);
                vCommand.Fields.Add("STU_REGUSER", pREGUSER);
                if (this.COU_ID != 0)
                    vCommand.Fields.Add("COU_ID", this.COU_ID, ItemType.Number);
                if (this.STUTP_ID != 0)
                    vCommand.Fields.Add("STUTP_ID", this.STUTP_ID, ItemType.Number);
                if (this.RES_ID != 0)
                    vCommand.Fields.Add("RES_ID", this.RES_ID, ItemType.Number);
                if (this.RQ_ID != 0)
                    vCommand.Fields.Add("RQ_ID", this.RQ_ID, ItemType.Number);

                //Executa o comando de acordo com o comando recebido
                vCommand.Execute(pTransaction);

                this.STU_REGUSER = pREGUSER;
            }
            catch (Exception vException)
            {
                //Lança no método de chamada qualquer erro que ocorra na rotina de inserção
                throw new Exception("Erro ao inserir um Estudante", vException);
            }

        }

		/// <summary>
		/// Método para inserir um novo estudante no banco de dados
		/// </summary>
		public void Add(string pREGUSER)
		{
			// Stays null until the Transaction constructor succeeds, so the catch rolls back only
			// a transaction that exists.
			Transaction vTransaction = null;

			try
			{
                vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                // A failure inside arrives already wrapped, so the caller sees "Erro ao inserir um
                // Estudante" twice in the InnerException chain.
                this.Add(vTransaction, pREGUSER);

				vTransaction.Commit();
			}
			catch (Exception vException)
			{
				if(vTransaction != null)
					vTransaction.Rollback();

				throw new Exception("Erro ao inserir um Estudante", vException);
			}
		}

        /// <summary>
        /// Método para inserir um novo estudante no banco de dados
        /// </summary>
        public void Add_Belnetec(string pREGUSER)
        {
            // Same pattern as Add(string), but runs Add_Belnetec inside a transaction this method
            // owns.
            Transaction vTransaction = null;

            try
            {
                vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                this.Add_Belnetec(vTransaction, pREGUSER);

                vTransaction.Commit();
            }
            catch (Exception vException)
            {
                if (vTransaction != null)
                    vTransaction.Rollback();

                throw new Exception("Erro ao inserir um Estudante", vException);
            }
        }

        /// <summary>
        /// Método para atualizar um estudante no banco de dados
        /// </summary>
        /// <param name="pREGUSER">Login do usuário</param>
        /// <param name="pUpdateCollections">Inativa os turnos, linhas, rotas e informações do estudante</param>
        public void Update(string pREGUSER, bool pUpdateCollections)
        {
            // Created outside the try, so a failure while opening the database propagates
            // unwrapped.
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                //Cria o command para atualizar um estudante 
                UpdateCommand vCommand = new UpdateCommand("STUDENTS");
                vCommand.Fields.Add("PRV_ID", this.PRV_ID, ItemType.Number);
                vCommand.Fields.Add("STU_CLASS", this.STU_CLASS);
                vCommand.Fields.Add("STU_REGISTRATIONNBR", this.STU_REGISTRATIONNBR);
                // Unlike Add, unset dates are written as NULL, so clearing a date on the object
                // clears it in the row. Every listed column is overwritten from the instance.
                if (this.STU_DTACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTACTIVE", this.STU_DTACTIVE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_DTACTIVE", null, ItemType.Date);
                if (this.STU_DTINACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTINACTIVE", this.STU_DTINACTIVE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_DTINACTIVE", null, ItemType.Date);
                vCommand.Fields.Add("STU_CYCLE", this.STU_CYCLE);
                vCommand.Fields.Add("STU_STAGE", this.STU_STAGE);
                vCommand.Fields.Add("STU_SERIES", this.STU_SERIES);
                if (this.STU_REGISTRATIONDATE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", this.STU_REGISTRATIONDATE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", null, ItemType.Date);
                // Status is forced back to 'A', so updating a student inactivated by Delete makes
                // it active again. STU_REGDATE and STU_REGUSER record this change.
                vCommand.Fields.Add("STU_STATUS", "A");
                vCommand.Fields.Add("STU_REGDATE", DateTime.Now, ItemType.Date);
                vCommand.Fields.Add("STU_REGUSER", pREGUSER);
                // Zero ids become NULL here. For example, COU_ID 0 clears a course link that Add
                // would simply have omitted.
                if (this.COU_ID != 0)
                    vCommand.Fields.Add("COU_ID", this.COU_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("COU_ID", null, ItemType.Number);
                if (this.STUTP_ID != 0)
                    vCommand.Fields.Add("STUTP_ID", this.STUTP_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("STUTP_ID", null, ItemType.Number);
                if (this.RES_ID != 0)
                    vCommand.Fields.Add("RES_ID", this.RES_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("RES_ID", null, ItemType.Number);
                if (this.RQ_ID != 0)
                    vCommand.Fields.Add("RQ_ID", this.RQ_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("RQ_ID", null, ItemType.Number);
                // The <<STU_ID marker in Condition pairs with the Conditions entry, which is kept
                // apart from the SET Fields.
                vCommand.Condition = "WHERE STU_ID = <<STU_ID";
                vCommand.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                vCommand.Execute(vTransaction);

                // When pUpdateCollections is true, the four child tables for this STU_ID are
                // marked 'I' in the same transaction as the student update, so all five changes
                // commit or none do. Items meant to stay must be added again afterwards through
                // AddSessions, AddLines, AddRoutes and AddStudentInfo, each of which runs in its
                // own transaction.
                if (pUpdateCollections)
                {
                    //Inativa os turnos do estudante
                    UpdateCommand vCommandItens = new UpdateCommand("STUDENTSXSESSIONS");
                    // Only the status changes and the rows are kept; every row of this student is
                    // set to 'I', whatever its current status.
                    vCommandItens.Fields.Add("STUSS_STATUS", "I");
                    vCommandItens.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItens.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItens.Execute(vTransaction);

                    //Inativa as linhas do estudante
                    UpdateCommand vCommandItensLineMT = new UpdateCommand("STUDENTSXLINEMT");
                    vCommandItensLineMT.Fields.Add("STULM_STATUS", "I");
                    vCommandItensLineMT.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensLineMT.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensLineMT.Execute(vTransaction);

                    //Inativa as rotas do estudante
                    UpdateCommand vCommandItensRoutes = new UpdateCommand("ROUTES");
                    vCommandItensRoutes.Fields.Add("RO_STATUS", "I");
                    vCommandItensRoutes.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensRoutes.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensRoutes.Execute(vTransaction);

                    //Inativa as informações do estudante
                    UpdateCommand vCommandItensStudInfo = new UpdateCommand("STUDENTSINFO");
                    vCommandItensStudInfo.Fields.Add("STUINF_STATUS", "I");
                    vCommandItensStudInfo.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensStudInfo.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensStudInfo.Execute(vTransaction);
                }

                // Set only after the commit, so a rolled-back update leaves the earlier login on
                // the instance.
                vTransaction.Commit();

                this.STU_REGUSER = pREGUSER;
            }
            catch (Exception vException)
            {
                //Desfaz as alterações no banco de dados.
                vTransaction.Rollback();

                //Lança no método de chamada qualquer erro que ocorra na rotina de atualização
                throw new Exception("Erro ao atualizar um Estudante", vException);
            }

        }

        /// <summary>
        /// Same as Update, except that SE_ID is also written, as given and with no zero-to-NULL
        /// rule.
        /// </summary>
        public void Update_Belnetec(string pREGUSER, bool pUpdateCollections)
        {
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                //Cria o command para atualizar um estudante 
                UpdateCommand vCommand = new UpdateCommand("STUDENTS");
                vCommand.Fields.Add("PRV_ID", this.PRV_ID, ItemType.Number);
                vCommand.Fields.Add("STU_CLASS", this.STU_CLASS);
                vCommand.Fields.Add("STU_REGISTRATIONNBR", this.STU_REGISTRATIONNBR);
                if (this.STU_DTACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTACTIVE", this.STU_DTACTIVE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_DTACTIVE", null, ItemType.Date);
                if (this.STU_DTINACTIVE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_DTINACTIVE", this.STU_DTINACTIVE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_DTINACTIVE", null, ItemType.Date);
                vCommand.Fields.Add("STU_CYCLE", this.STU_CYCLE);
                vCommand.Fields.Add("STU_STAGE", this.STU_STAGE);
                vCommand.Fields.Add("STU_SERIES", this.STU_SERIES);
                vCommand.Fields.Add("SE_ID", this.SE_ID);
                if (this.STU_REGISTRATIONDATE != DateTime.MinValue)
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", this.STU_REGISTRATIONDATE, ItemType.Date);
                else
                    vCommand.Fields.Add("STU_REGISTRATIONDATE", null, ItemType.Date);
                vCommand.Fields.Add("STU_STATUS", "A");
                vCommand.Fields.Add("STU_REGDATE", DateTime.Now, ItemType.Date);
                vCommand.Fields.Add("STU_REGUSER", pREGUSER);
                if (this.COU_ID != 0)
                    vCommand.Fields.Add("COU_ID", this.COU_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("COU_ID", null, ItemType.Number);
                if (this.STUTP_ID != 0)
                    vCommand.Fields.Add("STUTP_ID", this.STUTP_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("STUTP_ID", null, ItemType.Number);
                if (this.RES_ID != 0)
                    vCommand.Fields.Add("RES_ID", this.RES_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("RES_ID", null, ItemType.Number);
                if (this.RQ_ID != 0)
                    vCommand.Fields.Add("RQ_ID", this.RQ_ID, ItemType.Number);
                else
                    vCommand.Fields.Add("RQ_ID", null, ItemType.Number);
                vCommand.Condition = "WHERE STU_ID = <<STU_ID";
                vCommand.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                vCommand.Execute(vTransaction);

                // Same child inactivation as Update; all five statements share vTransaction.
                if (pUpdateCollections)
                {
                    //Inativa os turnos do estudante
                    UpdateCommand vCommandItens = new UpdateCommand("STUDENTSXSESSIONS");
                    vCommandItens.Fields.Add("STUSS_STATUS", "I");
                    vCommandItens.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItens.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItens.Execute(vTransaction);

                    //Inativa as linhas do estudante
                    UpdateCommand vCommandItensLineMT = new UpdateCommand("STUDENTSXLINEMT");
                    vCommandItensLineMT.Fields.Add("STULM_STATUS", "I");
                    vCommandItensLineMT.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensLineMT.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensLineMT.Execute(vTransaction);

                    //Inativa as rotas do estudante
                    UpdateCommand vCommandItensRoutes = new UpdateCommand("ROUTES");
                    vCommandItensRoutes.Fields.Add("RO_STATUS", "I");
                    vCommandItensRoutes.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensRoutes.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensRoutes.Execute(vTransaction);

                    //Inativa as informações do estudante
                    UpdateCommand vCommandItensStudInfo = new UpdateCommand("STUDENTSINFO");
                    vCommandItensStudInfo.Fields.Add("STUINF_STATUS", "I");
                    vCommandItensStudInfo.Condition = "WHERE STU_ID = <<STU_ID";
                    vCommandItensStudInfo.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

                    vCommandItensStudInfo.Execute(vTransaction);
                }

                vTransaction.Commit();

                this.STU_REGUSER = pREGUSER;
            }
            catch (Exception vException)
            {
                //Desfaz as alterações no banco de dados.
                vTransaction.Rollback();

                //Lança no método de chamada qualquer erro que ocorra na rotina de atualização
                throw new Exception("Erro ao atualizar um Estudante", vException);
            }

        }

        /// <summary>
        /// Método para excluir um estudante no banco de dados
        /// </summary>
        /// <param name="pREGUSER">Login do usuário</param>
        public void Delete(string pREGUSER)
        {
            //Cria o command para excluir um estudante 
            UpdateCommand vCommand = new UpdateCommand("STUDENTS");
            // Soft delete: the row stays with status 'I', so the constructors and List no longer
            // return it, while Update would make it active again.
            vCommand.Fields.Add("STU_STATUS", "I");
            vCommand.Fields.Add("STU_REGDATE", DateTime.Now, ItemType.Date);
            vCommand.Fields.Add("STU_REGUSER", pREGUSER);
            vCommand.Condition = "WHERE STU_ID = <<STU_ID";
            // Runs against a new database handle with no Transaction, so it is not grouped with
            // other writes and the child rows keep their status.
            vCommand.Conditions.Add("STU_ID", this.STU_ID, ItemType.Number);

            //Executa o comando para efetivar a alteração no banco de dados
            vCommand.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the ZIP of the first active address of the user for which
        /// ProviderNearZIPs.VerifyRestriction accepts the provider, the ZIP and the address number.
        /// An empty string means no address qualified or the user has none.
        /// </summary>
        public static string VerifyZipCodesNearScholl(decimal pPRV_ID, decimal pUSR_ID)
        {
            bool vVerifyZip = false;
            string vZip = string.Empty;

            try
            {
                SqlQuery vSql = new SqlQuery(DataBase.Instance.CreateDatabase(), @"SELECT US.USRADD_ADDRESS, US.USRADD_ZIP, US.USRADD_ADDNBR,
                                                        US.USRADD_ADDCOMP, US.USRADD_DISTRICT, US.USRADD_CITY,
                                                        US.ST_CODE, US.AT_ID, AT.AT_SHORTDESC, US.LTR_CODE, US.USRADD_SEQNBR, 
                                                        US.USRADD_REGUSER, US.USRADD_REGDATE, US.CIT_ID
                                                    FROM USERADDRESSES US
                                                        JOIN ADDRESSTYPES AT ON US.AT_ID = AT.AT_ID
                                                    WHERE US.USR_ID = >>USR_ID
                                                        AND US.USRADD_STATUS = 'A'");
                vSql.AddParameter("USR_ID", pUSR_ID);

                DataTable dtAddress = vSql.ExecuteDataTable();

                // The query has no ORDER BY, so when two addresses qualify, which ZIP is returned
                // depends on the order the database returns the rows in.
                foreach (DataRow drAdress in dtAddress.Rows)
                {
                    // Overwritten for each address, and the loop stops at the first true. For
                    // example, if address A gives false and B gives true, B's ZIP is returned and
                    // a third address C is never checked.
                    vVerifyZip = ProviderNearZIPs.VerifyRestriction(pPRV_ID, drAdress["USRADD_ZIP"].ToString(), drAdress["USRADD_ADDNBR"].ToString());

                    if (vVerifyZip)
                    {
                        vZip = drAdress["USRADD_ZIP"].ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return vZip;
        }

        /// <summary>
        /// Errors from building or running the query are not thrown. The DataTable goes into
        /// ReturnObject, or the exception is wrapped in a SerializableException and placed in
        /// OperationException, leaving ReturnObject unset.
        /// </summary>
        public static OperationResult GetStudents(decimal pUSR_ID)
        {
            var vOperationResult = new OperationResult();

            try
            {
                // QUERYSELECTSTUDENTSADD joins the user's active students, active addresses and
                // active CEPCADASTRO entries, comparing CC_CEP cast to VARCHAR(9) with USRADD_ZIP.
                // A user with two active students and two matching addresses therefore yields four
                // rows.
                var query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTSTUDENTSADD);
                query.AddParameter("USR_ID", pUSR_ID);

                vOperationResult.ReturnObject = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                vOperationResult.OperationException = new SerializableException(ex);
            }

            return vOperationResult;
        }

        #endregion

        #region Métodos Estáticos
        /// <summary>
        /// Método para retornar uma coleção de student cadastrados
        /// </summary>
        /// <returns>Retorna uma coleção de student</returns>
        public static IObject[] List(decimal pUSR_ID)
		{
			// Selects only PRV_ID, PRV_DESC and STU_ID of the user's active students. The query
			// text and pUSR_ID are passed to Base.Object.List as separate pieces, together with
			// typeof(Students).
			try
			{
				return Mercury.Library.Base.Object.List(typeof(Students), 
					"SELECT PROVIDERS.PRV_ID,PROVIDERS.PRV_DESC, STUDENTS.STU_ID " +
					"FROM STUDENTS " +
                    "JOIN PROVIDERS ON STUDENTS.PRV_ID = PROVIDERS.PRV_ID ",
					" WHERE STUDENTS.USR_ID = ", pUSR_ID,
					" AND STUDENTS.STU_STATUS = 'A'");  
			}
			catch (Exception vException)
			{
				//Lança no método de chamada qualquer erro que ocorra na rotina de listagem
				throw new Exception("Erro ao retornar a lista de provider de um estudante", 
					vException);
			}
		}

        /// <summary>
        /// Same as List(pUSR_ID) but also filters on UT_ID; an error is rethrown wrapped with the
        /// same message.
        /// </summary>
        public static IObject[] List(decimal pUSR_ID, decimal pUT_ID)
        {
            try
            {
                return Mercury.Library.Base.Object.List(typeof(Students),
                    "SELECT PROVIDERS.PRV_ID,PROVIDERS.PRV_DESC, STUDENTS.STU_ID " +
                    "FROM STUDENTS " +
                    "JOIN PROVIDERS ON STUDENTS.PRV_ID = PROVIDERS.PRV_ID ",
                    " WHERE STUDENTS.USR_ID = ", pUSR_ID,
                    "   AND STUDENTS.UT_ID = ", pUT_ID,
                    "   AND STUDENTS.STU_STATUS = 'A'");
            }
            catch (Exception vException)
            {
                //Lança no método de chamada qualquer erro que ocorra na rotina de listagem
                throw new Exception("Erro ao retornar a lista de provider de um estudante",
                    vException);
            }
        }

        /// <summary>
        /// Passes null, so the other overload opens, commits and rolls back a transaction of its
        /// own.
        /// </summary>
        public void AddSessions (string pSS_ID)
		{
			this.AddSessions(pSS_ID, null);
		}

		/// <summary>
		/// With a caller's transaction, the insert joins it and is not committed here, but a
		/// failure still rolls that transaction back before rethrowing.
		/// </summary>
		public void AddSessions (string pSS_ID, Transaction pTransaction)
		{
			bool vSqlExternal = true;

            // vSqlExternal becomes false only when the transaction is created here, which is what
            // allows the commit below.
            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                vSqlExternal = false;
            }

			try
			{
				//Cria a coleção de chaves para a numeração da sequência
				List<DBItem> vKeys = new List<DBItem>();
				// The only key is this STU_ID, so the next STUSS_SEQNBR is looked up among this
				// student's STUDENTSXSESSIONS rows.
				vKeys.Add(new DBItem("STU_ID", this.STU_ID, ItemType.Number));

				//Executa método de numeração da sequência
				decimal vSequence = DataBase.Max.NextValue("STUDENTSXSESSIONS", "STUSS_SEQNBR", vKeys);

				//Executa método de inclusão
				InsertCommand vCommand = new InsertCommand("STUDENTSXSESSIONS");
				vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
				// SS_ID is bound as a string, unlike the numeric ids used elsewhere in this class.
				vCommand.Fields.Add("SS_ID", pSS_ID, ItemType.String);
				vCommand.Fields.Add("STUSS_SEQNBR", vSequence, ItemType.Number);
				vCommand.Fields.Add("STUSS_STATUS", "A");
				vCommand.Fields.Add("STUSS_REGDATE", DateTime.Now, ItemType.Date);
				// ToUpper needs STU_REGUSER to be non-null. It is set by Add, Add_Belnetec, Update
				// and Update_Belnetec, or by the caller.
				vCommand.Fields.Add("STUSS_REGUSER", this.STU_REGUSER.ToUpper());

				vCommand.Execute(pTransaction);

				if(!vSqlExternal)
				{
					pTransaction.Commit();
				}
			}
			catch(Exception vException)
			{
				// A caller-supplied transaction is rolled back too, so a failure here also
				// discards the caller's earlier work in it, such as a student inserted by
				// Add(Transaction, string).
				pTransaction.Rollback();

				throw new Exception("Erro ao inserir novo turno para estudante", vException);
			}
		}		

		/// <summary>
		/// Inserts a STUDENTSXLINEMT row for line pLM_ID in a transaction of its own.
		/// pSTUINF_SEQNBR links the row to a STUDENTSINFO entry; 0 asks the method to derive the
		/// link from the student's latest row for the same line.
		/// </summary>
		public void AddLines (decimal pLM_ID, decimal pSTUINF_SEQNBR)
		{
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				//Cria a coleção de chaves para a numeração da sequência
				List<DBItem> vKeys = new List<DBItem>();
				vKeys.Add(new DBItem("STU_ID", this.STU_ID, ItemType.Number));

				//Executa método de numeração da sequência
				decimal vSequence = DataBase.Max.NextValue("STUDENTSXLINEMT", "STULM_SEQNBR", vKeys);

				//Executa método de inclusão
				InsertCommand vCommand = new InsertCommand("STUDENTSXLINEMT");
				vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
				vCommand.Fields.Add("LM_ID", pLM_ID, ItemType.Number);
				vCommand.Fields.Add("STULM_SEQNBR", vSequence, ItemType.Number);
				vCommand.Fields.Add("STULM_STATUS", "A", ItemType.String);	
				vCommand.Fields.Add("STULM_REGDATE", DateTime.Now, ItemType.Date);
				// Stored as it is, unlike AddSessions and AddRoutes, which upper-case the login.
				vCommand.Fields.Add("STULM_REGUSER", this.STU_REGUSER, ItemType.String);
				// Derivation chain: take the highest info sequence already linked to this line,
				// load that info row, then find the highest info sequence with the same document,
				// batch, payment code and, when present, import file.
				if(pSTUINF_SEQNBR == 0)
				{
                    // Any exception in the derivation is swallowed, so pSTUINF_SEQNBR stays 0 and
                    // the insert goes ahead with a NULL link.
                    try
                    {
                        SelectCommand vCommandGetSTUINF = new SelectCommand(QUERYSELECTSCALARSTUINF_SEQNBR_TEMP);
                        vCommandGetSTUINF.Fields.Add("LM_ID", pLM_ID, ItemType.Number);
                        vCommandGetSTUINF.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);

                        // Runs before the new row is inserted, so it sees only the earlier rows
                        // for this line.
                        decimal vScalarSTUINF = Convert.ToDecimal(vCommandGetSTUINF.ReturnScalar(vTransaction));

                        SelectCommand vCommandStudentsInfo = new SelectCommand(QUERYSELECTSTUDENTSINFO);
                        vCommandStudentsInfo.Fields.Add("STUINF_SEQNBR", vScalarSTUINF, ItemType.Number);
                        vCommandStudentsInfo.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);

                        DataRow vDataRowStudentsInfo = vCommandStudentsInfo.ReturnDataRow(vTransaction);

                        // The IMPFIL_ID condition is added only when the found row has one.
                        // Otherwise rows match on document, batch and payment code whatever their
                        // IMPFIL_ID is.
                        string vSQLStudents = "select max(STUINF_SEQNBR) from studentsinfo where 1=1 and STU_ID = >>STU_ID and STUINF_DOCNBR = >>STUINF_DOCNBR and STUINF_BATCHNBR = >>STUINF_BATCHNBR and STUINF_PAYMENTCODE = >>STUINF_PAYMENTCODE" +
                                         (vDataRowStudentsInfo["IMPFIL_ID"] == DBNull.Value ? "" : " and IMPFIL_ID = >>IMPFIL_ID");

                        SelectCommand vCommandStudentsInfo1 = new SelectCommand(vSQLStudents);
                        // The parameter is added under the same test as the condition, so the
                        // marker and the field always appear together.
                        if (vDataRowStudentsInfo["IMPFIL_ID"] != DBNull.Value)
                            vCommandStudentsInfo1.Fields.Add("IMPFIL_ID", vDataRowStudentsInfo["IMPFIL_ID"], ItemType.Number);
                        vCommandStudentsInfo1.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
                        vCommandStudentsInfo1.Fields.Add("STUINF_DOCNBR", vDataRowStudentsInfo["STUINF_DOCNBR"].ToString());
                        vCommandStudentsInfo1.Fields.Add("STUINF_BATCHNBR", vDataRowStudentsInfo["STUINF_BATCHNBR"].ToString());
                        vCommandStudentsInfo1.Fields.Add("STUINF_PAYMENTCODE", vDataRowStudentsInfo["STUINF_PAYMENTCODE"].ToString());

                        // Takes the highest matching sequence. For example, if the latest line row
                        // points to info 3, and info 5 has the same document, batch and payment
                        // code, the new row is linked to 5.
                        pSTUINF_SEQNBR = Convert.ToDecimal(vCommandStudentsInfo1.ReturnScalar(vTransaction));
                    } catch
                    { }
				}

				// 0 is written as NULL, whether it was passed in or left by a failed derivation.
				vCommand.Fields.Add("STUINF_SEQNBR", pSTUINF_SEQNBR == 0 ? null : (object)pSTUINF_SEQNBR, ItemType.Number);

				vCommand.Execute(vTransaction);

                vTransaction.Commit();
			}
			catch(Exception vException)
			{
                vTransaction.Rollback();
                throw new Exception("Erro ao inserir nova restrição para o estudante", vException);
			}
		}	
		
        /// <summary>
        /// Inserts one ROUTES row for this student per call. The check-in and check-out type, value
        /// and number are stored exactly as passed, and RO_SEQNBR is the next value for this
        /// STU_ID.
        /// </summary>
        public void AddRoutes(string pRO_DIRECTION, string pRO_CHECKINTYPE, string pRO_CHECKIN, decimal pRO_CHECKINNUMBER,
                              string pRO_CHECKOUTTYPE, string pRO_CHECKOUT, decimal pRO_CHECKOUTNUMBER)
		{
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				//Cria a coleção de chaves para a numeração da sequência
				List<DBItem> vKeys = new List<DBItem>();
				vKeys.Add(new DBItem("STU_ID", this.STU_ID, ItemType.Number));

				//Executa método de numeração da sequência
				decimal vSequence = DataBase.Max.NextValue("ROUTES", "RO_SEQNBR", vKeys);

				//Executa método de inclusão
				InsertCommand vCommand = new InsertCommand("ROUTES");
				vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
				vCommand.Fields.Add("RO_DIRECTION", pRO_DIRECTION);
				vCommand.Fields.Add("RO_SEQNBR", vSequence, ItemType.Number);
                vCommand.Fields.Add("RO_CHECKINTYPE", pRO_CHECKINTYPE); 
                vCommand.Fields.Add("RO_CHECKIN", pRO_CHECKIN); 
                vCommand.Fields.Add("RO_CHECKINNUMBER", pRO_CHECKINNUMBER, ItemType.Number);
                vCommand.Fields.Add("RO_CHECKOUTTYPE", pRO_CHECKOUTTYPE); 
                vCommand.Fields.Add("RO_CHECKOUT", pRO_CHECKOUT); 
                vCommand.Fields.Add("RO_CHECKOUTNUMBER", pRO_CHECKOUTNUMBER, ItemType.Number); 
				vCommand.Fields.Add("RO_STATUS", "A");	
				vCommand.Fields.Add("RO_REGDATE", DateTime.Now, ItemType.Date);
				// A null STU_REGUSER fails here, inside the try, so the error surfaces as the
				// wrapped route error after the rollback.
				vCommand.Fields.Add("RO_REGUSER", this.STU_REGUSER.ToUpper());

				vCommand.Execute(vTransaction);

				vTransaction.Commit();
			}
			catch(Exception vException)
			{
				vTransaction.Rollback();

				throw new Exception("Erro ao inserir nova rota para o estudante", vException);
			}
		}

        /// <summary>
        /// Inserts a STUDENTSINFO row from studentInfo under a new STUINF_SEQNBR for this student;
        /// AddLines can later link line rows to such rows. A null studentInfo fails inside the try
        /// and is rethrown wrapped after the rollback.
        /// </summary>
        public void AddStudentInfo(StudentsInfo studentInfo)
        {
            Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                //Cria a coleção de chaves para a numeração da sequência
                List<DBItem> vKeys = new List<DBItem>();
                vKeys.Add(new DBItem("STU_ID", this.STU_ID, ItemType.Number));

                //Executa método de numeração da sequência
                decimal vSequence = DataBase.Max.NextValue("STUDENTSINFO", "STUINF_SEQNBR", vKeys);

                //Executa método de inclusão
                InsertCommand vCommand = new InsertCommand("STUDENTSINFO");
                vCommand.Fields.Add("STU_ID", this.STU_ID, ItemType.Number);
                vCommand.Fields.Add("STUINF_SEQNBR", vSequence, ItemType.Number);
                // IMPFIL_ID 0 means "no import file" and is stored as NULL, the case in which
                // AddLines leaves out the IMPFIL_ID condition.
                vCommand.Fields.Add("IMPFIL_ID", studentInfo.IMPFIL_ID == 0 ? null : (object)studentInfo.IMPFIL_ID, ItemType.Number);
                vCommand.Fields.Add("STUINF_DOCNBR", studentInfo.STUINF_DOCNBR, ItemType.Number);
                vCommand.Fields.Add("STUINF_BATCHNBR", studentInfo.STUINF_BATCHNBR, ItemType.Number);
                vCommand.Fields.Add("STUINF_PAYMENTCODE", studentInfo.STUINF_PAYMENTCODE, ItemType.String);
                vCommand.Fields.Add("STUINF_STATUS", "A", ItemType.String);
                vCommand.Fields.Add("STUINF_REGDATE", DateTime.Now, ItemType.Date);
                // The login is stored without upper-casing, as in AddLines.
                vCommand.Fields.Add("STUINF_REGUSER", this.STU_REGUSER, ItemType.String);

                vCommand.Execute(vTransaction);

                vTransaction.Commit();
            }
            catch (Exception vException)
            {
                vTransaction.Rollback();

                throw new Exception("Erro ao inserir informações Financeiras para o estudante", vException);
            }
        }

        #endregion
    }
}
