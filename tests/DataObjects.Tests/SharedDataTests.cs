/*
 * Runs DataBaseSequence, several data objects and Select against a live database reached through
 * gConn. Query, Run and Count bind their arguments by position as P0, P1 and so on, which the SQL
 * refers to as >>P0, >>P1. Tests keep clear of existing rows by making new names with NewName or
 * by taking the highest id plus one. Some roll back, delete what they lent, or clean up before
 * asserting. Several tests open two transactions and insert in both before either ends, to check
 * that uncommitted inserts get distinct keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>DataBaseSequence and Select against the MariaDB of db/start.</summary>
    public class SharedDataTests
    {
        /// <summary>
        /// Shared connection settings; ProviderConditionPermissionsGiveTheirConnectionBack builds a
        /// one-connection pool from this connection string.
        /// </summary>
        private static readonly ConnectionInfo gConn = new ConnectionInfo(
            "Data Source=127.0.0.1;Port=13306;Database=mercury;User ID=mercury;Password=mercury", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);

        /// <summary>
        /// Returns "T" followed by twelve upper-case hex digits of a new Guid (13 characters), so
        /// names, types and codes made by one run don't meet rows left by earlier runs.
        /// </summary>
        private static string NewName()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        /// <summary>
        /// Each call opens its own database object from gConn and binds pValues[i] under the name
        /// "P" + i, so the first argument is &gt;&gt;P0 in the SQL.
        /// </summary>
        private static SqlQuery Query(string pSql, object[] pValues)
        {
            SqlQuery query = new SqlQuery(gConn.CreateDatabase(), pSql);
            for (int i = 0; i < pValues.Length; i++)
                query.AddParameter("P" + i, pValues[i]);
            return query;
        }

        private static void Run(string pSql, params object[] pValues)
        {
            Query(pSql, pValues).ExecuteNonQuery();
        }

        /// <summary>
        /// Converts the scalar to decimal. Besides plain counts, it reads computed ids such as
        /// NVL(MAX(...), 0) + 1.
        /// </summary>
        private static decimal Count(string pSql, params object[] pValues)
        {
            return Convert.ToDecimal(Query(pSql, pValues).ExecuteScalar());
        }

        [Fact]
        public void SequencesHandOutNextValues()
        {
            string name = NewName();
            // With a stored value of 41, GetNext raises the row's value and returns 42. A second
            // call, made through a database object instead of the connection settings, continues
            // with 43.
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE) VALUES (>>P0, 41)", name);
            Assert.Equal(42m, DataBaseSequence.GetNext(gConn, name));
            Assert.Equal(43m, DataBaseSequence.GetNext(gConn.CreateDatabase(), name));

            Run("INSERT INTO SEQUENCESCONTROL (CONTROLNAME, CONTROLVALUE) VALUES (>>P0, 7)", name);
            // SEQUENCESCONTROL works the same way on its own table: 7 becomes 8.
            Assert.Equal(8m, DataBaseSequence.GetNextSequencesControl(gConn, name));

            // SMA_ID starts from whatever value it holds now; the test checks only that two calls
            // in a row give consecutive numbers.
            decimal first = DataBaseSequence.GetNextValue(gConn, "SMA_ID");
            Assert.Equal(first + 1, DataBaseSequence.GetNextValue(gConn, "SMA_ID"));
        }

        [Fact]
        public void MissingCountersFailOrStartAfterTheHighestValue()
        {
            // A name with no row makes both counters throw.
            Assert.ThrowsAny<Exception>(() => DataBaseSequence.GetNext(gConn, NewName()));
            Assert.ThrowsAny<Exception>(() => DataBaseSequence.GetNextSequencesControl(gConn, NewName()));

            // SEQUENCES rows of one status stand for the rows of a parent: the highest value counts
            // only within them, and a prefixed counter starts after it.
            string status = "Q";
            string a = NewName(), b = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES (>>P0, 5, >>P1)", a, status);
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES (>>P0, 9, >>P1)", b, status);
            // The filter picks only the row of name a, so the maximum is its 5 and GetNext over
            // the same rows gives 6.
            List<DBItem> rows = new List<DBItem> { new DBItem(SequenceTd._SEQ_NAME.Name, a, ItemType.String) };
            Assert.Equal(5m, DataBaseSequence.GetMaxValueField(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn.CreateDatabase(), rows));
            Assert.Equal(6m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, rows));
            // A filter that matches nothing gives 0, so a new parent's first value would be 1.
            Assert.Equal(0m, DataBaseSequence.GetMaxValueField(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn.CreateDatabase(),
                new List<DBItem> { new DBItem(SequenceTd._SEQ_NAME.Name, NewName(), ItemType.String) }));

            string prefix = NewName();
            // Under the status filter the highest value is b's 9, so the prefixed counter gives 10
            // and then 11.
            List<DBItem> parent = new List<DBItem> { new DBItem("SEQ_STATUS", status, ItemType.String) };
            Assert.Equal(10m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, parent, prefix));
            Assert.Equal(11m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, parent, prefix));
        }

        [Fact]
        public void InsertsGivenOnlyTheCallersTransactionTakeTheirNumbersAndRollBackWithIt()
        {
            // The seed rows hold no receipt-number, GarvaRo batch, card or file sequences: each is
            // lent for the test when missing.
            List<string> lent = new List<string>();
            // Only the names found missing are inserted at 0 and recorded in lent. The finally
            // block deletes just those and leaves counters that were already there.
            foreach (string name in new[] { "ROM_RECEIPTNBR", "ERCM_ID", "ERCD_ID", "EFI_ID" })
            {
                if (Count("SELECT COUNT(*) FROM SEQUENCES WHERE SEQ_NAME = >>P0", name) == 0)
                {
                    Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE) VALUES (>>P0, 0)", name);
                    lent.Add(name);
                }
            }
            try
            {
                // Every insert below takes only this transaction, with no connection settings.
                Transaction transaction = new Transaction(gConn.CreateDatabase());
                DataFieldCollection template = new DataFieldCollection();
                template.Add(TableDefinitions2.ExternalCardTemplateTd._CTE_ID, 1m);
                template.Add(TableDefinitions2.ExternalCardTemplateTd._ISS_ID, 1m);
                template.Add(TableDefinitions2.ExternalCardTemplateTd._APP_ID, 1m);
                template.Add(TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION, 1m);
                Assert.True(ExternalCardTemplateDo.Insert(transaction, template).IsValid);

                DataFieldCollection order = new DataFieldCollection();
                order.Add(RechargeOrderMtTd._PRV_ID, 1m);
                order.Add(RechargeOrderMtTd._ROM_DATE, DateTime.Now);
                order.Add(RechargeOrderMtTd._ROM_STATUS, "W");
                order.Add(RechargeOrderMtTd._ROM_REGDATE, DateTime.Now);
                order.Add(RechargeOrderMtTd._ROM_REGUSER, "ADMIN");
                OperationResult inserted = RechargeOrderMtDo.Insert(transaction, order);
                Assert.True(inserted.IsValid);

                DataFieldCollection file = new DataFieldCollection();
                file.Add(ExternalFileImportMtTd._EFI_FILENAME, "CARTOES.TXT");
                file.Add(ExternalFileImportMtTd._EFI_TYPE, "C");
                file.Add(ExternalFileImportMtTd._EFI_STATUS, "W");
                file.Add(ExternalFileImportMtTd._EFI_REGDATE, DateTime.Now);
                file.Add(ExternalFileImportMtTd._EFI_VERSION, 1m);
                OperationResult imported = GarvaRo.ExternalFileImportMtDo.Insert(transaction, file);
                Assert.True(imported.IsValid);

                DataFieldCollection batch = new DataFieldCollection();
                batch.Add(ExternalRecordCardMtTd._ERCM_STATUS, "A");
                OperationResult batchSaved = GarvaRo.ExternalRecordCardMtDo.Insert(transaction, batch);
                Assert.True(batchSaved.IsValid);
                DataFieldCollection card = new DataFieldCollection();
                // The card detail refers to its batch by the id that the batch insert returned.
                card.Add(ExternalRecordCardDtTd._ERCM_ID, batchSaved.ReturnObject);
                card.Add(ExternalRecordCardDtTd._ERCD_REGDATE, DateTime.Now);
                card.Add(ExternalRecordCardDtTd._ERCD_REGUSER, "ADMIN");
                Assert.True(WindowsService.MeldaNex.DataObjects.ExternalRecordCardDtDo.Insert(transaction, card).IsValid);
                // The transaction is rolled back before the checks, which open their own database
                // objects outside it.
                transaction.Rollback();

                // ECTE_ID is read from the template collection, where the insert wrote its
                // generated id.
                Assert.Equal(0m, Count("SELECT COUNT(*) FROM EXTERNALCARDTEMPLATE WHERE ECTE_ID = >>P0", template[TableDefinitions2.ExternalCardTemplateTd._ECTE_ID]));
                // The order is looked up by provider 1 and by the transaction id that the insert
                // returned.
                Assert.Equal(0m, Count("SELECT COUNT(*) FROM RECHARGEORDERMT WHERE PRV_ID = 1 AND ROM_TRANID = >>P0", inserted.ReturnObject));
                Assert.Equal(0m, Count("SELECT COUNT(*) FROM EXTERNALFILEIMPORTMT WHERE EFI_ID = >>P0", imported.ReturnObject));
                // A zero count in each table shows that all four inserts went away with the
                // rollback.
                Assert.Equal(0m, Count("SELECT COUNT(*) FROM EXTERNALRECORDCARDDT WHERE ERCM_ID = >>P0", batchSaved.ReturnObject));
            }
            finally
            {
                // Removes only the counters this test added.
                foreach (string name in lent)
                    Run("DELETE FROM SEQUENCES WHERE SEQ_NAME = >>P0", name);
            }
        }

        [Fact]
        public void ProviderLinksOfTwoSessionsAtOnceTakeDifferentKeys()
        {
            // Both sessions link the same provider and device, so their rows differ only in the
            // key that the insert generates.
            OperationResult Link(Transaction pTransaction)
            {
                DataFieldCollection link = new DataFieldCollection();
                link.Add(TransportProvidersXScmDevicesTd._TP_ID, 1m);
                link.Add(TransportProvidersXScmDevicesTd._SD_ID, 1m);
                return TransportProvidersXScmDevicesDo.Insert(link, pTransaction, gConn);
            }

            // Neither session has committed when the second one inserts.
            Transaction first = new Transaction(gConn.CreateDatabase()), second = new Transaction(gConn.CreateDatabase());
            try
            {
                // The second link is saved while the first is still uncommitted.
                OperationResult firstSaved = Link(first), secondSaved = Link(second);
                Assert.True(firstSaved.IsValid);
                Assert.True(secondSaved.IsValid);
                Assert.NotEqual(firstSaved.ReturnObject, secondSaved.ReturnObject);
            }
            finally
            {
                // Rolling back both in finally leaves no link behind, even if an assertion fails.
                first.Rollback();
                second.Rollback();
            }
        }

        [Fact]
        public void CreditTransfersOfTwoSessionsAtOnceTakeDifferentIds()
        {
            // Inserts one transfer inside the given transaction and returns its values, where the
            // insert puts the generated CT_ID.
            DataFieldCollection Transfer(Transaction pTransaction)
            {
                DataFieldCollection transfer = new DataFieldCollection();
                transfer.Add(CreditTransferTd._CTS_CODE, "W");
                transfer.Add(CreditTransferTd._CTT_ID, 1m);
                Assert.True(CreditTransferDo.Insert(pTransaction, transfer).IsValid);
                return transfer;
            }

            // Neither session has committed when the second one inserts.
            Transaction first = new Transaction(gConn.CreateDatabase()), second = new Transaction(gConn.CreateDatabase());
            try
            {
                // Transfer(first) runs before Transfer(second), and neither transaction has ended
                // when the two ids are compared.
                Assert.NotEqual(Transfer(first)[CreditTransferTd._CT_ID], Transfer(second)[CreditTransferTd._CT_ID]);
            }
            finally
            {
                first.Rollback();
                second.Rollback();
            }
        }

        [Fact]
        public void ProductLinksOfEveryGivenCardActionAreDeleted()
        {
            // Takes the first CA_CODE above every existing one. The loop inserts that code and the
            // next, each linked to product 1, and collects one key collection per code.
            decimal first = Count("SELECT NVL(MAX(CA_CODE), 0) + 1 FROM POS_PRODUCTSXCARDACTIONS");
            List<DataFieldCollection> actions = new List<DataFieldCollection>();
            foreach (decimal action in new[] { first, first + 1 })
            {
                Run("INSERT INTO POS_PRODUCTSXCARDACTIONS (PP_CODE, CA_CODE) VALUES (1, >>P0)", action);
                DataFieldCollection key = new DataFieldCollection();
                key.Add(PosProductsXCardActionsTd._CA_CODE, action);
                actions.Add(key);
            }

            Transaction transaction = new Transaction(gConn.CreateDatabase());
            OperationResult deleted = PosProductsXCardActionsDo.Delete(transaction, actions);
            // Commits only a valid delete. The count and the cleanup run before the assertions, so
            // the two rows are removed even when the delete failed.
            if (deleted.IsValid) transaction.Commit(); else transaction.Rollback();
            // Counts rows from the first code upward; zero means the links of both codes were
            // deleted, not just the first.
            decimal left = Count("SELECT COUNT(*) FROM POS_PRODUCTSXCARDACTIONS WHERE CA_CODE >= >>P0", first);
            Run("DELETE FROM POS_PRODUCTSXCARDACTIONS WHERE CA_CODE >= >>P0", first);

            Assert.True(deleted.IsValid);
            Assert.Equal(0m, left);
        }

        [Fact]
        public void ProviderConditionPermissionsGiveTheirConnectionBack()
        {
            // a pool of one connection: a read that keeps it leaves none for the next read
            ConnectionInfo single = new ConnectionInfo(gConn.ConnectionString + ";Maximum Pool Size=1;Connection Timeout=2", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            DataFieldCollection provider = new DataFieldCollection();
            provider.Add(DataObjectsTd.ProvidersXConditionsTd._PRV_ID, 1m);

            // With a pool of one connection and a two-second connect timeout, the second read can
            // open only if the first gave its connection back.
            Assert.True(DataObjectsDo.ProvidersXConditionsDo.GetPermission(single, provider).IsValid);
            Assert.True(DataObjectsDo.ProvidersXConditionsDo.GetPermission(single, provider).IsValid);
        }

        [Fact]
        public void NewKeyIsRefusedAndRolledBackWhenTheOldKeyIsNotInactivated()
        {
            // Takes a user id above every one in both tables, so the document and permission rows
            // inserted next are the only rows for that user.
            decimal user = Count("SELECT GREATEST(NVL((SELECT MAX(USR_ID) FROM USERDOCUMENTS), 0), NVL((SELECT MAX(USR_ID) FROM USERRECHARGEPERMISSION), 0)) + 1 FROM DUAL");
            Run("INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (88, >>P0, 1, 'CHAVE', 'A')", user);
            Run("INSERT INTO USERRECHARGEPERMISSION (USR_ID, USRRP_SEQNBR, USRRP_STATUS) VALUES (>>P0, 1, 'A')", user);

            // the user without the sequence number of the key document to inactivate
            DataFieldCollection key = new DataFieldCollection();
            key.Add(UserDocumentsTd._USR_ID, user);

            // GenerateNewKey must refuse, and the count of 1 then shows that no extra permission
            // row was left behind.
            Assert.False(UserRechargePermission.GenerateNewKey(gConn, key).IsValid);
            Assert.Equal(1m, Count("SELECT COUNT(*) FROM USERRECHARGEPERMISSION WHERE USR_ID = >>P0", user));
        }

        [Fact]
        public void CorporateUsersUpdateOfARechargeLeavesItsInactiveUsers()
        {
            // Both ids come from the current maxima plus one, so the recharge holds just the two
            // rows inserted next: one active, and one already inactive with an earlier
            // inactivation date.
            decimal user = Count("SELECT NVL(MAX(RICUSR_ID), 0) + 1 FROM RECHARGEINFOCORPUSER"), recharge = Count("SELECT NVL(MAX(RI_ID), 0) + 1 FROM RECHARGEINFOCORPUSER");
            Run("INSERT INTO RECHARGEINFOCORPUSER (RICUSR_ID, RI_ID, RICUSR_NAME, RICUSR_STATUS) VALUES (>>P0, >>P1, 'ATIVO', 'A')", user, recharge);
            Run("INSERT INTO RECHARGEINFOCORPUSER (RICUSR_ID, RI_ID, RICUSR_NAME, RICUSR_STATUS, RICUSR_DATEINACTIVE) VALUES (>>P0, >>P1, 'INATIVO', 'I', DATE '2020-01-01')", user + 1, recharge);

            Transaction transaction = new Transaction(gConn.CreateDatabase());
            DataFieldCollection values = new DataFieldCollection();
            values.Add(RechargeInfoCorpUserTd._RI_ID, recharge);
            values.Add(RechargeInfoCorpUserTd._RICUSR_STATUS, RegStatus.Inactive);
            values.Add(RechargeInfoCorpUserTd._RICUSR_DATEINACTIVE, DateTime.Today);
            // The values hold only RI_ID, the new status and the new date, so the update is
            // addressed to the users of that recharge.
            Assert.True(RechargeInfoCorpUserDo.Update(transaction, values).IsValid);
            transaction.Commit();

            // Both users are inactive afterwards, yet one row still has the earlier date. That can
            // only be the user who was already inactive, so the update left that row alone.
            Assert.Equal(2m, Count("SELECT COUNT(*) FROM RECHARGEINFOCORPUSER WHERE RI_ID = >>P0 AND RICUSR_STATUS = 'I'", recharge));
            Assert.Equal(1m, Count("SELECT COUNT(*) FROM RECHARGEINFOCORPUSER WHERE RI_ID = >>P0 AND RICUSR_DATEINACTIVE = DATE '2020-01-01'", recharge));
        }

        [Fact]
        public void SystemParameterReadsTheValueOrReportsItMissing()
        {
            string type = NewName(), code = NewName();
            // The parameter is stored with status 'I' and the value "ab12".
            Run("INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_VALUE, SP_STATUS) VALUES (>>P0, >>P1, >>P2, 'I')", type, code, "ab12");

            // Without the active-only flag, the inactive row is found and its value returned.
            OperationResult found = Select.SystemParameter(type, code, gConn);
            Assert.True(found.IsValid);
            Assert.Equal("ab12", found.ReturnObject);

            // With the flag set, the same inactive row counts as missing: the result is invalid
            // and carries no value.
            OperationResult onlyActive = Select.SystemParameter(type, code, true, gConn);
            Assert.False(onlyActive.IsValid);
            Assert.Null(onlyActive.ReturnObject);

            DataFieldCollection filter = new DataFieldCollection();
            filter.Add(SystemParameterTd._SP_TYPE, type);
            // TableFrom binds each field of the filter by its name, so >>SP_TYPE takes the unique
            // type, and the first row's code must be the one inserted above.
            DataTable rows = Select.TableFrom("SELECT SP_CODE FROM SYSTEMPARAMETERS WHERE SP_TYPE = >>SP_TYPE", filter, gConn);
            Assert.Equal(code, rows.Rows[0][0]);
        }
    }
}
