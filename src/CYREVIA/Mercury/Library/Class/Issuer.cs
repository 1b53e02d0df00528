/*
 * Maps one row of the ISSUERS table to an object that can be loaded, built from form values,
 * inserted and updated. The id constructor binds the id into QUERYCONSTRUCTOR, fetches one DataRow
 * and passes it to the inherited ReflectRow. The form-fields constructor delegates to Build, which
 * turns DBNull into defaults on the properties and also fills the inherited Row. Add and Update
 * read only the current property values, so those must be set first. Each opens a fresh database
 * from DataBase.Instance and rethrows any failure as a new Exception with the original as inner
 * exception.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using System.ComponentModel;
    using System.Data;
    using CYREVIA.Framework.DataBase;
    using System.Web.UI.WebControls;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;

    [Serializable]
    [ClassDetails("Emissor")]
    public sealed class Issuer : Base.Object
    {
        #region QUERYBUILDER
        #region QUERYCONSTRUCTOR
        /// <summary>
        /// The &gt;&gt;ISS_ID placeholder is filled from the field named ISS_ID added in the id
        /// constructor, and the column order here matches the parameter order of Build.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT ISS_ID,ISS_DESCSHORT,ISS_DESCLONG,ISS_KEY_STR,ISS_KEY_ID,ISS_CERTIFICATE,ISS_STATUS,ISS_REGDATE,ISS_REGUSER,ISS_SAMDF FROM ISSUERS WHERE ISS_ID = >>ISS_ID";

        #endregion 
        #endregion 
        #region CONSTRUCTORS

        #region CONSTRUCTOR RETURN CLASS
        public Issuer(decimal pIss_id)
        {
            // A new command and a new database instance are created per load, so nothing is shared
            // between Issuer objects.
            SelectCommand sc = new SelectCommand(QUERYCONSTRUCTOR);
            sc.Fields.Add("ISS_ID", pIss_id, ItemType.Number);
            DataRow dr = sc.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            // ReflectRow comes from Base.Object; the properties of this class are set only through
            // it on this path.
            ReflectRow(dr);
        }
        #endregion 

        #region CONSTRUCTOR BY FORM FIELDS
        /// <summary>
        /// Typed as object for the nullable columns so DataRow values, including DBNull.Value, can
        /// be passed straight through to Build.
        /// </summary>
        public Issuer(decimal pIss_id, string pIss_descshort, string pIss_desclong, object pIss_key_str, object pIss_key_id, object pIss_certificate, string pIss_status, DateTime pIss_regdate, string pIss_reguser, object pIss_samdf)
        {
            Build(pIss_id, pIss_descshort, pIss_desclong, pIss_key_str, pIss_key_id, pIss_certificate, pIss_status, pIss_regdate, pIss_reguser, pIss_samdf);
        }

        #endregion 
        #region EMPTY CONSTRUCTOR
        public Issuer() { }
        #endregion 
        #endregion 
        #region BUILD ROW
        public void Build(decimal pIss_id, string pIss_descshort, string pIss_desclong, object pIss_key_str, object pIss_key_id, object pIss_certificate, string pIss_status, DateTime pIss_regdate, string pIss_reguser, object pIss_samdf)
        {
            ISS_ID = pIss_id;
            ISS_DESCSHORT = pIss_descshort;
            ISS_DESCLONG = pIss_desclong;
            // Only DBNull.Value is replaced: DBNull gives "0", "7" stays "7", but a plain null
            // reaches ToString and throws NullReferenceException.
            ISS_KEY_STR = (pIss_key_str == DBNull.Value) ? "0" : pIss_key_str.ToString();
            // DBNull gives 0, while "12" or 12 becomes 12m through Convert.ToDecimal; a null
            // reference also yields 0 because Convert.ToDecimal(null) returns zero.
            ISS_KEY_ID = (pIss_key_id == DBNull.Value) ? 0 : Convert.ToDecimal(pIss_key_id);
            ISS_CERTIFICATE = (pIss_certificate == DBNull.Value) ? 0 : Convert.ToDecimal(pIss_certificate);
            ISS_STATUS = pIss_status;
            ISS_REGDATE = pIss_regdate;
            ISS_REGUSER = pIss_reguser;
            // A DBNull SAM field becomes an empty string rather than "0" as for the key string.
            ISS_SAMDF = (pIss_samdf == DBNull.Value) ? "" : pIss_samdf.ToString();
            // BuildRow receives the raw arguments, not the normalized property values, so Row can
            // still hold DBNull where a property now holds 0, "0" or "".
            BuildRow(Row, new object[] { pIss_id, pIss_descshort, pIss_desclong, pIss_key_str, pIss_key_id, pIss_certificate, pIss_status, pIss_regdate, pIss_reguser, pIss_samdf });
        }
        #endregion 
        #region ISSUER PUBLIC CONSTRUCTOR

        /// <summary>
        /// Unlike Build, this writes some backing fields directly and sets the inherited REGDATE
        /// and _Creator instead of ISS_REGDATE and ISS_REGUSER, which stay at DateTime.MinValue and
        /// null. ISS_CERTIFICATE stays 0, ISS_SAMDF stays null and Row is not built, so Add or
        /// Update after this constructor writes those defaults.
        /// </summary>
        public Issuer(decimal pISS_ID, string pISS_DESCSHORT, DateTime pISS_REGDATE, string pISS_REGUSER, string pISS_STATUS, string pISS_DESCLONG, string pISS_KEY_STR, decimal pISS_KEY_ID)
        {
            ISS_ID = pISS_ID;
            _ISS_DESCSHORT = pISS_DESCSHORT;
            REGDATE = pISS_REGDATE;
            _Creator = pISS_REGUSER;
            ISS_STATUS = pISS_STATUS;
            _ISS_DESCLONG = pISS_DESCLONG;
            _ISS_KEY_STR = pISS_KEY_STR;
            _ISS_KEY_ID = pISS_KEY_ID;
        }

        #endregion 
        #region PROPERTIES
        #region FIELD ISS_ID
        decimal _ISS_ID;

        [PropertyDetails("Id",VarType.Decimal,3), PrimaryKey, Required, Hidden(false,false,false)]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }
        #endregion 
        #region FIELD ISS_DESCSHORT
        string _ISS_DESCSHORT;

        [PropertyDetails("Descrição Curta",VarType.String,15),Required,UniLine]
        public string ISS_DESCSHORT
        {
            get { return _ISS_DESCSHORT; }
            set { _ISS_DESCSHORT = value; }
        }
        #endregion 
        #region FIELD ISS_DESCLONG
        string _ISS_DESCLONG;
        [PropertyDetails("Descrição Longa",VarType.String,50)]
        [UniLine]
        [Required]
        public string ISS_DESCLONG
        {
            get { return _ISS_DESCLONG; }
            set { _ISS_DESCLONG = value; }
        }
        #endregion 
        #region FIELD ISS_KEY_STR
        string _ISS_KEY_STR;

        [HiddenDataGrid]
        [PropertyDetails("String",VarType.String,15),Required]

        public string ISS_KEY_STR
        {
            get { return _ISS_KEY_STR; }
            set { _ISS_KEY_STR = value; }
        }
        #endregion 
        #region FIELD ISS_KEY_ID
        decimal _ISS_KEY_ID;
        [HiddenDataGrid]
        [PropertyDetails("Chave",VarType.Decimal,2), Hidden(true,false,false)]
        public decimal ISS_KEY_ID
        {
            get { return _ISS_KEY_ID; }
            set { _ISS_KEY_ID = value; }
        }
        #endregion 
        #region FIELD ISS_CERTIFICATE
        decimal _ISS_CERTIFICATE;
        /// <summary>
        /// Bounds 0 to 99999 are checked as Double and line up with the five-digit length given in
        /// PropertyDetails.
        /// </summary>
        [RangesValidator("Apenas Número",ValidationDataType.Double,"0","99999")]
        [PropertyDetails("Certificado",VarType.Decimal,5), Hidden(true,false,false),HiddenDataGrid]
        public decimal ISS_CERTIFICATE
        {
            get { return _ISS_CERTIFICATE; }
            set { _ISS_CERTIFICATE = value; }
        }
        #endregion 
        #region FIELD ISS_STATUS
        string _ISS_STATUS;
        [Required]
        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        public string ISS_STATUS
        {
            get { return _ISS_STATUS; }
            set { _ISS_STATUS = value; }
        }
        #endregion 
        #region FIELD ISS_REGDATE
        DateTime _ISS_REGDATE;

        [PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date)]
        [DefaultValue("REGDATE"), Hidden(false,true,true)]
        public DateTime ISS_REGDATE
        {
            get { return _ISS_REGDATE; }
            set { _ISS_REGDATE = value; }
        }
        #endregion 
        #region FIELD ISS_REGUSER
        string _ISS_REGUSER;
        [PropertyDetails("Usuário",VarType.String,20)]
        [DefaultValue("REGUSER"),Hidden(false,true,true)]
        public string ISS_REGUSER
        {
            get { return _ISS_REGUSER; }
            set { _ISS_REGUSER = value; }
        }
        #endregion 
        #region FIELD ISS_SAMDF
        string _ISS_SAMDF;
        [PropertyDetails("Campo Sam",VarType.String,4)]
        [HiddenDataGrid]
        [Hidden(true,true,true)]
        public string ISS_SAMDF
        {
            get { return _ISS_SAMDF; }
            set { _ISS_SAMDF = value; }
        }
        #endregion 
        #endregion 
        #region INSERT UPDATE

        #region INSERT
        /// <summary>
        /// ISS_ID is inserted as held on the object; nothing here generates it, so the caller must
        /// set an id not already in ISSUERS.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand ssc = new InsertCommand("ISSUERS");
                ssc.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                ssc.Fields.Add("ISS_DESCSHORT", ISS_DESCSHORT, ItemType.String);
                ssc.Fields.Add("ISS_DESCLONG", ISS_DESCLONG, ItemType.String);
                ssc.Fields.Add("ISS_KEY_STR", ISS_KEY_STR, ItemType.String);
                ssc.Fields.Add("ISS_KEY_ID", ISS_KEY_ID, ItemType.Number);
                ssc.Fields.Add("ISS_CERTIFICATE", ISS_CERTIFICATE, ItemType.Number);
                ssc.Fields.Add("ISS_STATUS", ISS_STATUS, ItemType.String);
                ssc.Fields.Add("ISS_REGDATE", ISS_REGDATE, ItemType.Date);
                ssc.Fields.Add("ISS_REGUSER", ISS_REGUSER, ItemType.String);
                ssc.Fields.Add("ISS_SAMDF", ISS_SAMDF, ItemType.String);
                // Field names must equal the ISSUERS column names, since the command is built from
                // the names added above.
                ssc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The message replaces the original one at the top level; the cause is only
                // reachable through InnerException.
                throw new Exception("Erro ao inserir um issuer",ex);
            }
        }

        #endregion 
        #region UPDATE
        /// <summary>
        /// All columns except the key are rewritten, so any property left unset overwrites the
        /// stored value with its default.
        /// </summary>
        public void Update() {
            try
            {
                UpdateCommand ssc = new UpdateCommand("ISSUERS");
                ssc.Fields.Add("ISS_DESCSHORT", ISS_DESCSHORT, ItemType.String);
                ssc.Fields.Add("ISS_DESCLONG", ISS_DESCLONG, ItemType.String);
                ssc.Fields.Add("ISS_KEY_STR", ISS_KEY_STR, ItemType.String);
                ssc.Fields.Add("ISS_KEY_ID", ISS_KEY_ID, ItemType.Number);
                ssc.Fields.Add("ISS_CERTIFICATE", ISS_CERTIFICATE, ItemType.Number);
                ssc.Fields.Add("ISS_STATUS", ISS_STATUS, ItemType.String);
                ssc.Fields.Add("ISS_REGDATE", ISS_REGDATE, ItemType.Date);
                ssc.Fields.Add("ISS_REGUSER", ISS_REGUSER, ItemType.String);
                ssc.Fields.Add("ISS_SAMDF", ISS_SAMDF, ItemType.String);
                // The condition uses the <<ISS_ID placeholder, bound through Conditions below
                // rather than Fields, which keeps the key out of the SET list.
                ssc.Condition = " WHERE ISS_ID = <<ISS_ID";
                ssc.Conditions.Add("ISS_ID", ISS_ID, ItemType.Number);
                ssc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um issuer",ex);
            }
        }

        #endregion 
        #endregion 
    }
}
