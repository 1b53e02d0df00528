#region Usings

using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.Caching;

using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    #region SubRegion

    /// <summary>
    /// Descrição principal do objeto
    /// </summary>
    /// 
    [Serializable]
    [ClassDetails("Sub Regiões")]
    public sealed class SubRegion : Base.Object
    {
        #region Class Declarations

        /// <summary>
        /// The &gt;&gt;SUBREG_ID marker is filled by the parameter of that name added in the
        /// constructor.
        /// </summary>
        private const string QUERYSELECTSUBREGION = @"SELECT SUBREG_ID,SUBREG_DESC,SUBREG_STATUS,SUBREG_REGDATE,SUBREG_REGUSER FROM SUBREGION WHERE SUBREG_ID = >>SUBREG_ID";

        #endregion

        #region Determine do objeto
        private decimal _SUBREG_ID;
        private string _SUBREG_DESC, _SUBREG_STATUS;
        private DateTime _SUBREG_REGDATE;
        private string _SUBREG_REGUSER;
        #endregion

        #region Construtoras da Classe

        /// <summary>
        /// Inicializador da classe com dados do banco
        /// </summary>
        public SubRegion(decimal pSubreg_id)
        {
            // Cria a instrução para recuperar a sub região
            SelectCommand cmd = new SelectCommand(QUERYSELECTSUBREGION );

            // Define os parâmetros do objeto que será recuperado
            cmd.Fields.Add("SUBREG_ID", pSubreg_id);

            // Executa o comando com os dados para recuperar a sub região
            DataRow OpRow = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Carrega os valores da sub região com a linha recuperada do banco de dados
            ReflectRow(OpRow);
        }

        /// <summary>
        /// Carrega os detalhes da classe
        /// </summary>
        public SubRegion(decimal pSubreg_id, string pSubreg_desc, string pSubreg_status, DateTime pSubreg_regdate, string pSubreg_reguser)
        {
          // The values arrive in the column order of QUERYSELECTSUBREGION.
          Build( pSubreg_id,  pSubreg_desc,  pSubreg_status,  pSubreg_regdate,  pSubreg_reguser);
        }

        /// <summary>
        /// Construtor vazio
        /// </summary>
        public SubRegion()
        {
        }

        #endregion

        #region Métodos da Classe
        /// <summary>
        /// Carrega os detalhes da classe
        /// </summary>
        public void Build(decimal pSubreg_id, string pSubreg_desc, string pSubreg_status, DateTime pSubreg_regdate, string pSubreg_reguser)
        {
            SUBREG_ID = pSubreg_id;
            // The parameters are typed as strings, so DBNull cannot reach here. Unlike
            // StatisticalGroups.Build there is no mapping to an empty string, and a null stays
            // null.
            SUBREG_DESC = pSubreg_desc;
            SUBREG_STATUS = pSubreg_status;
            SUBREG_REGDATE = pSubreg_regdate;
            SUBREG_REGUSER = pSubreg_reguser;

            // The row receives the same values that were just stored in the properties.
            BuildRow(Row, new object[] {pSubreg_id, pSubreg_desc, pSubreg_status, pSubreg_regdate, pSubreg_reguser});
        }

        /// <summary>
        /// Grava os dados no banco de dados
        /// </summary>
        public void Add()
        {
            // The id comes from DataBase.Max.NextValue before the insert and stays on the object
            // even if the insert fails. An id set by the caller is replaced.
            try
            {
                // Recupera o próximo código
                SUBREG_ID = DataBase.Max.NextValue("SUBREGION", "SUBREG_ID");

                // Cria a instrução para salvar os dados no banco de dados
                InsertCommand cmd = new InsertCommand("SUBREGION");
                
                // Define a lista de campos que serão gravados
                cmd.Fields.Add("SUBREG_ID",SUBREG_ID, ItemType.Number);
                cmd.Fields.Add("SUBREG_DESC",SUBREG_DESC);
                cmd.Fields.Add("SUBREG_STATUS",SUBREG_STATUS);
                // Only the id and the date are sent with an ItemType. Description, status and user
                // go without one.
                cmd.Fields.Add("SUBREG_REGDATE",SUBREG_REGDATE, ItemType.Date);
                cmd.Fields.Add("SUBREG_REGUSER",SUBREG_REGUSER);

                // Executa o comando com os dados do objeto
                cmd.Execute(DataBase.Instance.CreateDatabase());	
            }
            catch (Exception err)
            {
                // The original failure is kept as the inner exception of the CYREVIAException.
                throw new CYREVIAException("Erro ao atualizar", err);	
            }
        }

        /// <summary>
        /// Grava os dados no banco de dados
        /// </summary>
        public void Update()
        {
            try
            {

                // Cria a instrução para salvar os dados no banco de dados
                UpdateCommand cmd = new UpdateCommand("SUBREGION");

                // Define a lista de campos que serão gravados
                cmd.Fields.Add("SUBREG_DESC",SUBREG_DESC);
                // Status and registration data are rewritten along with the description. The id
                // appears only in the condition, so it is never changed here.
                cmd.Fields.Add("SUBREG_STATUS",SUBREG_STATUS);
                cmd.Fields.Add("SUBREG_REGDATE",SUBREG_REGDATE, ItemType.Date);
                cmd.Fields.Add("SUBREG_REGUSER",SUBREG_REGUSER);

                // Define a condição para atualizar um único registro da tabela
                cmd.Condition = "WHERE SUBREG_ID = <<SUBREG_ID";
                cmd.Conditions.Add("SUBREG_ID", SUBREG_ID, ItemType.Number);	// Este campo de busca será substituído na string acima

                // Executa o comando com os dados do objeto
                cmd.Execute(DataBase.Instance.CreateDatabase());	
            }
            catch (Exception err)
            {
                throw new CYREVIAException("Erro ao inserir", err);
            }
        }
        #endregion

        #region Propriedades da Classe

        /// <summary>
        /// código da sub região
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal), PrimaryKey, Attributes.ReadOnly()]
        [Hidden(false, false, true)]
        public decimal SUBREG_ID
        {
            // Marked as primary key and read-only. Within this class only Build and Add assign it.
            get {return _SUBREG_ID;}
            set {_SUBREG_ID = value;}
        }

        /// <summary>
        /// Descrição da sub região
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 30), Required()]
        public string SUBREG_DESC
        {
            // The interface limits the description to 30 characters.
            get {return _SUBREG_DESC;}
            set {_SUBREG_DESC = value;}
        }

        /// <summary>
        /// Status do registro
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE"), Required()]
        public string SUBREG_STATUS
        {
            get {return _SUBREG_STATUS;}
            set {_SUBREG_STATUS = value;}
        }

        /// <summary>
        /// Data que o usuário cadastrou o registro
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date), DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime SUBREG_REGDATE
        {
            get {return _SUBREG_REGDATE;}
            set {_SUBREG_REGDATE = value;}
        }

        /// <summary>
        /// Usuário que cadastrou o registro
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 15), DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string SUBREG_REGUSER
        {
            // Limited to 15 characters, shorter than the 20 allowed for SG_REGUSER.
            get {return _SUBREG_REGUSER;}
            set {_SUBREG_REGUSER = value;}
        }
        #endregion
    }
    #endregion
}

#region Namespace Collection

namespace CYREVIA.Mercury.Library.Collections
{
    #region SubRegionCollection
    
    /// <summary>
    /// Uma coleção de SubRegionCollection
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class SubRegionCollection : CollectionBase 
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SubRegionCollection() : base() {}

        /// <summary>
        /// Initializes a new instance pela página selecionada.
        /// </summary>
        public SubRegionCollection(int Page, int NumberofRegs, string Filter) : base (typeof(CYREVIA.Mercury.Library.Class.SubRegion), NumberofRegs, Page, 
            "SELECT SUBREG_ID,SUBREG_DESC,SUBREG_STATUS,SUBREG_REGDATE,SUBREG_REGUSER FROM SUBREGION " + Filter){}

        /// <summary>
        /// Initializes a new instance pass all returned by query
        /// </summary>
        public SubRegionCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.SubRegion), 1000, 1,
            "SELECT SUBREG_ID,SUBREG_DESC,SUBREG_STATUS,SUBREG_REGDATE,SUBREG_REGUSER FROM SUBREGION "
             + ((All)?" ":"WHERE SUBREG_STATUS = 'A'") 
             + " ORDER BY SUBREG_DESC " ){}
        #endregion
    }
    #endregion
}
#endregion
