// Stand-in for the Oracle client (System.Data.OracleClient): the command. Each execution builds a
// MySqlConnector command: ":name" (or ": name") binds become "@NAME" (outside quotes and comments);
// a stored procedure becomes "CALL name(...)" with its arguments in the procedure's own order, OUT values
// travelling in user variables and copied back into the parameters; a cursor parameter is left
// out, since a MariaDB procedure hands its result set back directly; ALTER SESSION does nothing;
// TO_CHAR(number, 'FM00..0'), which MariaDB lacks, becomes LPAD(number, n, '0'), and TO_CHAR(column) with no
// format (a number, which MariaDB's TO_CHAR refuses) CAST(column AS CHAR); "DELETE FROM table
// alias WHERE", which MariaDB has only in its multi-table form, becomes "DELETE alias FROM table alias WHERE";
// a "--" line comment gets the space after "--" that MariaDB needs to read it as one; the idiom that splits a
// comma list into rows, "SELECT REGEXP_SUBSTR(list, '[^,]+', 1, ROWNUM) FROM DUAL CONNECT BY REGEXP_SUBSTR(list,
// '[^,]+', 1, ROWNUM) IS NOT NULL" (MariaDB has no CONNECT BY), becomes a JSON_TABLE over the list's items,
// one NULL row when it has none, as Oracle's gives; a stored function without parameters named without
// parentheses, as Oracle calls one (CAF_VALUE), gets them; an empty literal '' in a comparison (=, <>, !=, <,
// >) is NULL, as Oracle reads it (MariaDB's '' equals ' ').
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand : DbCommand
    {
        private static readonly Regex gToCharZeros = new Regex(@"\bTO_CHAR\(\s*([\w.]+)\s*,\s*'FM(0+)'\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex gToCharPlain = new Regex(@"\bTO_CHAR\(\s*([\w.]+)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex gAlterSession = new Regex(@"^\s*ALTER\s+SESSION\b", RegexOptions.IgnoreCase);
        private static readonly Regex gDeleteAlias = new Regex(@"^(\s*DELETE)(\s+FROM\s+[\w.]+\s+)(?!WHERE\b)(\w+)(?=\s+WHERE\b)", RegexOptions.IgnoreCase);

        private static readonly Regex gSplitList = new Regex(@"\bSELECT\s+REGEXP_SUBSTR\(\s*([^,()]+?)\s*,\s*'\[\^,\]\+'\s*,\s*1\s*,\s*ROWNUM\s*\)\s+FROM\s+DUAL\s+CONNECT\s+BY\s+REGEXP_SUBSTR\(\s*\1\s*,\s*'\[\^,\]\+'\s*,\s*1\s*,\s*ROWNUM\s*\)\s+IS\s+NOT\s+NULL", RegexOptions.IgnoreCase);
        private static readonly Dictionary<string, HashSet<string>> gBareFunctions = new Dictionary<string, HashSet<string>>();

        private readonly OracleParameterCollection gParameters = new OracleParameterCollection();
        private OracleConnection gConnection;
        private OracleTransaction gTransaction;

        public OracleCommand() { }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            gConnection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OracleConnection Connection
        {
            get { return gConnection; }
            set { gConnection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return gConnection; }
            set { gConnection = (OracleConnection)value; }
        }

        public new OracleTransaction Transaction
        {
            get { return gTransaction; }
            set { gTransaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return gTransaction; }
            set { gTransaction = (OracleTransaction)value; }
        }

        public new OracleParameterCollection Parameters
        {
            get { return gParameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return gParameters; }
        }

        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter()
        {
            return new OracleParameter();
        }

        public override int ExecuteNonQuery()
        {
            if (IsNoOp) return 0;
            List<OracleParameter> lOut = new List<OracleParameter>();
            using (MySqlCommand lCommand = Build(lOut))
            {
                int lRows = lCommand.ExecuteNonQuery();
                CopyOut(lOut);
                return lRows;
            }
        }

        public override object ExecuteScalar()
        {
            if (IsNoOp) return null;
            using (DbDataReader lReader = ExecuteDbDataReader(CommandBehavior.Default))
                return lReader.Read() ? lReader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            List<OracleParameter> lOut = new List<OracleParameter>();
            MySqlCommand lCommand = Build(lOut);
            MySqlDataReader lReader = lCommand.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
            return new OracleDataReader(lReader, delegate
            {
                lCommand.Dispose();
                CopyOut(lOut);
                if ((behavior & CommandBehavior.CloseConnection) != 0) gConnection.Close();
            });
        }

        private bool IsNoOp
        {
            get { return CommandType == CommandType.Text && gAlterSession.IsMatch(CommandText ?? string.Empty); }
        }

        private MySqlCommand Build(List<OracleParameter> pOut)
        {
            MySqlCommand lCommand = new MySqlCommand();
            lCommand.Connection = gConnection.Inner;
            lCommand.CommandTimeout = CommandTimeout;
            lCommand.CommandText = CommandType == CommandType.StoredProcedure ? Call(lCommand, pOut) : Binds(lCommand);
            return lCommand;
        }

        private void Bind(MySqlCommand pCommand, OracleParameter pParameter)
        {
            string lName = "@" + pParameter.BindName;
            if (!pCommand.Parameters.Contains(lName)) pCommand.Parameters.AddWithValue(lName, pParameter.ValueToSend());
        }

        /// <summary>Rewrites ":name" to "@NAME" outside quotes and comments, binding each name used.</summary>
        private string Binds(MySqlCommand pCommand)
        {
            string lText = gToCharZeros.Replace(CommandText ?? string.Empty, m => "LPAD(" + m.Groups[1].Value + ", " + m.Groups[2].Value.Length + ", '0')");
            lText = gToCharPlain.Replace(lText, "CAST($1 AS CHAR)");
            lText = gDeleteAlias.Replace(lText, "$1 $3$2$3");
            lText = gSplitList.Replace(lText, m => "SELECT NULLIF(J.V, '') FROM JSON_TABLE(CONCAT('[\"', REPLACE(COALESCE(TRIM(BOTH ',' FROM REGEXP_REPLACE("
                + m.Groups[1].Value + ", ',+', ',')), ''), ',', '\",\"'), '\"]'), '$[*]' COLUMNS (V VARCHAR(4000) PATH '$')) J");
            StringBuilder lResult = new StringBuilder(lText.Length);
            HashSet<string> lFunctions = BareFunctions();
            int i = 0;
            while (i < lText.Length)
            {
                char c = lText[i];
                int lEnd = i + 1;
                if ((char.IsLetter(c) || c == '_') && (i == 0 || !(char.IsLetterOrDigit(lText[i - 1]) || "_$#.@".IndexOf(lText[i - 1]) >= 0)))
                {
                    while (lEnd < lText.Length && (char.IsLetterOrDigit(lText[lEnd]) || lText[lEnd] == '_' || lText[lEnd] == '$' || lText[lEnd] == '#')) lEnd++;
                    int lNext = lEnd;
                    while (lNext < lText.Length && char.IsWhiteSpace(lText[lNext])) lNext++;
                    lResult.Append(lText, i, lEnd - i);
                    if (lFunctions.Contains(lText.Substring(i, lEnd - i)) && (lNext == lText.Length || lText[lNext] != '(')) lResult.Append("()");
                    i = lEnd;
                    continue;
                }
                if (c == '\'' || c == '"')
                {
                    lEnd = lText.IndexOf(c, i + 1);
                    lEnd = lEnd < 0 ? lText.Length : lEnd + 1;
                    if (lEnd == i + 2 && c == '\'' && IsComparedEmpty(lText, i))
                    {
                        // Oracle's '' is NULL: compared, it matches nothing (MariaDB's '' equals ' ',
                        // blanks padded).
                        lResult.Append("NULL");
                        i = lEnd;
                        continue;
                    }
                }
                else if (c == '-' && i + 1 < lText.Length && lText[i + 1] == '-')
                {
                    lEnd = lText.IndexOf('\n', i);
                    lEnd = lEnd < 0 ? lText.Length : lEnd;
                    // Oracle ends a "--" comment at the line's end; MariaDB needs a space after "--".
                    lResult.Append("-- ").Append(lText, i + 2, lEnd - i - 2);
                    i = lEnd;
                    continue;
                }
                else if (c == '/' && i + 1 < lText.Length && lText[i + 1] == '*')
                {
                    lEnd = lText.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    lEnd = lEnd < 0 ? lText.Length : lEnd + 2;
                }
                else if (c == ':' && i + 1 < lText.Length && (char.IsLetterOrDigit(lText[i + 1]) || lText[i + 1] == '_' || lText[i + 1] == ' '))
                {
                    // Oracle lets blanks stand between the colon and the name (": NAME"): such a name
                    // binds when it is a parameter's.
                    int lStart = i + 1;
                    while (lStart < lText.Length && lText[lStart] == ' ') lStart++;
                    lEnd = lStart;
                    while (lEnd < lText.Length && (char.IsLetterOrDigit(lText[lEnd]) || lText[lEnd] == '_' || lText[lEnd] == '$' || lText[lEnd] == '#')) lEnd++;
                    int lIndex = gParameters.IndexOf(lText.Substring(lStart, lEnd - lStart));
                    if (lIndex < 0 && lStart > i + 1) { lResult.Append(c); i++; continue; }
                    if (lIndex < 0) throw new InvalidOperationException("ORA-01008: not all variables bound (" + lText.Substring(i, lEnd - i) + ")");
                    Bind(pCommand, gParameters.Items[lIndex]);
                    lResult.Append('@').Append(gParameters.Items[lIndex].BindName);
                    i = lEnd;
                    continue;
                }
                lResult.Append(lText, i, lEnd - i);
                i = lEnd;
            }
            return lResult.ToString();
        }

        /// <summary>The stored functions of the connection's database that take no parameters (read once a database).</summary>
        private HashSet<string> BareFunctions()
        {
            lock (gBareFunctions)
            {
                HashSet<string> lNames;
                if (gBareFunctions.TryGetValue(gConnection.Database, out lNames)) return lNames;
                lNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (MySqlCommand lCommand = new MySqlCommand(
                    "SELECT R.ROUTINE_NAME FROM information_schema.ROUTINES R WHERE R.ROUTINE_SCHEMA = DATABASE() AND R.ROUTINE_TYPE = 'FUNCTION' " +
                    "AND NOT EXISTS (SELECT 1 FROM information_schema.PARAMETERS P WHERE P.SPECIFIC_SCHEMA = R.ROUTINE_SCHEMA " +
                    "AND P.SPECIFIC_NAME = R.SPECIFIC_NAME AND P.ORDINAL_POSITION > 0)", gConnection.Inner))
                using (MySqlDataReader lReader = lCommand.ExecuteReader())
                    while (lReader.Read()) lNames.Add(lReader.GetString(0));
                gBareFunctions[gConnection.Database] = lNames;
                return lNames;
            }
        }

        /// <summary>Whether the literal '' at pAt (not part of an escaped quote) is an operand of a comparison (=, <>, !=, <, >).</summary>
        private static bool IsComparedEmpty(string pText, int pAt)
        {
            if ((pAt > 0 && pText[pAt - 1] == '\'') || (pAt + 2 < pText.Length && pText[pAt + 2] == '\'')) return false;
            int lBefore = pAt - 1, lAfter = pAt + 2;
            while (lBefore >= 0 && char.IsWhiteSpace(pText[lBefore])) lBefore--;
            while (lAfter < pText.Length && char.IsWhiteSpace(pText[lAfter])) lAfter++;
            return (lBefore >= 0 && (pText[lBefore] == '=' || pText[lBefore] == '>' || pText[lBefore] == '<'))
                || (lAfter < pText.Length && (pText[lAfter] == '=' || pText[lAfter] == '<' || pText[lAfter] == '!'));
        }

        /// <summary>"CALL name(@IN, @__O_OUT...)" with the arguments in the routine's declared order;
        /// a ReturnValue parameter makes it "SET @__O_X = name(...)" for a function.</summary>
        private string Call(MySqlCommand pCommand, List<OracleParameter> pOut)
        {
            string lName = CommandText.Trim();
            List<string> lArguments = new List<string>();
            StringBuilder lSets = new StringBuilder();
            foreach (string lParameterName in RoutineParameters(lName))
            {
                int lIndex = gParameters.IndexOf(lParameterName);
                if (lIndex < 0) { lArguments.Add("NULL"); continue; }
                OracleParameter lParameter = gParameters.Items[lIndex];
                if (lParameter.Direction == ParameterDirection.Input)
                {
                    Bind(pCommand, lParameter);
                    lArguments.Add("@" + lParameter.BindName);
                    continue;
                }
                string lVariable = "@__O_" + lParameter.BindName;
                if (lParameter.Direction == ParameterDirection.InputOutput)
                {
                    Bind(pCommand, lParameter);
                    lSets.Append("SET ").Append(lVariable).Append(" = @").Append(lParameter.BindName).Append("; ");
                }
                lArguments.Add(lVariable);
                pOut.Add(lParameter);
            }
            OracleParameter lReturn = gParameters.Items.Find(p => p.Direction == ParameterDirection.ReturnValue);
            if (lReturn != null)
            {
                pOut.Add(lReturn);
                return lSets + "SET @__O_" + lReturn.BindName + " = " + lName + "(" + string.Join(", ", lArguments) + ")";
            }
            return lSets + "CALL " + lName + "(" + string.Join(", ", lArguments) + ")";
        }

        /// <summary>The routine's parameter names in declared order, from information_schema.</summary>
        private List<string> RoutineParameters(string pName)
        {
            int lDot = pName.LastIndexOf('.');
            List<string> lNames = new List<string>();
            using (MySqlCommand lCommand = new MySqlCommand(
                "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = COALESCE(@S, DATABASE()) " +
                "AND SPECIFIC_NAME = @N AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", gConnection.Inner))
            {
                lCommand.Parameters.AddWithValue("@S", lDot < 0 ? null : pName.Substring(0, lDot));
                lCommand.Parameters.AddWithValue("@N", pName.Substring(lDot + 1));
                using (MySqlDataReader lReader = lCommand.ExecuteReader())
                    while (lReader.Read()) lNames.Add(lReader.GetString(0));
            }
            return lNames;
        }

        /// <summary>Reads the OUT user variables back into their parameters.</summary>
        private void CopyOut(List<OracleParameter> pOut)
        {
            if (pOut.Count == 0) return;
            List<string> lVariables = pOut.ConvertAll(p => "@__O_" + p.BindName);
            using (MySqlCommand lCommand = new MySqlCommand("SELECT " + string.Join(", ", lVariables), gConnection.Inner))
            using (MySqlDataReader lReader = lCommand.ExecuteReader())
            {
                lReader.Read();
                for (int i = 0; i < pOut.Count; i++) pOut[i].Value = pOut[i].ValueReceived(lReader.GetValue(i));
            }
        }
    }
}
