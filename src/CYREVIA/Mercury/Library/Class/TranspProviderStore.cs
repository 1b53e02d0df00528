/*
 * Maps one row of the TRANSPPROVIDERSTORE table to an object, with each column kept in a private
 * field and exposed through a property whose attributes give its label, size, visibility and
 * combo-box source. An instance is filled in one of three ways: loaded by TPS_ID through the
 * inherited ReflectRow, given only key and description, or given every column through Build, which
 * also fills the inherited Row. Add takes a new TPS_ID from Max.NextValue before inserting, and
 * Update writes the other columns back to the row with the current TPS_ID. The static List and
 * GetAddress query the table without needing an instance.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary
    /// Summary description for TranspProviderStore.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Cadastro de Lojas")]
    public sealed class TranspProviderStore : CYREVIA.Mercury.Library.Base.Object
    {
        #region TABLES and QUERY'S

        #region TRANSPPROVIDERSTORE

        /// <summary>
        /// Selects id and description pairs ordered by description, with no status filter, unlike
        /// List, which keeps only status 'A'.
        /// </summary>
        public const string CONST_PopulateCombo =
            @"SELECT TPS_ID, TPS_DESC FROM TRANSPPROVIDERSTORE ORDER BY TPS_DESC";

        /// <summary>
        /// The &gt;&gt;TPS_ID placeholder is bound by the Fields entry named TPS_ID that the key
        /// constructor adds.
        /// </summary>
        private const string QUERYTRANSPPROVIDERSTORE =
            @"SELECT TP_ID,TPS_DESC,TPS_ID,TPS_ADDRESS,TPS_REGDATE,TPS_STATUS,TPS_REGUSER FROM TRANSPPROVIDERSTORE WHERE TPS_ID = >>TPS_ID";

        /// <summary>
        /// Selects only the address column, which GetAddress reads back as a single scalar.
        /// </summary>
        private const string SELECTQUERYTRANSPPROVIDERSTORE =
            @"SELECT TPS_ADDRESS FROM TRANSPPROVIDERSTORE WHERE TPS_ID = >>TPS_ID";

        /// <summary>
        /// Backing fields, one for each column selected by QUERYTRANSPPROVIDERSTORE.
        /// </summary>
        private decimal _TP_ID;
        private string _TPS_DESC;
        private decimal _TPS_ID;
        private string _TPS_ADDRESS;
        private DateTime _TPS_REGDATE;
        private string _TPS_STATUS;
        private string _TPS_REGUSER;

        #endregion TRANSPPROVIDERSTORE

        #endregion TABLES and QUERY'S

        #region Constructor

        /// <summary>
        /// Reads the row whose TPS_ID equals tps_id and hands it to ReflectRow to fill the
        /// properties.
        /// </summary>
        public TranspProviderStore(decimal tps_id)
        {
            SelectCommand queryObject = new SelectCommand(QUERYTRANSPPROVIDERSTORE);
            queryObject.Fields.Add("TPS_ID", tps_id, ItemType.Decimal);
            DataRow rRow = queryObject.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(rRow);
        }

        /// <summary>
        /// Sets only the key and the description; the other fields keep their defaults (0, null,
        /// DateTime.MinValue), and Row is left untouched.
        /// </summary>
        public TranspProviderStore(decimal TPS_ID, string TPS_DESC)
        {
            this.TPS_ID = TPS_ID;
            this.TPS_DESC = TPS_DESC;
        }
        /// <summary>
        /// Goes through Build, so the fields and Row are filled from the same seven values.
        /// </summary>
        public TranspProviderStore(decimal tp_id, string tps_desc, decimal tps_id, string tps_address, DateTime tps_regdate, string tps_status, string tps_reguser)
        {
            Build(tp_id, tps_desc, tps_id, tps_address, tps_regdate, tps_status, tps_reguser);
        }

        public TranspProviderStore()
        {
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Constructor que recebe os campos da tabela
        /// </summary>
        /// <param name="tp_id"></param>
        /// <param name="tps_desc"></param>
        /// <param name="tps_id"></param>
        /// <param name="tps_address"></param>
        /// <param name="tps_regdate"></param>
        /// <param name="tps_status"></param>
        /// <param name="tps_reguser"></param>
        public void Build(decimal tp_id, string tps_desc, decimal tps_id, string tps_address, DateTime tps_regdate, string tps_status, string tps_reguser)
        {
            // The values are assigned through the properties first, so the object reads the same
            // as the row built below.
            TP_ID = tp_id;
            TPS_DESC = tps_desc;
            TPS_ID = tps_id;
            TPS_ADDRESS = tps_address;
            TPS_REGDATE = tps_regdate;
            TPS_STATUS = tps_status;
            TPS_REGUSER = tps_reguser;
            // BuildRow receives the values by position, in the same order as the parameter list.
            BuildRow(Row, new object[] { tp_id, tps_desc, tps_id, tps_address, tps_regdate, tps_status, tps_reguser });
        }

        public void Add()
        {
            try
            {
                // The key is allocated before the insert and stored back in TPS_ID, so any earlier
                // value is replaced and the caller can read the new key afterwards; for example,
                // if NextValue returns 7, the row is inserted with TPS_ID 7 and the object then
                // holds 7.
                TPS_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("TRANSPPROVIDERSTORE", "TPS_ID");

                InsertCommand queryObject = new InsertCommand("TRANSPPROVIDERSTORE");
                queryObject.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                queryObject.Fields.Add("TPS_DESC", TPS_DESC);
                queryObject.Fields.Add("TPS_ID", TPS_ID, ItemType.Decimal);
                queryObject.Fields.Add("TPS_ADDRESS", TPS_ADDRESS);
                queryObject.Fields.Add("TPS_REGDATE", TPS_REGDATE, ItemType.Date);
                queryObject.Fields.Add("TPS_STATUS", TPS_STATUS);
                queryObject.Fields.Add("TPS_REGUSER", TPS_REGUSER);
                queryObject.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception error)
            {
                // Any failure, including one from NextValue, is rethrown as a plain Exception with
                // the original kept as InnerException.
                throw new Exception("Erro ao retornar o endereco da loja do Empresa de Transportes", error);
            }
        }

        public void Update()
        {
            try
            {
                // TPS_ID is bound only in Conditions and not in Fields, so an update never changes
                // the key. Every other column is overwritten with the current property values,
                // including null strings.
                UpdateCommand queryObject = new UpdateCommand("TRANSPPROVIDERSTORE");
                queryObject.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                queryObject.Fields.Add("TPS_DESC", TPS_DESC);
                queryObject.Fields.Add("TPS_ADDRESS", TPS_ADDRESS);
                queryObject.Fields.Add("TPS_REGDATE", TPS_REGDATE, ItemType.Date);
                queryObject.Fields.Add("TPS_STATUS", TPS_STATUS);
                queryObject.Fields.Add("TPS_REGUSER", TPS_REGUSER);
                queryObject.Condition = "WHERE TPS_ID = <<TPS_ID";
                queryObject.Conditions.Add("TPS_ID", TPS_ID, ItemType.Decimal);
                queryObject.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception error)
            {
                throw new Exception("Erro ao retornar o endereco da loja do Empresa de Transportes", error);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The primary key is read-only and hidden in the grid; Add assigns its value.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [HiddenDataGrid(true)]
        [Attributes.ReadOnly]
        [PrimaryKey]
        public decimal TPS_ID
        {
            get { return _TPS_ID; }
            set { _TPS_ID = value; }
        }

        /// <summary>
        /// Chosen in a combo box filled from TransportProvidersCollection, which shows
        /// TP_NAMEONCARD and stores TP_ID.
        /// </summary>
        [PropertyDetails("Empresa", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.TransportProvidersCollection", "TP_NAMEONCARD", "TP_ID")]
        [Required(true)]
        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        [Required]
        [PropertyDetails("Descrição", VarType.String, 100)]
        public string TPS_DESC
        {
            get { return _TPS_DESC; }
            set { _TPS_DESC = value; }
        }

        [HiddenDataGrid(true)]
        [Required]
        [PropertyDetails("Endereço", VarType.String, 1000)]
        public string TPS_ADDRESS
        {
            get { return _TPS_ADDRESS; }
            set { _TPS_ADDRESS = value; }
        }

        /// <summary>
        /// The DefaultValue attribute carries the string REGDATE and not a DateTime value.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        public DateTime TPS_REGDATE
        {
            get { return _TPS_REGDATE; }
            set { _TPS_REGDATE = value; }
        }

        /// <summary>
        /// A one-character code picked from BaseStatusCollection by CODE; List keeps only rows
        /// whose value is 'A'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string TPS_STATUS
        {
            get { return _TPS_STATUS; }
            set { _TPS_STATUS = value; }
        }

        [HiddenDataGrid(true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden(false, true, true)]
        public string TPS_REGUSER
        {
            get { return _TPS_REGUSER; }
            set { _TPS_REGUSER = value; }
        }
        #endregion Properties

        #region Static Methods

        /// <summary>
        /// Retorna a lista com as informações dos Fornecedor de Transportes
        /// </summary>
        /// <returns>Colection de TranspProvider</returns>
        public static IObject[] List()
        {
            // Passes the type and a query to the inherited List. The query selects only TPS_ID and
            // TPS_DESC of active rows.
            try
            {
                return List(typeof(TranspProviderStore), new object[] { "SELECT TPS_ID,TPS_DESC FROM TRANSPPROVIDERSTORE WHERE TPS_STATUS = 'A'" });
            }
            catch (Exception error)
            {
                throw new Exception("Erro ao retornar a lista de lojas dos transportprovider", error);
            }
        }

        /// <summary>
        /// Returns the address of the store with the given id without building an instance.
        /// </summary>
        public static string GetAddress(decimal pTPS_ID)
        {
            try
            {
                SelectCommand queryObject = new SelectCommand(SELECTQUERYTRANSPPROVIDERSTORE);
                queryObject.Fields.Add("TPS_ID", pTPS_ID, ItemType.Decimal);
                // If the scalar is DBNull, ToString gives an empty string and not an exception.
                return queryObject.ReturnScalar(DataBase.Instance.CreateDatabase()).ToString();
            }
            catch (Exception error)
            {
                // Wraps any query or conversion failure, keeping the original as InnerException.
                throw new Exception("Erro ao retornar o endereco da loja do transport provider", error);
            }
        }
        #endregion Static Methods
    }
}
