using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// Base of the business classes. Each class maps its public properties to the columns of its
    /// table by name; Row holds the record as a DataRow.
    /// </summary>
    [Serializable]
    public class Object : CYREVIA.Mercury.Library.Interface.IObject
    {
        [NonSerialized]
        private DataRow _Row;

        /// <summary>
        /// Backing field of REGDATE, also written directly by the classes that load it.
        /// </summary>
        protected DateTime _REGDATE = DateTime.MinValue;

        /// <summary>
        /// User who registered the record (the *_REGUSER column).
        /// </summary>
        protected string _Creator;

        /// <summary>
        /// Status of the record (the *_STATUS column, one code letter).
        /// </summary>
        protected StatusType _Status;

        /// <summary>
        /// Registration date of the record. DateTime.MinValue means not set: the operations then
        /// take the current time.
        /// </summary>
        public DateTime REGDATE
        {
            get { return _REGDATE; }
            set { _REGDATE = value; }
        }

        public StatusType Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// The record of this object. When none was loaded or built yet, an empty row is made whose
        /// columns are the class's properties, in declaration order.
        /// </summary>
        public DataRow Row
        {
            get
            {
                if (_Row == null)
                {
                    DataTable lTable = new DataTable(GetType().Name);
                    foreach (PropertyInfo lProperty in MappedProperties(GetType()))
                        lTable.Columns.Add(lProperty.Name, typeof(object));
                    _Row = lTable.NewRow();
                    lTable.Rows.Add(_Row);
                }
                return _Row;
            }
            set
            {
                _Row = value;
            }
        }

        /// <summary>
        /// Keeps pRow as Row and copies its columns into the properties of the same name. DBNull
        /// columns leave the property as it is; a null row changes no property.
        /// </summary>
        protected void ReflectRow(DataRow pRow)
        {
            Row = pRow;
            if (pRow == null)
                return;

            foreach (PropertyInfo lProperty in MappedProperties(GetType()))
            {
                if (!pRow.Table.Columns.Contains(lProperty.Name))
                    continue;
                MethodInfo lSetter = lProperty.GetSetMethod(true);
                if (lSetter == null)
                    continue;
                object lValue = pRow[lProperty.Name];
                if (lValue == null || lValue == DBNull.Value)
                    continue;
                lSetter.Invoke(this, new object[] { ConvertValue(lValue, lProperty.PropertyType) });
            }
        }

        /// <summary>
        /// Puts pValues into pRow by position: the first value in the first column and so on.
        /// Nulls are stored as DBNull.
        /// </summary>
        protected void BuildRow(DataRow pRow, params object[] pValues)
        {
            if (pRow == null || pValues == null)
                return;

            for (int i = 0; i < pValues.Length; i++)
            {
                if (i >= pRow.Table.Columns.Count)
                    pRow.Table.Columns.Add("COLUMN" + i.ToString(), typeof(object));
                pRow[i] = pValues[i] ?? DBNull.Value;
            }
        }

        /// <summary>
        /// Runs the query made of the concatenated parts and makes one pType per row, through the
        /// constructor that takes the row's columns in order.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(Type pType, params object[] pQuery)
        {
            return List(null, pType, pQuery);
        }

        /// <summary>
        /// As List(Type, object[]), inside pTransaction when one is given.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(Transaction pTransaction, Type pType, params object[] pQuery)
        {
            SqlQuery lQuery;
            if (pTransaction == null)
                lQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), string.Concat(pQuery));
            else
                lQuery = new SqlQuery(pTransaction, string.Concat(pQuery));

            DataTable lTable = lQuery.ExecuteDataTable();
            List<CYREVIA.Mercury.Library.Interface.IObject> lResult = new List<CYREVIA.Mercury.Library.Interface.IObject>();
            if (lTable == null)
                return lResult.ToArray();

            foreach (DataRow lDataRow in lTable.Rows)
            {
                object[] lValues = lDataRow.ItemArray;
                object lItem;
                try
                {
                    lItem = Activator.CreateInstance(pType, lValues);
                }
                catch
                {
                    // Same as the collections: a second try with DBNull given as null.
                    for (int j = 0; j < lValues.Length; j++)
                    {
                        if (lValues[j] == DBNull.Value) lValues[j] = null;
                    }
                    lItem = Activator.CreateInstance(pType, lValues);
                }
                lResult.Add((CYREVIA.Mercury.Library.Interface.IObject)lItem);
            }
            return lResult.ToArray();
        }

        /// <summary>
        /// The application id packs the issuer (3 digits) and the application (5 digits); this
        /// restores the leading zeros lost by the number, giving the 8-digit text.
        /// </summary>
        public static string PadLeftAppID(string pAppID)
        {
            return pAppID.PadLeft(8, '0');
        }

        private static IEnumerable<PropertyInfo> MappedProperties(Type pType)
        {
            foreach (PropertyInfo lProperty in pType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (lProperty.DeclaringType == typeof(Object) || lProperty.GetIndexParameters().Length > 0)
                    continue;
                yield return lProperty;
            }
        }

        private static object ConvertValue(object pValue, Type pType)
        {
            Type lType = Nullable.GetUnderlyingType(pType) ?? pType;
            if (lType.IsInstanceOfType(pValue))
                return pValue;
            if (lType.IsEnum)
            {
                string lText = pValue as string;
                if (lText != null)
                {
                    // Status enums hold the code letter as their value ('A', 'I', ...); other
                    // enums are stored as their number or their name.
                    if (lText.Length == 1)
                    {
                        object lCode = Enum.ToObject(lType, (int)lText[0]);
                        if (Enum.IsDefined(lType, lCode))
                            return lCode;
                    }
                    long lNumber;
                    if (long.TryParse(lText, NumberStyles.Integer, CultureInfo.InvariantCulture, out lNumber))
                        return Enum.ToObject(lType, lNumber);
                    return Enum.Parse(lType, lText, true);
                }
                return Enum.ToObject(lType, Convert.ToInt64(pValue, CultureInfo.InvariantCulture));
            }
            if (lType == typeof(char))
                return Convert.ToString(pValue, CultureInfo.InvariantCulture)[0];
            if (lType == typeof(object))
                return pValue;
            return Convert.ChangeType(pValue, lType, CultureInfo.InvariantCulture);
        }
    }
}
