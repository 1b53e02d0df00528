/*
 * Maps one ITINERARYCONDITIONS row, with an id, a description and a bin id, to an object. The
 * object can load itself by id, be filled in memory through Build, and insert itself. Writes run
 * in a Transaction supplied by the caller, or in one created, committed or rolled back locally.
 * The public select lists bin id and id for every condition.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System;
using System.ComponentModel;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]    
    [ClassDetails("Descrição para Condições de Itinerário ")]
    public sealed class ItineraryCondition : CYREVIA.Mercury.Library.Base.Object
    {
        #region QUERY AREA

        /// <summary>
        /// The single SelectType value matches CONST_Select_Condition_IDs by name.
        /// </summary>
        public enum SelectType { Select_Condition_IDs }
        
        /// <summary>
        /// No filter or ordering: every condition row is returned as a bin id and id pair.
        /// </summary>
        public const string CONST_Select_Condition_IDs = @"SELECT ITIC_BINID, ITIC_ID
                                        FROM ITINERARYCONDITIONS";
        private const string QUERY_Select_Condition_IDs = @"SELECT ITIC_BINID, ITIC_ID
                                        FROM ITINERARYCONDITIONS";

        private const string QUERYCONSTRUCTOR = @"SELECT ITIC_ID, ITIC_DESC, ITIC_BINID FROM ITINERARYCONDITIONS WHERE ITIC_ID = >>ITIC_ID";

        #endregion QUERY AREA

        #region FIELD AREA
        private decimal _ITIC_ID;
        private string _ITIC_DESC;
        private decimal _ITIC_BINID;

        #endregion FIELD AREA

        #region OVERRIDE AREA

        // Construtor
        public ItineraryCondition()
        {
        }

        // Construtor pela chave primária
        public ItineraryCondition(decimal pItic_id)
        {
            // Loads by id on its own connection, outside any transaction.
            SelectCommand oCommand = new SelectCommand(QUERYCONSTRUCTOR);
            oCommand.Fields.Add("ITIC_ID", pItic_id, ItemType.Numeric);
            DataRow oDataRow = oCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // ReflectRow copies the selected columns into this instance.
            this.ReflectRow(oDataRow);
        }

        // CONSTRUTOR COM ARGUMENTOS
        public ItineraryCondition(decimal pItic_id, string pItic_desc, decimal pItic_binid)
        {
            // Fills the object in memory only; no database access.
            this.Build(pItic_id, pItic_desc, pItic_binid);
        }

        /// <summary>
        /// Sets the three properties and mirrors the same values into Row, in the column order of
        /// the constructor query: id, description, bin id.
        /// </summary>
        public void Build(decimal pItic_id, string pItic_desc, decimal pItic_binid)
        {
            this.ITIC_ID = pItic_id;
            this.ITIC_DESC = pItic_desc;
            this.ITIC_BINID = pItic_binid;

            this.BuildRow(this.Row, new object[] { pItic_id, pItic_desc, pItic_binid }); ;
        }



        // INSERT SIMPLES
        public void Add(Transaction pTransaction)
        {
            // Tracks whether the caller owns the transaction, so commit and rollback apply only to
            // one created here.
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // The new id is taken from DataBase.Max inside the same transaction as the insert,
                // and is stored on this instance before the insert runs.
                this.ITIC_ID = DataBase.Max.NextValue("ITINERARYCONDITIONS", "ITIC_ID", pTransaction);

                InsertCommand oCommand = new InsertCommand("ITINERARYCONDITIONS");
                oCommand.Fields.Add("ITIC_ID", this.ITIC_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITIC_DESC", this.ITIC_DESC);
                oCommand.Fields.Add("ITIC_BINID", this.ITIC_BINID, ItemType.Numeric);
                
                oCommand.Execute(pTransaction);

                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                // Only a locally created transaction is rolled back; the error is rethrown
                // wrapped, with the original as inner exception.
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao incluir em ITINERARYCONDITIONS", error);
            }
        }

        // UPDATE SIMPLES
        public void Update(Transaction pTransaction)
        {
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {

                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao atualizar ITINERARYCONDITIONS", error);
            }
        }

        #endregion OVERRIDE AREA

        #region PROPERTY AREA
        /// <summary>
        /// Primary key, assigned by Add.
        /// </summary>
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Attributes.ReadOnly]
        public decimal ITIC_ID
        {
            get { return _ITIC_ID; }
            set { _ITIC_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        public string ITIC_DESC
        {
            get { return _ITIC_DESC; }
            set { _ITIC_DESC = value; }
        }

        [PropertyDetails("Bin ID", VarType.Decimal, -1)]
        public decimal ITIC_BINID
        {
            get { return _ITIC_BINID; }
            set { _ITIC_BINID = value; }
        }
        #endregion
    }
}
