using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using Interfaces = CYREVIA.Mercury.Library.Attributes.InterfaceType;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa métodos para Deposito Identificado
    /// </summary>
    [Serializable]
    [ClassDetails("Log do Deposito Identificado")]
    public sealed class DepositReturnFileslog : Base.Object
    {
        #region Constructors

        
            /// <summary>
            /// The &gt;&gt;DRFL_ID placeholder must match the name of the field added to the select
            /// command, or the key is not bound.
            /// </summary>
            private const string gConstructorQuery = "SELECT DRFL_ID,DRFL_DATE,DFD_ID,DRFL_MESSAGE FROM DEPOSITRETURNFILESLOG WHERE DRFL_ID = >>DRFL_ID";
        

        /// <summary>
        /// Construtor de inicializacao da classe com Chaves.
        /// </summary>
        /// <param name="pDrfl_id">Chave</param>

        public DepositReturnFileslog( decimal pDrfl_id )
        {
            SelectCommand lSelectCommand = new SelectCommand( gConstructorQuery );

            			// Only the key is bound, so at most one log row is expected and ReflectRow
            			// fills the properties from it.
            			lSelectCommand.Fields.Add("DRFL_ID", pDrfl_id, ItemType.Decimal );
			
            System.Data.DataRow lDataRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow( lDataRow );
        }

        /// <summary>
        /// Construtor de inicializacao da classe com Valores.
        /// </summary>
        public DepositReturnFileslog( decimal pDrfl_id, System.DateTime pDrfl_date, decimal pDfd_id, string pDrfl_message)
        {
            // Only fills the object in memory; nothing is written until Add is called.
            this.Build( pDrfl_id, pDrfl_date, pDfd_id, pDrfl_message);
        }

        /// <summary>
        /// Construtor vazio.
        /// </summary>
        public DepositReturnFileslog()
        {
            //Construtor Vazio
        }

        #endregion

        #region Methods

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public void Build( decimal pDrfl_id, System.DateTime pDrfl_date, decimal pDfd_id, string pDrfl_message)
        {
            // The properties are set first, then BuildRow gets the same values in the same order
            // as the columns in gConstructorQuery, so the two stay in step.
            DRFL_ID = pDrfl_id;
            DRFL_DATE = pDrfl_date;
            DFD_ID = pDfd_id;
            DRFL_MESSAGE = pDrfl_message;
            this.BuildRow(this.Row, pDrfl_id, pDrfl_date, pDfd_id, pDrfl_message);
        }

        /// <summary>
        /// Método para adicionar um log
        /// </summary>
        public void Add() {
            try {
                // Any DRFL_ID set by the caller or by Build is overwritten here. The id is taken
                // from the table just before the insert, so it is only as unique as NextValue
                // makes it between this read and the insert.
                this.DRFL_ID = DataBase.Max.NextValue("DEPOSITRETURNFILESLOG", "DRFL_ID");
        		InsertCommand lInsertCommand = new InsertCommand("DEPOSITRETURNFILESLOG");
				lInsertCommand.Fields.Add("DRFL_ID", this.DRFL_ID);
				lInsertCommand.Fields.Add("DRFL_DATE", this.DRFL_DATE);
				lInsertCommand.Fields.Add("DFD_ID", this.DFD_ID);
				lInsertCommand.Fields.Add("DRFL_MESSAGE", this.DRFL_MESSAGE);
			
                // Any failure, including in NextValue, is rethrown as a plain System.Exception
                // carrying the original as inner exception. Callers catching CYREVIAException, as
                // thrown by Devices and DeviceTypes, will not catch it.
                lInsertCommand.Execute(DataBase.Instance.CreateDatabase());
                } catch (System.Exception ex) {
                    throw new System.Exception("Erro ao inserir", ex);
                }
        }

        public void Add(string pMessage, decimal pDfd_id)
        {
            // The date is stamped from the local clock at the moment of logging; any DRFL_DATE set
            // earlier is replaced.
            this.DRFL_DATE = System.DateTime.Now;
            this.DFD_ID = pDfd_id;
            this.DRFL_MESSAGE = pMessage;
            // The id is assigned inside Add, so after this call DRFL_ID holds the key of the
            // inserted row.
            this.Add();
        }

        #endregion

        #region Properties

        /// <summary>
	    /// Gets or sets dRFLID
	    /// </summary>
        [PrimaryKey, Attributes.ReadOnly, PropertyDetails("Id", VarType.Decimal), Hidden(false, false, true)]
        public decimal DRFL_ID
        {
            get { return this._DRFL_ID; }
            set { this._DRFL_ID = value; }
        }

        /// <summary>
	    /// Gets or sets dRFLDATE
	    /// </summary>
        [PropertyDetails("Data", VarType.DateTime)]
        public System.DateTime DRFL_DATE
        {
            get { return this._DRFL_DATE; }
            set { this._DRFL_DATE = value; }
        }

        /// <summary>
        /// Gets or sets dFDID
        /// </summary>
        [PropertyDetails("Identificação", VarType.Decimal)]
        public decimal DFD_ID
        {
            get { return this._DFD_ID; }
            set { this._DFD_ID = value; }
        }

        /// <summary>
	    /// Gets or sets dRFLMESSAGE
	    /// </summary>
        [PropertyDetails("Mensagem", VarType.String, 256)]
        public string DRFL_MESSAGE
        {
            get { return this._DRFL_MESSAGE; }
            // PropertyDetails declares 256 characters, but the value is not trimmed or checked
            // here before insert.
            set { this._DRFL_MESSAGE = value; }
        }

        #endregion

        #region Variables

            private decimal _DRFL_ID;

            private System.DateTime _DRFL_DATE;

            private decimal _DFD_ID;

            private string _DRFL_MESSAGE;

        #endregion
    }
}
