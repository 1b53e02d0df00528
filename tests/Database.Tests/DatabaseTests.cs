/*
 * Exercises the framework's data access layer against a live database. It covers raw SqlQuery
 * scalars, InsertCommand, UpdateCommand and SelectCommand inside Transaction objects, stored
 * procedure calls with output and cursor parameters, and the exception logging into WEBEXCEPTIONS.
 * Db reaches the non-public factory by reflection, so tests use the same connection string as the
 * program. DescOf checks rows through a new DataBase, so it sees them only after Commit; tests
 * that need only scratch rows roll back.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Reflection;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using Xunit;

namespace CYREVIA.Framework.Tests.Database
{
    /// <summary>The Framework's DataBase classes against the MariaDB of db/start (DataAccess.config in bin/).</summary>
    public class DatabaseTests
    {
        /// <summary>The program's own way to a DataBase: Instance.CreateDatabase reads DataAccess.config.</summary>
        private static DataBase.DataBase Db()
        {
            // CreateDatabase is non-public and static, so it is looked up by name on the assembly
            // that holds SqlQuery and invoked with no target and no arguments.
            return (DataBase.DataBase)typeof(SqlQuery).Assembly.GetType("CYREVIA.Framework.DataBase.Instance")
                .GetMethod("CreateDatabase", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private static decimal NextExceptionId(DataBase.DataBase db)
        {
            // NVL turns the MAX of an empty table into 0, so the first id is 1; otherwise it is
            // one above the highest WE_ID.
            return Convert.ToDecimal(new SqlQuery(db, "SELECT NVL(MAX(WE_ID), 0) + 1 FROM WEBEXCEPTIONS").ExecuteScalar());
        }

        private static void InsertException(Transaction t, decimal id, string project, string desc)
        {
            InsertCommand insert = new InsertCommand("WEBEXCEPTIONS");
            insert.Fields.Add("WE_ID", id);
            insert.Fields.Add("WE_PROJECT", project);
            insert.Fields.Add("WE_DESC", desc);
            insert.Fields.Add("WE_REGDATE", DateTime.Now);
            insert.Execute(t);
        }

        private static string DescOf(decimal id)
        {
            SqlQuery query = new SqlQuery(Db(), "SELECT WE_DESC FROM WEBEXCEPTIONS WHERE WE_ID = >>WE_ID");
            query.AddParameter("WE_ID", id);
            // The cast yields null when no row matches, which the rollback test asserts for id +
            // 1.
            return (string)query.ExecuteScalar();
        }

        [Fact]
        public void ExceptionIsRecordedInWebExceptions()
        {
            string message = "db test " + Guid.NewGuid().ToString("N");
            // Creating the exception alone is expected to write its inner message as a
            // WEBEXCEPTIONS row; the Guid makes the text unique, so exactly one row can match.
            new CYREVIAException("failure", new Exception(message));

            SqlQuery query = new SqlQuery(Db(), "SELECT COUNT(*) FROM WEBEXCEPTIONS WHERE WE_DESC = >>WE_DESC");
            // The stored text is upper-cased, so the search value is too; COUNT comes back as a
            // decimal, hence 1m.
            query.AddParameter("WE_DESC", message.ToUpper());
            Assert.Equal(1m, query.ExecuteScalar());
        }

        [Fact]
        public void FailedScalarQueryGivesItsConnectionBack()
        {
            // a pool of one connection: the next query gets it only if the failed one gave it back
            DataBase.DataBase db = new DataBase.DataBase(DataBaseType.Oracle, Db().ConnectionString + ";Maximum Pool Size=1;Connect Timeout=2");
            Assert.ThrowsAny<Exception>(() => new SqlQuery(db, "SELECT NO_SUCH_COLUMN FROM DUAL").ExecuteScalar());
            Assert.True(NextExceptionId(db) > 0);
        }

        [Fact]
        public void InsertAndUpdateLastOnlyWhenCommitted()
        {
            decimal id = NextExceptionId(Db());
            Transaction t = new Transaction(Db());
            InsertException(t, id, "DBTEST", "first");
            // The condition refers to <<WE_ID, which is filled from Conditions, while Fields holds
            // the columns to set.
            UpdateCommand update = new UpdateCommand("WEBEXCEPTIONS") { Condition = "WE_ID = <<WE_ID" };
            update.Fields.Add("WE_DESC", "second");
            update.Conditions.Add("WE_ID", id);
            update.Execute(t);
            t.Commit();
            // DescOf reads through a new DataBase, so it sees only committed data, and the text
            // comes back upper-cased.
            Assert.Equal("SECOND", DescOf(id));

            t = new Transaction(Db());
            // The same command is reused with a new value set through its Fields entry; the
            // condition still points at id.
            update.Fields["WE_DESC"].value = "third";
            update.Execute(t);
            InsertException(t, id + 1, "DBTEST", "other");
            // Rollback must undo both the update and the second insert: the description stays
            // SECOND and id + 1 has no row.
            t.Rollback();
            Assert.Equal("SECOND", DescOf(id));
            Assert.Null(DescOf(id + 1));
        }

        [Fact]
        public void SelectCommandReturnsOnePageAndTotals()
        {
            DataBase.DataBase db = Db();
            Transaction t = new Transaction(db);
            decimal first = NextExceptionId(db);
            for (int i = 0; i < 5; i++) InsertException(t, first + i, "PAGING", "row " + i);

            SelectCommand select = new SelectCommand("SELECT WE_ID, WE_DESC FROM WEBEXCEPTIONS")
            { Condition = " WHERE WE_PROJECT = >>WE_PROJECT ORDER BY WE_ID" };
            // The lower-case value must still match the five rows inserted with PAGING.
            select.Fields.Add("WE_PROJECT", "paging");
            // Read inside t, so the uncommitted rows are visible. With two rows a page, page 2 of
            // the five rows ordered by WE_ID holds first + 2 and first + 3, and five rows make
            // three pages.
            Data page = select.ReturnData(t, 2, 2);
            // Rollback removes the five scratch rows once the page has been read.
            t.Rollback();

            Assert.Equal(2, page.dataTable.Rows.Count);
            Assert.Equal(first + 2, page.dataTable.Rows[0]["WE_ID"]);
            Assert.Equal(first + 3, page.dataTable.Rows[1]["WE_ID"]);
            Assert.Equal(3, page.paging.numberofpages);
            Assert.Equal(5, page.paging.numberofregisters);
        }

        [Fact]
        public void SequenceNextValAdvances()
        {
            SqlQuery query = new SqlQuery(Db(), "SELECT SMA_ID.NEXTVAL FROM DUAL");
            decimal first = (decimal)query.ExecuteScalar();
            // Running the same query twice must give consecutive values, one apart.
            Assert.Equal(first + 1, (decimal)query.ExecuteScalar());
        }

        private static IDataParameter Parameter(SqlQuery query, string name, OracleType type, ParameterDirection direction, object value)
        {
            // The parameter comes from the query's own DataBase and is cast to OracleParameter to
            // set its OracleType, which IDataParameter does not expose.
            IDataParameter parameter = query.DataBase.CreateParameter();
            ((OracleParameter)parameter).OracleType = type;
            parameter.ParameterName = name;
            parameter.Direction = direction;
            parameter.Value = value;
            query.Parameters.Add(parameter);
            return parameter;
        }

        [Fact]
        public void ProcedureFillsCursorAndOutParameters()
        {
            Transaction t = new Transaction(Db());
            InsertCommand insert = new InsertCommand("PREREGISTRATIONLOCAL");
            insert.Fields.Add("PRL_ID", 990001m);
            insert.Fields.Add("PRL_DESC", "Terminal Central");
            insert.Fields.Add("PRL_STATUS", "A");
            insert.Execute(t);

            // The procedure runs on t, so it sees the uncommitted PREREGISTRATIONLOCAL row, which
            // the rollback removes afterwards.
            SqlQuery query = new SqlQuery(t, "WSCH_LISTLOCAL");
            Parameter(query, "P_PROC_VERSION", OracleType.Number, ParameterDirection.Input, 15001);
            // -1 is only a starting value; the procedure is expected to overwrite it with 0.
            IDataParameter result = Parameter(query, "P_RESULT", OracleType.Number, ParameterDirection.Output, -1);
            Parameter(query, "P_RESULT_MSG", OracleType.VarChar, ParameterDirection.Output, string.Empty);
            // The id is passed as a string into a Number parameter.
            Parameter(query, "P_PRL_ID", OracleType.Number, ParameterDirection.Input, "990001");
            // ExecuteDataTableProc turns this cursor output into the returned table.
            Parameter(query, "P_CURSOR", OracleType.Cursor, ParameterDirection.Output, DBNull.Value);
            DataTable table = query.ExecuteDataTableProc();
            t.Rollback();

            Assert.Equal("0", result.Value.ToString());
            // Exactly one row must come back, with its description upper-cased.
            Assert.Equal("TERMINAL CENTRAL", ((DataRow)Assert.Single(table.Rows))["PRL_DESC"]);
        }
    }
}
