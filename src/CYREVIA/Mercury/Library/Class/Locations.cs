/*
 * Maps one row of the LOCATIONS table onto this object and writes it back. The code-only
 * constructor selects the row and hands it to the base class's ReflectRow. The five-value
 * constructor goes through Build, which sets both the properties and Row. Add inserts all five
 * columns, and Update rewrites the four non-key columns of the row with the same LOC_CODE. Every
 * database call here runs on a newly created database rather than a caller's transaction. Add and
 * Update rethrow any failure wrapped in an Exception with a fixed Portuguese message.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    
    /// <summary>
    /// Location codes, at most 5 characters, keyed by LOC_CODE. The attributes drive how the
    /// generic screens render and edit each field.
    /// </summary>
    [Serializable]
    [ClassDetails("Localização")]
    public sealed class Locations : CYREVIA.Mercury.Library.Base.Object
    {
	
        /// <summary>
        /// The &gt;&gt;LOC_CODE marker is bound by the field of the same name added to the
        /// command's Fields in the loading constructor.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT LOC_CODE,LOC_DESC,LOC_STATUS,LOC_REGDATE,LOC_REGUSER FROM LOCATIONS WHERE LOC_CODE = >>LOC_CODE";

        private string _LOC_CODE;
        private string _LOC_DESC;
        private string _LOC_STATUS;
        private DateTime _LOC_REGDATE;
        private string _LOC_REGUSER;

        /// <summary>
        /// Loads one location by code into this instance.
        /// </summary>
        public Locations(string pLoc_code)
        {
            CYREVIA.Framework.DataBase.SelectCommand command = new CYREVIA.Framework.DataBase.SelectCommand(QUERYCONSTRUCTOR);
            command.Fields.Add("LOC_CODE", pLoc_code);
            // The row is read on a newly created database, not inside any caller's transaction.
            DataRow dr = command.ReturnDataRow(DataBase.Instance.CreateDatabase());
            base.ReflectRow(dr);
        }

        public Locations(string pLoc_code, string pLoc_desc, string pLoc_status, DateTime pLoc_regdate, string pLoc_reguser)
        {
            this.Build(pLoc_code, pLoc_desc, pLoc_status, pLoc_regdate, pLoc_reguser);
        }

        /// <summary>
        /// Sets the properties and also the backing Row, so field access and Row-based access stay
        /// in step.
        /// </summary>
        public void Build(string pLoc_code, string pLoc_desc, string loc_status, DateTime loc_regdate, string loc_reguser)
        {
            this.LOC_CODE = pLoc_code;
            this.LOC_DESC = pLoc_desc;
            this.LOC_STATUS = loc_status;
            this.LOC_REGDATE = loc_regdate;
            this.LOC_REGUSER = loc_reguser;

            // BuildRow receives the values in the same order as the columns of QUERYCONSTRUCTOR:
            // code, description, status, date, user.
            base.BuildRow(this.Row, pLoc_code, pLoc_desc, loc_status, loc_regdate, loc_reguser);
        }

        /// <summary>
        /// Inserts with the registration date and user already set on this instance; nothing is
        /// stamped here.
        /// </summary>
        public void Add()
        {
            try
            {
                // No transaction is involved: Execute receives a newly created database, so this
                // insert cannot be grouped with other writes.
                InsertCommand insert = new InsertCommand("LOCATIONS");
                insert.Fields.Add("LOC_CODE", this.LOC_CODE);
                insert.Fields.Add("LOC_DESC", this.LOC_DESC);                
                insert.Fields.Add("LOC_STATUS", this.LOC_STATUS);
                insert.Fields.Add("LOC_REGDATE", this.LOC_REGDATE);
                insert.Fields.Add("LOC_REGUSER", this.LOC_REGUSER);
                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure from building or executing the insert surfaces as this wrapper, with
                // the cause kept as the inner exception.
                throw new Exception("Erro ao inserir", ex);
            }
        }
        /// <summary>
        /// LOC_CODE is only the key and is never changed by an update.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand update = new UpdateCommand("LOCATIONS");
                update.Fields.Add("LOC_DESC", this.LOC_DESC);                
                update.Fields.Add("LOC_STATUS", this.LOC_STATUS);
                update.Fields.Add("LOC_REGDATE", this.LOC_REGDATE);
                update.Fields.Add("LOC_REGUSER", this.LOC_REGUSER);

                // The <<LOC_CODE marker is bound from Conditions, not Fields, so the key appears
                // only in the WHERE clause and never among the updated columns.
                update.Condition = "WHERE LOC_CODE = <<LOC_CODE";
                update.Conditions.Add("LOC_CODE", this.LOC_CODE);
                update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// The length 5 given here is the one the class summary refers to, and PrimaryKey marks the
        /// property the UPDATE matches on.
        /// </summary>
        [PropertyDetails("Id", VarType.String, 5)]
        [Hidden(false, false, true)]
        [PrimaryKey]
        [ReadOnly]
        public string LOC_CODE
        {
            get { return _LOC_CODE; }
            set { _LOC_CODE = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        public string LOC_DESC
        {
            get { return _LOC_DESC; }
            set { _LOC_DESC = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LOC_STATUS
        {
            get { return _LOC_STATUS; }
            set { _LOC_STATUS = value; }
        }

        [System.ComponentModel.DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), Hidden(false, true, true)]
        public DateTime LOC_REGDATE
        {
            get { return _LOC_REGDATE; }
            set { _LOC_REGDATE = value; }
        }

        [System.ComponentModel.DefaultValue("REGUSER"), PropertyDetails("Usuário", VarType.String, 20), Hidden(false, true, true)]
        public string LOC_REGUSER
        {
            get { return _LOC_REGUSER; }
            set { _LOC_REGUSER = value; }
        }
    }
}
