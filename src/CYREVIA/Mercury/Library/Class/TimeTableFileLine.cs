#region Using Directives

using System;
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
    /// Classe de TimeTableFileLine
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Timetablefileline ")]
    public sealed class TimeTableFileLine : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constants

        /// <summary>
        /// Enumerador de consultas em TimeTableFileLine
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Grid para listagem em TimeTableFileLine
            /// </summary>
            FillGrid
        }
        
        /// <summary>
        /// Public copy of the line grid query; keep it identical to QUERY_FillGrid.
        /// </summary>
        public const string CONST_FillGrid = @"SELECT TTF_ID, TTFL_LINENUMBER, TTFL_DESC, TTFL_STATUS
                                                        FROM TIMETABLEFILELINE 
                                                        WHERE TTF_ID = >>TTF_ID ORDER BY TTFL_LINENUMBER";
        /// <summary>
        /// Lines come back in file order through TTFL_LINENUMBER.
        /// </summary>
        private const string QUERY_FillGrid = @"SELECT TTF_ID, TTFL_LINENUMBER, TTFL_DESC, TTFL_STATUS
                                                        FROM TIMETABLEFILELINE 
                                                        WHERE TTF_ID = >>TTF_ID ORDER BY TTFL_LINENUMBER";
        /// <summary>
        /// Query Construtor para TimeTableFileLine
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT TTF_ID,TTFL_LINENUMBER,TTFL_DESC,TTFL_STATUS FROM TIMETABLEFILELINE WHERE TTF_ID = >>TTF_ID";
        
        #endregion
        
        #region Atributos

        /// <summary>
        /// Descrição do campo TTF_ID.
        /// </summary>
        private decimal _TTF_ID;
        /// <summary>
        /// Descrição do campo TTFL_LINENUMBER.
        /// </summary>
        private decimal _TTFL_LINENUMBER;
        /// <summary>
        /// Descrição do campo TTFL_DESC.
        /// </summary>
        private string _TTFL_DESC;
        /// <summary>
        /// Descrição do campo TTFL_STATUS.
        /// </summary>
        private string _TTFL_STATUS;
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor que inicializar a classe TimeTableFileLine pelo Ttf_id
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        public TimeTableFileLine(decimal pTtf_id)
        {
            SelectCommand lCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lCommand.Fields.Add("TTF_ID", pTtf_id, ItemType.Decimal);
            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Fields not returned by the query stay at their type defaults.
            this.ReflectRow(lRow);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        /// <param name="pTtfl_linenumber">Valor do campo Ttfl_linenumber</param>
        /// <param name="pTtfl_desc">Valor do campo Ttfl_desc</param>
        /// <param name="pTtfl_status">Valor do campo Ttfl_status</param>
        public TimeTableFileLine(decimal pTtf_id,decimal pTtfl_linenumber,string pTtfl_desc,string pTtfl_status)
        {
            this.Build(pTtf_id, pTtfl_linenumber, pTtfl_desc, pTtfl_status);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos de acordo com a linha passada como parametro
        /// </summary>
        /// <param name="pTtf_id">Valor do campo Ttf_id</param>
        /// <param name="pTtfl_linenumber">Valor do campo Ttfl_linenumber</param>
        /// <param name="pTtfl_desc">Valor do campo Ttfl_desc</param>
        /// <param name="pTtfl_status">Valor do campo Ttfl_status</param>
        public void Build(decimal pTtf_id,decimal pTtfl_linenumber,string pTtfl_desc,string pTtfl_status)
        {
            this.TTF_ID = pTtf_id;
            this.TTFL_LINENUMBER = pTtfl_linenumber;
            this.TTFL_DESC = pTtfl_desc;
            this.TTFL_STATUS = pTtfl_status;
            
            // Row gets the untruncated description; only Add cuts it to 120 characters.
            this.BuildRow(this.Row, pTtf_id, pTtfl_linenumber, pTtfl_desc, pTtfl_status );

        }

        /// <summary>
        /// Construtor padrão 
        /// </summary>
        public TimeTableFileLine() { }


        #endregion

        #region Métodos

        /// <summary>
        /// Adiciona um novo registro na tabela TIMETABLEFILELINE
        /// </summary>
        /// <param name="pTransaction">Transação utilizada na inclusão</param>
        public void Add(Transaction pTransaction)
        {
            // A null transaction means this call owns one and commits it itself.
            bool lNotTransaction = pTransaction == null;
            try
            {
                if (lNotTransaction)
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                InsertCommand lCommand = new InsertCommand("TIMETABLEFILELINE");
                lCommand.Fields.Add("TTF_ID", this.TTF_ID, ItemType.Decimal);
                lCommand.Fields.Add("TTFL_LINENUMBER", this.TTFL_LINENUMBER, ItemType.Decimal);
                // Matches the 120-character limit on TTFL_DESC; a 150-character text stores its
                // first 120. A null description throws here and is wrapped below.
                if (this.TTFL_DESC.Length > 120)
                    lCommand.Fields.Add("TTFL_DESC", this.TTFL_DESC.Substring(0, 120), ItemType.String);
                else
                    lCommand.Fields.Add("TTFL_DESC", this.TTFL_DESC, ItemType.String);
                lCommand.Fields.Add("TTFL_STATUS", this.TTFL_STATUS, ItemType.String);
                lCommand.Execute(pTransaction);

                // A caller's transaction is left open for the caller to commit with the file's
                // other lines.
                if (lNotTransaction)
                    pTransaction.Commit();

            }
            catch (Exception ex)
            {
                // Only a locally created transaction is rolled back; the caller handles its own.
                if (lNotTransaction)
                    pTransaction.Rollback();
                throw new Exception("Erro ao inserir na tabela TIMETABLEFILELINE", ex);
            }
        }
        #endregion

        #region Propriedades
        
        /// <summary>
        /// Descrição do campo TTF_ID.
        /// </summary>
        
        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [ReadOnly()]
        [Hidden(false, false, true)]
        public decimal TTF_ID
        {
            get { return this._TTF_ID;}
            set { this._TTF_ID = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTFL_LINENUMBER.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTFL_LINENUMBER
        {
            get { return this._TTFL_LINENUMBER;}
            set { this._TTFL_LINENUMBER = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTFL_DESC.
        /// </summary>
        
        [PropertyDetails("Descrição", VarType.String, 120)]
        public string TTFL_DESC
        {
            get { return this._TTFL_DESC;}
            set { this._TTFL_DESC = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTFL_STATUS.
        /// </summary>
        
        [PropertyDetails("Status", VarType.String, 01, InterfaceType.ComboBox, typeof(BaseStatusCollection), "DESC", "CODE")]
        public string TTFL_STATUS
        {
            get { return this._TTFL_STATUS;}
            set { this._TTFL_STATUS = value; }
        }
        #endregion
    }
}
