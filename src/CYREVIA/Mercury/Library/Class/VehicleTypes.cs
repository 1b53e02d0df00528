/*
 * Maps one row of the VEHICLETYPES table to an object and writes it back. A type is filled in one
 * of two ways. The id constructor selects the row with QUERYVEHICLETYPES and hands it to
 * ReflectRow. Build sets every property and passes the same values to BuildRow for the inherited
 * Row. Add inserts all six columns with the id the caller set, and Update rewrites the other five
 * columns of the row whose VEHT_ID matches; the SQL constants and SelectType describe
 * id-and-description lists for combo boxes.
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
    /// Descrição para Tipo de Veículos
    /// </summary>
    [ClassDetails("Descrição para Tipo de Veículos")]
    [Serializable]
    public sealed class VehicleTypes : Base.Object
    {
        #region Constructors

        public VehicleTypes(System.Decimal pVeht_id)
        {
            SelectCommand lCommand = new SelectCommand(QUERYVEHICLETYPES);

            // The field name VEHT_ID matches the >>VEHT_ID marker in QUERYVEHICLETYPES, so
            // renaming one requires renaming the other.
            lCommand.Fields.Add("VEHT_ID", pVeht_id, ItemType.Decimal);

            // A new database object is created for this one select, and the single returned row is
            // copied onto this object's properties by ReflectRow.
            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        public VehicleTypes(System.Decimal pVeht_id, System.String pVeht_desc, System.String pVeht_status, System.DateTime pVeht_regdate, System.String pVeht_reguser, System.Decimal pVeht_binid)
        {
            Build(pVeht_id, pVeht_desc, pVeht_status, pVeht_regdate, pVeht_reguser, pVeht_binid);
        }

        /// <summary>
        /// Sets only the id and description fields, leaving status, dates, user and BinId at their
        /// defaults; it neither calls BuildRow nor touches Row.
        /// </summary>
        public VehicleTypes(System.Decimal pVeht_id, System.String pVeht_desc)
        {
            _VEHT_DESC = pVeht_desc;
            _VEHT_ID = pVeht_id;
        }

        public VehicleTypes()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Assigns through the properties first, then gives BuildRow the same six arguments in the
        /// column order of QUERYVEHICLETYPES, so the object and its inherited Row hold matching
        /// values.
        /// </summary>
        public void Build(System.Decimal pVeht_id, System.String pVeht_desc, System.String pVeht_status, System.DateTime pVeht_regdate, System.String pVeht_reguser, System.Decimal pVeht_binid)
        {
            VEHT_ID = pVeht_id;
            VEHT_DESC = pVeht_desc;
            VEHT_STATUS = pVeht_status;
            VEHT_REGDATE = pVeht_regdate;
            VEHT_REGUSER = pVeht_reguser;
            VEHT_BINID = pVeht_binid;
            BuildRow(Row, pVeht_id, pVeht_desc, pVeht_status, pVeht_regdate, pVeht_reguser, pVeht_binid);

        }

        /// <summary>
        /// Inserts all six columns including VEHT_ID as it stands; no id is generated here, so the
        /// caller must set a unique id before calling.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand lVehicletypes = new InsertCommand("VEHICLETYPES");
                lVehicletypes.Fields.Add("VEHT_ID", VEHT_ID, ItemType.Decimal);
                lVehicletypes.Fields.Add("VEHT_DESC", VEHT_DESC, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_STATUS", VEHT_STATUS, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_REGDATE", VEHT_REGDATE, ItemType.Date);
                lVehicletypes.Fields.Add("VEHT_REGUSER", VEHT_REGUSER, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_BINID", VEHT_BINID, ItemType.Decimal);
                lVehicletypes.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, while building the command or executing it, surfaces as
                // CYREVIAException with the original as inner exception.
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao inserir um tipo de veículo", ex);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand lVehicletypes = new UpdateCommand("VEHICLETYPES");
                lVehicletypes.Fields.Add("VEHT_DESC", VEHT_DESC, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_STATUS", VEHT_STATUS, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_REGDATE", VEHT_REGDATE, ItemType.Date);
                lVehicletypes.Fields.Add("VEHT_REGUSER", VEHT_REGUSER, ItemType.String);
                lVehicletypes.Fields.Add("VEHT_BINID", VEHT_BINID, ItemType.Decimal);
                // VEHT_ID is left out of the SET list and used only here; the <<VEHT_ID marker
                // must match the name given to Conditions.Add below.
                lVehicletypes.Condition = "WHERE VEHT_ID = <<VEHT_ID";
                lVehicletypes.Conditions.Add("VEHT_ID", VEHT_ID, ItemType.Decimal);
                lVehicletypes.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar um tipo de veículo", ex);
            }
        }

        #endregion Methods


        #region Formated Query's
        private const string QUERY_Populate_Combo = @"SELECT VEHT_ID,VEHT_DESC FROM VEHICLETYPES";
        /// <summary>
        /// The &gt;&gt;VEHT_ID marker is filled from the field added in the id constructor; the
        /// column list follows the parameter order of Build.
        /// </summary>
        private const string QUERYVEHICLETYPES  = @"SELECT VEHT_ID,VEHT_DESC,VEHT_STATUS,VEHT_REGDATE,VEHT_REGUSER,VEHT_BINID FROM VEHICLETYPES WHERE VEHT_ID = >>VEHT_ID";
        #endregion
          
        #region Enumerator
        /// <summary>
        /// Populate_Combo shares its name with QUERY_Populate_Combo and CONST_Populate_Combo.
        /// </summary>
        public enum SelectType {
            Populate_Combo
        }

        #endregion Enumerator

        #region Variables
        private System.Decimal _VEHT_ID;
        private System.String _VEHT_DESC;
        private System.String _VEHT_STATUS;
        private System.DateTime _VEHT_REGDATE;
        private System.String _VEHT_REGUSER;
        private System.Decimal _VEHT_BINID;

        #endregion Variables

        #region Constantes
        public const string CONST_Populate_Combo = @"SELECT VEHT_ID,VEHT_DESC 
                                                     FROM VEHICLETYPES";
        /// <summary>
        /// Unlike CONST_Populate_Combo, lists only types whose VEHT_STATUS is 'A', sorted by
        /// description.
        /// </summary>
        public const string CONST_Populate_Combo_Active = @"SELECT VEHT_ID, VEHT_DESC 
                                                            FROM VEHICLETYPES 
                                                            WHERE VEHT_STATUS = 'A' 
                                                            ORDER BY VEHT_DESC";
        #endregion

        #region Propertys
        /// <summary>
        /// Primary key, marked ReadOnly; Update never writes it, so a stored type keeps its id.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [ReadOnly]
        [Hidden(false, false, true)]
        public System.Decimal VEHT_ID
        {
            get { return _VEHT_ID; }
            set { _VEHT_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        public System.String VEHT_DESC
        {
            get { return _VEHT_DESC; }
            set { _VEHT_DESC = value; }
        }
        /// <summary>
        /// A one-character code tied to BaseStatusCollection; CONST_Populate_Combo_Active keeps
        /// only rows whose code is 'A'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        
        public System.String VEHT_STATUS
        {
            get { return _VEHT_STATUS; }
            set { _VEHT_STATUS = value; }
        }
        /// <summary>
        /// Set by the caller or Build; Add and Update write it as given, with no timestamp taken in
        /// this class.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        
        public System.DateTime VEHT_REGDATE
        {
            get { return _VEHT_REGDATE; }
            set { _VEHT_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        
        public System.String VEHT_REGUSER
        {
            get { return _VEHT_REGUSER; }
            set { _VEHT_REGUSER = value; }
        }

        [PropertyDetails("BinId", VarType.Decimal, -1)]
        public System.Decimal VEHT_BINID
        {
            get { return _VEHT_BINID; }
            set { _VEHT_BINID = value; }
        }

        #endregion Propertys
    }
}
