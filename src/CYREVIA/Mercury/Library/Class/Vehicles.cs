/*
 * Maps one row of the VEHICLES table, keyed by TP_ID and VEH_ID together, to an object and writes
 * it back. Rows come in through the two-key constructor, which selects with QUERYVEHICLES and
 * calls ReflectRow, or through Build. Build turns DBNull arguments into 0, DateTime.MinValue or
 * empty strings for the properties while passing the raw values to BuildRow. Add takes a new
 * VEH_ID from DataBase.Max.NextValue and inserts every column, and Update rewrites the non-key
 * columns of the matching row; both send VMT_ID 0 and the two optional dates at DateTime.MinValue
 * as null, the reverse of Build's mapping.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Veículos 
    /// </summary>
    [ClassDetails("Descrição para Veículos ")]
    [Serializable]
    public sealed class Vehicles : Base.Object
    {
        #region Constructors
        /// <summary>
        /// Both keys are needed: the names TP_ID and VEH_ID match the &gt;&gt;TP_ID and
        /// &gt;&gt;VEH_ID markers in QUERYVEHICLES, and the returned row is copied onto the
        /// properties by ReflectRow.
        /// </summary>
        public Vehicles(System.Decimal pTp_id, System.Decimal pVeh_id)
        {
            SelectCommand lCommand = new SelectCommand(QUERYVEHICLES);

            lCommand.Fields.Add("TP_ID", pTp_id, ItemType.Decimal);
            lCommand.Fields.Add("VEH_ID", pVeh_id, ItemType.Decimal);

            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        /// <summary>
        /// The Object parameters accept DBNull.Value for columns that may be empty; Build converts
        /// them.
        /// </summary>
        public Vehicles(System.Decimal pTp_id, System.Decimal pVeh_id, System.Object pVeht_id, System.Object pVmt_id, System.String pVeh_desc, System.String pVeh_plate, System.Object pVeh_proddate, System.Object pVeh_datefirstuse, System.Object pVeh_comment, System.String pVeh_status, System.DateTime pVeh_regdate, System.String pVeh_reguser, System.Object pVeh_extcode, System.Object pVeh_model, System.Object pVeh_chassis, System.Object pVeh_bodywork)
        {
            Build(pTp_id, pVeh_id, pVeht_id, pVmt_id, pVeh_desc, pVeh_plate, pVeh_proddate, pVeh_datefirstuse, pVeh_comment, pVeh_status, pVeh_regdate, pVeh_reguser, pVeh_extcode, pVeh_model, pVeh_chassis, pVeh_bodywork);
        }

        public Vehicles()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Optional arguments must be DBNull.Value or a real value, not null, since null is not
        /// equal to DBNull.Value and so reaches the cast or ToString. The two type ids must be
        /// boxed decimals, because unboxing with (System.Decimal) throws InvalidCastException
        /// otherwise: (object)5m works, (object)5 does not.
        /// </summary>
        public void Build(System.Decimal pTp_id, System.Decimal pVeh_id, System.Object pVeht_id, System.Object pVmt_id, System.String pVeh_desc, System.String pVeh_plate, System.Object pVeh_proddate, System.Object pVeh_datefirstuse, System.Object pVeh_comment, System.String pVeh_status, System.DateTime pVeh_regdate, System.String pVeh_reguser, System.Object pVeh_extcode, System.Object pVeh_model, System.Object pVeh_chassis, System.Object pVeh_bodywork)
        
        {
            TP_ID = pTp_id;
            VEH_ID = pVeh_id;
            // A missing type or VMT_ID becomes 0; later Add and Update send VMT_ID 0 as null but
            // send VEHT_ID 0 as a value.
            VEHT_ID = pVeht_id == DBNull.Value ? 0 : (System.Decimal)pVeht_id;
            VMT_ID = pVmt_id == DBNull.Value ? 0 : (System.Decimal)pVmt_id;
            VEH_DESC = pVeh_desc;
            VEH_PLATE = pVeh_plate;
            // A null production date becomes DateTime.MinValue, the same value as a property that
            // was never set. Add and Update send DateTime.MinValue as null.
            VEH_PRODDATE = pVeh_proddate == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pVeh_proddate);
            VEH_DATEFIRSTUSE = pVeh_datefirstuse == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pVeh_datefirstuse);
            // Missing text columns become empty strings rather than null, so the properties read
            // back as "" and Add and Update pass "" for them.
            VEH_COMMENT = pVeh_comment == DBNull.Value ? "" : pVeh_comment.ToString();
            VEH_STATUS = pVeh_status;
            VEH_REGDATE = pVeh_regdate;
            VEH_REGUSER = pVeh_reguser;
            VEH_EXTCODE = pVeh_extcode == DBNull.Value ? "" : pVeh_extcode.ToString();
            VEH_MODEL = pVeh_model == DBNull.Value ? "" : pVeh_model.ToString();
            VEH_CHASSIS = pVeh_chassis == DBNull.Value ? "" : pVeh_chassis.ToString();
            VEH_BODYWORK = pVeh_bodywork == DBNull.Value ? "" : pVeh_bodywork.ToString();
            // The raw arguments go to BuildRow, not the converted properties. So Row keeps DBNull
            // where the properties hold 0, DateTime.MinValue or "".
            BuildRow(Row, pTp_id, pVeh_id, pVeht_id, pVmt_id, pVeh_desc, pVeh_plate, pVeh_proddate, pVeh_datefirstuse, pVeh_comment, pVeh_status, pVeh_regdate, pVeh_reguser, pVeh_extcode, pVeh_model, pVeh_chassis, pVeh_bodywork);

        }

        public void Add()
        {
            try
            {
                // Whatever VEH_ID the caller or Build set is replaced by the value from
                // DataBase.Max.NextValue, which is given only the table and column, not TP_ID; the
                // new id stays on the object after the insert.
                VEH_ID = DataBase.Max.NextValue("VEHICLES", "VEH_ID");
                
                String lVeh_Regdate = String.Empty;
                String lVeh_Datefirstuse = String.Empty;
                String lVeh_Proddate = String.Empty;
                // Each date is printed with the current culture, parsed back and formatted as
                // yyyy-MM-dd HH:mm:ss, e.g. 5 March 2020 14:30 becomes 2020-03-05 14:30:00. On
                // OleDb an unset first-use or production date, DateTime.MinValue, prints as
                // 0001-01-01 00:00:00 and is turned into an empty string; VEH_REGDATE has no such
                // check.
                if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.OleDb)
                {

                    lVeh_Regdate = DateTime.Parse(VEH_REGDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                    if (DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00" )
                        lVeh_Datefirstuse = String.Empty;
                    else
                        lVeh_Datefirstuse = DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    
                    if (DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00")
                        lVeh_Proddate = String.Empty;
                    else
                        lVeh_Proddate = DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // Outside OleDb all three dates are formatted, DateTime.MinValue included,
                    // giving 0001-01-01 00:00:00.
                    lVeh_Regdate = DateTime.Parse(VEH_REGDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    lVeh_Datefirstuse = DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    lVeh_Proddate = DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }


                // The insert receives the DateTime properties themselves; the formatted strings
                // above are held only in locals.
                InsertCommand lVehicles = new InsertCommand("VEHICLES");

                // TP_ID and VEH_ID form the key of the new row; VEHT_ID is written even when 0,
                // while VMT_ID 0 is written as null.
                lVehicles.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                lVehicles.Fields.Add("VEH_ID", VEH_ID, ItemType.Decimal);
                lVehicles.Fields.Add("VEHT_ID", VEHT_ID, ItemType.Decimal);
                lVehicles.Fields.Add("VMT_ID", VMT_ID == 0 ? null : (object)VMT_ID, ItemType.Decimal);
                lVehicles.Fields.Add("VEH_DESC", VEH_DESC, ItemType.String);
                lVehicles.Fields.Add("VEH_PLATE", VEH_PLATE, ItemType.String);
                // The MinValue check reverses Build, so a production date that was DBNull when
                // read goes back as null rather than as year 1.
                lVehicles.Fields.Add("VEH_PRODDATE", VEH_PRODDATE == DateTime.MinValue ? null : (object)VEH_PRODDATE, ItemType.Date);
                lVehicles.Fields.Add("VEH_DATEFIRSTUSE", VEH_DATEFIRSTUSE == DateTime.MinValue ? null : (object)VEH_DATEFIRSTUSE, ItemType.Date);
                lVehicles.Fields.Add("VEH_COMMENT", VEH_COMMENT, ItemType.String);
                lVehicles.Fields.Add("VEH_STATUS", VEH_STATUS, ItemType.String);
                lVehicles.Fields.Add("VEH_REGDATE", VEH_REGDATE, ItemType.Date);
                lVehicles.Fields.Add("VEH_REGUSER", VEH_REGUSER, ItemType.String);
                lVehicles.Fields.Add("VEH_EXTCODE", VEH_EXTCODE, ItemType.String);
                lVehicles.Fields.Add("VEH_MODEL", VEH_MODEL, ItemType.String);
                lVehicles.Fields.Add("VEH_CHASSIS", VEH_CHASSIS, ItemType.String);
                lVehicles.Fields.Add("VEH_BODYWORK", VEH_BODYWORK, ItemType.String);
                
                // A fresh database object is created for execution, separate from the one checked
                // for DataBaseType above.
                lVehicles.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Insert failures are rethrown as a plain Exception, while Update uses
                // CYREVIAException. Callers that catch only one type will miss the other.
                throw new Exception("Erro ao Inserir", ex);
            }
        }

        /// <summary>
        /// Expects TP_ID and VEH_ID to identify an existing row already, as after the key
        /// constructor or Add; VEH_ID is not regenerated here.
        /// </summary>
        public void Update()
        {
            try
            {
                String lVeh_Regdate = String.Empty;
                String lVeh_Datefirstuse = String.Empty;
                String lVeh_Proddate = String.Empty;
                // The same date text preparation as in Add, with the same OleDb rule for
                // DateTime.MinValue.
                if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.OleDb)
                {

                    lVeh_Regdate = DateTime.Parse(VEH_REGDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                    if (DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00")
                        lVeh_Datefirstuse = String.Empty;
                    else
                        lVeh_Datefirstuse = DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                    if (DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00")
                        lVeh_Proddate = String.Empty;
                    else
                        lVeh_Proddate = DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    lVeh_Regdate = DateTime.Parse(VEH_REGDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    lVeh_Datefirstuse = DateTime.Parse(VEH_DATEFIRSTUSE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    lVeh_Proddate = DateTime.Parse(VEH_PRODDATE.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }

                
                UpdateCommand lVehicles = new UpdateCommand("VEHICLES");

                // The SET list holds every column except TP_ID, VEH_ID and VEHT_ID; the first two
                // are the key in the condition, and VEHT_ID is not written by this method.
                lVehicles.Fields.Add("VMT_ID", VMT_ID == 0 ? null : (object)VMT_ID, ItemType.Decimal);
                lVehicles.Fields.Add("VEH_DESC", VEH_DESC, ItemType.String);
                lVehicles.Fields.Add("VEH_PLATE", VEH_PLATE, ItemType.String);
                lVehicles.Fields.Add("VEH_PRODDATE", VEH_PRODDATE == DateTime.MinValue ? null : (object)VEH_PRODDATE, ItemType.Date);
                lVehicles.Fields.Add("VEH_DATEFIRSTUSE", VEH_DATEFIRSTUSE == DateTime.MinValue ? null : (object)VEH_DATEFIRSTUSE, ItemType.Date);
                lVehicles.Fields.Add("VEH_COMMENT", VEH_COMMENT, ItemType.String);
                lVehicles.Fields.Add("VEH_STATUS", VEH_STATUS, ItemType.String);
                lVehicles.Fields.Add("VEH_REGDATE", VEH_REGDATE, ItemType.Date);
                lVehicles.Fields.Add("VEH_REGUSER", VEH_REGUSER, ItemType.String);
                lVehicles.Fields.Add("VEH_EXTCODE", VEH_EXTCODE, ItemType.String);
                lVehicles.Fields.Add("VEH_MODEL", VEH_MODEL, ItemType.String);
                lVehicles.Fields.Add("VEH_CHASSIS", VEH_CHASSIS, ItemType.String);
                lVehicles.Fields.Add("VEH_BODYWORK", VEH_BODYWORK, ItemType.String);
                
                // The <<TP_ID and <<VEH_ID markers match the names given to Conditions.Add below,
                // and both keys together select the row.
                lVehicles.Condition = "WHERE TP_ID = <<TP_ID AND VEH_ID = <<VEH_ID";

                lVehicles.Conditions.Add("TP_ID", TP_ID, ItemType.Decimal);
                lVehicles.Conditions.Add("VEH_ID", VEH_ID, ItemType.Decimal);

                lVehicles.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures, including errors from the date formatting above, surface as
                // CYREVIAException with the original as inner exception.
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao inserir", ex);
            }
            
        }
        #endregion Methods

        #region Enumerator
        /// <summary>
        /// Members share names with the CONST_ and QUERY_ strings below; PopulateCombo_By_TP_ID
        /// needs a TP_ID value for its &gt;&gt;TP_ID marker.
        /// </summary>
        public enum SelectType {
            PopulateCombo,
            PopulateCombo_By_TP_ID
        }

        #endregion Enumerator

        #region Constantes
        /// <summary>
        /// The public CONST_ strings carry the same SQL text as the private QUERY_ strings of the
        /// same name.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT VEH_ID, VEH_DESC 
                                                            FROM VEHICLES
                                                            ORDER BY VEH_DESC";
        public const string CONST_PopulateCombo_By_TP_ID = @"SELECT VEH_ID, VEH_DESC 
                                                                     FROM VEHICLES
                                                                     WHERE TP_ID = >>TP_ID
                                                                     ORDER BY VEH_DESC";
        #endregion

        #region Formated Query's
        private const string QUERY_PopulateCombo = @"SELECT VEH_ID, VEH_DESC 
                                                            FROM VEHICLES
                                                            ORDER BY VEH_DESC";
        private const string QUERY_PopulateCombo_By_TP_ID = @"SELECT VEH_ID, VEH_DESC 
                                                                     FROM VEHICLES
                                                                     WHERE TP_ID = >>TP_ID
                                                                     ORDER BY VEH_DESC";
        /// <summary>
        /// The column list follows the parameter order of Build and BuildRow; the two markers are
        /// filled from the fields added in the key constructor.
        /// </summary>
        private const string QUERYVEHICLES  = @"SELECT TP_ID,VEH_ID,VEHT_ID,VMT_ID,VEH_DESC,VEH_PLATE,VEH_PRODDATE,VEH_DATEFIRSTUSE,VEH_COMMENT,VEH_STATUS,VEH_REGDATE,VEH_REGUSER,VEH_EXTCODE,VEH_MODEL,VEH_CHASSIS,VEH_BODYWORK FROM VEHICLES WHERE TP_ID = >>TP_ID AND VEH_ID = >>VEH_ID";
        #endregion

        #region Variables

        private System.Decimal _TP_ID;
        private System.Decimal _VEH_ID;
        private System.Decimal _VEHT_ID;
        private System.Decimal _VMT_ID;
        private System.String _VEH_DESC;
        private System.String _VEH_PLATE;
        private System.DateTime _VEH_PRODDATE;
        private System.DateTime _VEH_DATEFIRSTUSE;
        private System.String _VEH_COMMENT;
        private System.String _VEH_STATUS;
        private System.DateTime _VEH_REGDATE;
        private System.String _VEH_REGUSER;
        private System.String _VEH_EXTCODE;
        private System.String _VEH_MODEL;
        private System.String _VEH_CHASSIS;
        private System.String _VEH_BODYWORK;
        
        #endregion Variables

        #region Propertys
        /// <summary>
        /// Part of the two-column key with VEH_ID; Update uses it only in the condition, so it
        /// never changes a stored row's provider.
        /// </summary>
        [PropertyDetails("Empresa", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.TransportProvidersCollection", "TP_DESC", "TP_ID")]
        [Hidden(false, false,false)]
        [PrimaryKey]
        [Required]
        public System.Decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        /// <summary>
        /// Required key, but Add overwrites it with the next generated value, so a value set before
        /// Add is not kept.
        /// </summary>
        [PropertyDetails("Veículo", VarType.Decimal, -1)]
        [Hidden(false, true, true)]
        [PrimaryKey]
        [Required]
        public System.Decimal VEH_ID
        {
            get { return _VEH_ID; }
            set { _VEH_ID = value; }
        }

        [PropertyDetails("Código Externo", VarType.String, 10)]
        
        public System.String VEH_EXTCODE
        {
            get { return _VEH_EXTCODE; }
            set { _VEH_EXTCODE = value; }
        }

        /// <summary>
        /// Holds 0 when Build received DBNull; Add writes it as it stands, and Update does not
        /// write it.
        /// </summary>
        [PropertyDetails("Tipo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.VehicleTypesCollection", "VEHT_DESC", "VEHT_ID")]
        public System.Decimal VEHT_ID
        {
            get { return _VEHT_ID; }
            set { _VEHT_ID = value; }
        }

        /// <summary>
        /// 0 stands for no value: Build maps DBNull to 0, and Add and Update map 0 back to null.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        [Hidden(true, true, true)]
        [HiddenDataGrid(true)]
        public System.Decimal VMT_ID
        {
            get { return _VMT_ID; }
            set { _VMT_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        [Required]
        public System.String VEH_DESC
        {
            get { return _VEH_DESC; }
            set { _VEH_DESC = value; }
        }

        [PropertyDetails("Placa", VarType.String, 10)]
        [Required]
        public System.String VEH_PLATE
        {
            get { return _VEH_PLATE; }
            set { _VEH_PLATE = value; }
        }

        /// <summary>
        /// DateTime.MinValue stands for no production date, both after Build receives DBNull and on
        /// a new object; Add and Update send it as null.
        /// </summary>
        [PropertyDetails("Data Fabricação", VarType.DateTime, -1, InterfaceType.Date)]
        public System.DateTime VEH_PRODDATE
        {
            get { return _VEH_PRODDATE; }
            set { _VEH_PRODDATE = value; }
        }

        /// <summary>
        /// Follows the same DateTime.MinValue-as-null rule as VEH_PRODDATE.
        /// </summary>
        [PropertyDetails("1° Data de Uso", VarType.DateTime, -1, InterfaceType.Date)]
        public System.DateTime VEH_DATEFIRSTUSE
        {
            get { return _VEH_DATEFIRSTUSE; }
            set { _VEH_DATEFIRSTUSE = value; }
        }

        [PropertyDetails("Comentários", VarType.String, 50)]
        public System.String VEH_COMMENT
        {
            get { return _VEH_COMMENT; }
            set { _VEH_COMMENT = value; }
        }
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        
        public System.String VEH_STATUS
        {
            get { return _VEH_STATUS; }
            set { _VEH_STATUS = value; }
        }
        [PropertyDetails("Modelo Veículo", VarType.String, 50)]
        public String VEH_MODEL
        {
            get { return _VEH_MODEL; }
            set { _VEH_MODEL = value; }
        }

        [PropertyDetails("Chassi Veículo", VarType.String, 50)]
        public String VEH_CHASSIS
        {
            get { return _VEH_CHASSIS; }
            set { _VEH_CHASSIS = value; }
        }


        [PropertyDetails("Modelo Carroceria", VarType.String, 50)]
        public String VEH_BODYWORK
        {
            get { return _VEH_BODYWORK; }
            set { _VEH_BODYWORK = value; }
        }


       
        /// <summary>
        /// Unlike the two optional dates, always sent as a value; a DateTime.MinValue here is
        /// written as it is.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public System.DateTime VEH_REGDATE
        {
            get { return _VEH_REGDATE; }
            set { _VEH_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public System.String VEH_REGUSER
        {
            get { return _VEH_REGUSER; }
            set { _VEH_REGUSER = value; }
        }

        #endregion Propertys
    }
}
