/*
 * Maps one row of the HOLIDAYS table to an object: it loads by HOL_ID, builds from column values,
 * inserts with a freshly drawn id, or updates every non-key column. The id constructor hands the
 * selected row to the inherited ReflectRow. Build sets the properties and also passes the same
 * values, in select-column order, to BuildRow. Every database call opens its connection through
 * DataBase.Instance.CreateDatabase().
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable(), ClassDetails("Feriados")]
	public sealed class Holidays : Base.Object
	{		
		#region Constructores
		private decimal _HOL_ID;
		private System.DateTime _HOL_DATE;
		private string _HOL_DESC;
		private string _HOL_STATUS;
		private System.DateTime _HOL_REGDATE;
		private string _HOL_REGUSER;
        private decimal _HOL_TYPE;


        /// <summary>
        /// HOL_ID and HOL_TYPE are cast to DECIMAL so the row carries the same type as the decimal
        /// properties. The column order here matches the Build signature.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT CAST(HOL_ID AS DECIMAL) HOL_ID,HOL_DATE,HOL_DESC,HOL_STATUS,HOL_REGDATE,HOL_REGUSER,Cast(HOL_TYPE as decimal)HOL_TYPE FROM HOLIDAYS WHERE HOL_ID = >>HOL_ID";

        public Holidays(decimal pHOL_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYCONSTRUCTOR);
            // The name added to Fields matches the >>HOL_ID marker in the query, so the id is
            // bound as a parameter.
            cmd.Fields.Add("HOL_ID", pHOL_ID);
            DataRow r = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(r);
        }

        public Holidays()
        {
            
        }

        public Holidays(decimal pHol_id, System.DateTime pHol_date, string pHol_desc, string pHol_status, System.DateTime pHol_regdate, string pHol_reguser, decimal pHol_type)
        {
            Build(pHol_id, pHol_date, pHol_desc, pHol_status, pHol_regdate, pHol_reguser, pHol_type);
        }

        /// <summary>
        /// Unlike HandicapTypes.Build, every parameter is strongly typed, so DBNull values cannot
        /// be passed in and no null checks are made.
        /// </summary>
        public void Build(decimal pHol_id, System.DateTime pHol_date, string pHol_desc, string pHol_status, System.DateTime pHol_regdate, string pHol_reguser, decimal pHol_type)
		{
            HOL_ID = pHol_id;
            HOL_DATE = pHol_date;
            HOL_DESC = pHol_desc;
            HOL_STATUS = pHol_status;
            HOL_REGDATE = pHol_regdate;
            HOL_REGUSER = pHol_reguser;
            HOL_TYPE = pHol_type;
            // The array order must follow QUERYCONSTRUCTOR's columns, with HOL_TYPE last.
            BuildRow(Row, new object[] { pHol_id, pHol_date, pHol_desc, pHol_status, pHol_regdate, pHol_reguser, pHol_type });
		}

        public void Add()
        {
            try
            {
                // NextValue replaces any id already set on the instance, and the instance keeps
                // the new id so a later Update targets the inserted row.
                this.HOL_ID = DataBase.Max.NextValue("HOLIDAYS", "HOL_ID");
                InsertCommand cmd = new InsertCommand("HOLIDAYS");
                cmd.Fields.Add("HOL_ID", HOL_ID);
                cmd.Fields.Add("HOL_DATE", HOL_DATE);
                cmd.Fields.Add("HOL_TYPE", HOL_TYPE);
                cmd.Fields.Add("HOL_DESC", HOL_DESC);
                cmd.Fields.Add("HOL_STATUS", HOL_STATUS);
                cmd.Fields.Add("HOL_REGDATE", HOL_REGDATE);
                cmd.Fields.Add("HOL_REGUSER", HOL_REGUSER);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir um Feriado", ex);
            }
        }

        /// <summary>
        /// Overwrites every non-key column, HOL_REGDATE and HOL_REGUSER included, with this
        /// object's current values.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand cmd = new UpdateCommand("HOLIDAYS");
                cmd.Fields.Add("HOL_DATE", HOL_DATE);
                cmd.Fields.Add("HOL_TYPE", HOL_TYPE);
                cmd.Fields.Add("HOL_DESC", HOL_DESC);
                cmd.Fields.Add("HOL_STATUS", HOL_STATUS);
                cmd.Fields.Add("HOL_REGDATE", HOL_REGDATE);
                cmd.Fields.Add("HOL_REGUSER", HOL_REGUSER);
                // <<HOL_ID is bound by the matching name in Conditions, so only the row with this
                // object's id is changed.
                cmd.Condition = "WHERE HOL_ID = <<HOL_ID";
                cmd.Conditions.Add("HOL_ID", HOL_ID);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Feriado", ex);
            }
        }
		#endregion

		#region Properties
        [PropertyDetails ("Id", VarType.Integer), Required(), PrimaryKey(), Attributes.ReadOnly(), Attributes.ReadOnly(), Hidden(false, false, true)]
		public decimal HOL_ID
		{
			get	{ return _HOL_ID; }
			set	{ _HOL_ID = value; }
		}

        [PropertyDetails("Data do feriado", VarType.DateTime, 0, InterfaceType.Date), Required()]
		public System.DateTime HOL_DATE
		{
			get{ return _HOL_DATE; }
			set{ _HOL_DATE = value; }
		}

        [PropertyDetails("Descrição", VarType.String, 30), UniLine(), Required()]
		public string HOL_DESC
		{
			get { return _HOL_DESC; }
			set { _HOL_DESC = value; }
		}

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE"), Required()]
		public string HOL_STATUS
		{
			get { return _HOL_STATUS; }
			set { _HOL_STATUS = value; }
		}

        [PropertyDetails ("Data Registro", VarType.DateTime, 0, InterfaceType.Date), DefaultValue("REGDATE"), Hidden (false, true, true)]
		public System.DateTime HOL_REGDATE
		{
			get{ return _HOL_REGDATE; }
			set{ _HOL_REGDATE = value; }
		}

        [PropertyDetails("Usuário Registro", VarType.String, 20), DefaultValue("REGUSER"), Hidden(false, true, true)]
		public string HOL_REGUSER
		{
			get { return _HOL_REGUSER; }
			set { _HOL_REGUSER = value; }
		}

        /// <summary>
        /// The combo draws its items from HolidayTypesCollection using its HT_DESC and HT_ID
        /// members, which is why the property is a decimal.
        /// </summary>
        [PropertyDetails("Tipo de Feriado", VarType.Integer, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.HolidayTypesCollection", "HT_DESC", "HT_ID")]
        public decimal HOL_TYPE
        {
            get { return _HOL_TYPE; }
            set { _HOL_TYPE = value; }
        }

        #endregion
    }
}
