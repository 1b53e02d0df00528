/******************************************************************************
SOURCE NAME  : TransportProviders.cs
PURPOSE      : Class responsible for managing the TRANSPORTPROVIDERS tables in the Database.
HISTORY      : 
******************************************************************************/
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.Library.Interface;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe TransportProviders
    /// </summary>
    /// <remarks>
    /// Classe responsável pelo gerenciamento de TransportProviders
    /// </remarks>
    [ClassDetails("Empresas")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Aplicações", "AddApplications", "GetApplications", "GetBoundApplications")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Linhas", "AddLineMt", "GetLineMt", "GetBoundLineMt")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Funcionais", "AddAcceptedFunction", "GetAcceptedFunction", "GetBoundAcceptedFunction")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Parâmetros", "AddInfoPar", "GetInfoPar", "GetBoundInfoPar")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Tipo de Empresa", "AddTransportProviderType", "GetAcceptedTransportProviderType", "GetBoundAcceptedTransportProviderType")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Funcionais Externos", "AddAcceptedFunctionExternal", "GetAcceptedFunctionExternal", "GetBoundAcceptedFunctionExternal")]
    [CYREVIA.Mercury.Library.Attributes.CrossReference("Relacionamento de Empresas", "AddAcceptedTransportProvider", "GetAcceptedTransportProvider", "GetBoundAcceptedTransportProvider")]
    public sealed class TransportProviders : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Public ENUMs"

        /// <summary>
        /// Enum para tipos de retorno na Select
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// The member names share their suffixes with the CONST_ and QUERY_ strings below.
            /// Associated and NotAssociated go with queries that need a CSD_ID value for their
            /// marker, while the three Populate_Combo members go with queries that take no
            /// parameter.
            /// </summary>
            Associated,
            NotAssociated,
            Populate_Combo,
            Populate_Combo_All,
            Populate_Combo_All_NameOnCard,
        } 

        #endregion

        #region "Constants"
        /// <summary>
        /// Returns ID and description of the companies linked to one consortium through
        /// TRANSPORTPROVIDERSXCONSORTIUM. The &gt;&gt;CSD_ID marker must be given a value before
        /// the query runs, and with no ORDER BY the row order is left to the database.
        /// </summary>
        public const String CONST_Associated = "SELECT TP_ID,TP_DESC\r\n" +
                                              "                                                    FROM TRANSPORTPROVIDERS\r\n" +
                                              "                                                    WHERE TP_ID IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)";

        /// <summary>
        /// Complement of CONST_Associated for the same CSD_ID: companies with no link row for that
        /// consortium, which includes companies linked only to other consortia.
        /// </summary>
        public const String CONST_NotAssociated = "SELECT TP_ID,TP_DESC\r\n" +
                                                 "                                                    FROM TRANSPORTPROVIDERS\r\n" +
                                                 "                                                    WHERE TP_ID NOT IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)";

        /// <summary>
        /// Combo source limited to companies with status 'A', sorted by description; it takes no
        /// parameters.
        /// </summary>
        public const String CONST_Populate_Combo = "SELECT TP_ID,TP_DESC\r\n" +
                                                  "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                  "                                                        WHERE TP_STATUS = 'A'\r\n" +
                                                  "                                                        ORDER BY TP_DESC";

        /// <summary>
        /// Same two columns as CONST_Populate_Combo but with no status filter, so companies of
        /// every status are listed.
        /// </summary>
        public const String CONST_Populate_Combo_All = "SELECT TP_ID,TP_DESC\r\n" +
                                                      "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                      "                                                        ORDER BY TP_DESC";

        /// <summary>
        /// Lists companies that have at least one row in PERSONNELTYPESXVALIDATORFCTS;
        /// CONST_Populate_Compo_ProviderDest returns exactly the opposite set, and neither one
        /// filters on status.
        /// </summary>
        public const String CONST_Populate_Compo_ProviderOrig = "SELECT TP_ID, TP_DESC\r\n" +
                                                                "                                                                  FROM TRANSPORTPROVIDERS\r\n" +
                                                                "                                                                  WHERE TP_ID IN (SELECT TP_ID\r\n" +
                                                                "                                                                                  FROM PERSONNELTYPESXVALIDATORFCTS)\r\n" +
                                                                "                                                                  ORDER BY TP_DESC";

        /// <summary>
        /// Lists companies with no row in PERSONNELTYPESXVALIDATORFCTS, the opposite of the
        /// ProviderOrig query.
        /// </summary>
        public const String CONST_Populate_Compo_ProviderDest = "SELECT TP_ID, TP_DESC\r\n" +
                                                                "                                                                  FROM TRANSPORTPROVIDERS\r\n" +
                                                                "                                                                  WHERE TP_ID NOT IN (SELECT TP_ID\r\n" +
                                                                "                                                                                      FROM PERSONNELTYPESXVALIDATORFCTS)\r\n" +
                                                                "                                                                  ORDER BY TP_DESC";

        /// <summary>
        /// Destination list without the PERSONNELTYPESXVALIDATORFCTS restriction: every company
        /// sorted by description, the same result set as CONST_Populate_Combo_All.
        /// </summary>
        public const String CONST_Populate_Compo_ProviderDest_NoRstc = "SELECT TP_ID, TP_DESC\r\n" +
                                                                "                                                                           FROM TRANSPORTPROVIDERS\r\n" +
                                                                "                                                                          ORDER BY TP_DESC";
        /// <summary>
        /// The second column is TP_NAMEONCARD instead of TP_DESC, and sorting follows that name, so
        /// a combo filled from it shows the card name rather than the description.
        /// </summary>
        public const String CONST_Populate_Combo_All_NameOnCard = "SELECT TP_ID,TP_NAMEONCARD\r\n" +
                                                                     "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                                     "                                                        ORDER BY TP_NAMEONCARD";
        #endregion

        #region "Privates"

        /// <summary>
        /// The private QUERY_ strings hold the same SQL text as the public CONST_ strings with
        /// matching suffixes; changing one text does not change its twin, so both must be edited
        /// together to stay alike.
        /// </summary>
        private const String QUERY_Associated = "SELECT TP_ID,TP_DESC\r\n" +
                                                "                                                    FROM TRANSPORTPROVIDERS\r\n" +
                                                "                                                    WHERE TP_ID IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)";

        private const String QUERY_NotAssociated = "SELECT TP_ID,TP_DESC\r\n" +
                                                 "                                                    FROM TRANSPORTPROVIDERS\r\n" +
                                                 "                                                    WHERE TP_ID NOT IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)";

        private const String QUERY_Populate_Combo = "SELECT TP_ID,TP_DESC\r\n" +
                                                  "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                  "                                                        WHERE TP_STATUS = 'A'\r\n" +
                                                  "                                                        ORDER BY TP_DESC";

        private const String QUERY_Populate_Combo_All = "SELECT TP_ID,TP_DESC\r\n" +
                                                      "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                      "                                                        ORDER BY TP_DESC";

        private const String QUERY_Populate_Combo_All_NameOnCard = "SELECT TP_ID,TP_NAMEONCARD\r\n" +
                                                      "                                                        FROM TRANSPORTPROVIDERS\r\n" +
                                                      "                                                        ORDER BY TP_NAMEONCARD";

        /* Constants */
        private const string QUERYSELECTTRANSPORTPROVIDERS = @"SELECT TP_ID,TP_DESC,TP_PERMIS,TP_ADDRESS,TP_NAMEONCARD,TP_CNPJ,TP_EXTCODE,TP_STATUS,TP_REGDATE,TP_REGUSER,PRV_ID FROM TRANSPORTPROVIDERS WHERE TP_ID = >>TP_ID";
        /// <summary>
        /// Finds a company from a bank account by joining TRANSPORTPROVIDERXBANKACCOUNTS and
        /// filtering on BAM_ID. Its column list matches QUERYSELECTTRANSPORTPROVIDERS except that
        /// TP_EXTCODE is not selected.
        /// </summary>
        private const string QUERYSELECTTRANSPORTPROVIDERS1 = @"SELECT TRANSPORTPROVIDERS.TP_ID,TRANSPORTPROVIDERS.TP_DESC,TRANSPORTPROVIDERS.TP_PERMIS,TRANSPORTPROVIDERS.TP_ADDRESS,TRANSPORTPROVIDERS.TP_NAMEONCARD,TRANSPORTPROVIDERS.TP_CNPJ,TRANSPORTPROVIDERS.TP_STATUS,TRANSPORTPROVIDERS.TP_REGDATE,TRANSPORTPROVIDERS.TP_REGUSER,TRANSPORTPROVIDERS.PRV_ID FROM TRANSPORTPROVIDERS INNER JOIN TRANSPORTPROVIDERXBANKACCOUNTS ON  TRANSPORTPROVIDERS.TP_ID = TRANSPORTPROVIDERXBANKACCOUNTS.TP_ID WHERE TRANSPORTPROVIDERXBANKACCOUNTS.BAM_ID = >>BAM_ID";
        /// <summary>
        /// Several companies can share one PRV_ID; with no ORDER BY, which matching company
        /// GetTPIdFromPRVID receives first is left to the database.
        /// </summary>
        private const string QUERYSELECTTRANSPORTPROVIDERS2 = @"SELECT TP_ID FROM TRANSPORTPROVIDERS WHERE PRV_ID = >>PRV_ID AND TP_STATUS = 'A'";
        /// <summary>
        /// Each DELETEQUERY string removes every link row of one company from one link table; the
        /// cross-reference Add methods run them inside their own transaction before inserting the
        /// new set.
        /// </summary>
        private const string DELETEQUERYTRANSPORTPROVIDERSXAPPS = @"DELETE FROM TRANSPORTPROVIDERSXAPPS WHERE TP_ID = >>TP_ID";
        private const string DELETEQUERYTRANSPORTPROVIDERSXLINEMT = @"DELETE FROM TRANSPORTPROVIDERSXLINEMT WHERE TP_ID = >>TP_ID";
        private const string DELETEQUERYTRANSPORTPROVIDERSXINFOPARAM = @"DELETE FROM TRANSPORTPROVIDERSXINFOPARAM WHERE TP_ID = >>TP_ID";
        /// <summary>
        /// Removes only the accepted-company rows whose ACF_ISSID equals the given issuer;
        /// DELETEQUERYACCEPTEDFUNCTIONALEXTERNAL removes the rest, so with the same issuer value
        /// the two together cover every row of one TP_ID.
        /// </summary>
        private const string DELETEQUERYACCEPTEDFUNCTIONAL = @"DELETE FROM ACCEPTEDFUNCTIONAL WHERE TP_ID = >>TP_ID AND ACF_ISSID = >>ACF_ISSID";
        /// <summary>
        /// The IS NULL branch is needed because in SQL a &lt;&gt; comparison with NULL is never
        /// true, so rows with no issuer would otherwise be removed by neither delete.
        /// </summary>
        private const string DELETEQUERYACCEPTEDFUNCTIONALEXTERNAL = @"DELETE FROM ACCEPTEDFUNCTIONAL WHERE TP_ID = >>TP_ID AND (ACF_ISSID <> >>ACF_ISSID OR ACF_ISSID IS NULL)";
        private const string DELETEQUERYACCEPTEDTRANSPORTPROVIDERS = @"DELETE FROM ACCEPTEDTRANSPORTPROVIDERS WHERE TP_ID = >>TP_ID";
        private const string DELETEQUERYTRANSPORTPROVIDERSXTYPE = @"DELETE FROM TRANSPORTPROVIDERSXTYPE WHERE TP_ID = >>TP_ID";
        /// <summary>
        /// Reads the bank account linked to a company; GetAccountID creates a new account when this
        /// scalar comes back null.
        /// </summary>
        private const string QUERYSELECTTRANSPORTPROVIDERXBANKACCOUNTS = @"SELECT BAM_ID FROM TRANSPORTPROVIDERXBANKACCOUNTS WHERE TP_ID = >>TP_ID";
        /// <summary>
        /// Oracle form of the next account number: NVL turns the MAX of an empty table into 0, so
        /// the first account gets 1, and with a highest BAM_ID of 41 the result is 42.
        /// </summary>
        private const string QUERYSELECTBANKACCOUNTMT = @"SELECT NVL(MAX(bam_id),0)+1 FROM BANKACCOUNTMT";
        /// <summary>
        /// SQL Server form of the same calculation using ISNULL; GetAccountID picks between the two
        /// by DataBaseType.
        /// </summary>
        private const string QUERYSELECTBANKACCOUNTMT2 = @"SELECT isnull(MAX(bam_id),0)+1 FROM BANKACCOUNTMT";
        /// <summary>
        /// Oracle form of the next detail number; QUERYSELECTBANKACCOUNTDT1 is the SQL Server form
        /// with ISNULL, and DebitAccount picks one by DataBaseType.
        /// </summary>
        private const string QUERYSELECTBANKACCOUNTDT = @"SELECT NVL(MAX(BAD_TRANID),0) +1 FROM BANKACCOUNTDT WHERE BAM_ID = >>BAM_ID";
        private const string QUERYSELECTBANKACCOUNTDT1 = @"SELECT ISNULL(MAX(BAD_TRANID),0) +1 FROM BANKACCOUNTDT WHERE BAM_ID = >>BAM_ID";
        /// <summary>
        /// Adds the amount to BAM_DEBIT and subtracts it from BAM_BALANCE in one statement, with
        /// the same amount bound under two names. Example: debit 10 and balance 100 with an amount
        /// of 25 become debit 35 and balance 75.
        /// </summary>
        private const string QUERYUPDATEBANKACCOUNTMT = @"UPDATE BANKACCOUNTMT SET BAM_DEBIT = BAM_DEBIT + >>BAM_DEBIT, BAM_BALANCE = BAM_BALANCE - >>BAM_BALANCE WHERE BAM_ID = >>BAM_ID";
        /// <summary>
        /// Inner join, so a company with no consortium link yields an empty table and one linked to
        /// two consortia yields two rows; CSD_ID comes first, followed by every TRANSPORTPROVIDERS
        /// column.
        /// </summary>
        private const string QUERY_TRANSPORTPROVIDERSXCONSORTIUM = @"SELECT TPC.CSD_ID,TP.*
                                                                       FROM TRANSPORTPROVIDERS TP
                                                                       JOIN TRANSPORTPROVIDERSXCONSORTIUM TPC
                                                                         ON TP.TP_ID = TPC.TP_ID
                                                                      WHERE TP.TP_ID = >>TP_ID";
        /// <summary>
        /// Only external companies with status 'A' are returned; the ETP_ISSID column from this row
        /// is what AddAcceptedFunctionExternal stores as ACF_ISSID.
        /// </summary>
        private const string gQueryGetExternalTranspProvider = @"SELECT ETP.ETP_TPID, ETP.ETP_ISSID, ETP.ETP_DESC, ETP.ETP_STATUS, ETP.ETP_REGDATE, ETP.ETP_REGUSER FROM EXTERNALTRANSPORTPROVIDERS ETP WHERE ETP.ETP_TPID = >>ETP_TPID AND ETP.ETP_STATUS = 'A'";
        /// <summary>
        /// Both the status 'A' filter and the TP_ID match must hold, so an existing company with
        /// any other status yields no row.
        /// </summary>
        private const string gQUERYGETTRANSPROVIDERDESCRIPTION = @"SELECT TP_ID, 
                                                                          TP_DESC 
                                                                     FROM TRANSPORTPROVIDERS 
                                                                    WHERE TP_STATUS = 'A' 
                                                                      AND TP_ID = >>TP_ID";

        /// <summary>
        /// Counts joined rows, not companies: a company in two consortia that each have three
        /// operation areas gives 2 x 3 = 6, and a company with no consortium, or whose consortia
        /// have no area, gives 0.
        /// </summary>
        private const String QUERYSELECTTPxCSDxOA = @"SELECT COUNT(1) FROM TRANSPORTPROVIDERS TP 
                                                            INNER JOIN TRANSPORTPROVIDERSXCONSORTIUM TPCSD 
                                                                ON TP.TP_ID = TPCSD.TP_ID 
                                                            INNER JOIN OPERATIONAREAXCONSORTIUM OACSD 
                                                                ON OACSD.CSD_ID = TPCSD.CSD_ID 
                                                            WHERE TP.TP_ID = >>TP_ID";

        /// <summary>
        /// _TP_ID is the key used by Update's condition and by GetAccountID and DebitAccount; Add
        /// replaces it with a new sequence value before inserting.
        /// </summary>
        private decimal _TP_ID;
        private string _TP_DESC;
        private decimal _TP_PERMIS;
        private string _TP_ADDRESS;
        private string _TP_NAMEONCARD;
        private string _TP_CNPJ;
        private string _TP_EXTCODE;
        private string _TP_STATUS;
        /// <summary>
        /// If no caller or Build sets it, it stays DateTime.MinValue, and Add and Update then write
        /// that value.
        /// </summary>
        private DateTime _TP_REGDATE;
        private string _TP_REGUSER;
        /// <summary>
        /// Add inserts a PRV_ID of 0 as the number 0; only Update converts 0 into a database null,
        /// so the stored value for "no provider" depends on which method wrote the row.
        /// </summary>
        private decimal _PRV_ID;

        #endregion

        #region "Constructors"
        /// <summary>
        /// Fills only the ID and description, the two columns that List returns; it does not touch
        /// the database and does not call Build, so every other field keeps its default.
        /// </summary>
        public TransportProviders(decimal pTP_ID,
                                  string pTP_DESC)
        {
            this._TP_ID = pTP_ID;
            this._TP_DESC = pTP_DESC;
        }

        /// <summary>
        /// Construtor com todos dados sem Desp ID
        /// </summary>
        public TransportProviders(decimal pTP_ID,
                                  string pTP_DESC,
                                  string pTP_NAMEONCARD)
        {
            // Adds the card name to the two-field form, matching the three columns
            // ListWithNameOnCard selects; the remaining fields keep their defaults.
            this._TP_ID = pTP_ID;
            this._TP_DESC = pTP_DESC;
            this._TP_NAMEONCARD = pTP_NAMEONCARD;
        }

        /// <summary>
        /// Construtor para buscar do DB
        /// </summary>
        /// <remarks>
        /// Construtor para buscar do DB
        /// </remarks>
        public TransportProviders(decimal pTp_id)
        {
            // Loads one company by TP_ID on a new database connection with no transaction; the row
            // is applied through ReflectRow, which this class inherits.
            SelectCommand select = new SelectCommand(QUERYSELECTTRANSPORTPROVIDERS);

            select.Fields.Add("TP_ID", pTp_id, ItemType.Decimal);
            DataRow data = select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // If no row matches, the object stays with default values and no error is raised.
            if (data != null)
                ReflectRow(data);
        }

        /// <summary>
        /// Construtor para buscar do DB
        /// </summary>
        /// <remarks>
        /// Construtor para buscar do DB
        /// </remarks>
        public TransportProviders(decimal pBam_id, Boolean pFrombam)
        {
            // The Boolean gives this constructor a signature different from the TP_ID one; the
            // decimal is read as a bank account ID and the company is found through its account
            // link.
            SelectCommand select = new SelectCommand(QUERYSELECTTRANSPORTPROVIDERS1);

            select.Fields.Add("BAM_ID", pBam_id, ItemType.Decimal);
            DataRow data = select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // Unlike the TP_ID constructor, this does not check for a missing row; no bank account
            // link passes null to ReflectRow.
            ReflectRow(data);
        }

        /// <summary>
        /// Takes the nullable columns as object so DBNull values from a data row can be passed
        /// straight in; Build turns them into property values and also fills the row.
        /// </summary>
        public TransportProviders(decimal pTp_id,
                                  String pTp_desc,
                                  object pTp_permis,
                                  object pTp_address,
                                  String pTp_nameoncard,
                                  object pTp_cnpj,
                                  object pTp_extcode,
                                  String pTp_status,
                                  DateTime pTp_regdate,
                                  String pTp_reguser,
                                  object pPrv_id)
        {
            Build(pTp_id, pTp_desc, pTp_permis, pTp_address, pTp_nameoncard, pTp_cnpj, pTp_extcode, pTp_status, pTp_regdate, pTp_reguser, pPrv_id);
        }
        #endregion

        #region "Constructors"
        /// <summary>
        /// Leaves every field at its default, for example TP_ID 0 and PRV_ID 0; Add needs no ID
        /// beforehand because it takes one from the sequence.
        /// </summary>
        public TransportProviders()
        {
        } 
        #endregion

        #region "Public Functions"

        /// <summary>
        /// Counts, inside the caller's transaction, how far a company is tied to operation areas
        /// through its consortia; AddLineMt rejects a line batch when the count is above zero.
        /// </summary>
        public static int ValidTPxCSDxOA(Transaction pTransaction, decimal pTP_ID)
        {
            // Uses the caller's transaction rather than a new connection, so in AddLineMt it runs
            // in the same unit of work as the deletes and inserts already made there.
            SqlQuery lSelectTpXCSDXOA = new SqlQuery(pTransaction, QUERYSELECTTPxCSDxOA);
            lSelectTpXCSDXOA.AddParameter("TP_ID", pTP_ID);
            object obj = lSelectTpXCSDXOA.ExecuteScalar();
            // Returns the number of consortium and operation area matches; a null scalar gives -1.
            return ((obj != null) ? Convert.ToInt32(obj) : -1);
        }

        /// <summary>
        /// Takes the provider as int and converts the found ID with Convert.ToInt32, which throws
        /// OverflowException for an ID above Int32.MaxValue.
        /// </summary>
        public static int GetTPIdFromPRVID(int pPrvid)
        {
            // Runs on its own connection, outside any transaction.
            SqlQuery select = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTTRANSPORTPROVIDERS2);
            select.AddParameter("PRV_ID", pPrvid);

            object obj = select.ExecuteScalar();

            // Returns the first active company for the provider, or -1 when there is none.
            return ((obj != null) ? Convert.ToInt32(obj) : -1);
        }

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Transport Providers Id
        /// </summary>
        /// <remarks>
        /// ID de Transport Porividers
        /// </remarks>
        [PrimaryKey()]
        [CYREVIA.Mercury.Library.Attributes.Hidden(true, false, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Identificação", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        [CYREVIA.Mercury.Library.Attributes.ReadOnly(true, true), Required()]
        public decimal TP_ID
        {
            set
            {
                _TP_ID = value;
            }
            get
            {
                return _TP_ID;
            }
        }

        /// <summary>
        /// Add and Update set this from TP_ID just before writing, so a value assigned through this
        /// property survives only until one of them runs.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Código da Empresa", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal TP_PERMIS
        {
            set
            {
                _TP_PERMIS = value;
            }
            get
            {
                return _TP_PERMIS;
            }
        }

        /// <summary>
        /// Transport Providers Description
        /// </summary>
        /// <remarks>
        /// Descrição de Transport Providers
        /// </remarks>
        [Required, PropertyDetails("Descrição", CYREVIA.Mercury.Library.Attributes.VarType.String, 30), UniLine]
        public string TP_DESC
        {
            set
            {
                _TP_DESC = value;
            }
            get
            {
                return _TP_DESC;
            }
        }

        /// <summary>
        /// Build maps a DBNull CNPJ to an empty string, which Add and Update then store without
        /// calling Validation.CNPJ.
        /// </summary>
        [PropertyDetails("CNPJ", CYREVIA.Mercury.Library.Attributes.VarType.String, 15)]
        public String TP_CNPJ
        {
            set
            {
                _TP_CNPJ = value;
            }
            get
            {
                return _TP_CNPJ;
            }
        }

        /// <summary>
        /// Build stores an empty string for a DBNull external code; Add and Update write the value
        /// as given.
        /// </summary>
        [Hidden(true, false, false), UniLine()]
        [PropertyDetails("Cód. Externo / Consorciada", CYREVIA.Mercury.Library.Attributes.VarType.String, 15)]
        public string TP_EXTCODE
        {
            set
            {
                _TP_EXTCODE = value;
            }
            get
            {
                return _TP_EXTCODE;
            }
        }

        /// <summary>
        /// Build maps a DBNull address to an empty string.
        /// </summary>
        [UniLine(), Required()]
        [PropertyDetails("Endereço", CYREVIA.Mercury.Library.Attributes.VarType.String, 45)]
        public string TP_ADDRESS
        {
            set
            {
                _TP_ADDRESS = value;
            }
            get
            {
                return _TP_ADDRESS;
            }
        }

        /// <summary>
        /// Build receives this as a string parameter with no DBNull check, so a caller reading it
        /// from a data row must convert DBNull first, since casting DBNull to string throws
        /// InvalidCastException.
        /// </summary>
        [Required, PropertyDetails("Nome Cartão", CYREVIA.Mercury.Library.Attributes.VarType.String, 15)]
        public String TP_NAMEONCARD
        {
            set
            {
                _TP_NAMEONCARD = value;
            }
            get
            {
                return _TP_NAMEONCARD;
            }
        }

        /// <summary>
        /// Transport Providers Status
        /// </summary>
        /// <remarks>
        /// Status de Transport Providers
        /// </remarks>
        [PropertyDetails("Status", VarType.String, 10, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE"), Required]
        public string TP_STATUS
        {
            // Several queries in this class, such as List, GetAcceptedFunction and the PRV_ID
            // lookup, return only companies whose status is 'A'; Add and Update store the value
            // unchanged.
            set
            {
                _TP_STATUS = value;
            }
            get
            {
                return _TP_STATUS;
            }
        }

        /// <summary>
        /// Transport Providers Regdate
        /// </summary>
        /// <remarks>
        /// Regdate de Transport Providers
        /// </remarks>
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 10, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        public DateTime TP_REGDATE
        {
            set
            {
                _TP_REGDATE = value;
            }
            get
            {
                return _TP_REGDATE;
            }
        }

        /// <summary>
        /// Transport Providers Reguser
        /// </summary>
        /// <remarks>
        /// Reguser de Transport Providers
        /// </remarks>
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        public string TP_REGUSER
        {
            set
            {
                _TP_REGUSER = value;
            }
            get
            {
                return _TP_REGUSER;
            }
        }

        /// <summary>
        /// PRV_ID links a company to a provider; GetTPIdFromPRVID goes the other way, from a
        /// provider to one of its companies with status 'A'.
        /// </summary>
        [PropertyDetails("Provider", VarType.Decimal, -1)]
        [HiddenDataGrid(true)]
        [CYREVIA.Mercury.Library.Attributes.Hidden(true, false, false)]
        public decimal PRV_ID
        {
            set
            {
                _PRV_ID = value;
            }
            get
            {
                return _PRV_ID;
            }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Lista completa
        /// </summary>
        /// <remarks>
        /// Retorna a lista completa de Transportes
        /// </remarks>
        /// <returns>Array de Transportes [TransportProviders]</returns>
        public static IObject[] List()
        {
            try
            {
                // The base List is given this type and the query pieces; only ID and description
                // are selected, and only companies with status 'A'.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(TransportProviders), new object[] { @"SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_DESC" });
            }
            catch (Exception ex)
            {
                // Any failure is rewrapped in a plain Exception whose inner exception keeps the
                // original error; the other list methods below do the same.
                throw new Exception("Erro ao retornar a lista de transportadoras", ex);
            }
        }

        /// <summary>
        /// Lista completa
        /// </summary>
        /// <remarks>
        /// Retorna a lista completa de Transportes com o nome para impressão 
        /// </remarks>
        /// <returns>Array de Transportes [TransportProviders]</returns>
        public static IObject[] ListWithNameOnCard()
        {
            try
            {
                // Same filter and order as List, with TP_NAMEONCARD added as a third column.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(TransportProviders), new object[] { @"SELECT TP_ID, TP_DESC, TP_NAMEONCARD FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_DESC" });
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de transportadoras", ex);
            }
        }

        /// <summary>
        /// lista transportadores sem cartões sem impressão válida
        /// </summary>
        /// <returns>Array de TransportProviders</returns>
        public static IObject[] ListCardsNoPrinted(string pTP_DESC)
        {
            try
            {
                // A company is listed when at least one of its personnel has a CARDSXUSERS row
                // with status 'T' that has no link to a remote printer batch whose status is
                // neither 'A' nor 'I'; the LEFT OUTER JOIN with RPBX.RPCB_ID IS NULL keeps only
                // such unlinked cards. GROUP BY folds the many card rows of one company into one
                // row. The optional name filter works as in List(string).
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(TransportProviders), new object[] {"SELECT TP.TP_ID, TP.TP_DESC ",
                        "FROM TRANSPORTPROVIDERS TP INNER JOIN PERSONNEL PRS ON TP.TP_ID = PRS.TP_ID ",
                        "     INNER JOIN CARDSXUSERS CRDUSR ON PRS.USR_ID = CRDUSR.USR_ID ",
                        "     LEFT OUTER JOIN REMOTEPRINTERCARDSXBATCH RPBX ON  (RPBX.ISS_ID = CRDUSR.ISS_ID AND RPBX.CD_ID = CRDUSR.CD_ID AND RPBX.CRD_SNR = CRDUSR.CRD_SNR AND RPBX.RPCB_ID IN (SELECT RPCB_ID FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_STATUS <> 'A' AND RPCB_STATUS <> 'I')) ",//status Cancelado , impresso OK ou Erro
                        "WHERE TP.TP_STATUS = 'A' ",
                        " AND RPBX.RPCB_ID IS NULL ",
                        " AND CRDUSR.CRDUSR_STATUS = 'T' ",
                        !string.IsNullOrEmpty(pTP_DESC) ? " AND TP.TP_DESC LIKE '%" + pTP_DESC.ToUpper().Replace("'", "''") + "%'" : "",
                        " GROUP BY TP.TP_ID, TP.TP_DESC" });
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de transportadoras", e);
            }
        }

        /// <summary>
        /// Lista completa
        /// </summary>
        /// <remarks>
        /// Retorna a lista completa de Transportes
        /// </remarks>
        /// <returns>Array de TransportProviders</returns>
        public static IObject[] List(string pTP_DESC)
        {
            try
            {
                // A non-empty filter is upper-cased, has each quote doubled and is wrapped in %,
                // so "d'oeste" becomes LIKE '%D''OESTE%' and matches any description containing
                // D'OESTE; whether lower-case descriptions also match depends on the database
                // collation. Null or empty adds no condition and lists every company with status
                // 'A'.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(TransportProviders), new object[] { 
                    @"SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ", 
                    (!string.IsNullOrEmpty(pTP_DESC) ? " AND TP_DESC LIKE '%" + pTP_DESC.ToUpper().Replace("'", "''") + "%'" : ""), " ORDER BY TP_DESC" });
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de transportadoras", ex);
            }
        }

        /// <summary>
        /// Build an object
        /// </summary>
        /// <remarks>
        /// Build an object
        /// </remarks>
        public void Build(decimal pTp_id,
                          String pTp_desc,
                          object pTp_permis,
                          object pTp_address,
                          string pTp_nameoncard,
                          object pTp_cnpj,
                          object pTp_extcode,
                          String pTp_status,
                          DateTime pTp_regdate,
                          String pTp_reguser,
                          object pPrv_id)
        {

            //Assignments
            TP_ID = pTp_id;
            // Assigns through the properties first; BuildRow then copies the same eleven raw
            // values into the inherited Row in the same order as the columns of
            // QUERYSELECTTRANSPORTPROVIDERS.
            TP_DESC = pTp_desc;
            // A null permission code falls back to the company ID, matching Add and Update, which
            // always store TP_PERMIS equal to TP_ID.
            TP_PERMIS = (pTp_permis == System.DBNull.Value) ? pTp_id : Convert.ToDecimal(pTp_permis);
            // The (string) casts accept only DBNull, a string or a C# null; any other boxed type,
            // such as a number, throws InvalidCastException. A C# null is not equal to
            // DBNull.Value, so it passes through as null here, and for TP_PERMIS it reaches
            // Convert.ToDecimal and becomes 0 rather than the ID.
            TP_ADDRESS = (pTp_address == System.DBNull.Value) ? "" : (string)pTp_address;
            TP_NAMEONCARD = pTp_nameoncard;
            TP_CNPJ = (pTp_cnpj == System.DBNull.Value) ? "" : (string)pTp_cnpj;
            TP_EXTCODE = (pTp_extcode == System.DBNull.Value) ? "" : (string)pTp_extcode;
            TP_STATUS = pTp_status;
            TP_REGDATE = pTp_regdate;
            TP_REGUSER = pTp_reguser;
            // Null provider maps to 0; Update turns 0 back into a database null.
            PRV_ID = (pPrv_id == System.DBNull.Value) ? 0 : (decimal)pPrv_id;

            // The row keeps the raw values, including DBNull, while the properties hold the
            // substituted defaults.
            BuildRow(Row, new object[] { pTp_id, 
                                         pTp_desc, 
                                         pTp_permis,
                                         pTp_address,
                                         pTp_nameoncard,
                                         pTp_cnpj,
                                         pTp_extcode,
                                         pTp_status, 
                                         pTp_regdate,
                                         pTp_reguser,
                                         pPrv_id});
        }

        /// <summary>
        /// Add a new object
        /// </summary>
        /// <remarks>
        /// Add a new object in DB
        /// </remarks>
        public void Add()
        {
            // Stays true unless the CNPJ check fails, so every other failure, including a sequence
            // or insert error, is wrapped in CYREVIAException by the catch.
            Boolean validCNPJ = true;

            try
            {

                // An empty CNPJ is allowed; only a non-empty one must pass validation.
                if (!string.IsNullOrEmpty(TP_CNPJ))
                {
                    if (!Validation.CNPJ(TP_CNPJ))
                    {
                        validCNPJ = false;
                        // The flag makes the catch rethrow this exact message, which the client
                        // side recognises; wrapping it would hide the message.
                        throw new Exception("CNPJ Inválido.");
                    }
                }

                //Sequence
                TP_ID = DataBase.Sequence.NextValue("TP_ID");
                // The permission code mirrors the new key: if the sequence returns 57, both TP_ID
                // and TP_PERMIS are 57 in the inserted row. TP_ID is already changed on the object
                // at this point, even if the insert below then fails.
                TP_PERMIS = TP_ID;

                //InsertCommand
                InsertCommand insert = new InsertCommand("TRANSPORTPROVIDERS");
                insert.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                insert.Fields.Add("TP_DESC", TP_DESC);
                insert.Fields.Add("TP_PERMIS", TP_PERMIS, ItemType.Decimal);
                insert.Fields.Add("TP_ADDRESS", TP_ADDRESS);
                insert.Fields.Add("TP_NAMEONCARD", TP_NAMEONCARD);
                insert.Fields.Add("TP_CNPJ", TP_CNPJ);
                insert.Fields.Add("TP_EXTCODE", TP_EXTCODE);
                insert.Fields.Add("TP_STATUS", TP_STATUS);
                // An unset TP_REGDATE is DateTime.MinValue and is written as such; this method
                // does not read the DefaultValue attribute on the property.
                insert.Fields.Add("TP_REGDATE", TP_REGDATE, ItemType.Date);
                insert.Fields.Add("TP_REGUSER", TP_REGUSER);
                insert.Fields.Add("PRV_ID", PRV_ID, ItemType.Decimal);

                // Runs on a new connection with no transaction, as a single insert statement.
                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                //O codigo abaixo foi adicionado para ser exibido CNPJ Inválido no javaScript Valida.js
                //(Mensagem esta dentro de string robot no banco) indica que este erro é tratado.                
                if (validCNPJ)
                    throw new CYREVIAException("Erro ao inserir uma nova Empresa", ex);
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Update an object
        /// </summary>
        /// <remarks>
        /// Update an object in DB
        /// </remarks>
        public void Update()
        {
            Boolean validCNPJ = true;

            try
            {
                if (!string.IsNullOrEmpty(TP_CNPJ))
                {
                    if (!Validation.CNPJ(TP_CNPJ))
                    {
                        validCNPJ = false;
                        throw new Exception("CNPJ Inválido.");
                    }
                }

                // TP_PERMIS is reset to TP_ID on every update, so the stored code cannot drift
                // from the key.
                TP_PERMIS = TP_ID;

                // PRV_ID 0 means no provider and is written as a database null.
                string s_PRV_ID = (PRV_ID.ToString() == "0" ? "null" : PRV_ID.ToString());

                //UpdateCommand
                UpdateCommand update = new UpdateCommand("TRANSPORTPROVIDERS");

                update.Fields.Add("TP_DESC", TP_DESC);
                update.Fields.Add("TP_PERMIS", TP_PERMIS, ItemType.Decimal);
                update.Fields.Add("TP_ADDRESS", TP_ADDRESS);
                update.Fields.Add("TP_NAMEONCARD", TP_NAMEONCARD);
                update.Fields.Add("TP_CNPJ", TP_CNPJ);
                update.Fields.Add("TP_EXTCODE", TP_EXTCODE);
                update.Fields.Add("TP_STATUS", TP_STATUS);
                update.Fields.Add("TP_REGDATE", TP_REGDATE, ItemType.Date);
                update.Fields.Add("TP_REGUSER", TP_REGUSER);
                // A PRV_ID with a fractional part, such as 12.5, prints as "12.5" and makes
                // Convert.ToInt32 throw FormatException, which the catch wraps in
                // CYREVIAException.
                update.Fields.Add("PRV_ID", (s_PRV_ID == "null" ? System.DBNull.Value : (object)Convert.ToInt32(s_PRV_ID)), ItemType.Decimal);

                // The key appears only in the condition, marked <<TP_ID and bound through
                // Conditions.Add, never in Fields, so the update cannot change a company's ID and
                // targets whatever TP_ID the object holds.
                update.Condition = "WHERE TP_ID = <<TP_ID";
                update.Conditions.Add("TP_ID", TP_ID, ItemType.Decimal);

                update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                //O codigo abaixo foi adicionado para ser exibido CNPJ Inválido no javaScript Valida.js
                //(Mensagem esta dentro de string robot no banco) indica que este erro é tratado.                
                if (validCNPJ)
                    throw new CYREVIAException("Erro ao atualizar uma nova Empresa", ex);
                else
                    throw ex;
            }
        }
        #endregion

        #region "Privates Methods"

        /// <summary>
        /// Returns the consortium links of a company as a DataTable through the ReturnData helper;
        /// the row shape is that of QUERY_TRANSPORTPROVIDERSXCONSORTIUM.
        /// </summary>
        public DataTable GetTransportProvidersxConsortium(decimal pTP_ID)
        {
            ReturnData.List_Data_Parameters parameters = new ReturnData.List_Data_Parameters();

            parameters.Add("TP_ID", pTP_ID);

            return ReturnData.ReturnDataTable(QUERY_TRANSPORTPROVIDERSXCONSORTIUM, parameters);
        }

        /// <summary>
        /// Replaces a company's application links from a cross-reference collection. Each item with
        /// DELETE set clears all links of its MASTERID, whatever its ID, so order matters: for
        /// items [keep A, delete B, keep C], A is inserted after the first clear, the delete
        /// removes it, and C is inserted without a new clear, leaving only C.
        /// </summary>
        public void AddApplications(CrossReferenceCollection coll)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;

                foreach (CrossReference item in coll)
                {
                    string st = item.ID.ToString().PadLeft(8, '0');
                    // The item ID packs two keys into one number: padded to 8 digits, the first 3
                    // are the issuer and the last 5 the application. Example: 12300045 gives
                    // issuer 123 and application 45; 45 alone pads to 00000045, issuer 0. IDs over
                    // 8 digits make Substring take the wrong digits.
                    decimal iApp_id = Convert.ToDecimal(st.Substring(3, 5));
                    decimal iIss_id = Convert.ToDecimal(st.Substring(0, 3));
                    decimal iMasterId = item.MASTERID;
                    DateTime regdate = item.REGDATE;
                    string user = item.REGUSER;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        // The first kept item clears all existing links for the company so the
                        // collection fully replaces them; later kept items only insert. This
                        // assumes every item in the collection carries the same MASTERID.
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXAPPS);
                            sqldelete.AddParameter("TP_ID", iMasterId);
                            sqldelete.ExecuteNonQuery();
                        }

                        //Insert
                        InsertCommand insert = new InsertCommand("TRANSPORTPROVIDERSXAPPS");
                        insert.Fields.Add("TP_ID", iMasterId, ItemType.Decimal);
                        insert.Fields.Add("ISS_ID", iIss_id, ItemType.Decimal);
                        insert.Fields.Add("APP_ID", iApp_id, ItemType.Decimal);
                        insert.Fields.Add("TPAPP_REGDATE", regdate, ItemType.Date);
                        insert.Fields.Add("TPAPP_REGUSER", user);
                        // New links always get status 'A'; the date and user come from each item.
                        insert.Fields.Add("TPAPP_STATUS", "A");

                        insert.Execute(transaction);
                        // Counts kept items only, so items marked for deletion never make a later
                        // kept item clear the table again.
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXAPPS);
                        sqldelete.AddParameter("TP_ID", iMasterId);
                        sqldelete.ExecuteNonQuery();
                    }

                }

                // All deletes and inserts run in one transaction, so any failure leaves the
                // previous links untouched. An empty collection commits with no change.
                transaction.Commit();
            }
            catch (Exception e)
            {
                // Undoes every delete and insert made so far in this call before the error is
                // rethrown; the other cross-reference Add methods below end the same way.
                transaction.Rollback();
                throw e;
            }
        }

        public IObject[] GetApplications()
        {
            // CreateDatabase is called here only to read DataBaseType and pick the SQL dialect;
            // the chosen query is passed to the base List.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                // Builds the same 3+5 digit packed key that AddApplications splits, so listed IDs
                // round-trip into ISS_ID and APP_ID. Oracle pads the issuer to 3 digits; the other
                // branch does not pad it.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID , APP_DESCSHORT FROM APPLICATIONS ", 
                                                                                      " WHERE APP_STATUS = 'A' ORDER BY APP_DESCSHORT" });
            }
            else
            {
                // Only the application part is zero-padded to 5 digits here, so an issuer under
                // 100 yields a shorter number, which still splits correctly after AddApplications
                // left-pads it to 8.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT APP_ID = cast(cast(ISS_ID as varchar) +  
                                                        replicate('0',5-len(app_id)) 
                                                        + CAST(APP_ID AS VARCHAR)as decimal) , APP_DESCSHORT FROM APPLICATIONS 
                                                        WHERE APP_STATUS = 'A' ORDER BY APP_DESCSHORT"});
            }
        }

        /// <summary>
        /// Produces the same packed IDs as GetApplications for the applications linked to pTP_ID
        /// with TPAPP_STATUS 'A', so a bound entry matches its entry in the full list.
        /// </summary>
        public IObject[] GetBoundApplications(decimal pTP_ID)
        {
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT Cast(lpad(CAST(APPLICATIONS.ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APPLICATIONS.APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID, APPLICATIONS.APP_DESCSHORT FROM TRANSPORTPROVIDERSXAPPS JOIN APPLICATIONS ON TRANSPORTPROVIDERSXAPPS.APP_ID = APPLICATIONS.APP_ID",
                                                                                      " AND TRANSPORTPROVIDERSXAPPS.ISS_ID = APPLICATIONS.ISS_ID WHERE TRANSPORTPROVIDERSXAPPS.TP_ID = " + pTP_ID + " AND TPAPP_STATUS = 'A' ORDER BY APPLICATIONS.APP_DESCSHORT" });
            }
            else
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT CAST(CAST(APP.ISS_ID AS VARCHAR) +  
                REPLICATE('0',5-LEN(APP.APP_ID)) 
                + 
                CAST(APP.APP_ID AS VARCHAR)AS DECIMAL) , 
                APP_DESCSHORT 
                FROM TRANSPORTPROVIDERSXAPPS 
                JOIN APPLICATIONS APP ON TRANSPORTPROVIDERSXAPPS.APP_ID = APP.APP_ID
                AND TRANSPORTPROVIDERSXAPPS.ISS_ID = APP.ISS_ID 
                WHERE TRANSPORTPROVIDERSXAPPS.TP_ID = " + pTP_ID + "AND TPAPP_STATUS = 'A' ORDER BY APP.APP_DESCSHORT" });
            }
        }

        /// <summary>
        /// Same replace pattern as AddApplications, with item.ID used directly as LM_ID and a
        /// consortium check on each kept item. Example: kept items L7 then L3 get TPLM_SEQNBR 1 and
        /// 2.
        /// </summary>
        public void AddLineMt(CrossReferenceCollection pColl)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;

                foreach (CrossReference item in pColl)
                {
                    decimal LM_ID = item.ID;
                    decimal MASTERID = item.MASTERID;
                    DateTime regdate = item.REGDATE;
                    string user = item.REGUSER;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXLINEMT);
                            sqldelete.AddParameter("TP_ID", MASTERID);
                            sqldelete.ExecuteNonQuery();
                        }

                        // Lines cannot be linked to a company that already belongs to a consortium
                        // tied to an operation area; the thrown code is a fixed key for the
                        // caller. The check runs after the delete, so the rollback restores the
                        // old links.
                        if (ValidTPxCSDxOA(transaction, MASTERID) > 0)
                            throw new Exception("EX_TPXCSDXOA");

                        //Insert
                        InsertCommand insert = new InsertCommand("TRANSPORTPROVIDERSXLINEMT");
                        insert.Fields.Add("TP_ID", MASTERID, ItemType.Decimal);
                        insert.Fields.Add("LM_ID", LM_ID, ItemType.Decimal);
                        insert.Fields.Add("TPLM_REGDATE", regdate, ItemType.Date);
                        insert.Fields.Add("TPLM_REGUSER", user);
                        insert.Fields.Add("TPLM_STATUS", "A");
                        // Sequence numbers follow the order of kept items in the collection,
                        // starting at 1.
                        insert.Fields.Add("TPLM_SEQNBR", (j + 1), ItemType.Decimal);
                        // TPLM_BUSQTY starts at 0 for every new link.
                        insert.Fields.Add("TPLM_BUSQTY", 0, ItemType.Decimal);

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXLINEMT);
                        sqldelete.AddParameter("TP_ID", MASTERID);
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Candidate list for the line cross-reference: lines with status 'A', sorted by short
        /// description.
        /// </summary>
        public IObject[] GetLineMt()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT LM_ID, LM_DESCSHORT FROM LINEMT WHERE LM_STATUS = 'A' ORDER BY LM_DESCSHORT" });
        }

        /// <summary>
        /// Shows linked lines with TPLM_STATUS 'A' sorted by description, not by the TPLM_SEQNBR
        /// that AddLineMt assigned.
        /// </summary>
        public IObject[] GetBoundLineMt(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT LINEMT.LM_ID, LINEMT.LM_DESCSHORT FROM TRANSPORTPROVIDERSXLINEMT JOIN LINEMT ON TRANSPORTPROVIDERSXLINEMT.LM_ID = LINEMT.LM_ID ", 
                                                                                                    " WHERE TP_ID = " + pTP_ID + " AND TPLM_STATUS = 'A' ORDER BY LINEMT.LM_DESCSHORT" });
        }

        /// <summary>
        /// Same replace pattern, limited to ACCEPTEDFUNCTIONAL rows of this system's issuer, which
        /// is read from Settings under ISS_ID in GENERAL each time it is needed. No date or user is
        /// stored for these links.
        /// </summary>
        public void AddAcceptedFunction(CrossReferenceCollection pColl)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;

                foreach (CrossReference item in pColl)
                {
                    decimal ACF_TPID = item.ID;
                    decimal MASTERID = item.MASTERID;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDFUNCTIONAL);
                            sqldelete.AddParameter("TP_ID", MASTERID);
                            // Only rows of this system's own issuer are replaced here; rows for
                            // external issuers are managed by AddAcceptedFunctionExternal.
                            sqldelete.AddParameter("ACF_ISSID", Settings.ReturnSPValue("ISS_ID", "GENERAL"));
                            sqldelete.ExecuteNonQuery();
                        }

                        //Insert
                        InsertCommand insert = new InsertCommand("ACCEPTEDFUNCTIONAL");
                        insert.Fields.Add("TP_ID", MASTERID, ItemType.Decimal);
                        insert.Fields.Add("ACF_TPID", ACF_TPID, ItemType.Decimal);
                        // Internal links store this system's issuer in both ISS_ID and ACF_ISSID;
                        // links made by AddAcceptedFunctionExternal differ only in ACF_ISSID.
                        insert.Fields.Add("ISS_ID", Settings.ReturnSPValue("ISS_ID", "GENERAL"), ItemType.Decimal);
                        insert.Fields.Add("ACF_ISSID", Settings.ReturnSPValue("ISS_ID", "GENERAL"), ItemType.Decimal);

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDFUNCTIONAL);
                        sqldelete.AddParameter("TP_ID", MASTERID);
                        sqldelete.AddParameter("ACF_ISSID", Settings.ReturnSPValue("ISS_ID", "GENERAL"));
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Reads an external company with status 'A' on its own connection, not in the caller's
        /// transaction.
        /// </summary>
        public DataTable GetExternalTranspProvider(decimal pETP_TPID)
        {
            CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();
            SelectCommand select = new SelectCommand(gQueryGetExternalTranspProvider);

            select.Fields.Add("ETP_TPID", pETP_TPID, ItemType.Decimal);

            return select.ReturnData(db);
        }

        /// <summary>
        /// Add Accepted Transport Provider External
        /// </summary>
        /// <remarks>
        /// Add a new Acceptd Transport Provider External in DB
        /// </remarks>
        public void AddAcceptedFunctionExternal(CrossReferenceCollection pColl)
        {
            // Like AddAcceptedFunction, but for external companies: each kept item's ACF_ISSID is
            // taken from EXTERNALTRANSPORTPROVIDERS instead of Settings.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                DataTable dtETP;
                int j = 0;

                foreach (CrossReference item in pColl)
                {
                    decimal ACF_TPID = item.ID;
                    decimal MASTERID = item.MASTERID;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDFUNCTIONALEXTERNAL);
                            // Mirrors AddAcceptedFunction: clears only rows whose issuer differs
                            // from this system's or is null, leaving own-issuer rows in place.
                            sqldelete.AddParameter("TP_ID", MASTERID);
                            sqldelete.AddParameter("ACF_ISSID", Settings.ReturnSPValue("ISS_ID", "GENERAL"));
                            sqldelete.ExecuteNonQuery();
                        }

                        // Looks up the external company to take its issuer; only active external
                        // companies are found, and Rows[0] throws if none matches, which rolls
                        // back the whole batch.
                        dtETP = this.GetExternalTranspProvider(ACF_TPID);

                        //Insert
                        InsertCommand insert = new InsertCommand("ACCEPTEDFUNCTIONAL");
                        insert.Fields.Add("TP_ID", MASTERID, ItemType.Decimal);
                        insert.Fields.Add("ACF_TPID", ACF_TPID, ItemType.Decimal);
                        insert.Fields.Add("ISS_ID", Settings.ReturnSPValue("ISS_ID", "GENERAL"), ItemType.Decimal);
                        // ETP_ISSID is converted to text and passed with ItemType.Decimal; when
                        // several active rows share one ETP_TPID, only the first row's issuer is
                        // used.
                        insert.Fields.Add("ACF_ISSID", dtETP.Rows[0]["ETP_ISSID"].ToString(), ItemType.Decimal);

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDFUNCTIONALEXTERNAL);
                        sqldelete.AddParameter("TP_ID", MASTERID);
                        sqldelete.AddParameter("ACF_ISSID", Settings.ReturnSPValue("ISS_ID", "GENERAL"));
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Offers every company with status 'A', the master company included, with no ORDER BY.
        /// </summary>
        public IObject[] GetAcceptedFunction()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT TP_ID,TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A'" });
        }

        /// <summary>
        /// Returns only ETP_TPID and description, not the issuer, so AddAcceptedFunctionExternal
        /// has to look the issuer up again when saving.
        /// </summary>
        public IObject[] GetAcceptedFunctionExternal()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT ETP_TPID,ETP_DESC FROM EXTERNALTRANSPORTPROVIDERS WHERE ETP_STATUS = 'A'" });
        }

        /// <summary>
        /// Limited to rows of this system's issuer, matching the rows AddAcceptedFunction deletes
        /// and inserts; the issuer from Settings is converted to decimal before being written into
        /// the SQL.
        /// </summary>
        public IObject[] GetBoundAcceptedFunction(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT ACF_TPID,TP.TP_DESC FROM TRANSPORTPROVIDERS TP JOIN ACCEPTEDFUNCTIONAL ACF ON ACF.ACF_TPID = TP.TP_ID where ACF.TP_ID = " + pTP_ID + " AND ACF.ACF_ISSID = " + Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL")) + " ORDER by TP.TP_DESC" });
        }

        /// <summary>
        /// Joins on both ETP_TPID and ACF_ISSID, so a link appears only when its issuer matches an
        /// entry in EXTERNALTRANSPORTPROVIDERS; there is no status filter on that table here.
        /// </summary>
        public IObject[] GetBoundAcceptedFunctionExternal(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT ACF_TPID,ETP.ETP_DESC FROM EXTERNALTRANSPORTPROVIDERS ETP JOIN ACCEPTEDFUNCTIONAL ACF ON ACF.ACF_TPID = ETP.ETP_TPID AND ACF.ACF_ISSID = ETP.ETP_ISSID where ACF.TP_ID = " + pTP_ID + " ORDER by ETP.ETP_DESC" });
        }

        /// <summary>
        /// Static lookup on its own connection; the ID comes in as a string and is bound as a
        /// parameter.
        /// </summary>
        public static string GetTranspProviderDescription(string pTranspProviderId)
        {
            // Returns "-1" when no active company has that ID.
            string sRetVal = "-1";

            try
            {
                //create sqlquery
                SqlQuery select = new SqlQuery(DataBase.Instance.CreateDatabase(), gQUERYGETTRANSPROVIDERDESCRIPTION);

                select.AddParameter("TP_ID", pTranspProviderId);

                //execute query
                DataTable result = select.ExecuteDataTable();

                // Only the first row is read; TP_ID is the key, so at most one row is expected.
                if (result.Rows.Count > 0)
                    sRetVal = result.Rows[0]["TP_DESC"].ToString();

                return sRetVal;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Add Accepted Transport Provider
        /// </summary>
        /// <remarks>
        /// Add a new Acceptd Transport Provider in DB
        /// </remarks>
        public void AddAcceptedTransportProvider(CrossReferenceCollection pColl)
        {
            // Same replace pattern for ACCEPTEDTRANSPORTPROVIDERS; only the two IDs and status 'A'
            // are stored, with no date or user.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;

                foreach (CrossReference item in pColl)
                {
                    decimal ACTP_TPID = item.ID;
                    decimal MASTERID = item.MASTERID;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDTRANSPORTPROVIDERS);
                            sqldelete.AddParameter("TP_ID", MASTERID);
                            sqldelete.ExecuteNonQuery();
                        }

                        //Insert
                        InsertCommand insert = new InsertCommand("ACCEPTEDTRANSPORTPROVIDERS");
                        insert.Fields.Add("TP_ID", MASTERID, ItemType.Decimal);
                        insert.Fields.Add("ACTP_TPID", ACTP_TPID, ItemType.Decimal);
                        insert.Fields.Add("ACTP_STATUS", "A");

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYACCEPTEDTRANSPORTPROVIDERS);
                        sqldelete.AddParameter("TP_ID", MASTERID);
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        public IObject[] GetAcceptedTransportProvider()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT TP_ID,TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A'" });
        }

        /// <summary>
        /// Lists every linked company regardless of ACTP_STATUS, while AddAcceptedTransportProvider
        /// always writes 'A'.
        /// </summary>
        public IObject[] GetBoundAcceptedTransportProvider(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT ACTP_TPID,TP.TP_DESC FROM TRANSPORTPROVIDERS TP JOIN ACCEPTEDTRANSPORTPROVIDERS ATP ON ATP.ACTP_TPID = TP.TP_ID where ATP.TP_ID = " + pTP_ID + " ORDER by TP.TP_DESC" });
        }

        /// <summary>
        /// Needs TP_ID set first: on a default object it looks up, and if missing creates, an
        /// account for company 0.
        /// </summary>
        public decimal GetAccountID()
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            // Returns the company's clearing account, creating an empty one with zero balance,
            // credit and debit and linking it when none exists.
            decimal bam_id = 0;

            try
            {
                SqlQuery sqlselect = new SqlQuery(transaction, QUERYSELECTTRANSPORTPROVIDERXBANKACCOUNTS);

                sqlselect.AddParameter("TP_ID", TP_ID);

                object obj = sqlselect.ExecuteScalar();

                if (obj != null)
                {
                    bam_id = Convert.ToDecimal(obj);
                }
                else
                {
                    // The next account number is MAX+1 read inside the transaction; two concurrent
                    // callers can read the same value, so the insert of the second would collide
                    // on BAM_ID.
                    if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                    {
                        SqlQuery sqlselect2 = new SqlQuery(transaction, QUERYSELECTBANKACCOUNTMT);
                        obj = sqlselect2.ExecuteScalar();
                    }
                    else
                    {
                        SqlQuery sqlselect2 = new SqlQuery(transaction, QUERYSELECTBANKACCOUNTMT2);
                        obj = sqlselect2.ExecuteScalar();
                    }


                    bam_id = Convert.ToDecimal(obj);

                    InsertCommand insert = new InsertCommand("BANKACCOUNTMT");

                    insert.Fields.Add("BAM_ID", bam_id, ItemType.Decimal);
                    insert.Fields.Add("BAM_BALANCE", 0, ItemType.Decimal);
                    insert.Fields.Add("BAM_BALANCEUPDATED", "CURRENT_DATE", ItemType.Date);
                    // New accounts carry the fixed user text CLEARING AUTO and BAM_ACTIVE 'A'.
                    insert.Fields.Add("BAM_REGUSER", "CLEARING AUTO");
                    insert.Fields.Add("BAM_ACTIVE", "A");
                    insert.Fields.Add("BAM_CREDIT", 0, ItemType.Decimal);
                    insert.Fields.Add("BAM_DEBIT", 0, ItemType.Decimal);

                    insert.Execute(transaction);

                    // The account row and its link row are inserted in the same transaction, so if
                    // the second insert fails the rollback also removes the new account.
                    InsertCommand insert2 = new InsertCommand("TRANSPORTPROVIDERXBANKACCOUNTS");

                    insert2.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                    insert2.Fields.Add("BAM_ID", bam_id, ItemType.Decimal);

                    insert2.Execute(transaction);
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }

            return bam_id;
        }

        /// <summary>
        /// Records a debit of pValue under key pKey: GetAccountID supplies or creates the account,
        /// then a detail row and the account totals are written in a second transaction.
        /// </summary>
        public void DebitAccount(DateTime pDate, string pKey, decimal pValue)
        {
            // Runs in its own transaction before the debit, so a new account stays created even if
            // the debit below fails.
            decimal bam_id = GetAccountID();

            // The detail insert and the totals update share this transaction, so the debit is
            // recorded in both tables or in neither.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                decimal bad_tranid = -1;

                // Transaction numbers are per account: MAX+1 within BAM_ID, starting at 1 for an
                // empty account.
                if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    SqlQuery sqlselect = new SqlQuery(transaction, QUERYSELECTBANKACCOUNTDT);
                    sqlselect.AddParameter("BAM_ID", bam_id);
                    bad_tranid = Convert.ToDecimal(sqlselect.ExecuteScalar());
                }
                else
                {
                    SqlQuery sqlselect2 = new SqlQuery(transaction, QUERYSELECTBANKACCOUNTDT1);
                    sqlselect2.AddParameter("BAM_ID", bam_id);
                    bad_tranid = Convert.ToDecimal(sqlselect2.ExecuteScalar());
                }

                InsertCommand insert = new InsertCommand("BANKACCOUNTDT");

                insert.Fields.Add("BAM_ID", bam_id, ItemType.Decimal);
                insert.Fields.Add("BAD_TRANID", bad_tranid, ItemType.Decimal);
                insert.Fields.Add("BAD_DATE", pDate, ItemType.Date);
                // Operation type 2 marks this detail row as a debit.
                insert.Fields.Add("BAD_OPERATIONTYPE", 2, ItemType.Decimal);
                insert.Fields.Add("BAD_KEY1", pKey);
                insert.Fields.Add("BAD_VALUE", pValue, ItemType.Decimal);

                insert.Execute(transaction);


                //update bankaccountmt

                SqlQuery update = new SqlQuery(transaction, QUERYUPDATEBANKACCOUNTMT);

                update.AddParameter("BAM_DEBIT", pValue);
                update.AddParameter("BAM_BALANCE", pValue);
                update.AddParameter("BAM_ID", bam_id);

                update.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Add Transport Provider Type
        /// </summary>
        /// <remarks>
        /// Add a new Transport Provider Type in DB
        /// </remarks>
        public void AddTransportProviderType(CrossReferenceCollection pColl)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;
                decimal iMasterId;
                decimal iTpt_id;
                bool del;

                foreach (CrossReference item in pColl)
                {
                    iMasterId = item.MASTERID;
                    iTpt_id = item.ID;
                    del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXTYPE);
                            sqldelete.AddParameter("TP_ID", iMasterId);
                            sqldelete.ExecuteNonQuery();
                        }

                        //Insert
                        InsertCommand insert = new InsertCommand("TRANSPORTPROVIDERSXTYPE");
                        insert.Fields.Add("TP_ID", iMasterId);
                        insert.Fields.Add("TPT_ID", iTpt_id);
                        insert.Fields.Add("TPXT_STATUS", "A");
                        insert.Fields.Add("TPXT_REGDATE", item.REGDATE);
                        insert.Fields.Add("TPXT_REGUSER", item.REGUSER);

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXTYPE);
                        sqldelete.AddParameter("TP_ID", iMasterId);
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// All company types, with no status filter.
        /// </summary>
        public IObject[] GetAcceptedTransportProviderType()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT TPT_ID, TPT_DESC FROM TRANSPORTPROVIDERTYPE ORDER BY TPT_DESC" });
        }

        /// <summary>
        /// Lists linked types without a TPXT_STATUS filter, unlike the line and parameter lists,
        /// which require status 'A'.
        /// </summary>
        public IObject[] GetBoundAcceptedTransportProviderType(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT TPT.TPT_ID, TPT.TPT_DESC FROM TRANSPORTPROVIDERTYPE TPT INNER JOIN TRANSPORTPROVIDERSXTYPE TPXT ON TPT.TPT_ID = TPXT.TPT_ID WHERE TPXT.TP_ID = " + pTP_ID + " ORDER BY TPT.TPT_DESC" });
        }

        /// <summary>
        /// Same replace pattern for information parameters; each kept item stores its own date and
        /// user with status 'A'.
        /// </summary>
        public void AddInfoPar(CrossReferenceCollection pColl)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int j = 0;

                foreach (CrossReference item in pColl)
                {
                    decimal IP_ID = item.ID;
                    decimal MASTERID = item.MASTERID;
                    DateTime regdate = item.REGDATE;
                    string user = item.REGUSER;
                    bool del = item.DELETE;

                    if (!del)
                    {
                        if (j == 0)
                        {
                            //Delete all
                            SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXINFOPARAM);
                            sqldelete.AddParameter("TP_ID", MASTERID);
                            sqldelete.ExecuteNonQuery();
                        }

                        //Insert
                        InsertCommand insert = new InsertCommand("TRANSPORTPROVIDERSXINFOPARAM");
                        insert.Fields.Add("TP_ID", MASTERID, ItemType.Decimal);
                        insert.Fields.Add("IP_ID", IP_ID, ItemType.Decimal);
                        insert.Fields.Add("TPXIP_REGDATE", regdate, ItemType.Date);
                        insert.Fields.Add("TPXIP_REGUSER", user);
                        insert.Fields.Add("TPXIP_STATUS", "A");

                        insert.Execute(transaction);
                        j++;
                    }
                    else
                    {
                        //Delete all
                        SqlQuery sqldelete = new SqlQuery(transaction, DELETEQUERYTRANSPORTPROVIDERSXINFOPARAM);
                        sqldelete.AddParameter("TP_ID", MASTERID);
                        sqldelete.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw e;
            }
        }

        public IObject[] GetInfoPar()
        {
            // Candidate parameters with status 'A' only, sorted by description.
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT IP_ID, IP_DESC FROM INFOPARAMETERS WHERE IP_STATUS = 'A' ORDER BY IP_DESC" });
        }

        /// <summary>
        /// Linked parameters with TPXIP_STATUS 'A', sorted by description.
        /// </summary>
        public IObject[] GetBoundInfoPar(decimal pTP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), new object[] { @"SELECT INFOPARAMETERS.IP_ID, INFOPARAMETERS.IP_DESC FROM TRANSPORTPROVIDERSXINFOPARAM JOIN INFOPARAMETERS ON TRANSPORTPROVIDERSXINFOPARAM.IP_ID = INFOPARAMETERS.IP_ID ", 
                                                                                                    " WHERE TP_ID = " + pTP_ID + " AND TPXIP_STATUS = 'A' ORDER BY INFOPARAMETERS.IP_DESC" });
        }

        #endregion
    }
}
