/*
 * Checks the fingerprint-accuracy data objects against a live database reached through gConn. A
 * master setting is inserted and then found through its list filters. Two uncommitted transactions
 * each insert a detail with one condition and one user type, and the details must get different
 * ids. A master insert with a DBNull description must come back invalid and leave no row under the
 * id it was given. Transactions are rolled back in finally blocks, but the master setting from the
 * successful insert stays in the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>A data object's insert and its query dictionary's list against the MariaDB of db/start.</summary>
    public class FingerPrintAccuracyTests
    {
        private static readonly ConnectionInfo gConn = new ConnectionInfo(
            "Data Source=127.0.0.1;Port=13306;Database=mercury;User ID=mercury;Password=mercury", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);

        /// <summary>
        /// Builds the values of one master setting in which only the description varies. A test can
        /// pass a unique text, or DBNull.Value, which the failure test expects to be refused.
        /// </summary>
        private static DataFieldCollection Setting(object pDesc)
        {
            DataFieldCollection values = new DataFieldCollection();
            values.Add(FingerPrintAccuracyMtTd._FPAM_DESC, pDesc);
            values.Add(FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE, 1m);
            values.Add(FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY, 3m);
            values.Add(FingerPrintAccuracyMtTd._FPAM_STATUS, "A");
            values.Add(FingerPrintAccuracyMtTd._FPAM_REGDATE, DateTime.Now);
            return values;
        }

        [Fact]
        public void InsertedSettingTakesTheNextIdAndIsListedByItsFilters()
        {
            // The Guid makes the description unique, so the exact-text filter below finds this row
            // alone even when earlier runs left settings in the table.
            string desc = "FP " + Guid.NewGuid().ToString("N");
            DataFieldCollection values = Setting(desc);
            OperationResult inserted = FingerPrintAccuracyMt.Insert(values, gConn, null);
            Assert.True(inserted.IsValid);
            // Insert returns the new id and also writes it into the caller's collection under
            // FPAM_ID; the next assertion checks that both agree.
            decimal id = (decimal)inserted.ReturnObject;
            Assert.Equal(id, values[FingerPrintAccuracyMtTd._FPAM_ID]);

            // Text filters match exactly, dates by day.
            DataFieldCollection filter = new DataFieldCollection();
            filter.Add(FingerPrintAccuracyMtTd._FPAM_DESC, desc);
            filter.Add(FingerPrintAccuracyMtTd._FPAM_REGDATE, DateTime.Today);
            OperationResult listed = FingerPrintAccuracyMt.List(filter, gConn, null);
            Assert.True(listed.IsValid);
            DataTable rows = (DataTable)listed.ReturnObject;
            Assert.Single(rows.Rows);
            Assert.Equal(id, rows.Rows[0]["FPAM_ID"]);
            Assert.Equal(3m, rows.Rows[0]["FPAM_QTYMINRETRY"]);

            // A ten-character prefix ("FP " followed by seven hex digits) finds nothing, which
            // shows the description is not matched as a pattern.
            filter[FingerPrintAccuracyMtTd._FPAM_DESC] = desc.Substring(0, 10);
            Assert.Empty(((DataTable)FingerPrintAccuracyMt.List(filter, gConn, null).ReturnObject).Rows);
        }

        /// <summary>
        /// Saves one detail of master 1, with one condition and one user type, inside the given
        /// transaction. The fixed ids make both sessions write the same references, so only the
        /// generated detail id can differ.
        /// </summary>
        private static OperationResult InsertDetail(Transaction pTransaction)
        {
            DataFieldCollection detail = new DataFieldCollection();
            detail.Add(FingerPrintAccuracyDtTd._FPAM_ID, 1m);
            detail.Add(FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY, 70m);
            detail.Add(FingerPrintAccuracyDtTd._FPAD_REQUESTACCURACY, 50m);
            detail.Add(FingerPrintAccuracyDtTd._FPAD_STATUS, "A");
            DataFieldCollection userType = new DataFieldCollection();
            userType.Add(FingerPrintAccuracyDtXUserTypeTd._UT_ID, 5m);
            userType.Add(FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");
            DataFieldCollection condition = new DataFieldCollection();
            condition.Add(FingerPrintAccDtXConditionTd._FPAC_ID, 1m);
            condition.Add(FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");
            return FingerPrintAccuracyDt.Insert(detail, new List<DataFieldCollection> { condition }, new List<DataFieldCollection> { userType }, gConn, pTransaction);
        }

        [Fact]
        public void DetailsSavedAtOnceTakeDifferentIds()
        {
            // Two sessions each save a detail with a user type and a condition, neither committed yet.
            Transaction first = new Transaction(Instance.CreateDatabase(gConn)), second = new Transaction(Instance.CreateDatabase(gConn));
            try
            {
                // Both inserts run before either transaction ends, so the second id is drawn while
                // the first insert is still uncommitted.
                OperationResult firstSaved = InsertDetail(first), secondSaved = InsertDetail(second);
                Assert.True(firstSaved.IsValid);
                Assert.True(secondSaved.IsValid);
                Assert.NotEqual(firstSaved.ReturnObject, secondSaved.ReturnObject);
            }
            finally
            {
                // Rolling back in finally leaves no detail behind, even when an assertion fails.
                first.Rollback();
                second.Rollback();
            }
        }

        [Fact]
        public void FailedInsertIsReportedAndRolledBack()
        {
            DataFieldCollection values = Setting(DBNull.Value);
            OperationResult failed = FingerPrintAccuracyMt.Insert(values, gConn, null);

            Assert.False(failed.IsValid);
            Assert.NotNull(failed.OperationException);
            // The id that the failed insert put into values is looked up on a fresh database
            // object; a count of zero shows that no row survived the failure.
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(gConn), "SELECT COUNT(*) FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = >>FPAM_ID");
            query.AddParameter("FPAM_ID", values[FingerPrintAccuracyMtTd._FPAM_ID]);
            Assert.Equal(0m, Convert.ToDecimal(query.ExecuteScalar()));
        }
    }
}
