/*
 * Maps one MASTERAPPLICATIONS row onto five properties and writes it back. The id constructor runs
 * a single SELECT and hands the row to ReflectRow. The five-value constructor and Build fill both
 * the properties and the base Row. Add takes a new MA_ID from Max before inserting, which replaces
 * any id set earlier. Update keys on the current MA_ID and rewrites the other four columns. Both
 * wrap any failure in a new Exception and keep the cause as InnerException.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe de representação da tabela MASTERAPPLICATIONS
    /// </summary>
    [Serializable]
    [ClassDetails("Aplicação Master")]
    public sealed class MasterApplications : Library.Base.Object
    {
        private decimal _MA_ID;
        private string _MA_DESC;
        private string _MA_STATUS;
        private DateTime _MA_REGDATE;
        private string _MA_REGUSER;
        /// <summary>
        /// The &gt;&gt;MA_ID token pairs by name with the "MA_ID" entry that the id constructor
        /// adds to Fields.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT MA_ID,MA_DESC,MA_STATUS,MA_REGDATE,MA_REGUSER FROM MASTERAPPLICATIONS WHERE MA_ID = >>MA_ID";
       
        public MasterApplications(decimal pMa_id)
        {
            SelectCommand CommandGet = new SelectCommand(QUERYCONSTRUCTOR);
            CommandGet.Fields.Add("MA_ID", pMa_id);
            // Each operation gets its own database object from DataBase.Instance.CreateDatabase;
            // Add and Update follow the same pattern.
            DataRow RowGet = CommandGet.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(RowGet);
        }
        public MasterApplications(decimal pMa_id, string pMa_desc, string pMa_status, DateTime pMa_regdate, string pMa_reguser)
        {
            Build(pMa_id, pMa_desc, pMa_status, pMa_regdate, pMa_reguser);
        }
        public MasterApplications()
        {
        }
        public void Build(decimal pMa_id, string pMa_desc, string pMa_status, DateTime pMa_regdate, string pMa_reguser)
        {
            this.MA_ID = pMa_id;
            this.MA_DESC = pMa_desc;
            this.MA_STATUS = pMa_status;
            this.MA_REGDATE = pMa_regdate;
            this.MA_REGUSER = pMa_reguser;
            // BuildRow is given the same five values as the properties, so the base Row and the
            // properties hold the same data.
            BuildRow(Row, pMa_id, pMa_desc, pMa_status, pMa_regdate, pMa_reguser);
        }
        public void Add()
        {

            try
            {
                // The id is overwritten here, so a caller cannot choose MA_ID; after Add returns,
                // MA_ID holds the value that was inserted.
                this.MA_ID = Max.NextValue("MASTERAPPLICATIONS", "MA_ID");
            
                InsertCommand CommandInsert = new InsertCommand("MASTERAPPLICATIONS");
			    CommandInsert.Fields.Add("MA_ID",this.MA_ID);
			    CommandInsert.Fields.Add("MA_DESC",this.MA_DESC);
			    CommandInsert.Fields.Add("MA_STATUS",this.MA_STATUS);
			    CommandInsert.Fields.Add("MA_REGDATE",this.MA_REGDATE);
			    CommandInsert.Fields.Add("MA_REGUSER",this.MA_REGUSER);
			    CommandInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The message is fixed text, so the database error is found only in
                // InnerException.
                throw new Exception($"Erro ao inserir uma Aplicação Principal", ex);
            }
        }
        public void Update()
        {
            try
            {
                UpdateCommand CommandUpdate = new UpdateCommand("MASTERAPPLICATIONS");            
                CommandUpdate.Fields.Add("MA_DESC",this.MA_DESC);
                CommandUpdate.Fields.Add("MA_STATUS",this.MA_STATUS);
                CommandUpdate.Fields.Add("MA_REGDATE",this.MA_REGDATE);
                CommandUpdate.Fields.Add("MA_REGUSER",this.MA_REGUSER);
                // The condition token <<MA_ID is matched by name to the Conditions entry below.
                // MA_ID is not among the updated Fields, so the key itself never changes.
                CommandUpdate.Condition="WHERE MA_ID = <<MA_ID";
                CommandUpdate.Conditions.Add("MA_ID",this.MA_ID);            
                CommandUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao atualizar uma Aplicação Principal", ex);
            }
            
        }

		/// <summary>
        /// Propriedade relacionada ao campo MA_ID
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(true, true, true)]
        [PrimaryKey()]
        [Library.Attributes.ReadOnly()]
        public decimal MA_ID
        {
            get { return this._MA_ID; }
            set { this._MA_ID = value; }
        }
        /// <summary>
        /// Propriedade relacionada ao campo MA_DESC
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 30)]
        [Required()]
        [UniLine()]
        public string MA_DESC
        {
            get { return this._MA_DESC; }
            set { this._MA_DESC = value; }
        }
        /// <summary>
        /// Propriedade relacionada ao campo MA_STATUS
        /// </summary>
        [PropertyDetails("Status", VarType.String, 2,  InterfaceType.ComboBox ,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        [Required()]
        public string MA_STATUS
        {
            get { return this._MA_STATUS; }
            set { this._MA_STATUS = value; }
        }
        /// <summary>
        /// Propriedade relacionada ao campo MA_REGDATE
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime,0,InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [Required()]
        public DateTime MA_REGDATE
        {
            // The DefaultValue attribute above carries the text "REGDATE", not a date. Until
            // something assigns it, the backing field holds DateTime.MinValue.
            get { return this._MA_REGDATE; }
            set { this._MA_REGDATE = value; }
        }
        /// <summary>
        /// Propriedade relacionada ao campo MA_REGUSER
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [Required()]
        public string MA_REGUSER
        {
            get { return this._MA_REGUSER; }
            set { this._MA_REGUSER = value; }
        }
    }
}
