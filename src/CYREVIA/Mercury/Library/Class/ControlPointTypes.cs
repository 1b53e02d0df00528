/*
 * Maps one row of CONTROLPOINTTYPES: id, description and a five-character internal code. The id
 * constructor stores the fetched row in the inherited Row and reflects it into the properties.
 * Build sets the three properties and writes the same values into Row. Add inserts the id exactly
 * as the caller set it, with no key generation, and Update rewrites description and code for the
 * matching CPT_ID.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using CYREVIA.Mercury.Library.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Tipos de Pontos de Controle")]
    public sealed class ControlPointTypes : Base.Object
    {
        /// <summary>
        /// Although this is the key, Add does not generate it, so the caller must set a unique
        /// CPT_ID before inserting.
        /// </summary>
        [Attributes.ReadOnly()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [PrimaryKey()]
        public decimal CPT_ID {
            get { return _CPT_ID; }
            set { _CPT_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 30)]
        public string CPT_DESC {
            get { return _CPT_DESC; }
            set { _CPT_DESC = value; }
        }

        /// <summary>
        /// The internal code is limited to 5 characters.
        /// </summary>
        [PropertyDetails("Código Interno", VarType.String, 5)]
        public string CPT_CODE {
            get { return _CPT_CODE; }
            set { _CPT_CODE = value; }
        }

        #region Funções do Dataset

        /// <summary>
        /// Função do construtor
        /// </summary>
        /// <param name="cpt_id">ControlPointTypes</param>
        /// 
        private const string QUERYCONTROLPOINTTYPES = "SELECT CPT_ID,CPT_DESC,CPT_CODE FROM CONTROLPOINTTYPES WHERE CPT_ID = >>CPT_ID";
        /// <summary>
        /// The fetched row is kept in the inherited Row before ReflectRow, so a later Build writes
        /// into that same row.
        /// </summary>
        public ControlPointTypes(decimal cpt_id) {
            
            SelectCommand Query = new SelectCommand(QUERYCONTROLPOINTTYPES);
            Query.Fields.Add("CPT_ID", cpt_id);
            this.Row = Query.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(this.Row);           
        
        }

        /// <summary>
        /// Leaves CPT_ID at 0 and the strings null until set.
        /// </summary>
        public ControlPointTypes()
        {
        }

        /// <summary>
        /// Construtor de preenchimento completo
        /// </summary>
        public ControlPointTypes(decimal cpt_id, string cpt_desc, string cpt_code) {
            // Delegates to Build, so properties and row are filled together.
            Build(cpt_id, cpt_desc, cpt_code);
        }

        /// <summary>
        /// Função para preencher o objeto
        /// </summary>
        public void Build(decimal cpt_id, string cpt_desc, string cpt_code)
        {
            // Properties are set first, then the row gets the values in the same column order as
            // QUERYCONTROLPOINTTYPES.
            CPT_ID = cpt_id;
            CPT_DESC = cpt_desc;
            CPT_CODE = cpt_code;
            //Preenche o Dataset
            BuildRow(Row, new object[] { 
				cpt_id,
				cpt_desc,
				cpt_code
			});
        }

        /// <summary>
        /// Função para Inserir um Registro na Base de Dados
        /// </summary>
        public void Add()
        {
            try
            {
                // Sends CPT_ID, CPT_DESC and CPT_CODE from the current properties, so inserting 0
                // is possible if the id was never set.
                InsertCommand Insert = new InsertCommand("CONTROLPOINTTYPES");
                Insert.Fields.Add("CPT_ID", this.CPT_ID);
                Insert.Fields.Add("CPT_DESC", this.CPT_DESC);
                Insert.Fields.Add("CPT_CODE", this.CPT_CODE);
                Insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Wraps the failure, keeping the original as the inner exception.
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Função para Atualizar um Registro
        /// </summary>
        public void Update()
        {
            try
            {
                // Only description and code are updated, and the key is used as the condition.
                UpdateCommand Update = new UpdateCommand("CONTROLPOINTTYPES");
                Update.Fields.Add("CPT_DESC", this.CPT_DESC);
                Update.Fields.Add("CPT_CODE", this.CPT_CODE);
                // The <<CPT_ID token is filled from Conditions with the current CPT_ID.
                Update.Condition = " WHERE CPT_ID = <<CPT_ID";
                Update.Conditions.Add("CPT_ID", this.CPT_ID);
                Update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }

        #endregion
        #region private variables
        /// <summary>
        /// These are the backing fields for the three attributed properties.
        /// </summary>
        private decimal _CPT_ID;
        private string _CPT_DESC;
        private string _CPT_CODE;
        #endregion
    }
}
