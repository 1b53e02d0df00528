#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.Web;

using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe de TimeTableFile
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Timetablefile ")]
    public sealed class TimeTableFile : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constants

        /// <summary>
        /// Enumerador de consultas em TimeTableFile
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Grid para listagem em TimeTableFile
            /// </summary>
            FillGrid
        }
        
        /// <summary>
        /// Public copy of the grid query, kept identical to QUERY_FillGrid; change both together.
        /// </summary>
        public const string CONST_FillGrid = @"SELECT TTF_ID, TTF_NAME, TTF_SIZE, 
                                                        TTF_TYPE, TTF_VERSION, TTF_REGDATE,
                                                        TTF_REGUSER, TTF_STATUS
                                                    FROM TIMETABLEFILE 
                                                    ORDER BY TTF_ID DESC";
        /// <summary>
        /// Newest files first because TTF_ID grows with each insert.
        /// </summary>
        private const string QUERY_FillGrid = @"SELECT TTF_ID, TTF_NAME, TTF_SIZE, 
                                                        TTF_TYPE, TTF_VERSION, TTF_REGDATE,
                                                        TTF_REGUSER, TTF_STATUS
                                                    FROM TIMETABLEFILE 
                                                    ORDER BY TTF_ID DESC";
        /// <summary>
        /// Query Construtor para TimeTableFile
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT TTF_ID,TTF_NAME,TTF_SIZE,TTF_HASH,TTF_TYPE,TTF_VERSION,TTF_REGDATE,TTF_REGUSER,TTF_STATUS FROM TIMETABLEFILE WHERE TTF_ID = >>TTF_ID";
        
        #endregion
        
        #region Atributos

        /// <summary>
        /// Descrição do campo TTF_ID.
        /// </summary>
        private decimal _TTF_ID;
        /// <summary>
        /// Descrição do campo TTF_NAME.
        /// </summary>
        private string _TTF_NAME;
        /// <summary>
        /// Descrição do campo TTF_SIZE.
        /// </summary>
        private decimal _TTF_SIZE;
        /// <summary>
        /// Descrição do campo TTF_HASH.
        /// </summary>
        private string _TTF_HASH;
        /// <summary>
        /// Descrição do campo TTF_TYPE.
        /// </summary>
        private decimal _TTF_TYPE;
        /// <summary>
        /// Descrição do campo TTF_VERSION.
        /// </summary>
        private decimal _TTF_VERSION;
        /// <summary>
        /// Descrição do campo TTF_REGDATE.
        /// </summary>
        private DateTime _TTF_REGDATE;
        /// <summary>
        /// Descrição do campo TTF_REGUSER.
        /// </summary>
        private string _TTF_REGUSER;
        /// <summary>
        /// Descrição do campo TTF_STATUS.
        /// </summary>
        private string _TTF_STATUS;
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor que inicializar a classe TimeTableFile pelo Ttf_id
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        public TimeTableFile(decimal pTtf_id)
        {
            // Loads one file record by its id.
            SelectCommand lCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lCommand.Fields.Add("TTF_ID", pTtf_id, ItemType.Decimal);
            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Columns missing from the query keep their type defaults after ReflectRow.
            this.ReflectRow(lRow);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        /// <param name="pTtf_name">Valor do campo Ttf_name</param>
        /// <param name="pTtf_size">Valor do campo Ttf_size</param>
        /// <param name="pTtf_hash">Valor do campo Ttf_hash</param>
        /// <param name="pTtf_type">Valor do campo Ttf_type</param>
        /// <param name="pTtf_version">Valor do campo Ttf_version</param>
        /// <param name="pTtf_regdate">Valor do campo Ttf_regdate</param>
        /// <param name="pTtf_reguser">Valor do campo Ttf_reguser</param>
        /// <param name="pTtf_status">Valor do campo Ttf_status</param>
        public TimeTableFile(decimal pTtf_id,string pTtf_name,decimal pTtf_size,string pTtf_hash,decimal pTtf_type,decimal pTtf_version,DateTime pTtf_regdate,string pTtf_reguser,string pTtf_status)
        {
            // Delegates to Build so fields and Row are filled the same way everywhere.
            this.Build(pTtf_id, pTtf_name, pTtf_size, pTtf_hash, pTtf_type, pTtf_version, pTtf_regdate, pTtf_reguser, pTtf_status);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos de acordo com a linha passada como parametro
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        /// <param name="pTtf_name">Valor do campo Ttf_name</param>
        /// <param name="pTtf_size">Valor do campo Ttf_size</param>
        /// <param name="pTtf_hash">Valor do campo Ttf_hash</param>
        /// <param name="pTtf_type">Valor do campo Ttf_type</param>
        /// <param name="pTtf_version">Valor do campo Ttf_version</param>
        /// <param name="pTtf_regdate">Valor do campo Ttf_regdate</param>
        /// <param name="pTtf_reguser">Valor do campo Ttf_reguser</param>
        /// <param name="pTtf_status">Valor do campo Ttf_status</param>
        public void Build(decimal pTtf_id,string pTtf_name,decimal pTtf_size,string pTtf_hash,decimal pTtf_type,decimal pTtf_version,DateTime pTtf_regdate,string pTtf_reguser,string pTtf_status)
        {
            this.TTF_ID = pTtf_id;
            this.TTF_NAME = pTtf_name;
            this.TTF_SIZE = pTtf_size;
            this.TTF_HASH = pTtf_hash;
            this.TTF_TYPE = pTtf_type;
            this.TTF_VERSION = pTtf_version;
            // The registration date passed here is kept in memory only; Add writes the current
            // time instead.
            this.TTF_REGDATE = pTtf_regdate;
            this.TTF_REGUSER = pTtf_reguser;
            this.TTF_STATUS = pTtf_status;
            
            // Row receives the same raw values so grid or binding code reading Row matches the
            // fields.
            this.BuildRow(this.Row, pTtf_id, pTtf_name, pTtf_size, pTtf_hash, pTtf_type, pTtf_version, pTtf_regdate, pTtf_reguser, pTtf_status );

        }

        /// <summary>
        /// Construtor padrão 
        /// </summary>
        public TimeTableFile() { }


        #endregion

        #region Métodos

        /// <summary>
        /// Insere objeto em TIMETABLEFILE
        /// </summary>
        public void Add()
        {
            try
            {
                // The next TTF_ID is taken from the table maximum outside any transaction, so two
                // concurrent Add calls can get the same id and one insert then fails.
                this._TTF_ID = DataBase.Max.NextValue("TIMETABLEFILE", "TTF_ID");

                var lCommand = new InsertCommand("TIMETABLEFILE");
                lCommand.Fields.Add("TTF_ID", this.TTF_ID, ItemType.Decimal);
                lCommand.Fields.Add("TTF_NAME", this.TTF_NAME, ItemType.String);
                lCommand.Fields.Add("TTF_SIZE", this.TTF_SIZE, ItemType.Decimal);
                lCommand.Fields.Add("TTF_HASH", this.TTF_HASH, ItemType.String);
                lCommand.Fields.Add("TTF_TYPE", this.TTF_TYPE, ItemType.Decimal);
                lCommand.Fields.Add("TTF_VERSION", this.TTF_VERSION, ItemType.Decimal);
                // The insert always stamps the server clock time, so TTF_REGDATE on the object is
                // not what is stored and is not refreshed after Add.
                lCommand.Fields.Add("TTF_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("TTF_REGUSER", this.TTF_REGUSER, ItemType.String);
                lCommand.Fields.Add("TTF_STATUS", this.TTF_STATUS, ItemType.String);
                // Runs on its own connection with no transaction; a file and its lines are not
                // saved atomically.
                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original error is kept as the inner exception for diagnosis.
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao inserir um registro na tabela de TimeTableFile", ex);
            }
        }
        #endregion

        #region Propriedades
        
        /// <summary>
        /// Descrição do campo TTF_ID.
        /// </summary>
        
        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Attributes.ReadOnly()]
        [Hidden(false, false, true)]
        public decimal TTF_ID
        {
            get { return this._TTF_ID;}
            set { this._TTF_ID = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_NAME.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 256)]
        public string TTF_NAME
        {
            get { return this._TTF_NAME;}
            set { this._TTF_NAME = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_SIZE.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTF_SIZE
        {
            get { return this._TTF_SIZE;}
            set { this._TTF_SIZE = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_HASH.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 64)]
        public string TTF_HASH
        {
            get { return this._TTF_HASH;}
            set { this._TTF_HASH = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_TYPE.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTF_TYPE
        {
            get { return this._TTF_TYPE;}
            set { this._TTF_TYPE = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_VERSION.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTF_VERSION
        {
            get { return this._TTF_VERSION;}
            set { this._TTF_VERSION = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_REGDATE.
        /// </summary>
        
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        public DateTime TTF_REGDATE
        {
            get { return this._TTF_REGDATE;}
            set { this._TTF_REGDATE = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_REGUSER.
        /// </summary>
        
        [PropertyDetails("Usuário", VarType.String, 40)]
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        public string TTF_REGUSER
        {
            get { return this._TTF_REGUSER;}
            set { this._TTF_REGUSER = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTF_STATUS.
        /// </summary>
        
        [PropertyDetails("Status", VarType.String, 01, InterfaceType.ComboBox, typeof(BaseStatusCollection), "DESC", "CODE")]
        public string TTF_STATUS
        {
            get { return this._TTF_STATUS;}
            set { this._TTF_STATUS = value; }
        }
        #endregion
    }
}
