/*
 * Maps one row of the LINEINTEGRATIONDT_TOLL table, keyed by LI_ID plus LID_DATE, to an object
 * whose properties mirror the columns. The keyed constructor loads an active row through a
 * parameterised select. The Add, Update and Del pairs write the row back: each parameterless
 * method opens its own transaction, calls the overload that takes a Transaction, then commits or
 * rolls back. The overloads that take a Transaction never commit, so several writes can share one
 * transaction owned by the caller. validStartDate is a separate check for active rows of an LI_ID
 * dated on or after a given date.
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
    [ClassDetails("Integração (Divisões)")]
    public sealed class LineIntegrationDTToll : Base.Object
    {
        #region begin INSTANCES
        /// <summary>
        /// Returns the latest active LID_DATE on or after the given date for the LI_ID. Because MAX
        /// is an aggregate, a row still comes back when nothing matches, holding NULL. The
        /// &gt;&gt;LI_ID and &gt;&gt;LID_DATE markers are filled from the Fields of the same names.
        /// </summary>
        public const string gValidLineIntegrationDtToll = @"SELECT MAX(LIT.LID_DATE) LID_DATE
                                                         FROM LINEINTEGRATIONDT_TOLL LIT
                                                        WHERE LIT.LI_ID = >>LI_ID
                                                          AND LIT.LID_DATE >= >>LID_DATE
                                                          AND LIT.LID_STATUS = 'A' ";
        /// <summary>
        /// Exact-key lookup limited to active rows, used by the keyed constructor, so a row with
        /// another status is not returned. LID_REGDATE is selected although the class keeps no
        /// field for it.
        /// </summary>
        public const string gLineIntegrationDtToll = @"SELECT LIT.LI_ID,
                                                              LIT.LID_DATE,
                                                              LIT.LID_PERCENT_ORIG,
                                                              LIT.LID_TOLL_ORIG,
                                                              LIT.LID_TOLL_DEST,
                                                              LIT.LID_STATUS,
                                                              LIT.LID_REGDATE,
                                                              LIT.LID_REGUSER,
                                                              LIT.LID_PARTITIONSTATUS
                                                         FROM LINEINTEGRATIONDT_TOLL LIT
                                                        WHERE LIT.LI_ID = >>LI_ID
                                                          AND LIT.LID_DATE = >>LID_DATE
                                                          AND LIT.LID_STATUS = 'A' ";

        /// <summary>
        /// The {0} slot is filled by string formatting after the active-status filter, so any text
        /// placed there has to be valid at that point, such as further AND conditions. Each row
        /// also carries INTEG_DESC, computed by GET_DESCINTEGRATION.
        /// </summary>
        public const string QueryListLineIntegrationDtToll = @"SELECT LIT.LI_ID,
                                                                      LIT.LID_DATE,
                                                                      LIT.LID_PERCENT_ORIG,
                                                                      LIT.LID_TOLL_ORIG,
                                                                      LIT.LID_TOLL_DEST,
                                                                      LIT.LID_STATUS,
                                                                      LIT.LID_REGDATE,
                                                                      LIT.LID_REGUSER,
                                                                      LIT.LID_PARTITIONSTATUS,
                                                                      GET_DESCINTEGRATION(17001,LIT.LI_ID) INTEG_DESC
                                                                 FROM LINEINTEGRATIONDT_TOLL LIT
                                                                WHERE LIT.LID_STATUS = 'A'
                                                                  {0} ";

        #endregion

        #region begin PROPERTIES

        private Decimal _LI_ID;
        private DateTime _LID_DATE;
        private Decimal _LID_PERCENT_ORIG;
        private Decimal _LID_TOLL_ORIG;
        private Decimal _LID_TOLL_DEST;
        /// <summary>
        /// 'A' is the value the selects treat as active; rows with any other status are ignored by
        /// them but still removed by Del.
        /// </summary>
        private string _LID_STATUS;
        private string _LID_REGUSER;
        private string _LID_PARTITIONSTATUS;
        #endregion

        #region begin CONSTRUCTORS
        /// <summary>
        /// Leaves every field at its default, so the properties must be set before Add writes them.
        /// </summary>
        public LineIntegrationDTToll() { }        

        public LineIntegrationDTToll(Decimal pLI_ID, DateTime pLID_DATE)
        {
            SelectCommand xSelectCommand = new SelectCommand(gLineIntegrationDtToll);

            xSelectCommand.Fields.Add("LI_ID", pLI_ID, ItemType.Number);
            xSelectCommand.Fields.Add("LID_DATE", pLID_DATE, ItemType.Date);
            
            DataRow xDataRow = xSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Passes the fetched row to the base class's ReflectRow; the constructor sets no
            // property itself.
            this.ReflectRow(xDataRow);
        }
        #endregion

        #region begin public methods
        public Decimal LI_ID
        {
            get { return _LI_ID; }
            set { _LI_ID = value; }
        }

        public DateTime LID_DATE
        {
            get { return _LID_DATE; }
            set { _LID_DATE = value; }
        }

        public Decimal LID_PERCENT_ORIG
        {
            get { return _LID_PERCENT_ORIG; }
            set { _LID_PERCENT_ORIG = value; }
        }

        public Decimal LID_TOLL_ORIG
        {
            get { return _LID_TOLL_ORIG; }
            set { _LID_TOLL_ORIG = value; }
        }

        public Decimal LID_TOLL_DEST
        {
            get { return _LID_TOLL_DEST; }
            set { _LID_TOLL_DEST = value; }
        }

        public string LID_STATUS
        {
            get { return _LID_STATUS; }
            set { _LID_STATUS = value; }
        }
        
        public string LID_REGUSER
        {
            get { return _LID_REGUSER; }
            set { _LID_REGUSER = value; }
        }

        public string LID_PARTITIONSTATUS
        {
            get { return _LID_PARTITIONSTATUS; }
            set { _LID_PARTITIONSTATUS = value; }
        }
        #endregion

        #region INSERT, UPDATE, DELETE

        /// <summary>
        /// Runs the insert in a transaction of its own. Any exception from the inner Add or from
        /// Commit triggers Rollback and is rethrown wrapped, with the original kept as the inner
        /// exception.
        /// </summary>
        public void Add()
        {
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                this.Add(xTransaction);

                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao inserir LineIntegrationDT Toll", ex);
            }
        }

        /// <summary>
        /// Builds the insert from the current property values and executes it on the caller's
        /// transaction without committing. LID_REGDATE has no property; it is stamped with the
        /// local clock at the moment of insert.
        /// </summary>
        public void Add(Transaction pTransaction)
        {
            try
            {
                InsertCommand xInsertCommand = new InsertCommand("LINEINTEGRATIONDT_TOLL");

                xInsertCommand.Fields.Add("LI_ID",              this.LI_ID);
                xInsertCommand.Fields.Add("LID_DATE",           this.LID_DATE);
                xInsertCommand.Fields.Add("LID_PERCENT_ORIG",   this.LID_PERCENT_ORIG);
                xInsertCommand.Fields.Add("LID_TOLL_ORIG",      this.LID_TOLL_ORIG);
                xInsertCommand.Fields.Add("LID_TOLL_DEST",      this.LID_TOLL_DEST);
                xInsertCommand.Fields.Add("LID_STATUS",         this.LID_STATUS);
                xInsertCommand.Fields.Add("LID_REGDATE",        System.DateTime.Now);
                xInsertCommand.Fields.Add("LID_REGUSER",        this.LID_REGUSER);
                xInsertCommand.Fields.Add("LID_PARTITIONSTATUS",this.LID_PARTITIONSTATUS);

                xInsertCommand.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir uma LineIntegrationDT Toll", ex);
            }
        }


        /// <summary>
        /// Same commit-or-rollback wrapping as Add, around the Update overload.
        /// </summary>
        public void Update()
        {
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                this.Update(xTransaction);

                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao atualizar LineIntegrationDT Toll", ex);
            }
        }

        public void Update(Transaction pTransaction)
        {
            try
            {
                // Only non-key columns are set, while LI_ID and LID_DATE go into the condition, so
                // this cannot change a row's key. LID_REGDATE is overwritten with the current time
                // on every update.
                UpdateCommand xUpdateCommand = new UpdateCommand("LINEINTEGRATIONDT_TOLL");

                xUpdateCommand.Fields.Add("LID_PERCENT_ORIG",  this.LID_PERCENT_ORIG);
                xUpdateCommand.Fields.Add("LID_TOLL_ORIG",     this.LID_TOLL_ORIG);
                xUpdateCommand.Fields.Add("LID_TOLL_DEST",     this.LID_TOLL_DEST);
                xUpdateCommand.Fields.Add("LID_STATUS",        this.LID_STATUS);
                xUpdateCommand.Fields.Add("LID_REGDATE",        System.DateTime.Now);
                xUpdateCommand.Fields.Add("LID_REGUSER",        this.LID_REGUSER);
                xUpdateCommand.Fields.Add("LID_PARTITIONSTATUS",this.LID_PARTITIONSTATUS);

                // The condition uses << markers bound from Conditions, while the selects use >>
                // markers bound from Fields.
                xUpdateCommand.Condition = "WHERE LI_ID = <<LI_ID AND LID_DATE = <<LID_DATE";
                xUpdateCommand.Conditions.Add("LI_ID", this.LI_ID);
                xUpdateCommand.Conditions.Add("LID_DATE", this.LID_DATE);

                xUpdateCommand.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar uma LineIntegrationDT Toll", ex);
            }
        }

        /// <summary>
        /// Same commit-or-rollback wrapping as Add and Update, around the Del overload.
        /// </summary>
        public void Del()
        {
            Transaction xTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                this.Del(xTransaction);

                xTransaction.Commit();
            }
            catch (Exception ex)
            {
                xTransaction.Rollback();

                throw new Exception("Erro ao atualizar LineIntegrationDT Toll", ex);
            }
        }
        
        public void Del(Transaction pTransaction)
        {
            try
            {
                // Removes the row outright rather than changing LID_STATUS, matching on the key
                // alone, so inactive rows are deleted too. The DELETE text runs through
                // ReturnScalar and its result is discarded.
                SelectCommand xSelectCommand = new SelectCommand("Delete from LINEINTEGRATIONDT_TOLL where LI_ID = >>LI_ID and LID_DATE = >>LID_DATE");

                xSelectCommand.Fields.Add("LI_ID", this.LI_ID, ItemType.Number);
                xSelectCommand.Fields.Add("LID_DATE", this.LID_DATE, ItemType.Date);

                xSelectCommand.ReturnScalar(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao deletar uma LineIntegrationDT Toll", ex);
            }
        }
        #endregion
        /// <summary>
        /// Uses only its parameters, not this object's state. Example: with active rows dated day
        /// 10 and day 30, asking for day 20 finds day 30 and returns false, while asking for day 31
        /// finds none and returns true.
        /// </summary>
        public bool validStartDate(Decimal pLI_ID, DateTime pLID_DATE)
        {
            SelectCommand xSelectCommand = new SelectCommand(gValidLineIntegrationDtToll);

            xSelectCommand.Fields.Add("LI_ID", pLI_ID, ItemType.Number);
            xSelectCommand.Fields.Add("LID_DATE", pLID_DATE, ItemType.Date);

            DataRow xDataRow = xSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            
            // The MAX column is DBNull when no row matched, and DBNull.ToString() gives an empty
            // string, which is the true case.
            if (String.IsNullOrEmpty(xDataRow[0].ToString()))
                return true;
            else
                return false;
        }
    }
}
