/*
 * Maps one row of REMOTEPRINTERCARDSXBATCH, keyed by the pair RPCB_ID and RPCXB_ID, to an object
 * and writes it back. An instance is filled in one of two ways. Build copies ten values into the
 * properties and into the base Row. The key constructor runs a SELECT and hands the returned row
 * to ReflectRow. Add inserts all ten columns, Update rewrites the eight non-key columns of the
 * matching row, and each has an overload that runs inside a caller's Transaction. The static List
 * and GetCardsInfo read every row of one RPCB_ID.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que encapsula uma linha da tabela Remoteprintercardsxbatch.
    /// </summary>
    [ClassDetails("Descrição para Remoteprintercardsxbatch ")]
    [Serializable]
    public sealed class RemotePrinterCardsxBatch : Mercury.Library.Base.Object
    {
        /// <summary>
        /// Returns seven columns for every row of one RPCB_ID, ordered by RPCXB_ID, and leaves out
        /// RPCBPRV_ID, RPCBLA_ID and RPCBTP_ID.
        /// </summary>
        public const string CONST_Get_RemotePrinterCardsXBatch = "SELECT RPCB_ID,RPCXB_ID,RPC_ID,ISS_ID, CD_ID, CRD_SNR, USR_ID\r\n                                                                    FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>RPCB_ID ORDER BY RPCXB_ID";
        /// <summary>
        /// Same column list as the query above, but prefixed with the RPCXB alias because
        /// REMOTEPRINTERCARDS is joined on RPC_ID. Only rows whose joined card has RPC_STATUS 'E'
        /// are kept, and rows with a null RPC_ID cannot match the inner join.
        /// </summary>
        public const string CONST_Get_RemotePrinterCardsXBatch_With_Error = "SELECT RPCXB.RPCB_ID,RPCXB.RPCXB_ID,\r\n                                                                            RPCXB.RPC_ID,RPCXB.ISS_ID, \r\n                                                                            RPCXB.CD_ID, RPCXB.CRD_SNR, RPCXB.USR_ID\r\n                                                                    FROM REMOTEPRINTERCARDSXBATCH RPCXB INNER JOIN REMOTEPRINTERCARDS RPC\r\n                                                                                ON RPCXB.RPC_ID = RPC.RPC_ID\r\n                                                                    WHERE RPCXB.RPCB_ID = >>RPCB_ID AND RPC.RPC_STATUS = 'E' ORDER BY RPCXB.RPCXB_ID";
        /// <summary>
        /// The non-nullable decimals start at 0, so an instance made with the empty constructor and
        /// then added writes 0 to these columns.
        /// </summary>
        private decimal _RPCB_ID = 0;
        private decimal _RPCXB_ID = 0;
        /// <summary>
        /// Nullable, unlike the other ids: a null here is what QUERYREMOTEPRINTERCARDSXBATCH_2
        /// selects on with RPC_ID IS NULL.
        /// </summary>
        private decimal? _RPC_ID = null;
        private decimal _ISS_ID = 0;
        private decimal _CD_ID = 0;
        private decimal _CRD_SNR = 0;
        private decimal _USR_ID = 0;
        /// <summary>
        /// These three values are written by Add and Update and read back by the load constructor
        /// and List; the public SELECT texts do not return them.
        /// </summary>
        private decimal? _RPCBPRV_ID = null;
        private decimal? _RPCBLA_ID = null;
        private decimal? _RPCBTP_ID = null;

        ///////////////// Query Estaticas /////////////////////
        private const string QUERYREMOTEPRINTERCARDSXBATCH = "SELECT RPCB_ID,RPCXB_ID,RPC_ID,ISS_ID, CD_ID, CRD_SNR, USR_ID, RPCBPRV_ID, RPCBLA_ID, RPCBTP_ID\r\n                                                                    FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>RPCB_ID AND RPCXB_ID = >>RPCXB_ID";
        /// <summary>
        /// The {0} marker is filled by string.Format in List, so the batch id becomes part of the
        /// SQL text instead of a named field. The result is the rows of that batch that have no
        /// RPC_ID yet, ordered by RPCXB_ID.
        /// </summary>
        private const string QUERYREMOTEPRINTERCARDSXBATCH_2 = "SELECT RPCB_ID,RPCXB_ID,RPC_ID,ISS_ID, CD_ID, CRD_SNR, USR_ID, RPCBPRV_ID, RPCBLA_ID, RPCBTP_ID\r\n                                                                    FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = {0} AND RPC_ID IS NULL ORDER BY RPCXB_ID";
        /// <summary>
        /// The inner join with CARDS on ISS_ID, CD_ID and CRD_SNR together adds the card's CTY_ID.
        /// Batch rows with no matching card are dropped from the result.
        /// </summary>
        private const string QUERYREMOTEPRINTERCARDSXBATCH_3 = "SELECT RPCXB.ISS_ID , \r\n                                                                            RPCXB.CD_ID  , \r\n                                                                            RPCXB.CRD_SNR, \r\n                                                                            CRD.CTY_ID\r\n                                                                       FROM REMOTEPRINTERCARDSXBATCH RPCXB\r\n                                                                      INNER JOIN CARDS CRD\r\n                                                                         ON CRD.ISS_ID  = RPCXB.ISS_ID\r\n                                                                        AND CRD.CD_ID   = RPCXB.CD_ID\r\n                                                                        AND CRD.CRD_SNR = RPCXB.CRD_SNR\r\n                                                                      WHERE RPCXB.RPCB_ID = >>RPCB_ID";

        #region Contrutores

        /// <summary>
        /// Leaves every field at its default, so the caller sets the properties or calls Build
        /// before Add or Update.
        /// </summary>
        public RemotePrinterCardsxBatch()
        {
        }

        public RemotePrinterCardsxBatch(decimal pRPCB_ID, decimal
          pRPCXB_ID)
        {
            // The two names added below match the >>RPCB_ID and >>RPCXB_ID markers in the query
            // text.
            SelectCommand Command = new SelectCommand(QUERYREMOTEPRINTERCARDSXBATCH);

            Command.Fields.Add("RPCB_ID", pRPCB_ID);
            Command.Fields.Add("RPCXB_ID", pRPCXB_ID);

            // The row returned for the key is handed to ReflectRow, which fills this instance from
            // the selected columns.
            this.ReflectRow(Command.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Unlike the other members, this takes the batch id as a string and passes it unchanged as
        /// the RPCB_ID field. It returns the joined table in ReturnObject and does not build
        /// RemotePrinterCardsxBatch objects.
        /// </summary>
        public static OperationResult GetCardsInfo(string pRPCB_ID)
        {
            OperationResult lvrOp = new OperationResult();

            SelectCommand Command = new SelectCommand(QUERYREMOTEPRINTERCARDSXBATCH_3);

            Command.Fields.Add("RPCB_ID", pRPCB_ID);

            DataTable lvrDt = Command.ReturnData(DataBase.Instance.CreateDatabase());

            lvrOp.ReturnObject = lvrDt;

            return lvrOp;
        }//GetCardsInfo

        /// <summary>
        /// Full-value constructor. It does no database access and only forwards to Build.
        /// </summary>
        public RemotePrinterCardsxBatch(decimal pRPCB_ID, decimal pRPCXB_ID, decimal? pRPC_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pUSR_ID, decimal? pRPCBPRV_ID, decimal? pRPCBLA_ID, decimal? pRPCBTP_ID)
        {
            this.Build
              (pRPCB_ID, pRPCXB_ID, pRPC_ID, pISS_ID, pCD_ID, pCRD_SNR, pUSR_ID, pRPCBPRV_ID, pRPCBLA_ID, pRPCBTP_ID);
        }//RemotePrinterCardsxBatch

        /// <summary>
        /// Seven-value form for callers that have no RPCBPRV_ID, RPCBLA_ID or RPCBTP_ID. Those
        /// three reach Build as null.
        /// </summary>
        public RemotePrinterCardsxBatch(decimal pRPCB_ID, decimal pRPCXB_ID, decimal? pRPC_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pUSR_ID)
        {
            this.Build
              (pRPCB_ID, pRPCXB_ID, pRPC_ID, pISS_ID, pCD_ID, pCRD_SNR, pUSR_ID, null, null, null);
        }//RemotePrinterCardsxBatch

        /// <summary>
        /// Sets the properties first and then passes the same ten values to BuildRow with the base
        /// Row, so the object and its row hold the same data. Calling it again overwrites both.
        /// </summary>
        public void Build(decimal pRPCB_ID, decimal pRPCXB_ID, decimal? pRPC_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pUSR_ID, decimal? pRPCBPRV_ID, decimal? pRPCBLA_ID, decimal? pRPCBTP_ID)
        {
            RPCB_ID = pRPCB_ID;
            RPCXB_ID = pRPCXB_ID;
            RPC_ID = pRPC_ID;
            ISS_ID = pISS_ID;
            CD_ID = pCD_ID;
            CRD_SNR = pCRD_SNR;
            USR_ID = pUSR_ID;
            RPCBPRV_ID = pRPCBPRV_ID;
            RPCBLA_ID = pRPCBLA_ID;
            RPCBTP_ID = pRPCBTP_ID;
            BuildRow
              (this.Row, pRPCB_ID, pRPCXB_ID, pRPC_ID, pISS_ID, pCD_ID, pCRD_SNR, pUSR_ID, pRPCBPRV_ID, pRPCBLA_ID, pRPCBTP_ID);
        }//Build

        #endregion 


        #region Métodos Públicos

        public void Add()
        {
            try 
            {
              // Every column, keys included, goes into the insert. A null in RPC_ID or the last
              // three properties is passed as given.
              InsertCommand Command = new InsertCommand("REMOTEPRINTERCARDSXBATCH");

              Command.Fields.Add("RPCB_ID", RPCB_ID);
              Command.Fields.Add("RPCXB_ID", RPCXB_ID);
              Command.Fields.Add("RPC_ID", RPC_ID);
              Command.Fields.Add("ISS_ID", ISS_ID);
              Command.Fields.Add("CD_ID", CD_ID);
              Command.Fields.Add("CRD_SNR", CRD_SNR);
              Command.Fields.Add("USR_ID", USR_ID);
              Command.Fields.Add("RPCBPRV_ID", RPCBPRV_ID);
              Command.Fields.Add("RPCBLA_ID", RPCBLA_ID);
              Command.Fields.Add("RPCBTP_ID", RPCBTP_ID);

              // Opens a database through DataBase.Instance.CreateDatabase for this call alone, so
              // the insert is not tied to any caller's transaction.
              Command.Execute(DataBase.Instance.CreateDatabase());
            }//try
            catch (Exception exGeral) 
            {
              throw new Exception("Erro ao atualizar", exGeral);
            }//catch
        }//Add

        /// <summary>
        /// Builds the same insert as Add() but runs it on pTran, so it commits or rolls back
        /// together with the caller's other work.
        /// </summary>
        public void Add(Transaction pTran)
        {
            try
            {
                InsertCommand Command = new InsertCommand("REMOTEPRINTERCARDSXBATCH");

                Command.Fields.Add("RPCB_ID", RPCB_ID);
                Command.Fields.Add("RPCXB_ID", RPCXB_ID);
                Command.Fields.Add("RPC_ID", RPC_ID);
                Command.Fields.Add("ISS_ID", ISS_ID);
                Command.Fields.Add("CD_ID", CD_ID);
                Command.Fields.Add("CRD_SNR", CRD_SNR);
                Command.Fields.Add("USR_ID", USR_ID);
                Command.Fields.Add("RPCBPRV_ID", RPCBPRV_ID);
                Command.Fields.Add("RPCBLA_ID", RPCBLA_ID);
                Command.Fields.Add("RPCBTP_ID", RPCBTP_ID);

                Command.Execute(pTran);
            }//try
            catch (Exception exGeral)
            {
                throw new Exception("Erro ao atualizar", exGeral);
            }//catch
        }//Add

        public void Update()
        {
            try
            {
                // The key columns are not in Fields, so an update never changes RPCB_ID or
                // RPCXB_ID; they only select the row.
                UpdateCommand Command = new UpdateCommand("REMOTEPRINTERCARDSXBATCH");

                Command.Fields.Add("RPC_ID", RPC_ID);
                Command.Fields.Add("ISS_ID", ISS_ID);
                Command.Fields.Add("CD_ID", CD_ID);
                Command.Fields.Add("CRD_SNR", CRD_SNR);
                Command.Fields.Add("USR_ID", USR_ID);
                Command.Fields.Add("RPCBPRV_ID", RPCBPRV_ID);
                Command.Fields.Add("RPCBLA_ID", RPCBLA_ID);
                Command.Fields.Add("RPCBTP_ID", RPCBTP_ID);
                // The <<RPCB_ID and <<RPCXB_ID markers in this clause are bound by name from the
                // Conditions added next.
                Command.Condition = "WHERE RPCB_ID = <<RPCB_ID AND RPCXB_ID = <<RPCXB_ID";

                Command.Conditions.Add("RPCB_ID", RPCB_ID);
                Command.Conditions.Add("RPCXB_ID", RPCXB_ID);

                // Like Add(), this runs on its own database instance from
                // DataBase.Instance.CreateDatabase.
                Command.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception exGeral)
            {
                throw new Exception("Erro ao inserir", exGeral);
            }
        }

        /// <summary>
        /// Efetua a atualização da tabela.
        /// </summary>
        public void Update(Transaction pTran)
        {
            // Same update as Update(): eight columns set, key pair in the condition, and errors
            // wrapped with the original as InnerException. The only difference is that it executes
            // on pTran.
            try
            {
                UpdateCommand Command = new UpdateCommand("REMOTEPRINTERCARDSXBATCH");

                Command.Fields.Add("RPC_ID", RPC_ID);
                Command.Fields.Add("ISS_ID", ISS_ID);
                Command.Fields.Add("CD_ID", CD_ID);
                Command.Fields.Add("CRD_SNR", CRD_SNR);
                Command.Fields.Add("USR_ID", USR_ID);
                Command.Fields.Add("RPCBPRV_ID", RPCBPRV_ID);
                Command.Fields.Add("RPCBLA_ID", RPCBLA_ID);
                Command.Fields.Add("RPCBTP_ID", RPCBTP_ID);
                Command.Condition = "WHERE RPCB_ID = <<RPCB_ID AND RPCXB_ID = <<RPCXB_ID";

                Command.Conditions.Add("RPCB_ID", RPCB_ID);
                Command.Conditions.Add("RPCXB_ID", RPCXB_ID);

                Command.Execute(pTran);
            }
            catch (Exception exGeral)
            {
                throw new Exception("Erro ao inserir", exGeral);
            }
        }
        #endregion

        #region Campos Normais

        /// <summary>
        /// Marked as primary key together with RPCXB_ID; both are needed to identify a row in the
        /// load query and in the update condition.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [ReadOnly()]
        [PrimaryKey()]
        public decimal RPCB_ID
        {
            get
            {
                return this._RPCB_ID;
            }//get
            set
            {
                this._RPCB_ID = value;
            }//set
        }//RPCB_ID

        /// <summary>
        /// Second half of the key. RPCB_ID alone matches every row of a batch, as List and
        /// GetCardsInfo rely on.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [ReadOnly()]
        [PrimaryKey()]
        public decimal RPCXB_ID
        {
            get
            {
                return this._RPCXB_ID;
            }//get
            set
            {
                this._RPCXB_ID = value;
            }//set
        }//RPCXB_ID

        /// <summary>
        /// Nullable and, like RPCBLA_ID and RPCBTP_ID, set to null by the seven-value constructor.
        /// </summary>
        [PropertyDetails("RPCBPRV_ID", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        public decimal? RPCBPRV_ID
        {
            get
            {
                return this._RPCBPRV_ID;
            }//get
            set
            {
                this._RPCBPRV_ID = value;
            }//set
        }//RPCBPRV_ID

        [PropertyDetails("RPCBLA_ID", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        public decimal? RPCBLA_ID
        {
            get
            {
                return this._RPCBLA_ID;
            }//get
            set
            {
                this._RPCBLA_ID = value;
            }//set
        }//RPCBLA_ID

        [PropertyDetails("RPCBTP_ID", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        public decimal? RPCBTP_ID
        {
            get
            {
                return this._RPCBTP_ID;
            }//get
            set
            {
                this._RPCBTP_ID = value;
            }//set
        }//RPCBTP_ID

        #endregion 

        #region Campos com Foreign Key

        /// <summary>
        /// Null means the row has no RPC_ID. Such rows are the ones List returns, and they cannot
        /// appear in the error query, whose inner join needs a value.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal? RPC_ID
        {
            get
            {
                return this._RPC_ID;
            }//get
            set
            {
                this._RPC_ID = value;

            }//set
        }//RPC_ID

        /// <summary>
        /// ISS_ID, CD_ID and CRD_SNR together are the three columns GetCardsInfo uses to join
        /// CARDS.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ISS_ID
        {
            get
            {
                return this._ISS_ID;
            }//get
            set
            {
                this._ISS_ID = value;

            }//set
        }//ISS_ID

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CD_ID
        {
            get
            {
                return this._CD_ID;
            }//get
            set
            {
                this._CD_ID = value;

            }//set
        }//CD_ID

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CRD_SNR
        {
            get
            {
                return this._CRD_SNR;
            }//get
            set
            {
                this._CRD_SNR = value;

            }//set
        }//CRD_SNR

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal USR_ID
        {
            get
            {
                return this._USR_ID;
            }//get
            set
            {
                this._USR_ID = value;

            }//set
        }//USR_ID

        #endregion 

        #region Métodos Estaticos

        /// <summary>
        /// Builds the query text by formatting pRPCB_ID into QUERYREMOTEPRINTERCARDSXBATCH_2 and
        /// lets Base.Object.List build RemotePrinterCardsxBatch instances from it. With batch id 15
        /// the text ends in "WHERE RPCB_ID = 15 AND RPC_ID IS NULL ORDER BY RPCXB_ID".
        /// </summary>
        public static Mercury.Library.Interface.IObject[] List(decimal pRPCB_ID)
        {
            return Base.Object.List(typeof(RemotePrinterCardsxBatch), string.Format(QUERYREMOTEPRINTERCARDSXBATCH_2, pRPCB_ID));
        }

        #endregion

    }//class RemotePrinterCardsxBatch

}//namespace Class
