/*
 * Maps one row of TRANSPORTPROVIDERRATES to an object and holds the SQL text that grids and
 * lookups use for provider rates. Constructors either load a row through SelectCommand and
 * ReflectRow or fill the properties in memory. Add then draws a new TPR_ID and inserts, while
 * Delete only sets status 'I', so history stays in the table. UpdatePortionAandB chains Delete and
 * Add in one transaction to replace a rate by a new row, and Update rewrites a row in place. The
 * overloads that take a Transaction let a caller group several writes; the parameterless ones
 * open, commit and roll back their own.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each instance mirrors one rate row, and every write and lookup goes by TPR_ID. The status is
    /// held as an enum on the object but is written to the database as a single character.
    /// </summary>
    [ClassDetails("Empresas (Taxas)")]
    public sealed class TransportProviderRates : CYREVIA.Mercury.Library.Base.Object
    {
        #region begin INSTANCES

        /// <summary>
        /// Number of days subtracted from the stored start and end dates in the grid queries below.
        /// With 1, a period stored as days 10 to 20 is shown and matched as days 9 to 19.
        /// </summary>
        public const int gQtdDiasDataProcessamento = 1;

        /// <summary>
        /// {0} comes right after the join and before ORDER BY, so it must supply its own WHERE
        /// keyword. Start dates sort newest first here.
        /// </summary>
        public const string Grid_TransportProviderRatesWhere = @"SELECT 
                                                            TP.TP_ID ,
                                                            TP.TP_DESC,
                                                            TPR.TPR_ID,                                                            
                                                            TPR.TPR_STARTDATE,
                                                            TPR.TPR_ENDDATE,
                                                            TPR.TPR_RATEA,
                                                            TPR.TPR_RATEB,
                                                            TPR.TPR_RATEC,
                                                            TPR.TPR_RATEI,
                                                            TPR.TPR_STATUS,
                                                            TPR.TPR_REGDATE,
                                                            TPR.TPR_REGUSER
                                                          FROM 
                                                            TRANSPORTPROVIDERRATES TPR inner join TRANSPORTPROVIDERS TP ON (TPR.TP_ID=TP.TP_ID)
                                                            {0}
                                                          ORDER BY 
                                                                TPR.TP_ID, TPR.TPR_ID, TPR.TPR_STARTDATE DESC ";

        /// <summary>
        /// Active rates only, start dates in ascending order.
        /// </summary>
        public const string Grid_TransportProviderRates = @"SELECT 
                                                            TP.TP_ID ,
                                                            TP.TP_DESC,
                                                            TPR.TPR_ID,                                                            
                                                            TPR.TPR_STARTDATE,
                                                            TPR.TPR_ENDDATE,
                                                            TPR.TPR_RATEA,
                                                            TPR.TPR_RATEB,
                                                            TPR.TPR_RATEC,
                                                            TPR.TPR_RATEI,
                                                            TPR.TPR_STATUS,
                                                            TPR.TPR_REGDATE,
                                                            TPR.TPR_REGUSER
                                                          FROM 
                                                            TRANSPORTPROVIDERRATES TPR inner join TRANSPORTPROVIDERS TP ON (TPR.TP_ID=TP.TP_ID)
                                                          WHERE 
                                                                TPR.TPR_STATUS = 'A' 
                                                          ORDER BY 
                                                                TPR.TP_ID, TPR.TPR_ID, TPR.TPR_STARTDATE";
        
        /// <summary>
        /// Active rates of all providers, ordered by provider and then by start date.
        /// </summary>
        public const string Get_TransportProviderRates = @"SELECT 
								TPR_ID,
                                                            TP_ID ,
                                                            TPR_STARTDATE,
                                                            TPR_ENDDATE,
                                                            TPR_RATEA,
                                                            TPR_RATEB,
                                                            TPR_RATEC,
                                                            TPR_RATEI,
                                                            TPR_STATUS,
                                                            TPR_REGDATE,
                                                            TPR_REGUSER
                                                          FROM 
								TRANSPORTPROVIDERRATES 
                                                          WHERE 
								TPR_STATUS = 'A' 
                                                          ORDER BY 
								TP_ID, TPR_STARTDATE";

        /// <summary>
        /// Earliest start and latest end among the provider's other active periods. The period
        /// given by TPR_ID is excluded, so it is not compared with itself. Both values are NULL
        /// when there is no other period.
        /// </summary>
        private const string TP_ID_TransportProviderRates = @"SELECT 
									  Min(TPR_STARTDATE) TPR_STARTDATE,
                                                                  Max(TPR_ENDDATE) TPR_ENDDATE
                                                                FROM 
								      TRANSPORTPROVIDERRATES 
                                                                WHERE 
								   TP_ID = >>TP_ID AND TPR_ID <> >>TPR_ID  AND TPR_STATUS='A'";

        /// <summary>
        /// Loads one rate by its id whatever its status. This is the only query here that also
        /// returns CSR_ID.
        /// </summary>
        private const string gTransportProviderRates = @"SELECT 
								TPR_ID,
                                                            TP_ID ,
                                                            TPR_STARTDATE,
                                                            TPR_ENDDATE,
                                                            TPR_RATEA,
                                                            TPR_RATEB,
                                                            TPR_RATEC,
                                                            TPR_RATEI,
                                                            TPR_STATUS,
                                                            TPR_REGDATE,
                                                            TPR_REGUSER,
                                                            CSR_ID
                                                          FROM 
								TRANSPORTPROVIDERRATES 
                                                          WHERE 
								TPR_ID = >>TPR_ID";

        #endregion        

        #region begin PROPERTIES

        /// <summary>
        /// Stays as loaded or as set by the caller until Add assigns a new id. Update and every
        /// Delete overload that has no CSR_ID parameter target the row that holds this value.
        /// </summary>
        private Decimal _TPR_ID;
        private Decimal _TP_ID;
        private decimal _TPR_RATEA;
        private decimal _TPR_RATEB;
        private decimal _TPR_RATEC;
        private decimal _TPR_RATEI;
        private DateTime _TPR_STARTDATE;
        private DateTime _TPR_ENDDATE;
        /// <summary>
        /// Read from a one-character string in the full constructor and written back with a (char)
        /// cast, so the enum values and the stored characters must match.
        /// </summary>
        private TransportProviderRatesStatus _TPR_STATUS;
        /// <summary>
        /// Zero, the default, is taken as no link: Add writes the column only when the value is
        /// positive.
        /// </summary>
        private Decimal _CSR_ID;
        /// <summary>
        /// Written only by Add. Update leaves the stored user unchanged. The class has no field for
        /// the registration date, and Add stamps that date from the local clock.
        /// </summary>
        private string _TPR_REGUSER;

        #endregion

        #region begin CONSTRUCTORS
        /// <summary>
        /// String concatenation with an int is not a constant expression in C#, so this text is
        /// built in a getter and not a const. The statement has no WHERE and no ORDER BY, so it
        /// returns rates of every status. The left joins keep rates with no CSR_ID or no matching
        /// consortium rate; for those rows the CSD columns are NULL.
        /// </summary>
        public static string Grid_TransportProviderRates_Without_Filter
        {
            get
            {
                // The day offset is spliced into the SQL text. In Oracle, date minus a number
                // subtracts that many days, which gives the ...DURATION columns.
                return @"SELECT  CSD.CSD_ID,
                                 CSD.CSD_DESC,
                                 TP.TP_ID, 
                                 TP.TP_DESC,
                                 TPR.TPR_ID,
                                 TPR.TPR_STARTDATE,
                                (TPR.TPR_STARTDATE - " + gQtdDiasDataProcessamento + @") TPR_STARTDATEDURATION, 
                                 TPR.TPR_ENDDATE,
                                (TPR.TPR_ENDDATE - " + gQtdDiasDataProcessamento + @") TPR_ENDDATEDURATION, 
                                 TPR.TPR_RATEA,
                                 TPR.TPR_RATEB,
                                 TPR.TPR_RATEC,
                                 TPR.TPR_RATEI,
                                 TPR.TPR_STATUS,
                                 TPR.TPR_REGDATE,
                                 TPR.TPR_REGUSER 
                               FROM TRANSPORTPROVIDERRATES TPR
                         inner join TRANSPORTPROVIDERS TP 
                                 ON TPR.TP_ID = TP.TP_ID
                          left join CONSORTIUMRATES CSR 
                                 ON TPR.CSR_ID  = CSR.CSR_ID
                          LEFT JOIN CONSORTIUM CSD 
                                 ON CSD.CSD_ID = CSR.CSD_ID";
            }
        }

        /// <summary>
        /// TO_DATE(TO_CHAR(..., 'DD/MM/YYYY')) cuts off the time of day, so the test compares whole
        /// days. The EXISTS is correlated on the same TP_ID and TPR_ID as the joined row, so it
        /// only checks that this active rate covers today after the day offset. Example with offset
        /// 1: a rate stored from day 10 to day 20 matches on days 9 to 19, and on day 20 the
        /// provider shows NULL rate columns. A provider appears once for each active rate that
        /// covers today and again for each consortium link.
        /// </summary>
        public static string Grid_TransportProviderAndLastRate_Without_Filter
        {
            get 
            {
                // The LEFT JOIN keeps providers that have no rate in force today; their rate
                // columns come back NULL.
                return @"SELECT    CSD.CSD_ID,
                               CSD.CSD_DESC,
                               TP.TP_ID,
                               TP.TP_DESC,
                               TPR.TPR_ID,
                               TPR.TPR_STARTDATE,
                               TPR.TPR_ENDDATE,
                               TPR.TPR_RATEA,
                               TPR.TPR_RATEB,
                               TPR.TPR_RATEC,
                               TPR.TPR_RATEI,
                               TPR.TPR_REGUSER,
                               TPR.TPR_REGDATE,
                               TP.TP_STATUS,
                               TP.TP_REGDATE,
                               TP.TP_REGUSER
                          FROM TRANSPORTPROVIDERS TP
                          LEFT JOIN TRANSPORTPROVIDERRATES TPR 
                                 ON TPR.TPR_STATUS = 'A'
                                AND TPR.TP_ID = TP.TP_ID 
                                AND EXISTS (SELECT TPRGRP.TP_ID,
                                                   MAX(TPRGRP.TPR_ID) TPR_ID
                                              FROM TRANSPORTPROVIDERRATES TPRGRP                       
                                             WHERE TO_DATE(TO_CHAR(SYSDATE, 'DD/MM/YYYY'),'DD/MM/YYYY') BETWEEN TO_DATE(TO_CHAR(TPRGRP.TPR_STARTDATE - " + gQtdDiasDataProcessamento + @", 'DD/MM/YYYY'),'DD/MM/YYYY')  AND
                                                                                                                TO_DATE(TO_CHAR(TPRGRP.TPR_ENDDATE   - " + gQtdDiasDataProcessamento + @", 'DD/MM/YYYY'),'DD/MM/YYYY') 
                                               AND TPRGRP.TPR_STATUS = 'A'
                                               AND TPRGRP.TP_ID  = TPR.TP_ID
                                               AND TPRGRP.TPR_ID = TPR.TPR_ID
                                          GROUP BY TPRGRP.TP_ID)
                           LEFT JOIN TRANSPORTPROVIDERSXCONSORTIUM TPC
                                  ON TPC.TP_ID = TP.TP_ID
                           LEFT JOIN CONSORTIUM CSD 
                                  ON CSD.CSD_ID = TPC.CSD_ID";
            }
        }

        /// <summary>
        /// Leaves every property at its default. Callers set the values before Add or Update.
        /// </summary>
        public TransportProviderRates() { }

        /// <summary>
        /// Fills only TPR_STARTDATE and TPR_ENDDATE, from the range of the provider's other active
        /// periods. The other properties keep their defaults.
        /// </summary>
        public TransportProviderRates(Decimal pTP_ID, Decimal pTPR_ID)
        {
            // The range is a plain MIN and MAX and ignores gaps. Example: active periods with ids
            // 1 (days 1 to 10), 2 (days 11 to 20) and 3 (days 21 to 30); passing id 2 gives start
            // day 1 and end day 30, a range that also covers period 2.
            SelectCommand xSelectCommand = new SelectCommand(TP_ID_TransportProviderRates);
            // These names must match the >>TP_ID and >>TPR_ID markers in the query text.
            xSelectCommand.Fields.Add("TP_ID", pTP_ID, ItemType.Number);
            xSelectCommand.Fields.Add("TPR_ID", pTPR_ID, ItemType.Number);
            DataRow xDataRow = xSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(xDataRow);
        }

        /// <summary>
        /// Loads a single rate by id.
        /// </summary>
        public TransportProviderRates(Decimal pTPR_ID)
        {
            // Has no status filter, so an inactive rate loads as well. CSR_ID is filled too, which
            // lets a later Add keep the consortium link.
            SelectCommand xSelectCommand = new SelectCommand(gTransportProviderRates);

            xSelectCommand.Fields.Add("TPR_ID", pTPR_ID, ItemType.Number);
            DataRow xDataRow = xSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(xDataRow);
        }

        /// <summary>
        /// Builds the object without touching the database. CSR_ID and TPR_REGUSER stay at their
        /// defaults, so an Add straight after writes no CSR_ID and a null user.
        /// </summary>
        public TransportProviderRates(Decimal pTPR_ID,
                                      Decimal pTP_ID,
                                      DateTime pTPR_STARTDATE,
                                      DateTime pTPR_ENDDATE,
                                      decimal pTPR_RATEA,
                                      decimal pTPR_RATEB,
                                      decimal pTPR_RATEC,
                                      decimal pTPR_RATEI,
                                      string pTPR_STATUS)
        {
            // Used by Update and Delete. Add replaces it with a new id.
            this.TPR_ID            = pTPR_ID;
            this.TP_ID             = pTP_ID;
            this.TPR_STARTDATE     = pTPR_STARTDATE;
            this.TPR_ENDDATE       = pTPR_ENDDATE;
            this.TPR_RATEA         = pTPR_RATEA;
            this.TPR_RATEB         = pTPR_RATEB;
            this.TPR_RATEC         = pTPR_RATEC;
            this.TPR_RATEI         = pTPR_RATEI;
            // Convert.ToChar throws unless the string is exactly one character. The character's
            // code is then cast to the status enum.
            this.TPR_STATUS        = (TransportProviderRatesStatus) Convert.ToChar(pTPR_STATUS);
        }

        #endregion        

        #region begin public methods
        public Decimal TPR_ID
        {
            get { return _TPR_ID; }
            set { _TPR_ID = value; }
        }

        public Decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        public decimal TPR_RATEA
        {
            get { return _TPR_RATEA; }
            set { _TPR_RATEA = value; }
        }

        public decimal TPR_RATEB
        {
            get { return _TPR_RATEB; }
            set { _TPR_RATEB = value; }
        }

        public decimal TPR_RATEC
        {
            get { return _TPR_RATEC; }
            set { _TPR_RATEC = value; }
        }

        public decimal TPR_RATEI
        {
            get { return _TPR_RATEI; }
            set { _TPR_RATEI = value; }
        }

        public DateTime TPR_STARTDATE
        {
            get { return _TPR_STARTDATE; }
            set { _TPR_STARTDATE = value; }
        }

        public DateTime TPR_ENDDATE
        {
            get { return _TPR_ENDDATE; }
            set { _TPR_ENDDATE = value; }
        }

        public TransportProviderRatesStatus TPR_STATUS
        {
            get { return _TPR_STATUS; }
            set { _TPR_STATUS = value; }
        }

        public Decimal CSR_ID
        {
            get { return _CSR_ID; }
            set { _CSR_ID = value; }
        }

        public string TPR_REGUSER
        {
            get { return _TPR_REGUSER; }
            set { _TPR_REGUSER = value; }
        }

        #endregion

        #region INSERT, UPDATE, DELETE

        /// <summary>
        /// Opens its own transaction, commits only if the insert succeeds, and on failure rolls
        /// back and throws a new exception with the cause as InnerException.
        /// </summary>
        public void Add()
        {
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // TPR_ID already holds the new id at this point. After a rollback the object keeps
                // that id even though no row was stored.
                this.Add(xTransaction);

                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao inserir ConsortiumRates", ex);
            }
        }

        /// <summary>
        /// Runs on the caller's transaction, which the caller must commit or roll back. The id is
        /// drawn on the same transaction as the insert.
        /// </summary>
        public void Add(Transaction pTransaction)
        {
            try
            {
                // The id comes from Max.NextValue in the same transaction and always replaces any
                // TPR_ID already set.
                this.TPR_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("TRANSPORTPROVIDERRATES", "TPR_ID", pTransaction);
                InsertCommand xInsertCommand = new InsertCommand("TRANSPORTPROVIDERRATES");

                xInsertCommand.Fields.Add("TPR_ID", this.TPR_ID);
                xInsertCommand.Fields.Add("TP_ID", this.TP_ID);
                xInsertCommand.Fields.Add("TPR_RATEA", this.TPR_RATEA);
                xInsertCommand.Fields.Add("TPR_RATEB", this.TPR_RATEB);
                xInsertCommand.Fields.Add("TPR_RATEC", this.TPR_RATEC);
                xInsertCommand.Fields.Add("TPR_RATEI", this.TPR_RATEI);
                xInsertCommand.Fields.Add("TPR_STARTDATE", this.TPR_STARTDATE);
                xInsertCommand.Fields.Add("TPR_ENDDATE", this.TPR_ENDDATE);
                // Stores the enum as its character, the same form the full constructor reads with
                // Convert.ToChar.
                xInsertCommand.Fields.Add("TPR_STATUS", (char) this.TPR_STATUS);
                
                // CSR_ID is written only when positive; otherwise the column is left out of the
                // insert.
                if (this.CSR_ID > 0)
                {
                    xInsertCommand.Fields.Add("CSR_ID", this.CSR_ID);
                }

                // The registration date comes from the local clock at insert and not from any
                // property.
                xInsertCommand.Fields.Add("TPR_REGDATE", System.DateTime.Now);
                xInsertCommand.Fields.Add("TPR_REGUSER", this.TPR_REGUSER);

                xInsertCommand.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir uma Transport Provider Rates", ex);
            }
        }

        /// <summary>
        /// Inactivates the current row and inserts the values as a new row with a new id, in one
        /// transaction. The order matters: Delete uses the old TPR_ID before Add overwrites it. A
        /// failure in either step rolls back both.
        /// </summary>
        public void UpdatePortionAandB()
        {
            // Keeps history: the old row stays with status 'I' and the values go to a new row.
            // TP_ID, TPR_REGUSER and the four rates carry over from the object. CSR_ID carries
            // over only when it was loaded or set, for example by the TPR_ID constructor.
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Must run first, because it targets the current TPR_ID and Add then overwrites it
                // with the new id.
                this.Delete(xTransaction);

                this.Add(xTransaction);
                // Commits only when both steps succeeded. Any exception lands in the catch, which
                // undoes the inactivation as well.
                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao inserir TRANSPORTPROVIDERRATES", ex);
            }
        }

        /// <summary>
        /// Runs on its own connection with no transaction, so it cannot join a caller's unit of
        /// work. TP_ID, CSR_ID and TPR_REGUSER are not changed.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand xUpdateCommand = new UpdateCommand("TRANSPORTPROVIDERRATES");

                #region INPUT
                // Overwrites the row in place and keeps its id, unlike UpdatePortionAandB, which
                // adds a new row. Dates are written as held on the object, with no offset.
                xUpdateCommand.Fields.Add("TPR_STARTDATE", this.TPR_STARTDATE);
                xUpdateCommand.Fields.Add("TPR_ENDDATE", this.TPR_ENDDATE);
                // Writing the status here means Update can also make a rate active or inactive.
                xUpdateCommand.Fields.Add("TPR_STATUS", (char)this.TPR_STATUS);
                xUpdateCommand.Fields.Add("TPR_RATEA", this.TPR_RATEA);
                xUpdateCommand.Fields.Add("TPR_RATEB", this.TPR_RATEB);
                xUpdateCommand.Fields.Add("TPR_RATEC", this.TPR_RATEC);
                xUpdateCommand.Fields.Add("TPR_RATEI", this.TPR_RATEI);
                #endregion


                // Only the row whose id equals this TPR_ID is changed. The <<TPR_ID marker binds
                // to the condition added under that name.
                xUpdateCommand.Condition = "WHERE TPR_ID = <<TPR_ID";
                xUpdateCommand.Conditions.Add("TPR_ID", this.TPR_ID);

                // Gets a fresh database object rather than a transaction, so this write is not
                // grouped with any other write.
                xUpdateCommand.Execute(DataBase.Instance.CreateDatabase(), false);
            }
            catch (Exception ex)
            {
                // Wraps any failure with the cause as InnerException. No rollback is needed,
                // because there is no transaction.
                throw new Exception("Erro ao alterar uma Transport Provider Rates", ex);
            }
        }

        /// <summary>
        /// Inactivates this rate in its own transaction.
        /// </summary>
        public void Delete()
        {
            // Opens its own transaction and commits the inactivation; on failure it rolls back and
            // wraps the cause.
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                this.Delete(xTransaction);

                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao deletar uma Transport Provider Rates", ex);
            }
        }

        /// <summary>
        /// Sets status 'I' instead of removing the row. Queries filtering on 'A' then skip it.
        /// </summary>
        public void Delete(Transaction pTransaction)
        {
            try
            {
                UpdateCommand xUpdateCommand = new UpdateCommand("TRANSPORTPROVIDERRATES");

                // The same character the queries compare with 'A', so the inactivated row drops
                // out of every active-only query.
                xUpdateCommand.Fields.Add("TPR_STATUS", 'I');

                xUpdateCommand.Condition = "WHERE TPR_ID = <<TPR_ID";
                // Uses the TPR_ID held at call time. After Add, that is the new row's id.
                xUpdateCommand.Conditions.Add("TPR_ID", TPR_ID);

                xUpdateCommand.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao deletar uma Transport Provider Rates", ex);
            }
        }


        /// <summary>
        /// Inactivates every rate linked to the consortium rate, across all providers.
        /// </summary>
        public void Delete(Decimal pCSR_ID, Transaction pTransaction)
        {
            // The filter is on CSR_ID only, with no status test, so rows already inactive are
            // matched too and simply keep 'I'. The write joins the caller's transaction, so the
            // caller decides whether it commits.
            try
            {
                UpdateCommand xUpdateCommand = new UpdateCommand("TRANSPORTPROVIDERRATES");

                xUpdateCommand.Fields.Add("TPR_STATUS", 'I');

                xUpdateCommand.Condition = "WHERE CSR_ID = <<CSR_ID";
                // The name must match the <<CSR_ID marker in the condition above.
                xUpdateCommand.Conditions.Add("CSR_ID", pCSR_ID);

                xUpdateCommand.Execute(pTransaction, false);


            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar uma Transport Provider Rates", ex);
            }
        }

        /// <summary>
        /// Same as the overload above but limited to one provider.
        /// </summary>
        public void Delete(Decimal pTP_ID, Decimal pCSR_ID, Transaction pTransaction)
        {
            // Both conditions must hold, so rates of the same provider with another CSR_ID, or
            // with none, are left active.
            try
            {
                UpdateCommand xUpdateCommand = new UpdateCommand("TRANSPORTPROVIDERRATES");

                xUpdateCommand.Fields.Add("TPR_STATUS", 'I');

                xUpdateCommand.Condition = "WHERE CSR_ID = <<CSR_ID AND TP_ID = <<TP_ID";
                // Each name must match its marker in the condition text, <<CSR_ID and <<TP_ID.
                xUpdateCommand.Conditions.Add("CSR_ID", pCSR_ID);
                xUpdateCommand.Conditions.Add("TP_ID", pTP_ID);

                xUpdateCommand.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar uma Transport Provider Rates", ex);
            }
        }
        #endregion

    }
}
