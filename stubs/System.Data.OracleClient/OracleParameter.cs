// Stand-in for the Oracle client (System.Data.OracleClient): parameters and their collection.
// A parameter keeps its OracleType (set directly, through DbType, or taken from the value) and turns
// its value into what MariaDB should get: numeric strings become decimal, "" becomes NULL.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OracleClient
{
    public sealed class OracleParameter : DbParameter
    {
        private OracleType? gOracleType;
        private object gValue;
        private ParameterDirection gDirection = ParameterDirection.Input;

        public OracleParameter() { }

        public OracleParameter(string name, object value)
        {
            ParameterName = name;
            gValue = value;
        }

        public OracleParameter(string name, OracleType oracleType)
        {
            ParameterName = name;
            gOracleType = oracleType;
        }

        public OracleType OracleType
        {
            get { return gOracleType ?? TypeOf(gValue); }
            set { gOracleType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (OracleType)
                {
                    case OracleType.Number: return DbType.Decimal;
                    case OracleType.Int16: return DbType.Int16;
                    case OracleType.Int32: return DbType.Int32;
                    case OracleType.UInt16: return DbType.UInt16;
                    case OracleType.UInt32: return DbType.UInt32;
                    case OracleType.Byte: return DbType.Byte;
                    case OracleType.SByte: return DbType.SByte;
                    case OracleType.Float: return DbType.Single;
                    case OracleType.Double: return DbType.Double;
                    case OracleType.DateTime:
                    case OracleType.Timestamp:
                    case OracleType.TimestampLocal:
                    case OracleType.TimestampWithTZ: return DbType.DateTime;
                    case OracleType.Char:
                    case OracleType.NChar: return DbType.StringFixedLength;
                    case OracleType.Raw:
                    case OracleType.LongRaw:
                    case OracleType.Blob:
                    case OracleType.BFile: return DbType.Binary;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Decimal:
                    case DbType.Currency:
                    case DbType.VarNumeric:
                    case DbType.Int64:
                    case DbType.UInt64: gOracleType = OracleType.Number; break;
                    case DbType.Int16: gOracleType = OracleType.Int16; break;
                    case DbType.Int32: gOracleType = OracleType.Int32; break;
                    case DbType.UInt16: gOracleType = OracleType.UInt16; break;
                    case DbType.UInt32: gOracleType = OracleType.UInt32; break;
                    case DbType.Byte:
                    case DbType.Boolean: gOracleType = OracleType.Byte; break;
                    case DbType.SByte: gOracleType = OracleType.SByte; break;
                    case DbType.Single: gOracleType = OracleType.Float; break;
                    case DbType.Double: gOracleType = OracleType.Double; break;
                    case DbType.Date:
                    case DbType.DateTime:
                    case DbType.DateTime2:
                    case DbType.DateTimeOffset:
                    case DbType.Time: gOracleType = OracleType.DateTime; break;
                    case DbType.AnsiStringFixedLength:
                    case DbType.StringFixedLength: gOracleType = OracleType.Char; break;
                    case DbType.Binary:
                    case DbType.Guid:
                    case DbType.Object: gOracleType = OracleType.Blob; break;
                    default: gOracleType = OracleType.VarChar; break;
                }
            }
        }

        public override ParameterDirection Direction
        {
            get { return gDirection; }
            set { gDirection = value; }
        }

        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }

        public override object Value
        {
            get { return gValue; }
            set { gValue = value; }
        }

        public override void ResetDbType()
        {
            gOracleType = null;
        }

        /// <summary>The name as MariaDB sees it: without ':' or '@', upper case (Oracle binds ignore case).</summary>
        internal string BindName
        {
            get { return (ParameterName ?? string.Empty).TrimStart(':', '@').ToUpperInvariant(); }
        }

        private static OracleType TypeOf(object pValue)
        {
            if (pValue is string || pValue is char) return OracleType.VarChar;
            if (pValue is DateTime) return OracleType.DateTime;
            if (pValue is byte[]) return OracleType.Raw;
            if (pValue is int) return OracleType.Int32;
            if (pValue is double) return OracleType.Double;
            if (pValue is float) return OracleType.Float;
            if (pValue is decimal || pValue is long || pValue is short || pValue is byte || pValue is uint || pValue is ulong || pValue is ushort)
                return OracleType.Number;
            return OracleType.VarChar;
        }

        private static bool IsNumeric(OracleType pType)
        {
            switch (pType)
            {
                case OracleType.Number: case OracleType.Int16: case OracleType.Int32: case OracleType.UInt16:
                case OracleType.UInt32: case OracleType.Byte: case OracleType.SByte: case OracleType.Float:
                case OracleType.Double:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>The value to send: "" and null become DBNull, numeric strings decimal, date strings DateTime.</summary>
        internal object ValueToSend()
        {
            object lValue = gValue is OracleLob ? ((OracleLob)gValue).Value : gValue;
            if (lValue == null || lValue is DBNull) return DBNull.Value;
            string lText = lValue as string;
            if (lText == null) return lValue;
            if (lText.Length == 0) return DBNull.Value;
            OracleType lType = OracleType;
            if (IsNumeric(lType))
            {
                decimal lNumber;
                if (decimal.TryParse(lText, NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber)) return lNumber;
                return decimal.Parse(lText, NumberStyles.Number, CultureInfo.CurrentCulture);
            }
            if (lType == OracleType.DateTime || lType == OracleType.Timestamp)
                return DateTime.Parse(lText, CultureInfo.CurrentCulture);
            return lText;
        }

        /// <summary>Turns an OUT value read back from MariaDB into what the Oracle client gives for the type.</summary>
        internal object ValueReceived(object pValue)
        {
            if (pValue == null || pValue is DBNull) return DBNull.Value;
            switch (OracleType)
            {
                case OracleType.Number: return OracleDataReader.ToNumber(pValue);
                case OracleType.Int16: return Convert.ToInt16(pValue, CultureInfo.InvariantCulture);
                case OracleType.Int32: return Convert.ToInt32(pValue, CultureInfo.InvariantCulture);
                case OracleType.UInt16: return Convert.ToUInt16(pValue, CultureInfo.InvariantCulture);
                case OracleType.UInt32: return Convert.ToUInt32(pValue, CultureInfo.InvariantCulture);
                case OracleType.Byte: return Convert.ToByte(pValue, CultureInfo.InvariantCulture);
                case OracleType.SByte: return Convert.ToSByte(pValue, CultureInfo.InvariantCulture);
                case OracleType.Float: return Convert.ToSingle(pValue, CultureInfo.InvariantCulture);
                case OracleType.Double: return Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
                case OracleType.DateTime:
                case OracleType.Timestamp: return Convert.ToDateTime(pValue, CultureInfo.InvariantCulture);
                case OracleType.Clob:
                case OracleType.NClob: return new OracleLob(OracleType, AsText(pValue));
                case OracleType.Blob: return new OracleLob(OracleType, pValue);
                case OracleType.Raw:
                case OracleType.LongRaw: return pValue;
                default: return AsText(pValue);
            }
        }

        private static string AsText(object pValue)
        {
            byte[] lBytes = pValue as byte[];
            return lBytes != null ? Text.Encoding.UTF8.GetString(lBytes) : Convert.ToString(pValue, CultureInfo.InvariantCulture);
        }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> gItems = new List<OracleParameter>();

        internal List<OracleParameter> Items
        {
            get { return gItems; }
        }

        public OracleParameter Add(OracleParameter value)
        {
            gItems.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            gItems.Add((OracleParameter)value);
            return gItems.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object lValue in values) Add(lValue);
        }

        public override void Clear() { gItems.Clear(); }
        public override bool Contains(object value) { return gItems.Contains(value as OracleParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)gItems).CopyTo(array, index); }
        public override int Count { get { return gItems.Count; } }
        public override IEnumerator GetEnumerator() { return gItems.GetEnumerator(); }
        public override int IndexOf(object value) { return gItems.IndexOf(value as OracleParameter); }

        public override int IndexOf(string parameterName)
        {
            string lName = (parameterName ?? string.Empty).TrimStart(':', '@').ToUpperInvariant();
            return gItems.FindIndex(p => p.BindName == lName);
        }

        /// <summary>
        /// Insert, Add and AddRange in this stub take null or a parameter that already belongs to
        /// another collection without any check. The framework's collection rejects both of these.
        /// </summary>
        public override void Insert(int index, object value) { gItems.Insert(index, (OracleParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { gItems.Remove(value as OracleParameter); }
        public override void RemoveAt(int index) { gItems.RemoveAt(index); }
        /// <summary>
        /// A name that is not in the list gives an index of -1 here, so List throws
        /// ArgumentOutOfRangeException. The framework's collection reports a missing parameter name
        /// with IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { gItems.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return gItems; } }
        protected override DbParameter GetParameter(int index) { return gItems[index]; }
        protected override DbParameter GetParameter(string parameterName) { return gItems[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { gItems[index] = (OracleParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { gItems[IndexOf(parameterName)] = (OracleParameter)value; }
    }
}
