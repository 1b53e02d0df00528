using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que representa um objeto do tipo "Tipos de Aprovação".
    /// </summary>
    [Serializable()]
    [ClassDetails("Tipos de Aprovação")]
    public sealed class ApprovationTypes : Base.Object
    {
        #region Fields
        /// <summary>
        /// Looks up one approval type by its text code.
        /// </summary>
        private const string QUERYAPPROVATIONTYPES = "SELECT APT_ID,APT_DESC FROM APPROVATIONTYPES WHERE APT_ID = >>APT_ID ";

        private string _APT_ID;
        private string _APT_DESC;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Inicializa um novo Approvationtypes.
        /// </summary>
        /// <param name="pApt_id"></param>
        public ApprovationTypes(string pApt_id)
        {
            SelectCommand cmd = new SelectCommand(QUERYAPPROVATIONTYPES);
            // The code is upper-cased before the lookup, so the match does not depend on the
            // caller's case.
            cmd.Fields.Add("APT_ID", pApt_id.ToUpper(),ItemType.Text);
            DataRow row = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // If no row is found, the fields stay null instead of an exception being raised.
            if (row != null)
                ReflectRow(row);
        }

        /// <summary>
        /// Inicializa um novo Approvationtypes já preenchido.
        /// </summary>
        /// <param name="pApt_id"></param>
        /// <param name="pApt_desc"></param>
        public ApprovationTypes(object pApt_id, string pApt_desc)
        {
            Build(pApt_id, pApt_desc);
        }

        /// <summary>
        /// Inicializa um novo Approvationtypes.
        /// </summary>
        public ApprovationTypes()
        {

        }
        #endregion
        #region Methods

        /// <summary>
        /// Método que inicializa os atributos do objeto com os dados informados.
        /// </summary>
        /// <param name="pApt_id"></param>
        /// <param name="pApt_desc"></param>
        public void Build(object pApt_id, string pApt_desc)
        {
            // Calling ToString on a null pApt_id throws NullReferenceException.
            this.APT_ID = pApt_id.ToString();
            this.APT_DESC = pApt_desc;
            this.BuildRow(this.Row, new object[] { pApt_id, pApt_desc });
        }

        #endregion

        #region Function's
        /// <summary>
        /// Método para adicionar um objeto do tipo ApprovationTypes no banco de dados
        /// </summary>
        public void Add()
        {
            try
            {
                // The duplicate check and the insert run against the same database object.
                CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();
                SelectCommand command = new SelectCommand("SELECT COUNT(1) FROM APPROVATIONTYPES WHERE APT_ID = >>APT_ID");
                command.Fields.Add("APT_ID", this.APT_ID, ItemType.Text);
                int qtd = System.Convert.ToInt32(command.ReturnScalar(db));
                // A code that already exists is refused before the insert is attempted.
                if (qtd > 0)
                {
                    throw new Exception(@"Já existe um Tipo de Aprovação com o Id informado.");
                }
                InsertCommand insertCommand = new InsertCommand("APPROVATIONTYPES");
                insertCommand.Fields.Add("APT_ID", this.APT_ID, ItemType.Text);
                insertCommand.Fields.Add("APT_DESC", this.APT_DESC, ItemType.Text);

                insertCommand.Execute(db);
            }
            catch (Exception e)
            {
                throw e;
            }
            
        }

        /// <summary>
        /// Changes only the description. APT_ID is the key and is never updated.
        /// </summary>
        public void Update()
        {
           try
           {
                UpdateCommand command = new UpdateCommand("APPROVATIONTYPES");
                command.Fields.Add("APT_DESC", this.APT_DESC, ItemType.Text);
                command.Conditions.Add("APT_ID", this.APT_ID, ItemType.Text);
                // The condition placeholder must match the name added to Conditions.
                command.Condition = " WHERE APT_ID = <<APT_ID";
                command.Execute(DataBase.Instance.CreateDatabase());
           }
           catch (Exception e)
           {
               throw new CYREVIAException("Erro ao atualizar um tipo de aprovação",e);
           }
        }

        #endregion

        #region Properties

        /// <summary>
        /// APROVATIONTYPES - APT_ID
        /// </summary>
        [PrimaryKey]
        [Required]
        [Hidden(false, true, false)]
        [PropertyDetails("Id", VarType.Decimal, 2)]
        public string APT_ID
        {
            get { return _APT_ID; }
            set { _APT_ID = value; }
        }

        /// <summary>
        /// APROVATIONTYPES - APT_DESC
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 50)]
        [Required]
        public string APT_DESC
        {
            get { return _APT_DESC; }
            set { _APT_DESC = value; }
        }
        #endregion

        public enum SelectType
        {
            PopulateCombo
        }
        /// <summary>
        /// Comando SQL para exibição de dados em combobox
        /// </summary>
        public const string CONST_PopulateCombo = "SELECT APT_ID,APT_DESC FROM APPROVATIONTYPES";
        /// <summary>
        /// Comando SQL para exibição de dados em combobox
        /// </summary>
        private const string QUERY_PopulateCombo = "SELECT APT_ID,APT_DESC FROM APPROVATIONTYPES";
    }
}
