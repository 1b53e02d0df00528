/*
 * Maps one ITINERARY table row to an object that can load itself, be filled in memory, and insert
 * or update itself through the framework's command classes. Loading runs a select by primary key
 * or by external code plus TP_ID, then hands the row to ReflectRow. Filling in memory goes through
 * Build, which sets the properties and mirrors the raw values into Row. Add and Update write the
 * property values back. When a write is given no Transaction, it opens, commits and rolls back its
 * own; when it is given one, the caller decides the outcome. ValidExternalCode checks, before
 * either write, that the external code is not already used within a TP_ID.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System;
using System.ComponentModel;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each SelectType value matches one public CONST_ query by name, and the private QUERY_ text
    /// of the same name differs only in filtering or ordering.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para " + nameof(Itinerary) + " ")]
    public sealed class Itinerary : Base.Object
    {
        #region QUERY AREA

        // ! ATENÇÃO
        // ! NÃO ALTERAR OS MÉTODOS ABAIXO
        public enum SelectType { ItineraryInfo, ItineraryInfo_By_TTBDT_ID, PopulateCombo }

        /// <summary>
        /// The {0} slot sits between FROM and ORDER BY, so text must be formatted into it before
        /// the query can run. The results are ordered by external code, highest first.
        /// </summary>
        public const string CONST_ItineraryInfo = @"SELECT ITI_ID, ITI_EXTCODE, ITI_DESC, ITI_QTDKM, TP_ID
                                                        FROM ITINERARY
                                                            {0}
                                                         ORDER BY ITI_EXTCODE DESC";
        /// <summary>
        /// Same columns as CONST_ItineraryInfo, but with no slot and no ordering.
        /// </summary>
        private const string QUERY_ItineraryInfo = @"SELECT ITI_ID, ITI_EXTCODE, ITI_DESC, ITI_QTDKM, TP_ID
                                                        FROM ITINERARY";

        /// <summary>
        /// Returns only itineraries whose link to the given TTBDT_ID has status 'A', ordered by
        /// external code ascending. The &gt;&gt;TTBDT_ID marker is filled by a field of that name,
        /// in the same way the constructors add ITI_ID or TP_ID fields.
        /// </summary>
        public const string CONST_ItineraryInfo_By_TTBDT_ID = @"SELECT ITINERARY.ITI_ID, ITINERARY.ITI_DESC                                                                    
                                                                FROM ITINERARY 
                                                                    JOIN TIMETABLEDTXITINERARY 
                                                                        ON ITINERARY.ITI_ID = TIMETABLEDTXITINERARY.ITI_ID 
                                                                WHERE TIMETABLEDTXITINERARY.TTBDT_ID = >>TTBDT_ID
                                                                    AND TIMETABLEDTXITINERARY.TTBDTITI_STATUS = 'A' 
                                                                ORDER BY ITINERARY.ITI_EXTCODE";

        /// <summary>
        /// Text is identical to the public CONST_ItineraryInfo_By_TTBDT_ID query.
        /// </summary>
        private const string QUERY_ItineraryInfo_By_TTBDT_ID = @"SELECT ITINERARY.ITI_ID, ITINERARY.ITI_DESC                                                                    
                                                                FROM ITINERARY 
                                                                    JOIN TIMETABLEDTXITINERARY 
                                                                        ON ITINERARY.ITI_ID = TIMETABLEDTXITINERARY.ITI_ID 
                                                                WHERE TIMETABLEDTXITINERARY.TTBDT_ID = >>TTBDT_ID
                                                                    AND TIMETABLEDTXITINERARY.TTBDTITI_STATUS = 'A' 
                                                                ORDER BY ITINERARY.ITI_EXTCODE";

        /// <summary>
        /// Lists id and short description for one TP_ID, ordered by short description for display.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT ITI_ID, ITI_SHORTDESC
                                                    FROM ITINERARY 
                                                    WHERE TP_ID = >>TP_ID
                                                    ORDER BY ITI_SHORTDESC";
        /// <summary>
        /// Same filter as CONST_PopulateCombo, without ordering.
        /// </summary>
        private const string QUERY_PopulateCombo = @"SELECT ITI_ID, ITI_SHORTDESC
                                        FROM ITINERARY 
                                        WHERE TP_ID = >>TP_ID";

        // ! ATENÇÃO
        // ! NÃO ALTERAR OS MÉTODOS ABAIXO
        private const string QUERYCONSTRUCTOR_ITI_ID = @"SELECT ITI_ID,TP_ID,ITI_EXTCODE,ITI_DESC,ITI_SHORTDESC,ITI_QTDKM,ITI_STATUS,ITI_REGDATE,ITI_REGUSER,ITIT_ID FROM ITINERARY WHERE ITI_ID = >>ITI_ID";

        /// <summary>
        /// Both markers must be supplied; the TP_ID(Transaction) constructors add TP_ID and
        /// EXTERNALCODE fields for them. The code is passed as given, not upper-cased as in
        /// ValidExternalCode.
        /// </summary>
        private const string QUERYCONSTRUCTOR_EXTERNALCODE_TP_ID = @"SELECT ITI_ID,TP_ID,ITI_EXTCODE,ITI_DESC,ITI_SHORTDESC,ITI_QTDKM,ITI_STATUS,ITI_REGDATE,ITI_REGUSER,ITIT_ID FROM ITINERARY WHERE ITI_EXTCODE = >>EXTERNALCODE AND TP_ID = >>TP_ID";

        #endregion QUERY AREA

        #region FIELD AREA
        private decimal _ITI_ID;
        private decimal _TP_ID;
        private string _ITI_EXTCODE;
        private string _ITI_DESC;
        private string _ITI_SHORTDESC;
        /// <summary>
        /// Stays 0 when Build receives a quantity Convert.ToDecimal cannot handle. Add and Update
        /// write 0 as NULL.
        /// </summary>
        private decimal _ITI_QTDKM;
        private string _ITI_STATUS;
        /// <summary>
        /// DateTime.MinValue means unset; the ITI_REGDATE getter replaces it with the current time
        /// on first read.
        /// </summary>
        private DateTime _ITI_REGDATE;
        private string _ITI_REGUSER;
        /// <summary>
        /// 0 stands for "no itinerary type": Add and Update send NULL for it.
        /// </summary>
        private decimal _ITIT_ID;

        #endregion FIELD AREA

        #region OVERRIDE AREA

        // Construtor
        public Itinerary()
        {
        }

        // Construtor pela chave primária
        public Itinerary(decimal pIti_id)
        {
            // Loads by primary key on a database connection from DataBase.Instance, outside any
            // caller transaction.
            SelectCommand oCommand = new SelectCommand(QUERYCONSTRUCTOR_ITI_ID);
            oCommand.Fields.Add("ITI_ID", pIti_id, ItemType.Numeric);
            // ReflectRow copies the selected columns into this instance.
            DataRow oDataRow = oCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(oDataRow);
        }

        /// <summary>
        /// Looks up by external code within one TP_ID, using its own connection.
        /// </summary>
        public Itinerary(string pExternalcode, decimal pTp_id)
        {
            SelectCommand oCommand = new SelectCommand(QUERYCONSTRUCTOR_EXTERNALCODE_TP_ID);
            oCommand.Fields.Add("TP_ID", pTp_id, ItemType.Numeric);
            oCommand.Fields.Add("EXTERNALCODE", pExternalcode);
            DataRow oDataRow = oCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(oDataRow);
        }

        /// <summary>
        /// Runs the same lookup as the two-argument overload, but can take part in a caller's
        /// transaction so it sees that transaction's uncommitted writes.
        /// </summary>
        public Itinerary(string pExternalcode, decimal pTp_id, Transaction pTransaction)
        {
            // Records whether the transaction belongs to the caller, so that only a transaction
            // created here is committed.
            bool useTransaction = true;
            if (pTransaction == null)
            {
                useTransaction = false;
                // A null argument gets a private transaction on a new database connection.
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            }

            SelectCommand oCommand = new SelectCommand(QUERYCONSTRUCTOR_EXTERNALCODE_TP_ID);
            oCommand.Fields.Add("TP_ID", pTp_id, ItemType.Numeric);
            oCommand.Fields.Add("EXTERNALCODE", pExternalcode);
            DataRow oDataRow = oCommand.ReturnDataRow(pTransaction);
            // Commits only the transaction created here; a caller's transaction stays open for the
            // caller to finish.
            if (!useTransaction) pTransaction.Commit();

            this.ReflectRow(oDataRow);
        }

        // CONSTRUTOR COM ARGUMENTOS
        public Itinerary(decimal pIti_id, decimal pTp_id, string pIti_extcode, string pIti_desc, string pIti_shortdesc,
            Object pIti_qtdkm, string pIti_status, DateTime pIti_regdate, string pIti_reguser, Object pItit_id)
        {
            // Fills the object in memory only; nothing is read from or written to the database.
            this.Build(pIti_id, pTp_id, pIti_extcode, pIti_desc, pIti_shortdesc, pIti_qtdkm, pIti_status,
                pIti_regdate, pIti_reguser, pItit_id);
        }

        /// <summary>
        /// Sets every property, then mirrors the unconverted arguments into Row. The array order
        /// matches the column order of the constructor queries: ITI_ID, TP_ID, ITI_EXTCODE,
        /// ITI_DESC, ITI_SHORTDESC, ITI_QTDKM, ITI_STATUS, ITI_REGDATE, ITI_REGUSER, ITIT_ID.
        /// </summary>
        public void Build(decimal pIti_id, decimal pTp_id, string pIti_extcode, string pIti_desc, string pIti_shortdesc,
            Object pIti_qtdkm, string pIti_status, DateTime pIti_regdate, string pIti_reguser, Object pItit_id)
        {
            this.ITI_ID = pIti_id;
            this.TP_ID = pTp_id;
            this.ITI_EXTCODE = pIti_extcode;
            this.ITI_DESC = pIti_desc;
            this.ITI_SHORTDESC = pIti_shortdesc;
            // The quantity arrives as object because a database value may be DBNull.
            // Convert.ToDecimal throws on DBNull, and the empty catch then leaves ITI_QTDKM at its
            // previous value. A null argument converts to 0.
            try
            {
                this.ITI_QTDKM = Convert.ToDecimal(pIti_qtdkm);
            }
            catch
            {
            }
            this.ITI_STATUS = pIti_status;
            this.ITI_REGDATE = pIti_regdate;
            this.ITI_REGUSER = pIti_reguser;
            // Null and DBNull skip the conversion, so ITIT_ID keeps its previous value, 0 on a new
            // object. A value that cannot be converted is ignored the same way.
            if (pItit_id != null && pItit_id != DBNull.Value)
            {
                try
                {
                    this.ITIT_ID = Convert.ToDecimal(pItit_id);
                }
                catch
                {
                }
            }

            // Row receives the raw arguments, so a DBNull quantity or type id stays DBNull there
            // even though the property holds a decimal.
            this.BuildRow(this.Row, new Object[] { pIti_id, pTp_id, pIti_extcode, pIti_desc,
                pIti_shortdesc, pIti_qtdkm, pIti_status, pIti_regdate, pIti_reguser,  pItit_id }); ;
        }

        /// <summary>
        /// Returns true when no other itinerary of the same TP_ID already uses the code. Pass -1 as
        /// pId for a record not yet saved; pass the record's own ITI_ID when editing, so that its
        /// current code does not count as a clash.
        /// </summary>
        public static bool ValidExternalCode(string pExternalcode, decimal pId, decimal pTp_id)
        {
            SelectCommand oCommand;

            // Example: editing ITI_ID 7 with code "a1" in TP_ID 3 counts rows with TP_ID 3, code
            // "A1" and ITI_ID other than 7. A count of 0 returns true.
            if (pId != -1)
            {
                oCommand = new SelectCommand("select count(1) from itinerary where tp_id = >>TP_ID and iti_id != >>ITI_ID and iti_extcode = >>EXTERNALCODE");
                oCommand.Fields.Add("ITI_ID", pId, ItemType.Numeric);
            }
            else
                oCommand = new SelectCommand("select count(1) from itinerary where tp_id = >>TP_ID and iti_extcode = >>EXTERNALCODE");

            oCommand.Fields.Add("TP_ID", pTp_id, ItemType.Numeric);
            // The code is upper-cased before comparing, so the check matches stored codes that are
            // upper-case. pExternalcode must not be null, or ToUpper throws.
            oCommand.Fields.Add("EXTERNALCODE", pExternalcode.ToUpper());

            DataRow oDataRow = oCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // count(1) always yields exactly one row, so column 0 holds the number of matches.
            int qtd = Convert.ToInt32(oDataRow[0]);

            return qtd == 0;
        }


        // INSERT SIMPLES
        [Obsolete("Não deve ser utilizado pois usa collection", true)]
        public void Add(Transaction pTransaction, ItineraryxItineraryConditionCollection pConditions)
        {
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // The new key comes from DataBase.Max inside the same transaction as the insert.
                // ITI_ID is set on this instance even if the insert then fails.
                this.ITI_ID = DataBase.Max.NextValue("ITINERARY", "ITI_ID", pTransaction);

                InsertCommand oCommand = new InsertCommand("ITINERARY");
                oCommand.Fields.Add("ITI_ID", this.ITI_ID, ItemType.Numeric);
                oCommand.Fields.Add("TP_ID", this.TP_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITI_EXTCODE", this.ITI_EXTCODE);
                oCommand.Fields.Add("ITI_DESC", this.ITI_DESC);
                oCommand.Fields.Add("ITI_SHORTDESC", this.ITI_SHORTDESC);
                oCommand.Fields.Add("ITI_QTDKM", Null(this.ITI_QTDKM), ItemType.Numeric);
                oCommand.Fields.Add("ITI_STATUS", this.ITI_STATUS);
                // The registration date is always the current time; the ITI_REGDATE property is
                // not used.
                oCommand.Fields.Add("ITI_REGDATE", DateTime.Now, ItemType.Date);
                oCommand.Fields.Add("ITI_REGUSER", this.ITI_REGUSER);
                oCommand.Fields.Add("ITIT_ID", Null(this.ITIT_ID), ItemType.Numeric);

                oCommand.Execute(pTransaction);

                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao atualizar ITINERARY", error);
            }
        }

        // INSERT SIMPLES
        public void Add(Transaction pTransaction)
        {
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Key generation and insert share one transaction, so a rollback undoes both
                // together.
                this.ITI_ID = DataBase.Max.NextValue("ITINERARY", "ITI_ID", pTransaction);

                InsertCommand oCommand = new InsertCommand("ITINERARY");
                oCommand.Fields.Add("ITI_ID", this.ITI_ID, ItemType.Numeric);
                oCommand.Fields.Add("TP_ID", this.TP_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITI_EXTCODE", this.ITI_EXTCODE);
                oCommand.Fields.Add("ITI_DESC", this.ITI_DESC);
                oCommand.Fields.Add("ITI_SHORTDESC", this.ITI_SHORTDESC);
                // Null() turns a quantity of 0 into NULL; 12.5 is written unchanged.
                oCommand.Fields.Add("ITI_QTDKM", Null(this.ITI_QTDKM), ItemType.Numeric);
                // New rows always start with status 'A'; the ITI_STATUS property is ignored here.
                oCommand.Fields.Add("ITI_STATUS", 'A');
                oCommand.Fields.Add("ITI_REGDATE", DateTime.Now, ItemType.Date);
                oCommand.Fields.Add("ITI_REGUSER", this.ITI_REGUSER);
                // Type id 0 is written as NULL; any other value is written as it is.
                oCommand.Fields.Add("ITIT_ID", this.ITIT_ID == 0 ? null : (object)this.ITIT_ID, ItemType.Numeric);

                oCommand.Execute(pTransaction);

                // Commits only a transaction created in this method.
                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                // On failure, only a transaction created here is rolled back, and the error is
                // rethrown wrapped with the original as inner exception. A caller's transaction is
                // left for the caller to roll back.
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao inserir ITINERARY", error);
            }
        }

        /// <summary>
        /// Compares the value's text with "0": decimal 0 gives "0" and becomes null, while 5 stays
        /// 5. The value must not be null, or ToString throws.
        /// </summary>
        private Object Null(Object value)
        {
            return value.ToString() == "0" ? null : value;
        }

        // UPDATE SIMPLES
        [Obsolete("Não deve ser utilizado pois usa collection", true)]
        public void Update(Transaction pTransaction, ItineraryxItineraryConditionCollection pConditions)
        {
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand oCommand = new UpdateCommand("ITINERARY");
                oCommand.Fields.Add("TP_ID", this.TP_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITI_EXTCODE", this.ITI_EXTCODE);
                oCommand.Fields.Add("ITI_DESC", this.ITI_DESC);
                oCommand.Fields.Add("ITI_SHORTDESC", this.ITI_SHORTDESC);
                oCommand.Fields.Add("ITI_QTDKM", Null(this.ITI_QTDKM), ItemType.Numeric);
                oCommand.Fields.Add("ITIT_ID", Null(this.ITIT_ID), ItemType.Numeric);
                oCommand.Fields.Add("ITI_REGDATE", DateTime.Now, ItemType.Date);
                oCommand.Condition = "WHERE ITI_ID = <<ITI_ID";
                oCommand.Conditions.Add("ITI_ID", this.ITI_ID, ItemType.Numeric);

                oCommand.Execute(pTransaction);

                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao atualizar ITINERARY", error);
            }
        }

        // UPDATE SIMPLES
        public void Update(Transaction pTransaction)
        {
            bool useTransaction = (pTransaction != null);
            if (!useTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand oCommand = new UpdateCommand("ITINERARY");
                oCommand.Fields.Add("TP_ID", this.TP_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITI_EXTCODE", this.ITI_EXTCODE);
                oCommand.Fields.Add("ITI_DESC", this.ITI_DESC);
                oCommand.Fields.Add("ITI_SHORTDESC", this.ITI_SHORTDESC);
                oCommand.Fields.Add("ITI_QTDKM", Null(this.ITI_QTDKM), ItemType.Numeric);
                // Same 0-to-NULL rule for the type id as in Add.
                oCommand.Fields.Add("ITIT_ID", this.ITIT_ID == 0 ? null : (object)this.ITIT_ID, ItemType.Numeric);
                oCommand.Fields.Add("ITI_REGDATE", DateTime.Now, ItemType.Date);
                // The WHERE text names the ITI_ID condition that is added right after it, so the
                // update touches the row with this instance's key.
                oCommand.Condition = "WHERE ITI_ID = <<ITI_ID";
                oCommand.Conditions.Add("ITI_ID", this.ITI_ID, ItemType.Numeric);

                oCommand.Execute(pTransaction);

                // A caller-supplied transaction is neither committed nor rolled back here.
                if (!useTransaction) pTransaction.Commit();
            }
            catch (Exception error)
            {
                if (!useTransaction) pTransaction.Rollback();
                throw new Exception("Erro ao atualizar ITINERARY", error);
            }
        }

        #endregion OVERRIDE AREA

        #region PROPERTY AREA
        /// <summary>
        /// Primary key, assigned by Add from the next value of ITINERARY.ITI_ID.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        public decimal ITI_ID
        {
            get { return _ITI_ID; }
            set { _ITI_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 10)]
        public string ITI_EXTCODE
        {
            get { return _ITI_EXTCODE; }
            set { _ITI_EXTCODE = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 50)]
        public string ITI_DESC
        {
            get { return _ITI_DESC; }
            set { _ITI_DESC = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 20)]
        public string ITI_SHORTDESC
        {
            get { return _ITI_SHORTDESC; }
            set { _ITI_SHORTDESC = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ITI_QTDKM
        {
            get { return _ITI_QTDKM; }
            set { _ITI_QTDKM = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string ITI_STATUS
        {
            get { return _ITI_STATUS; }
            set { _ITI_STATUS = value; }
        }

        /// <summary>
        /// The DefaultValue attribute holds the marker "REGDATE", not a date.
        /// </summary>
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        public DateTime ITI_REGDATE
        {
            get
            {
                // Example: on a new object the first read returns the current time and stores it,
                // so later reads return that same instant until a setter replaces it.
                if (_ITI_REGDATE == DateTime.MinValue) _ITI_REGDATE = DateTime.Now;
                return _ITI_REGDATE;
            }
            set { _ITI_REGDATE = value; }
        }

        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string ITI_REGUSER
        {
            get { return _ITI_REGUSER; }
            set { _ITI_REGUSER = value; }
        }

        /// <summary>
        /// 0 means no type: Add and Update write it as NULL.
        /// </summary>
        [PropertyDetails("ID do Tipo de Itinerário", VarType.Decimal, -1)]
        public decimal ITIT_ID
        {
            get { return _ITIT_ID; }
            set { _ITIT_ID = value; }
        }
        #endregion
    }
}
