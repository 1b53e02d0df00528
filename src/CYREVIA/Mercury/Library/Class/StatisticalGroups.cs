#region Usings

using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.Caching;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;

using System.Data.OracleClient;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    #region StatisticalGroups

    /// <summary>
    /// Descrição principal do objeto
    /// </summary>
    ///
    [Serializable]
    [Attributes.CrossReference("Empresa", "AddProvider", "GetProvider", "GetBoundProvider")]
    [Attributes.CrossReference("Condições", "AddConditions", "GetConditions", "GetBoundConditions")]
    [ClassDetails("Grupos Estatísticos")]
    public sealed class StatisticalGroups : Base.Object
    {
        #region Class Declarations

        /// <summary>
        /// Each &gt;&gt;NAME marker is filled by the parameter of the same name, so the names added
        /// to a command must match these markers exactly.
        /// </summary>
        private const string QUERYSELECTSTATISTICALGROUPS = @"SELECT SG_ID,SG_DESC,SG_DESCSHORT,SG_SORTORDER,SG_STATUS,SG_REGDATE,SG_REGUSER FROM STATISTICALGROUPS WHERE SG_ID = >>SG_ID";
        /// <summary>
        /// This statement and the next remove every link of one group, while the two after them
        /// remove a single pair: group plus condition, or group plus provider.
        /// </summary>
        private const string DELETEQUERYSTATGROUPSXCONDITIONS = @"DELETE FROM STATGROUPSXCONDITIONS WHERE SG_ID = >>SG_ID";
        private const string DELETEQUERYTRANSPORTPROVIDERSXSTATGROUPS = @"DELETE FROM TRANSPORTPROVIDERSXSTATGROUPS WHERE SG_ID = >>SG_ID";
        private const string DELETEQUERYSTATGROUPSXCONDITION = @"DELETE FROM STATGROUPSXCONDITIONS WHERE SG_ID = >>SG_ID AND SGC_ID = >>SGC_ID";
        private const string DELETEQUERYTRANSPORTPROVIDERXSTATGROUP = @"DELETE FROM TRANSPORTPROVIDERSXSTATGROUPS WHERE SG_ID = >>SG_ID AND TP_ID = >>TP_ID";


        #endregion

        #region Determine do objeto
        private decimal _SG_ID;
        private string _SG_DESC, _SG_DESCSHORT, _SG_SORTORDER, _SG_STATUS;
        private DateTime _SG_REGDATE;
        private string _SG_REGUSER;
        #endregion

        #region Construtoras da Classe

        /// <summary>
        /// Inicializador da classe com dados do banco
        /// </summary>
        public StatisticalGroups(decimal pSg_id)
        {
            // Cria a instrução para recuperar o grupo estatístico
            SelectCommand cmd = new SelectCommand(QUERYSELECTSTATISTICALGROUPS);

            // Define os parâmetros do objeto que será recuperado
            cmd.Fields.Add("SG_ID", pSg_id, ItemType.Number);

            // Executa o comando com os dados para recuperar o grupo estatístico
            DataRow OpRow = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Carrega os valores do grupo estatístico com a linha recuperada do banco de dados
            ReflectRow(OpRow);
        }

        /// <summary>
        /// Carrega os detalhes da classe
        /// </summary>
        public StatisticalGroups(decimal pSg_id, object pSg_desc, object pSg_descshort, object pSg_sortorder, string pSg_status, DateTime pSg_regdate, string pSg_reguser)
        {
          // The values arrive in the column order of QUERYSELECTSTATISTICALGROUPS. Description,
          // short description and order are objects because the row may hold DBNull in those
          // columns.
          Build( pSg_id,  pSg_desc,  pSg_descshort, pSg_sortorder,  pSg_status,  pSg_regdate,  pSg_reguser);
        }

        /// <summary>
        /// Construtor vazio
        /// </summary>
        public StatisticalGroups()
        {
        }

        #endregion

        #region Métodos da Classe
        /// <summary>
        /// Carrega os detalhes da classe
        /// </summary>
        public void Build(decimal pSg_id, object pSg_desc, object pSg_descshort, object pSg_sortorder, string pSg_status, DateTime pSg_regdate, string pSg_reguser)
        {
            SG_ID = pSg_id;
            // DBNull becomes an empty string here, but a plain null reference is not checked and
            // throws on ToString.
            SG_DESC = (pSg_desc == DBNull.Value) ? "" : pSg_desc.ToString();
            SG_DESCSHORT = (pSg_descshort == DBNull.Value) ? "" : pSg_descshort.ToString();
            SG_SORTORDER = (pSg_sortorder == DBNull.Value) ? "" : pSg_sortorder.ToString();
            // Status, date and user are stored as given, without the DBNull mapping used above.
            SG_STATUS = pSg_status;
            SG_REGDATE = pSg_regdate;
            SG_REGUSER = pSg_reguser;

            // The row receives the raw values, DBNull included, so it can differ from the
            // properties, which hold an empty string instead.
            BuildRow(Row, new object[] {pSg_id, pSg_desc, pSg_descshort, pSg_sortorder, pSg_status, pSg_regdate, pSg_reguser});
        }

        /// <summary>
        /// Grava os dados no banco de dados
        /// </summary>
        public void Add()
        {
            // The new id is assigned before the insert and stays on the object even if the insert
            // fails. Any id the caller set is replaced.
            try
            {
                // Recupera o próximo código
                SG_ID = DataBase.Max.NextValue("STATISTICALGROUPS", "SG_ID");

                // Cria a instrução para salvar os dados no banco de dados
                InsertCommand cmd = new InsertCommand("STATISTICALGROUPS");

                // Define a lista de campos que serão gravados
                cmd.Fields.Add("SG_ID",SG_ID, ItemType.Number);
                cmd.Fields.Add("SG_DESC",SG_DESC);
                cmd.Fields.Add("SG_DESCSHORT",SG_DESCSHORT);
                // The order is held as a string but sent as a number. After Build it is an empty
                // string when the column was null.
                cmd.Fields.Add("SG_SORTORDER", SG_SORTORDER, ItemType.Number);
                cmd.Fields.Add("SG_STATUS",SG_STATUS);
                cmd.Fields.Add("SG_REGDATE",SG_REGDATE, ItemType.Date);
                cmd.Fields.Add("SG_REGUSER",SG_REGUSER);

                // Executa o comando com os dados do objeto
                cmd.Execute(DataBase.Instance.CreateDatabase());	
            }
            catch (Exception err)
            {
                // The original failure is kept as the inner exception.
                throw new Exception("Erro ao atualizar um Grupo Estatístico", err);
            }
        }

        /// <summary>
        /// Grava os dados no banco de dados
        /// </summary>
        public void Update()
        {
            // Every editable column is rewritten, including registration date and user, so those
            // must hold the intended values before calling.
            try
            {

                // Cria a instrução para salvar os dados no banco de dados
                UpdateCommand cmd = new UpdateCommand("STATISTICALGROUPS");

                // Define a lista de campos que serão gravados
                cmd.Fields.Add("SG_DESC",SG_DESC);
                cmd.Fields.Add("SG_DESCSHORT",SG_DESCSHORT);
                cmd.Fields.Add("SG_SORTORDER", SG_SORTORDER, ItemType.Number);
                cmd.Fields.Add("SG_STATUS",SG_STATUS);
                cmd.Fields.Add("SG_REGDATE",SG_REGDATE, ItemType.Date);
                cmd.Fields.Add("SG_REGUSER",SG_REGUSER);

                // Define a condição para atualizar um único registro da tabela
                cmd.Condition = "WHERE SG_ID = <<SG_ID";
                cmd.Conditions.Add("SG_ID", SG_ID, ItemType.Number);	// Este campo de busca será substituído na string acima

                // Executa o comando com os dados do objeto
                cmd.Execute(DataBase.Instance.CreateDatabase());	
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao inserir um Grupo Estatístico", err);
            }
        }       
        #endregion

        #region Conditions

        /// <summary>
        /// Associa as condições ao grupo estatístico
        /// </summary>
        public void AddConditions(CrossReferenceCollection coll)
        {
            // cria o objeto de transação
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Counts the inserted links. It only ensures that the clearing delete runs once,
                // right before the first insert.
                int id = 0;

                // The group id comes from each item's MASTERID, not from this object's SG_ID. An
                // empty collection commits with no changes.
                foreach(CrossReference cr in coll)
                {	
                    decimal gd_codigo = cr.ID;
                    decimal us_codigo = cr.MASTERID;
                    bool delete = cr.DELETE;

                    if(!delete)
                    {
                        // Once any item is kept, the call becomes a replacement. All links of that
                        // item's group are deleted before the first insert, so removals listed
                        // earlier are already covered. Example: links 1,2,3 and items keep 2,
                        // delete 3, keep 4 leave links 2 and 4.
                        if(id == 0)
                        {
                            // Deleta todos os registros
                            SqlQuery query = new SqlQuery(trans, DELETEQUERYSTATGROUPSXCONDITIONS);

                            // Define a condição para atualizar um único registro da tabela
                            query.AddParameter("SG_ID", us_codigo);	// Este campo de busca será substituído na string acima

                            // Executa o comando
                            query.ExecuteNonQuery();
                        }

                        // Cria uma instrução
                        InsertCommand cmd = new InsertCommand("STATGROUPSXCONDITIONS");	
                        cmd.Fields.Add("SG_ID", us_codigo, ItemType.Number);				 
                        cmd.Fields.Add("SGC_ID", gd_codigo, ItemType.Number);				
                        cmd.Execute(trans);

                        id += 1;
                    }
                    else
                    {
                        // Deleta o registro
                        SqlQuery query = new SqlQuery(trans, DELETEQUERYSTATGROUPSXCONDITION);

                        // Define a condição para atualizar um único registro da tabela
                        query.AddParameter("SG_ID", us_codigo);	// Este campo de busca será substituído na string acima
                        query.AddParameter("SGC_ID", gd_codigo);

                        // Executa o comando
                        query.ExecuteNonQuery();
                    }
                }
                
                // Nothing is committed until every item is processed, so a failure on any item
                // also undoes the clearing delete.
                trans.Commit();
            }
            catch(Exception ex)
            {
                // Undoes everything done in this call before the error is passed on.
                trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Recupera a lista de condições disponíveis para associar
        /// </summary>
        public IObject[] GetConditions()
        {
            // Only active conditions are offered, sorted by description.
            return List(typeof(CrossReferenceList), @"SELECT SGC_ID,SGC_DESC FROM STATGROUPSCONDITIONS WHERE SGC_STATUS = 'A' ORDER BY SGC_DESC");
        }

        /// <summary>
        /// Recupera a lista de condições associadas ao grupo estatístico
        /// </summary>
        public IObject[] GetBoundConditions(decimal pSG_ID)
        {
            // The join lists only links whose condition still exists and is active. pSG_ID is
            // written directly into the SQL text.
            return List(typeof(CrossReferenceList), @"SELECT STATX.SGC_ID,STAT.SGC_DESC FROM STATGROUPSCONDITIONS STAT JOIN STATGROUPSXCONDITIONS STATX ON STAT.SGC_ID = STATX.SGC_ID "
                                                           + @" WHERE SG_ID = " + pSG_ID + @" and SGC_STATUS = 'A' ORDER BY SGC_DESC");
        }

        #endregion

        #region Provider

        /// <summary>
        /// Associa as transportadoras ao grupo estatístico
        /// </summary>
        public void AddProvider(CrossReferenceCollection coll)
        {
            // cria o objeto de transação
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int id = 0;

                foreach(CrossReference cr in coll)
                {	
                    decimal tp_id = cr.ID;
                    // As with conditions, the group id comes from the item's MASTERID, not from
                    // this object.
                    decimal sg_id = cr.MASTERID;
                    bool delete = cr.DELETE;

                    if(!delete)
                    {
                        // Same replacement rule as AddConditions: the first kept item clears every
                        // provider link of its group before its own insert.
                        if(id == 0)
                        {
                            // Deleta todos os registros
                            SqlQuery query = new SqlQuery(trans, DELETEQUERYTRANSPORTPROVIDERSXSTATGROUPS);

                            // Define a condição para atualizar um único registro da tabela
                            query.AddParameter("SG_ID", sg_id);	// Este campo de busca será substituído na string acima

                            // Executa o comando
                            query.ExecuteNonQuery();
                        }

                        // Cria uma instrução
                        InsertCommand cmd = new InsertCommand("TRANSPORTPROVIDERSXSTATGROUPS");	
                        cmd.Fields.Add("SG_ID", sg_id, ItemType.Number);				 
                        cmd.Fields.Add("TP_ID", tp_id, ItemType.Number);				
                        cmd.Execute(trans);

                        id += 1;
                    }
                    else
                    {
                        // Deleta o registro
                        SqlQuery query = new SqlQuery(trans, DELETEQUERYTRANSPORTPROVIDERXSTATGROUP);

                        // Define a condição para atualizar um único registro da tabela
                        query.AddParameter("SG_ID", sg_id);	// Este campo de busca será substituído na string acima
                        query.AddParameter("TP_ID", tp_id);

                        // Executa o comando
                        query.ExecuteNonQuery();
                    }
                }
                
                // A single commit covers all deletes and inserts, so either the whole list applies
                // or none of it does.
                trans.Commit();
            }
            catch(Exception ex)
            {
                trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Recupera a lista de transportadoras disponíveis para associar
        /// </summary>
        public IObject[] GetProvider()
        {
            // Only active providers are offered, sorted by description.
            return List(typeof(CrossReferenceList), @"SELECT TP_ID,TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_DESC");
        }

        /// <summary>
        /// Recupera a lista de transportadoras associadas ao grupo estatístico
        /// </summary>
        public IObject[] GetBoundProvider(decimal pSG_ID)
        {
            // Unlike GetBoundConditions, this has no status filter, so an inactive provider still
            // appears once it is linked.
            return List(typeof(CrossReferenceList), @"SELECT TPXS.TP_ID,TP_DESC FROM TRANSPORTPROVIDERSXSTATGROUPS TPXS JOIN TRANSPORTPROVIDERS TP ON TPXS.TP_ID = TP.TP_ID "
                + @" WHERE SG_ID = " + pSG_ID + @" ORDER BY TP_DESC");
        }

        #endregion

        #region Propriedades da Classe

        /// <summary>
        /// Identificador do grupo estatístico
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, 0), PrimaryKey, Required, Hidden(false, false, true), HiddenDataGrid(false)]
        public decimal SG_ID
        {
            get {return _SG_ID;}
            set {_SG_ID = value;}
        }

        /// <summary>
        /// Descrição do grupo de estatísticas
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 50), Required(true)]
        public string SG_DESC
        {
            get {return _SG_DESC;}
            set {_SG_DESC = value;}
        }
 
        /// <summary>
        /// Descrição básica do grupo de estatísticas
        /// </summary>
        [PropertyDetails("Descrição Básica", VarType.String, 12)]
        public string SG_DESCSHORT
        {
            get {return _SG_DESCSHORT;}
            set {_SG_DESCSHORT = value;}
        }
 
        /// <summary>
        ///  Número para ordenar os registros
        /// </summary>
        [PropertyDetails("Ordenação", VarType.Decimal), RangesValidator("O campo Ordenção é numérico", System.Web.UI.WebControls.ValidationDataType.Integer, "0", "999999")]
        public string SG_SORTORDER
        {
            // Declared as decimal for the interface but held as a string. The validator accepts
            // integers from 0 to 999999.
            get {return _SG_SORTORDER;}
            set {_SG_SORTORDER = value;}
        }

        /// <summary>
        /// Status do registro
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE"), Required()]
        public string SG_STATUS
        {
            get {return _SG_STATUS;}
            set {_SG_STATUS = value;}
        }
 
        /// <summary>
        /// Data que o usuário cadastrou o registro
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date), DefaultValue("REGDATE"), Required(), Hidden(false, true, true)]
        public DateTime SG_REGDATE
        {
            get {return _SG_REGDATE;}
            set {_SG_REGDATE = value;}
        }

        /// <summary>
        /// Usuário que cadastrou o registro
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 20), DefaultValue("REGUSER"), Required(), Hidden(false, true, true)]
        public string SG_REGUSER
        {
            get {return _SG_REGUSER;}
            set {_SG_REGUSER = value;}
        }
        #endregion
    }
    #endregion
}

#region Namespace Collection

namespace CYREVIA.Mercury.Library.Collections
{
    #region StatisticalGroupsCollection
    
    /// <summary>
    /// Uma coleção de StatisticalGroupsCollection
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class StatisticalGroupsCollection : CollectionBase 
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public StatisticalGroupsCollection() : base() {}

        /// <summary>
        /// Initializes a new instance pela página selecionada.
        /// </summary>
        public StatisticalGroupsCollection(int Page, int NumberofRegs, string Filter) : base (typeof(CYREVIA.Mercury.Library.Class.StatisticalGroups), NumberofRegs, Page, 
            @"SELECT SG_ID,SG_DESC,SG_DESCSHORT,SG_SORTORDER,SG_STATUS,SG_REGDATE,SG_REGUSER FROM STATISTICALGROUPS " + Filter){}

        /// <summary>
        /// Initializes a new instance pass all returned by query
        /// </summary>
        public StatisticalGroupsCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.StatisticalGroups),
         @"SELECT SG_ID,SG_DESC,SG_DESCSHORT,SG_SORTORDER,SG_STATUS,SG_REGDATE,SG_REGUSER FROM STATISTICALGROUPS " 
            + ((All)?"":"WHERE SG_STATUS = 'A'")
            +" ORDER BY SG_DESC" ){}
        #endregion
    }
    #endregion
}
#endregion
