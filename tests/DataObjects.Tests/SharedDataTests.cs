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
        private static readonly ConnectionInfo gConn = new ConnectionInfo(
            "Data Source=127.0.0.1;Port=13306;Database=mercury;User ID=mercury;Password=mercury", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);

        private static string NewName()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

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

        private static decimal Count(string pSql, params object[] pValues)
        {
            return Convert.ToDecimal(Query(pSql, pValues).ExecuteScalar());
        }

        [Fact]
        public void SequencesHandOutNextValues()
        {
            string name = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE) VALUES (>>P0, 41)", name);
            Assert.Equal(42m, DataBaseSequence.GetNext(gConn, name));
            Assert.Equal(43m, DataBaseSequence.GetNext(gConn.CreateDatabase(), name));

            Run("INSERT INTO SEQUENCESCONTROL (CONTROLNAME, CONTROLVALUE) VALUES (>>P0, 7)", name);
            Assert.Equal(8m, DataBaseSequence.GetNextSequencesControl(gConn, name));

            decimal first = DataBaseSequence.GetNextValue(gConn, "SMA_ID");
            Assert.Equal(first + 1, DataBaseSequence.GetNextValue(gConn, "SMA_ID"));
        }

        [Fact]
        public void MissingCountersFailOrStartAfterTheHighestValue()
        {
            Assert.ThrowsAny<Exception>(() => DataBaseSequence.GetNext(gConn, NewName()));
            Assert.ThrowsAny<Exception>(() => DataBaseSequence.GetNextSequencesControl(gConn, NewName()));

            // SEQUENCES rows of one status stand for the rows of a parent: the highest value counts
            // only within them, and a prefixed counter starts after it.
            string status = "Q";
            string a = NewName(), b = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES (>>P0, 5, >>P1)", a, status);
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES (>>P0, 9, >>P1)", b, status);
            List<DBItem> rows = new List<DBItem> { new DBItem(SequenceTd._SEQ_NAME.Name, a, ItemType.String) };
            Assert.Equal(5m, DataBaseSequence.GetMaxValueField(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn.CreateDatabase(), rows));
            Assert.Equal(6m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, rows));
            Assert.Equal(0m, DataBaseSequence.GetMaxValueField(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn.CreateDatabase(),
                new List<DBItem> { new DBItem(SequenceTd._SEQ_NAME.Name, NewName(), ItemType.String) }));

            string prefix = NewName();
            List<DBItem> parent = new List<DBItem> { new DBItem("SEQ_STATUS", status, ItemType.String) };
            Assert.Equal(10m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, parent, prefix));
            Assert.Equal(11m, DataBaseSequence.GetNext(SequenceTd.TableName, SequenceTd._SEQ_VALUE.Name, gConn, parent, prefix));
        }

        [Fact]
        public void InsertsGivenOnlyTheCallersTransactionTakeTheirNumbersAndRollBackWithIt()
        {
            // The seed rows hold no receipt-number sequence: one is lent for the test when missing.
            bool added = Count("SELECT COUNT(*) FROM SEQUENCES WHERE SEQ_NAME = 'ROM_RECEIPTNBR'") == 0;
            if (added)
                Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE) VALUES ('ROM_RECEIPTNBR', 0)");
            try
            {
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
                transaction.Rollback();

                Assert.Equal(0m, Count("SELECT COUNT(*) FROM EXTERNALCARDTEMPLATE WHERE ECTE_ID = >>P0", template[TableDefinitions2.ExternalCardTemplateTd._ECTE_ID]));
                Assert.Equal(0m, Count("SELECT COUNT(*) FROM RECHARGEORDERMT WHERE PRV_ID = 1 AND ROM_TRANID = >>P0", inserted.ReturnObject));
            }
            finally
            {
                if (added)
                    Run("DELETE FROM SEQUENCES WHERE SEQ_NAME = 'ROM_RECEIPTNBR'");
            }
        }

        [Fact]
        public void ProviderLinksOfTwoSessionsAtOnceTakeDifferentKeys()
        {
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
                OperationResult firstSaved = Link(first), secondSaved = Link(second);
                Assert.True(firstSaved.IsValid);
                Assert.True(secondSaved.IsValid);
                Assert.NotEqual(firstSaved.ReturnObject, secondSaved.ReturnObject);
            }
            finally
            {
                first.Rollback();
                second.Rollback();
            }
        }

        [Fact]
        public void ProviderConditionPermissionsGiveTheirConnectionBack()
        {
            // a pool of one connection: a read that keeps it leaves none for the next read
            ConnectionInfo single = new ConnectionInfo(gConn.ConnectionString + ";Maximum Pool Size=1;Connection Timeout=2", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            DataFieldCollection provider = new DataFieldCollection();
            provider.Add(DataObjectsTd.ProvidersXConditionsTd._PRV_ID, 1m);

            Assert.True(DataObjectsDo.ProvidersXConditionsDo.GetPermission(single, provider).IsValid);
            Assert.True(DataObjectsDo.ProvidersXConditionsDo.GetPermission(single, provider).IsValid);
        }

        [Fact]
        public void NewKeyIsRefusedAndRolledBackWhenTheOldKeyIsNotInactivated()
        {
            decimal user = Count("SELECT GREATEST(NVL((SELECT MAX(USR_ID) FROM USERDOCUMENTS), 0), NVL((SELECT MAX(USR_ID) FROM USERRECHARGEPERMISSION), 0)) + 1 FROM DUAL");
            Run("INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (88, >>P0, 1, 'CHAVE', 'A')", user);
            Run("INSERT INTO USERRECHARGEPERMISSION (USR_ID, USRRP_SEQNBR, USRRP_STATUS) VALUES (>>P0, 1, 'A')", user);

            // the user without the sequence number of the key document to inactivate
            DataFieldCollection key = new DataFieldCollection();
            key.Add(UserDocumentsTd._USR_ID, user);

            Assert.False(UserRechargePermission.GenerateNewKey(gConn, key).IsValid);
            Assert.Equal(1m, Count("SELECT COUNT(*) FROM USERRECHARGEPERMISSION WHERE USR_ID = >>P0", user));
        }

        [Fact]
        public void CorporateUsersUpdateOfARechargeLeavesItsInactiveUsers()
        {
            decimal user = Count("SELECT NVL(MAX(RICUSR_ID), 0) + 1 FROM RECHARGEINFOCORPUSER"), recharge = Count("SELECT NVL(MAX(RI_ID), 0) + 1 FROM RECHARGEINFOCORPUSER");
            Run("INSERT INTO RECHARGEINFOCORPUSER (RICUSR_ID, RI_ID, RICUSR_NAME, RICUSR_STATUS) VALUES (>>P0, >>P1, 'ATIVO', 'A')", user, recharge);
            Run("INSERT INTO RECHARGEINFOCORPUSER (RICUSR_ID, RI_ID, RICUSR_NAME, RICUSR_STATUS, RICUSR_DATEINACTIVE) VALUES (>>P0, >>P1, 'INATIVO', 'I', DATE '2020-01-01')", user + 1, recharge);

            Transaction transaction = new Transaction(gConn.CreateDatabase());
            DataFieldCollection values = new DataFieldCollection();
            values.Add(RechargeInfoCorpUserTd._RI_ID, recharge);
            values.Add(RechargeInfoCorpUserTd._RICUSR_STATUS, RegStatus.Inactive);
            values.Add(RechargeInfoCorpUserTd._RICUSR_DATEINACTIVE, DateTime.Today);
            Assert.True(RechargeInfoCorpUserDo.Update(transaction, values).IsValid);
            transaction.Commit();

            Assert.Equal(2m, Count("SELECT COUNT(*) FROM RECHARGEINFOCORPUSER WHERE RI_ID = >>P0 AND RICUSR_STATUS = 'I'", recharge));
            Assert.Equal(1m, Count("SELECT COUNT(*) FROM RECHARGEINFOCORPUSER WHERE RI_ID = >>P0 AND RICUSR_DATEINACTIVE = DATE '2020-01-01'", recharge));
        }

        [Fact]
        public void SystemParameterReadsTheValueOrReportsItMissing()
        {
            string type = NewName(), code = NewName();
            Run("INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_VALUE, SP_STATUS) VALUES (>>P0, >>P1, >>P2, 'I')", type, code, "ab12");

            OperationResult found = Select.SystemParameter(type, code, gConn);
            Assert.True(found.IsValid);
            Assert.Equal("ab12", found.ReturnObject);

            OperationResult onlyActive = Select.SystemParameter(type, code, true, gConn);
            Assert.False(onlyActive.IsValid);
            Assert.Null(onlyActive.ReturnObject);

            DataFieldCollection filter = new DataFieldCollection();
            filter.Add(SystemParameterTd._SP_TYPE, type);
            DataTable rows = Select.TableFrom("SELECT SP_CODE FROM SYSTEMPARAMETERS WHERE SP_TYPE = >>SP_TYPE", filter, gConn);
            Assert.Equal(code, rows.Rows[0][0]);
        }
    }
}
