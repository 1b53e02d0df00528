/*
 * Maps one row of the REASONTYPES table to an object. A row can be loaded by RT_ID, built from
 * values in memory, inserted under a newly drawn RT_ID, or updated in place. Loading runs
 * QUERYCONSTRUCTOR with the id bound to its >>RT_ID placeholder and passes the fetched row to the
 * base class's ReflectRow. Build sets the fields and also mirrors the values into the base Row
 * through BuildRow. Add and Update each run on a database from Instance.CreateDatabase rather than
 * a shared transaction.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable, ClassDetails("Tipo de Razão")]
    public sealed class ReasonTypes : Base.Object
    {
        /// <summary>
        /// The &gt;&gt;RT_ID placeholder is bound by name from the Fields entry added in the id
        /// constructor, so the two names must stay identical.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT RT_ID,RT_DESC,RT_STATUS,RT_REGDATE,RT_REGUSER FROM REASONTYPES WHERE RT_ID = >>RT_ID";

        private decimal _RT_ID;
        private string _RT_DESC;
        private string _RT_STATUS;
        private DateTime _RT_REGDATE;
        private string _RT_REGUSER;

        public ReasonTypes(decimal pRT_ID, string pRT_DESC, string pRT_STATUS, DateTime pRT_REGDATE, string pRT_REGUSER)
        {
            Build(pRT_ID, pRT_DESC, pRT_STATUS, pRT_REGDATE, pRT_REGUSER);
        }
		
        public ReasonTypes(decimal pRT_ID)
        {
	        SelectCommand cCommand = new SelectCommand(QUERYCONSTRUCTOR);
            cCommand.Fields.Add("RT_ID", pRT_ID);
            DataRow dr = cCommand.ReturnDataRow(Instance.CreateDatabase());

	        ReflectRow(dr);
        }
		
		/// <summary>
		/// Leaves every field at its default (0, null, DateTime.MinValue) until properties or Build
		/// set them.
		/// </summary>
		public ReasonTypes()
		{}

        /// <summary>
        /// Keeps two copies in step, the private fields and the base Row via BuildRow, so a new
        /// column added here must be passed to both.
        /// </summary>
        public void Build(decimal pRT_ID, string pRT_DESC, string pRT_STATUS, DateTime RT_REGDATE, string RT_REGUSER)
        {
            _RT_ID = pRT_ID;
            _RT_DESC = pRT_DESC;
            _RT_STATUS = pRT_STATUS;
            _RT_REGDATE = RT_REGDATE;
            _RT_REGUSER = RT_REGUSER;
            BuildRow(Row, pRT_ID, pRT_DESC, pRT_STATUS, RT_REGDATE, RT_REGUSER);
        }

        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(true, false, true)]
        public decimal RT_ID
        {
            set { _RT_ID = value; }
            get { return _RT_ID; }
        }

        [Required()]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string RT_DESC
        {
            set { _RT_DESC = value; }
            get { return _RT_DESC; }
        }

        [Required()]
        [PropertyDetails("Status", VarType.String, 2, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RT_STATUS
        {
            set { _RT_STATUS = value; }
            get { return _RT_STATUS; }
        }

        /// <summary>
        /// The default is the marker string REGDATE, not a DateTime value.
        /// </summary>
        [Required()]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(true, true, true)]
        public DateTime RT_REGDATE
        {
            set { _RT_REGDATE = value; }
            get { return _RT_REGDATE; }
        }

        [Required()]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(true, true, true)]
        public string RT_REGUSER
        {
            set { _RT_REGUSER = value; }
            get { return _RT_REGUSER; }
        }
        
		public void Add()
        {
            try
            {
                // Overwrites any RT_ID the caller set, so an id given to the constructor or Build
                // is not the one inserted; after Add the property holds the value drawn from
                // Max.NextValue.
                RT_ID = Library.DataBase.Max.NextValue("REASONTYPES", "RT_ID");

                InsertCommand cCommand = new InsertCommand("REASONTYPES");
                cCommand.Fields.Add("RT_ID", RT_ID);
                cCommand.Fields.Add("RT_DESC", RT_DESC);
                cCommand.Fields.Add("RT_STATUS", RT_STATUS);
                cCommand.Fields.Add("RT_REGDATE", RT_REGDATE);
                cCommand.Fields.Add("RT_REGUSER", RT_REGUSER);
                cCommand.Execute(Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                // Wraps any failure, including one from NextValue, and keeps the original as the
                // inner exception.
                throw new Exception("Erro ao inserir", e);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand cCommand = new UpdateCommand("REASONTYPES");
                cCommand.Fields.Add("RT_DESC", RT_DESC);
                cCommand.Fields.Add("RT_STATUS", RT_STATUS);
                cCommand.Fields.Add("RT_REGDATE", RT_REGDATE);
                cCommand.Fields.Add("RT_REGUSER", RT_REGUSER);
                // RT_ID appears only in the condition, so Update rewrites the other four columns
                // of the row matching the current id and never changes the key.
                cCommand.Condition = "WHERE RT_ID = <<RT_ID";
                cCommand.Conditions.Add("RT_ID", RT_ID);
                cCommand.Execute(Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao atualizar", e);
            }
        }
    }
}
