/*
 * Maps one row of the HANDICAPTYPES table to an object and writes it back. A row is loaded by
 * HT_ID or HT_INTCODE through a parameterised select, which hands the row to the inherited
 * ReflectRow. Alternatively, a row is built from column values through Build, whose parameter
 * order matches the select's column order. Add takes a new id and inserts; Update rewrites every
 * non-key column of the row with the same HT_ID. The static List and isAuthorized query the table
 * without an instance, and every database call opens its connection through
 * DataBase.Instance.CreateDatabase().
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Tipos de Deficiências")]
    public sealed class HandicapTypes : Base.Object
    {
        #region Variáveis Locais

        /// <summary>
        /// Decimal fields start at 0, so a nullable column that Build skips as DBNull reads back as
        /// 0, not null.
        /// </summary>
        private decimal _HT_ID = 0;
        private string _HT_DESC;
        private string _HT_NAME;
        private string _HT_INTCODE;
        private decimal _HT_VALIDITY = 0;
        private decimal _HT_PERMITATTENDANT = 0;
        private decimal _HT_AUTHORIZED = 0;
        private string _HT_OBS;
        private string _HT_STATUS;
        private System.DateTime _HT_REGDATE;
        private string _HT_REGUSER;


        #endregion

        #region Construtores

        /// <summary>
        /// Takes the optional columns as object so raw DataRow values, DBNull included, can be
        /// passed straight through to Build.
        /// </summary>
        public HandicapTypes(decimal pHT_ID, string pHT_DESC, string pHT_NAME, object pHT_INTCODE, object pHT_VALIDITY, object pHT_PERMITATTENDANT, object pHT_AUTHORIZED, object pHT_OBS, string pHT_STATUS, System.DateTime pHT_REGDATE, string pHT_REGUSER)
        {
            Build(pHT_ID, pHT_DESC, pHT_NAME, pHT_INTCODE, pHT_VALIDITY, pHT_PERMITATTENDANT, pHT_AUTHORIZED, pHT_OBS, pHT_STATUS, pHT_REGDATE, pHT_REGUSER);
        }

        public HandicapTypes(decimal pHT_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYCONSTRUCTOR_HT_ID);
            // The name added to Fields matches the >>HT_ID marker in QUERYCONSTRUCTOR_HT_ID, which
            // binds the id as a parameter rather than splicing it into the SQL text.
            cmd.Fields.Add("HT_ID", pHT_ID);
            DataRow r = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(r);
        }   
        public HandicapTypes(string pHT_INTCODE)
        {
            SelectCommand cmd = new SelectCommand(QUERYCONSTRUCTOR_HT_INTCODE);
            // Same pattern as the id lookup, keyed on HT_INTCODE through the >>HT_INTCODE marker.
            cmd.Fields.Add("HT_INTCODE", pHT_INTCODE);
            DataRow r = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(r);
        }
        
        /// <summary>
        /// Parameter order mirrors the column order of QUERYCONSTRUCTOR_HT_ID and the List query
        /// (HT_ID, HT_DESC, HT_NAME, HT_INTCODE, ...), so keep all three in step when adding a
        /// column.
        /// </summary>
        public void Build(decimal pHT_ID, string pHT_DESC, string pHT_NAME, object pHT_INTCODE, object pHT_VALIDITY, object pHT_PERMITATTENDANT, object pHT_AUTHORIZED, object pHT_OBS, string pHT_STATUS, System.DateTime pHT_REGDATE, string pHT_REGUSER)
        {
            HT_ID = pHT_ID;
            HT_DESC = pHT_DESC;
            HT_NAME = pHT_NAME;
            // Only DBNull.Value marks a missing optional column; when it is seen, the backing
            // field keeps its current value, which on a new instance is null or 0.
            if (pHT_INTCODE != DBNull.Value)
            {
                HT_INTCODE = pHT_INTCODE.ToString();
            }
            if (pHT_VALIDITY != DBNull.Value)
            {
                // Convert.ToDecimal accepts boxed numbers and numeric strings alike, so a column
                // value of 30 or "30" both set the property to 30.
                HT_VALIDITY = Convert.ToDecimal(pHT_VALIDITY);
            }
            if (pHT_PERMITATTENDANT != DBNull.Value)
            {
                HT_PERMITATTENDANT = Convert.ToDecimal(pHT_PERMITATTENDANT);
            }
            if (pHT_AUTHORIZED != DBNull.Value)
            {
                HT_AUTHORIZED = Convert.ToDecimal(pHT_AUTHORIZED);
            }
            if (pHT_OBS != DBNull.Value)
            {
                HT_OBS = pHT_OBS.ToString();
            }
                HT_STATUS = pHT_STATUS;
            HT_REGDATE = pHT_REGDATE;
            HT_REGUSER = pHT_REGUSER;
            // The row is built from the raw arguments, not the converted properties, so it may
            // still hold DBNull where a property holds 0 or null.
            BuildRow(Row, new object[] {pHT_ID, pHT_DESC, pHT_NAME, pHT_INTCODE, pHT_VALIDITY, pHT_PERMITATTENDANT, pHT_AUTHORIZED, pHT_OBS, pHT_STATUS, pHT_REGDATE, pHT_REGUSER});
        }

        public HandicapTypes()
        {
        }
        
        #endregion

        #region Enumeradores

        public enum SelectType
        {
            HandicapTypeInfo, 
            PopulateCombo
        }
        #endregion

        #region Propriedades

        [PropertyDetails("Id", VarType.Integer), PrimaryKey(), Attributes.ReadOnly(), Hidden(false, false, true), HiddenDataGrid(true)]
        public decimal HT_ID
        {
            get
            {
                return _HT_ID;
            }
            set
            {
                _HT_ID = value;
            }
        }

        [PropertyDetails("Nome", VarType.String, 20), Required()]
        public string HT_NAME
        {
            get
            {
                return _HT_NAME;
            }
            set
            {
                _HT_NAME = value;
            }
        }

        [PropertyDetails("Descrição", VarType.String, 50), Required()]
        public string HT_DESC
        {
            get
            {
                return _HT_DESC;
            }
            set
            {
                _HT_DESC = value;
            }
        }

        [PropertyDetails("Código internacional", VarType.String, 20), HiddenDataGrid(true)]
        public string HT_INTCODE
        {
            get
            {
                return _HT_INTCODE;
            }
            set
            {
                _HT_INTCODE = value;
            }
        }

        [PropertyDetails("Validade", VarType.Integer, 3), RangesValidator("Apenas número", ValidationDataType.Double, "1", "99999999"), HiddenDataGrid(true)]
        public decimal HT_VALIDITY
        {
            get
            {
                return _HT_VALIDITY;
            }
            set
            {
                _HT_VALIDITY = value;
            }
        }

        [PropertyDetails("Permite acompanhante", VarType.Integer, 1, InterfaceType.CheckBox, "1"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal HT_PERMITATTENDANT
        {
            get
            {
                return _HT_PERMITATTENDANT;
            }
            set
            {
                _HT_PERMITATTENDANT = value;
            }
        }

        [PropertyDetails("Autoriza gratuidade", VarType.Integer, 1, InterfaceType.CheckBox, "1"), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal HT_AUTHORIZED
        {
            get
            {
                return _HT_AUTHORIZED;
            }
            set
            {
                _HT_AUTHORIZED = value;
            }
        }

        [PropertyDetails("Observação", VarType.String, 100), UniLine(), HiddenDataGrid(true)]
        public string HT_OBS
        {
            get
            {
                return _HT_OBS;
            }
            set
            {
                _HT_OBS = value;
            }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string HT_STATUS
        {
            get
            {
                return _HT_STATUS;
            }
            set
            {
                _HT_STATUS = value;
            }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date), DefaultValue("REGDATE"), Hidden(true, true, true), HiddenDataGrid(true)]
        public System.DateTime HT_REGDATE
        {
            get
            {
                return _HT_REGDATE;
            }
            set
            {
                _HT_REGDATE = value;
            }
        }

        [PropertyDetails("Usuário Registro", VarType.String, 20), DefaultValue("REGUSER"), Hidden(true, true, true), HiddenDataGrid(true)]
        public string HT_REGUSER
        {
            get
            {
                return _HT_REGUSER;
            }
            set
            {
                _HT_REGUSER = value;
            }
        }
        
        #endregion

        #region Constantes

        /// <summary>
        /// Public so callers can reuse the two-column id/name select; QUERY_PopulateCombo is the
        /// same text under a private name.
        /// </summary>
        public const string CONST_PopulateCombo = "SELECT HT_ID, HT_NAME FROM HANDICAPTYPES";


        private const string QUERY_PopulateCombo = CONST_PopulateCombo;
        
        /// <summary>
        /// Ends in a {0} composite-format slot for text the caller supplies; QUERY_HandicapTypeInfo
        /// below is the same column list without the slot. Neither selects HT_ID or HT_STATUS.
        /// </summary>
        public const string CONST_HandicapTypeInfo = @"SELECT HT_INTCODE, HT_NAME,
                                            HT_DESC, HT_VALIDITY, HT_PERMITATTENDANT,
                                            HT_AUTHORIZED,HT_OBS
                                        FROM HANDICAPTYPES 
                                            {0}";
        private const string QUERY_HandicapTypeInfo = @"SELECT HT_INTCODE, HT_NAME,
                                            HT_DESC, HT_VALIDITY, HT_PERMITATTENDANT,
                                            HT_AUTHORIZED,HT_OBS
                                        FROM HANDICAPTYPES ";

        /// <summary>
        /// Column order matches the Build signature, which the row loaded here is expected to
        /// follow.
        /// </summary>
        private const string QUERYCONSTRUCTOR_HT_ID = "SELECT HT_ID, HT_DESC, HT_NAME, HT_INTCODE, HT_VALIDITY, HT_PERMITATTENDANT, HT_AUTHORIZED, HT_OBS, HT_STATUS, HT_REGDATE, HT_REGUSER FROM HANDICAPTYPES WHERE HT_ID = >>HT_ID";
        private const string QUERYCONSTRUCTOR_HT_INTCODE = "SELECT HT_ID, HT_DESC, HT_NAME, HT_INTCODE, HT_VALIDITY, HT_PERMITATTENDANT, HT_AUTHORIZED, HT_OBS, HT_STATUS, HT_REGDATE, HT_REGUSER FROM HANDICAPTYPES WHERE HT_INTCODE = >>HT_INTCODE";
        /// <summary>
        /// Reads only HT_AUTHORIZED, which isAuthorized turns into a boolean.
        /// </summary>
        private const string SELECT_HANDICAPTYPES = "SELECT HT_AUTHORIZED FROM HANDICAPTYPES WHERE HT_ID = >>HT_ID"; 
        
        #endregion


        /// <summary>
        /// Returns only rows whose HT_STATUS is 'A', sorted by description, with the same column
        /// list and order as the constructor queries.
        /// </summary>
        public static IObject[] List()
        {
            return List(typeof(Class.HandicapTypes), "SELECT HT_ID, HT_DESC, HT_NAME, HT_INTCODE, HT_VALIDITY, HT_PERMITATTENDANT, HT_AUTHORIZED, HT_OBS, HT_STATUS, HT_REGDATE, HT_REGUSER FROM HANDICAPTYPES WHERE HT_STATUS = 'A' ORDER BY HT_DESC");
        }

        public static bool isAuthorized(decimal pHT_ID)
        {
            try
            {
                SelectCommand cmd = new SelectCommand(SELECT_HANDICAPTYPES);
                cmd.Fields.Add("HT_ID", pHT_ID);
                object o = cmd.ReturnScalar(DataBase.Instance.CreateDatabase());
                // The scalar is compared as text, so a stored value of 1 yields true and 0 yields
                // false.
                return o.ToString() == "1";
            }
            catch (Exception ex)
            {
                // Any failure, including a lookup error, is rethrown as a general Exception with
                // the original kept as the inner exception.
                throw new Exception("Erro ao veiricar autorização de deficiencia", ex);
            }
        }

        public void Add()
        {
            try
            {
                // The id comes from DataBase.Max.NextValue and overwrites any HT_ID the caller
                // set. The instance keeps it, so a later Update targets the inserted row; it is
                // kept even if the insert below fails.
                HT_ID = DataBase.Max.NextValue("HANDICAPTYPES", "HT_ID");
                InsertCommand cmd = new InsertCommand("HANDICAPTYPES");
                cmd.Fields.Add("HT_ID", HT_ID);
                cmd.Fields.Add("HT_NAME", HT_NAME);
                cmd.Fields.Add("HT_INTCODE", HT_INTCODE);
                cmd.Fields.Add("HT_VALIDITY", HT_VALIDITY);
                cmd.Fields.Add("HT_PERMITATTENDANT", HT_PERMITATTENDANT);
                cmd.Fields.Add("HT_AUTHORIZED", HT_AUTHORIZED);
                cmd.Fields.Add("HT_DESC", HT_DESC);
                cmd.Fields.Add("HT_OBS", HT_OBS);
                cmd.Fields.Add("HT_STATUS", HT_STATUS);
                cmd.Fields.Add("HT_REGDATE", HT_REGDATE);
                cmd.Fields.Add("HT_REGUSER", HT_REGUSER);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir um tipo de deficiência", ex);
            }
        }

        /// <summary>
        /// Rewrites every column except HT_ID, including HT_REGDATE and HT_REGUSER, so those hold
        /// whatever this object carries at call time.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand cmd = new UpdateCommand("HANDICAPTYPES");
                cmd.Fields.Add("HT_NAME", HT_NAME);
                cmd.Fields.Add("HT_INTCODE", HT_INTCODE);
                cmd.Fields.Add("HT_VALIDITY", HT_VALIDITY);
                cmd.Fields.Add("HT_PERMITATTENDANT", HT_PERMITATTENDANT);
                cmd.Fields.Add("HT_AUTHORIZED", HT_AUTHORIZED);
                cmd.Fields.Add("HT_DESC", HT_DESC);
                cmd.Fields.Add("HT_OBS", HT_OBS);
                cmd.Fields.Add("HT_STATUS", HT_STATUS);
                cmd.Fields.Add("HT_REGDATE", HT_REGDATE);
                cmd.Fields.Add("HT_REGUSER", HT_REGUSER);
                // The <<HT_ID marker in Condition is bound by the matching name added to
                // Conditions, keeping the key out of the SET list.
                cmd.Condition = "WHERE HT_ID = <<HT_ID";
                cmd.Conditions.Add("HT_ID", HT_ID);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar um tipo de deficiência", ex);
            }
        }
    }
}
