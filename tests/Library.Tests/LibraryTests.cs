using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using Xunit;

#pragma warning disable 618 // CollectionBase and its collections are marked obsolete as a warning only.

namespace CYREVIA.Mercury.Library.Tests
{
    /// <summary>The Library's jobs against the MariaDB of db/start (db/009_shared.sql, db/014_*.sql).</summary>
    public class LibraryTests
    {
        private static readonly Random gRandom = new Random();

        private static string NewName()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        private static decimal NewProvider()
        {
            lock (gRandom) return gRandom.Next(1, int.MaxValue);
        }

        private static void Run(string pSql, params object[] pValues)
        {
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(), pSql);
            for (int i = 0; i < pValues.Length; i++)
                query.AddParameter("P" + i, pValues[i]);
            query.ExecuteNonQuery();
        }

        private static decimal AddZip(decimal pProvider, string pZip, decimal pStart, decimal pEnd)
        {
            new ProviderNearZIPs(pProvider, 0, pStart, pEnd, pZip, "A", DateTime.Today, "TESTE").Add();
            return Convert.ToDecimal(ProviderNearZIPs.GetNearZipByProviderAndCep(pProvider.ToString(), pZip)["PNZ_ID"]);
        }

        [Fact]
        public void ObjectSavesLoadsAndEditsItsRow()
        {
            decimal provider = NewProvider();
            decimal id = AddZip(provider, "01310100", 10, 20);

            ProviderNearZIPs loaded = new ProviderNearZIPs(id);
            Assert.Equal(provider, loaded.PRV_ID);
            Assert.Equal("01310100", loaded.PNZ_ZIP);
            Assert.Equal(20m, loaded.PNZ_ENDNUMBER);
            Assert.Equal("01310100", loaded.Row["PNZ_ZIP"]);

            // A one-sided range is stored as none: the bounds become null and load as 0.
            loaded.PNZ_ZIP = "01310200";
            loaded.PNZ_ENDNUMBER = 0;
            loaded.Edit();
            ProviderNearZIPs edited = new ProviderNearZIPs(id);
            Assert.Equal("01310200", edited.PNZ_ZIP);
            Assert.Equal(0m, edited.PNZ_STARTNUMBER);
        }

        [Fact]
        public void SystemParametersAddUpdateAndReadValues()
        {
            string type = NewName(), code = NewName();
            SystemParameters.Add(type, code, "STRING", "ab12", "TESTE", "0");
            Assert.Equal("AB12", Settings.ReturnSPValue(code, type));

            SystemParameters.Update(type, code, "STRING", "cd34", "TESTE", "0");
            Assert.Equal("CD34", Settings.ReturnSPValue(code, type));
            Assert.Equal(code, SystemParameters.GetSystemParametersReader(type).Rows[0]["SP_CODE"]);
        }

        [Fact]
        public void SequencesHandOutTheNextValue()
        {
            string name = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 41, 100)", name);
            Assert.Equal(42m, Sequence.NextValue(name));

            // The highest value among the rows the filter keeps, plus one.
            List<DBItem> rows = new List<DBItem> { new DBItem("SEQ_NAME", name, ItemType.String) };
            Assert.Equal(43m, Max.NextValue("SEQUENCES", "SEQ_VALUE", null, rows));

            // A control counter starts after the table's highest value, then counts on.
            string control = NewName();
            decimal first = SequenceControl.NextValue(control, "SEQUENCES", "SEQ_VALUE");
            Assert.Equal(first + 1, SequenceControl.NextValue(control, "SEQUENCES", "SEQ_VALUE"));
        }

        [Fact]
        public void CollectionListsOnePageAndCountsAll()
        {
            decimal provider = NewProvider();
            AddZip(provider, "01000001", 1, 9);
            AddZip(provider, "01000002", 1, 9);
            AddZip(provider, "01000003", 1, 9);

            ProviderNearZIPsCollection page = new ProviderNearZIPsCollection(2, 2, "WHERE PRV_ID = " + provider + " ORDER BY PNZ_ZIP");
            Assert.Equal(1, page.CountList());
            Assert.Equal(3, page.Count());
            Assert.Equal("01000003", page[0].PNZ_ZIP);
        }
            [Fact]
        public void ParametersMissingFromTheTableComeFromSystemParametersXml()
        {
            // tests/Library.Tests/SystemParameters.xml lies beside the Library assembly.
            Assert.Equal("250", SystemParameters.IMPORTORDERMAXLENGTH);
            Assert.Equal(string.Empty, Settings.ReturnSPValue(NewName(), NewName()));
        }

        [Fact]
        public void SequencesStopAtTheirEndOrWhenMissing()
        {
            string name = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 100, 100)", name);
            Assert.Contains("SEQUENCIA MÁXIMA", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(name)).Message);
            Assert.Contains("Sequence não existe", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(NewName())).Message);
        }

        [Fact]
        public void CollectionReportsTheDatabaseError()
        {
            Exception error = Record.Exception(() => new ProviderNearZIPsCollection(1, 2, "WHERE NOCOLUMN = 1"));
            Assert.NotNull(error);
            Assert.IsNotType<NullReferenceException>(error);
        }
    }
}
