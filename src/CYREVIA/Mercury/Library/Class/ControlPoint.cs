/*
 * Maps one row of the CONTROLPOINT table, with attributes describing each column's caption, type,
 * length, combo source, validation and visibility. A row is read by id through ReflectRow, or
 * filled through Build, which sets the properties and also writes the raw values into the
 * inherited Row. Add takes a new key from Max.NextValue and inserts all eight columns. Update
 * rewrites every other column of the row whose CP_ID matches.
 */
using System;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Pontos de Controle")]
    public sealed class ControlPoint : Base.Object
    {
        /// <summary>
        /// Primary key marked hidden and read-only. Add overwrites any value set here with a newly
        /// generated one.
        /// </summary>
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey()]
        [Attributes.ReadOnly()]
        public decimal CP_ID {
            get { return _CP_ID; }
            set { _CP_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        public string CP_DESC {
            get { return _CP_DESC; }
            set { _CP_DESC = value; }
        }

        /// <summary>
        /// The combo lists a ControlPointTypesCollection using CPT_DESC and CPT_ID, the columns
        /// that ControlPointTypes exposes.
        /// </summary>
        [PropertyDetails("Tipos de Pontos de Controle", VarType.Decimal, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ControlPointTypesCollection", "CPT_DESC", "CPT_ID")]
        public decimal CPT_ID {
            get { return _CPT_ID; }
            set { _CPT_ID = value; }
        }

        [PropertyDetails("Barreira", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.GpsBarriersCollection", "GB_LONGDESC", "GB_ID")]
        public decimal GB_ID
        {
            get { return _GB_ID; }
            set { _GB_ID = value; }
        }

        /// <summary>
        /// Allows 0 to 999999999 as a double. The 0 that Build stores for a DBNull value falls
        /// inside that range.
        /// </summary>
        [RangesValidator("Apenas número", ValidationDataType.Double, "0", "999999999")]
        [PropertyDetails("Número Externo", VarType.Decimal, 10)]
        public decimal CP_EXTNBR {
            get { return _CP_EXTNBR; }
            set { _CP_EXTNBR = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CP_STATUS {
            get { return _CP_STATUS; }
            set { _CP_STATUS = value; }
        }

        /// <summary>
        /// This is System.ComponentModel's DefaultValue holding the string REGDATE, not a DateTime.
        /// CP_REGUSER uses the same pattern with REGUSER.
        /// </summary>
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime CP_REGDATE {
            get { return _CP_REGDATE; }
            set { _CP_REGDATE = value; }
        }

        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string CP_REGUSER {
            get { return _CP_REGUSER; }
            set { _CP_REGUSER = value; }
        }

        #region Funções do Dataset

        /// <summary>
        /// Função do construtor
        /// </summary>
        /// <param name="cp_id">ControlPoint</param>
        /// 
        private const string QUERYCONSTRUCTOR = "SELECT CP_ID,CP_DESC,CPT_ID,GB_ID,CP_EXTNBR,CP_STATUS,CP_REGDATE,CP_REGUSER FROM CONTROLPOINT WHERE CP_ID = >>CP_ID";
        /// <summary>
        /// Binds the id to the &gt;&gt;CP_ID token with no ItemType, fetches the matching row and
        /// passes it to ReflectRow.
        /// </summary>
        public ControlPoint(decimal cp_id)
        {
          
                SelectCommand Query = new SelectCommand(QUERYCONSTRUCTOR);
                Query.Fields.Add("CP_ID", cp_id);
                DataRow Row = Query.ReturnDataRow(DataBase.Instance.CreateDatabase());                
                ReflectRow(Row);
           
        }

        /// <summary>
        /// Used when the caller sets properties or calls Build before Add.
        /// </summary>
        public ControlPoint()
        {
        }

        /// <summary>
        /// Construtor de preenchimento completo
        /// </summary>
        public ControlPoint(decimal cp_id, string cp_desc, decimal cpt_id, decimal gb_id, object cp_extnbr, string cp_status, DateTime cp_regdate, string cp_reguser)
        {
            // cp_extnbr is typed object so that a DBNull read from the database can be passed
            // through.
            Build(cp_id, cp_desc, cpt_id, gb_id, cp_extnbr, cp_status, cp_regdate, cp_reguser);
        }

        /// <summary>
        /// Função para preencher o objeto
        /// </summary>
        public void Build(decimal cp_id, string cp_desc, decimal cpt_id, decimal gb_id, object cp_extnbr, string cp_status, DateTime cp_regdate, string cp_reguser)
        {
            CP_ID = cp_id;
            CP_DESC = cp_desc;
            CPT_ID = cpt_id;
            GB_ID = gb_id;
            // DBNull becomes 0, and any other value goes through Convert.ToDecimal, so the string
            // "42" becomes 42m. The row below still receives the raw cp_extnbr, so it may hold
            // DBNull while the property holds 0.
            CP_EXTNBR = ((cp_extnbr == System.DBNull.Value)) ? 0 : Convert.ToDecimal(cp_extnbr);
            CP_STATUS = cp_status;
            CP_REGDATE = cp_regdate;
            CP_REGUSER = cp_reguser;
            //Preenche o Dataset
            BuildRow(Row, new object[] { 
				cp_id,
				cp_desc,
				cpt_id,
				gb_id,
				cp_extnbr,
				cp_status,
				cp_regdate,
				cp_reguser
			});
        }

        /// <summary>
        /// Função para Inserir um Registro na Base de Dados
        /// </summary>
        public void Add()
        {
            try
            {
                // The key is written to CP_ID before the insert. After success the object holds
                // its new id. If the insert fails, CP_ID keeps the generated value anyway.
                CP_ID = Library.DataBase.Max.NextValue("CONTROLPOINT", "CP_ID");

                // Inserts all eight columns from the current property values, not from Row.
                InsertCommand Insert = new InsertCommand("CONTROLPOINT");
                Insert.Fields.Add("CP_ID", this.CP_ID);
                Insert.Fields.Add("CP_DESC", this.CP_DESC);
                Insert.Fields.Add("CPT_ID", this.CPT_ID);
                Insert.Fields.Add("GB_ID", this.GB_ID);
                Insert.Fields.Add("CP_EXTNBR", this.CP_EXTNBR);
                Insert.Fields.Add("CP_STATUS", this.CP_STATUS);
                Insert.Fields.Add("CP_REGDATE", this.CP_REGDATE);
                Insert.Fields.Add("CP_REGUSER", this.CP_REGUSER);
                Insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including one from NextValue, is rethrown with the original as its
                // inner exception.
                throw new Exception("Erro ao Inserir", ex);
            }
        }

        /// <summary>
        /// Função para Atualizar um Registro
        /// </summary>
        public void Update()
        {
            try
            {
                // CP_ID is not in the SET list and is used only as the condition. The <<CP_ID
                // token in Condition is bound through Conditions, not Fields.
                UpdateCommand Update = new UpdateCommand("CONTROLPOINT");
                Update.Fields.Add("CP_DESC", this.CP_DESC);
                Update.Fields.Add("CPT_ID", this.CPT_ID);
                Update.Fields.Add("GB_ID", this.GB_ID);
                Update.Fields.Add("CP_EXTNBR", this.CP_EXTNBR);
                Update.Fields.Add("CP_STATUS", this.CP_STATUS);
                Update.Fields.Add("CP_REGDATE", this.CP_REGDATE);
                Update.Fields.Add("CP_REGUSER", this.CP_REGUSER);
                Update.Condition = "WHERE CP_ID = <<CP_ID";
                Update.Conditions.Add("CP_ID", this.CP_ID);
                Update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// These are the backing fields for the attributed properties above.
        /// </summary>
        private decimal _CP_ID;
        private string _CP_DESC;
        private decimal _CPT_ID;
        private decimal _GB_ID;
        private decimal _CP_EXTNBR;
        private string _CP_STATUS;
        private DateTime _CP_REGDATE;
        private string _CP_REGUSER;
        #endregion
    }

}
