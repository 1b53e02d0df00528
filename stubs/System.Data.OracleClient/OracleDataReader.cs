// Stand-in for the Oracle client (System.Data.OracleClient): the data reader, over MySqlConnector's.
// As with Oracle, column names read upper case and every numeric column reads as decimal.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleDataReader : DbDataReader
    {
        private readonly MySqlDataReader gInner;
        private Action gOnClose;

        internal OracleDataReader(MySqlDataReader pInner, Action pOnClose)
        {
            gInner = pInner;
            gOnClose = pOnClose;
        }

        private static bool IsNumeric(Type pType)
        {
            return pType == typeof(sbyte) || pType == typeof(byte) || pType == typeof(short) || pType == typeof(ushort)
                || pType == typeof(int) || pType == typeof(uint) || pType == typeof(long) || pType == typeof(ulong)
                || pType == typeof(float) || pType == typeof(double) || pType == typeof(decimal);
        }

        public override Type GetFieldType(int ordinal)
        {
            Type lType = gInner.GetFieldType(ordinal);
            return IsNumeric(lType) ? typeof(decimal) : lType;
        }

        public override object GetValue(int ordinal)
        {
            object lValue = gInner.GetValue(ordinal);
            return lValue != null && !(lValue is DBNull) && IsNumeric(lValue.GetType())
                ? (object)ToNumber(lValue) : lValue;
        }

        /// <summary>An Oracle NUMBER has no fixed scale: 1.50 reads 1.5, a DECIMAL(38,10) 43 reads 43.</summary>
        internal static decimal ToNumber(object pValue)
        {
            return Convert.ToDecimal(pValue, CultureInfo.InvariantCulture) / 1.0000000000000000000000000000m;
        }

        public override int GetValues(object[] values)
        {
            int lCount = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < lCount; i++) values[i] = GetValue(i);
            return lCount;
        }

        public override string GetName(int ordinal) { return gInner.GetName(ordinal).ToUpperInvariant(); }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override DataTable GetSchemaTable()
        {
            DataTable lSchema = gInner.GetSchemaTable();
            if (lSchema == null) return null;
            foreach (DataRow lRow in lSchema.Rows)
            {
                lRow["ColumnName"] = lRow["ColumnName"].ToString().ToUpperInvariant();
                if (IsNumeric((Type)lRow["DataType"])) lRow["DataType"] = typeof(decimal);
            }
            return lSchema;
        }

        public override void Close()
        {
            gInner.Close();
            Action lOnClose = gOnClose;
            gOnClose = null;
            if (lOnClose != null) lOnClose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return gInner.Depth; } }
        public override int FieldCount { get { return gInner.FieldCount; } }
        public override bool HasRows { get { return gInner.HasRows; } }
        public override bool IsClosed { get { return gInner.IsClosed; } }
        public override int RecordsAffected { get { return gInner.RecordsAffected; } }
        public override bool NextResult() { return gInner.NextResult(); }
        public override bool Read() { return gInner.Read(); }
        public override bool IsDBNull(int ordinal) { return gInner.IsDBNull(ordinal); }
        public override string GetDataTypeName(int ordinal) { return gInner.GetDataTypeName(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        /// <summary>
        /// These typed getters run Convert over whatever GetValue returns, so a text column holding
        /// digits comes back as a number through GetInt32. The framework's Oracle reader instead
        /// throws InvalidCastException when the column's type does not match the getter.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return gInner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return gInner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return gInner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
    }
}
