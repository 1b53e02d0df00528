/*
 * Builds and runs a parameterized INSERT for one table from the base command's fields. GetQuery
 * pairs each field name with a >>name marker. RealExecute wraps that text in a SqlQuery, passes it
 * to the base FillParameters with the same case flag and runs it as a non-query. Every Execute
 * overload ends in RealExecute, and failures there are written to the Windows Application event
 * log and rethrown.
 */
namespace CYREVIA.Framework.DataBase
{
    using System;
    using System.Diagnostics;

    public sealed class InsertCommand : BaseCommand
    {
        public InsertCommand(string pTableName)
        {
            this.gTableName = pTableName;
        }

        /// <summary>
        /// Upper-casing is on by default, and only the transaction's DataBase is passed on, so the
        /// SqlQuery is built on that database object and not on the Transaction.
        /// </summary>
        public void Execute(Transaction pTransaction)
        {
            this.Execute(pTransaction.DataBase, true);    
        }

        public void Execute(Transaction pTransaction, bool pUpper)
        {
            this.Execute(pTransaction.DataBase, pUpper);
        }

        /// <summary>
        /// Always upper-cases the query. A failure is logged twice: once inside RealExecute, then
        /// again here with the frame and line number.
        /// </summary>
        public void Execute(DataBase pDataBase)
        {
            try
            {
                this.RealExecute(pDataBase, true);
            }
            catch (Exception ex)
            {
                // Frame 0 of the exception's trace is the method that threw; GetFileLineNumber
                // gives 0 when no symbol files are present.
                System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(ex, true);
                System.Diagnostics.StackFrame sf = ss.GetFrame(0);

                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Frame: " + sf, EventLogEntryType.Information, 101, 1);
                }
                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Linha: " + sf.GetFileLineNumber(), EventLogEntryType.Information, 101, 1);

                }
                throw ex;
            }

        }

        public void Execute(DataBase pDataBase, bool pUpper)
        {

            try
            {
                this.RealExecute(pDataBase, pUpper);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// With fields a and b on table T the text is insert into T(a,b) values
        /// (&gt;&gt;a,&gt;&gt;b); with pToUpper the marker names are upper-cased too. At least one
        /// field is expected, since the closing step drops the last character whatever it is.
        /// </summary>
        public string GetQuery(bool pToUpper)
        {
            string ViewText = "";
            try
            {

                string lFieldList, lValues = "";
                DBItem lDBItem;

                lFieldList = "(";
                lValues = "(";

                ViewText = "insert into " + gTableName;

                foreach (DBItem dbi in Fields)
                {
                    lDBItem = dbi;
                    lFieldList = lFieldList + lDBItem.fieldname + ",";
                    lValues = lValues + ">>" + lDBItem.fieldname + ",";
                }
                lFieldList = lFieldList.Substring(0, lFieldList.Length - 1) + ")";
                lValues = lValues.Substring(0, lValues.Length - 1) + ")";

                ViewText = ViewText + lFieldList + " values " + lValues;

                if (pToUpper) ViewText = ViewText.ToUpper();

                return ViewText;
            }
            catch (Exception ex)
            {
                // This catch does not rethrow: after logging, it returns whatever ViewText held at
                // the failure, which may be empty or only the insert into prefix.
                System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(ex, true);
                System.Diagnostics.StackFrame sf = ss.GetFrame(0);

                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("GetQuery", EventLogEntryType.Information, 101, 1);
                }
                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Frame: " + sf, EventLogEntryType.Information, 101, 1);
                }
                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Linha: " + sf.GetFileLineNumber(), EventLogEntryType.Information, 101, 1);
                }
            }
            return ViewText;
        }
        /// <summary>
        /// GetQuery must run first so that the SqlQuery carries the &gt;&gt; markers when it is
        /// handed to FillParameters.
        /// </summary>
        private void RealExecute(DataBase pDataBase, bool pUpper)
        {
            string sql = string.Empty;

            try
            {
                sql = this.GetQuery(pUpper);
                SqlQuery lSqlQuery = new SqlQuery(pDataBase, sql);
                FillParameters(lSqlQuery, pUpper);
                lSqlQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(ex, true);
                System.Diagnostics.StackFrame sf = ss.GetFrame(0);

                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("RealExecute", EventLogEntryType.Information, 101, 1);
                }
                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Frame: " + sf, EventLogEntryType.Information, 101, 1);
                }
                using (EventLog evl = new EventLog("Application"))
                {
                    evl.Source = "Application";
                    evl.WriteEntry("Linha: " + sf.GetFileLineNumber(), EventLogEntryType.Information, 101, 1);
                }

                throw ex;
            }
        }


    }
}
