/*
 * Maps one row of the SYSTEMROLES table onto a serializable object and persists it. The attributes
 * on each property describe labels, sizes, key and display settings for code that reads them. The
 * id constructor runs a parameterized SELECT and passes the resulting row to the inherited
 * ReflectRow. The five-argument constructor and Build instead take values from the caller and set
 * both the properties and the inherited Row. Add assigns a fresh id and inserts all five columns,
 * while Update rewrites the four non-key columns of the row matching SR_ID; each call opens its
 * own database from Instance.CreateDatabase.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using InterfaceDataBase = CYREVIA.Framework.DataBase.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Systemroles 
    /// </summary>
    #region ClassDetails de SystemRoles
    [Serializable]
    [ClassDetails("Descrição para Systemroles ")]
	public sealed class SystemRoles: global::CYREVIA.Mercury.Library.Base.Object
	{
        #region Constante de SystemRoles
            //Consulta a lista dos SystemRoles
		    private const string QUERYSYSTEMROLES = "SELECT SR_ID,SR_DESC,SR_STATUS,SR_REGDATE,SR_REGUSER FROM SYSTEMROLES WHERE SR_ID = >>SR_ID";
        #endregion
		#region PropertyDetails de SR_ID
            //Inicialização do objeto Systemroles
		    private decimal _SR_ID;		    
		    #region SR_ID
		        /// <summary>
		        /// SR_ID is the primary key: Add overwrites it with a generated value, and Update
		        /// only uses it in the WHERE condition and never writes it as a column.
		        /// </summary>
		        [PropertyDetails("Id",VarType.Decimal, -1)]
                [HiddenDataGrid(true)] 
                [PrimaryKey] 
                [ReadOnly] 
                [Hidden(false ,false , true)]
		        public  decimal SR_ID
		        {
		            get { return _SR_ID; }
		            set { _SR_ID = value; }
		        }
		    #endregion
		#endregion
		#region PropertyDetails de SR_DESC
            //Inicialização do objeto Systemroles
		    private string _SR_DESC;		    
		    #region SR_DESC
		        [PropertyDetails("Descrição",VarType.String, 50)]
		        public  string SR_DESC
		        {
		            get { return _SR_DESC; }
		            set { _SR_DESC = value; }
		        }
		    #endregion
		#endregion
		#region PropertyDetails de SR_STATUS
            //Inicialização do objeto Systemroles
		    private string _SR_STATUS;		    
		    #region SR_STATUS
		        /// <summary>
		        /// The status is a one-character code, edited through a combo box fed by
		        /// BaseStatusCollection, with the DESC and CODE members named in the attribute.
		        /// </summary>
		        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		        public  string SR_STATUS
		        {
		            get { return _SR_STATUS; }
		            set { _SR_STATUS = value; }
		        }
		    #endregion
		#endregion
		#region PropertyDetails de SR_REGDATE
            //Inicialização do objeto Systemroles
		    private DateTime _SR_REGDATE;		    
		    #region SR_REGDATE
                [global::System.ComponentModel.DefaultValue("REGDATE")] 
		        [PropertyDetails("Data Registro",VarType.DateTime, -1, InterfaceType.Date)]
                [Hidden(false ,true , true)]
		        public  DateTime SR_REGDATE
		        {
		            get { return _SR_REGDATE; }
		            set { _SR_REGDATE = value; }
		        }
		    #endregion
		#endregion
		#region PropertyDetails de SR_REGUSER
            //Inicialização do objeto Systemroles
		    private string _SR_REGUSER;		    
		    #region SR_REGUSER
		        [PropertyDetails("Usuário",VarType.String, 20)]
                [global::System.ComponentModel.DefaultValue("REGUSER")] 
                [Hidden(false ,true , true)]
		        public  string SR_REGUSER
		        {
		            get { return _SR_REGUSER; }
		            set { _SR_REGUSER = value; }
		        }
		    #endregion
		#endregion

		#region Método Construtor
            //Construtor do SystemRoles
            public SystemRoles(decimal pSr_id)
            {
                //Passsar qual a consulta é feita e receber os valores do banco
                InterfaceDataBase _Database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();        
                // The query's SR_ID placeholder is bound by the field added next, whose name must
                // match it; pSr_id selects a single role by its key.
                SelectCommand _CommandSelect = new SelectCommand(QUERYSYSTEMROLES);
                _CommandSelect.Fields.Add("SR_ID",pSr_id);
                // The row is read through a database created only for this lookup, then handed to
                // ReflectRow.
                DataRow _Row = _CommandSelect.ReturnDataRow(_Database);
                ReflectRow(_Row); 
            }
            //Construtor do SystemRoles para a Colletion
            public SystemRoles(decimal pSr_id, string pSr_desc, string pSr_status, DateTime pSr_regdate, string pSr_reguser)
            {
                // Delegating to Build keeps the properties and the base Row filled in one place,
                // so both stay in step when collections create items.
                Build(pSr_id, pSr_desc, pSr_status, pSr_regdate, pSr_reguser);
            }
		    /// <summary>
		    /// Construtor da Classe para o Banco
		    /// </summary>
		    public SystemRoles()
            {           
            }
        #endregion
        #region Métodos da Colletion
            //Preenche o SystemRoles para a Colletion
            public void Build(decimal pSr_id, string pSr_desc, string pSr_status, DateTime pSr_regdate, string pSr_reguser)
            {
            #region Preenche as propriedades
            //Preenche as propriedades das caixas de texto com as respectivas colunas do banco
                SR_ID = pSr_id;
                // The properties are set first and BuildRow then receives the same arguments for
                // this.Row, so a new column must be added to both steps or the two copies diverge.
                SR_DESC = pSr_desc; 
                SR_STATUS = pSr_status; 
                SR_REGDATE = pSr_regdate; 
                SR_REGUSER = pSr_reguser; 
            #endregion
            #region Preenche os campos
            //É passado a coluna por todas as colunas do banco, e não cada uma separa para desenvolver de forma mais rapida
                BuildRow(this.Row,pSr_id, pSr_desc, pSr_status, pSr_regdate, pSr_reguser);
            #endregion
            }
        #endregion

        #region Métodos do Banco
            /// <summary>
		    /// Método Inserir Systemroles
		    /// </summary>
		    public void Add()
            {
                try
                {
                    // The id comes from Max.NextValue for SYSTEMROLES.SR_ID, so any value set
                    // before Add is replaced; if a later step fails, SR_ID still holds the new
                    // value.
                    SR_ID = global::CYREVIA.Mercury.Library.DataBase.Max.NextValue("SYSTEMROLES", "SR_ID");

                    InterfaceDataBase     _Database   = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
                    InsertCommand _CommandInsert = new InsertCommand("SYSTEMROLES");
                    #region Preenche o Insert
                        // Field names must match the column names, and all five columns are
                        // written, including the id just generated.
                        _CommandInsert.Fields.Add("SR_ID",SR_ID);
                    	_CommandInsert.Fields.Add("SR_DESC",SR_DESC);
                    	_CommandInsert.Fields.Add("SR_STATUS",SR_STATUS);
                        _CommandInsert.Fields.Add("SR_REGDATE", SR_REGDATE);
                    	_CommandInsert.Fields.Add("SR_REGUSER",SR_REGUSER);
                     #endregion
                     _CommandInsert.Execute(_Database);
                }
                catch (Exception ex)
                {
                    // Any failure, from id generation, connection or execution, is rethrown as
                    // CYREVIAException with the original exception kept as the inner exception.
                    throw new CYREVIAException("Erro ao inserir Privilégios de Acessos", ex);
                }
            }
            /// <summary>
		    /// Método Atualizar Systemroles
		    /// </summary>
            public void Update()
            {
                try
                {
                    InterfaceDataBase     _Database   = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
                    UpdateCommand _CommandUpdate = new UpdateCommand("SYSTEMROLES");
                     #region Preenche o Update
                        // All four non-key columns are written from the object's current values,
                        // so an object built with the empty constructor and left unfilled writes
                        // nulls and a default DateTime over the stored registration data.
                        _CommandUpdate.Fields.Add("SR_DESC",SR_DESC);
                    	_CommandUpdate.Fields.Add("SR_STATUS",SR_STATUS);
                    	_CommandUpdate.Fields.Add("SR_REGDATE",SR_REGDATE);
                    	_CommandUpdate.Fields.Add("SR_REGUSER",SR_REGUSER);
                    // The key goes through Conditions rather than Fields, so it is bound to the
                    // placeholder in the WHERE text and is not among the updated columns.
                    _CommandUpdate.Condition = "WHERE SR_ID = <<SR_ID";
                        _CommandUpdate.Conditions.Add("SR_ID", SR_ID);
                    #endregion   
			         _CommandUpdate.Execute(_Database);
                }
                catch (Exception ex)
                {   
                    // Failures are wrapped the same way as in Add, with the original exception
                    // kept as the inner exception.
                    throw new CYREVIAException("Erro ao atualizar Privilégios de Acesso", ex);
                }
            }                   
        #endregion
	}
	#endregion
}
