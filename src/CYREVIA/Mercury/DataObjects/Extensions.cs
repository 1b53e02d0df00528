/*
 * Extension helpers for database code: one appends filter clauses and parameters to a SqlQuery,
 * others convert raw column values to decimal, ushort, DateTime or string with fixed fallbacks for
 * null, DBNull and bad input, and the rest test or strip string characters.
 */
using System.Text.RegularExpressions;

using CYREVIA.Framework.DataBase;
using System;
using System.Globalization;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Extensions
    {
        /// <summary>
        /// Does nothing when the query, the collection or its keys are null or empty; each clause
        /// begins with AND, so it extends the condition already in Query.
        /// </summary>
        public static void AddParameter(this SqlQuery pObject, DataFieldCollection pFields)
        {
            if (pObject == null || pFields == null || pFields.Keys == null || pFields.Keys.Count <= 0)
                return;
          
            foreach (DataField field in pFields.Keys)
            {
                // Dates and numbers get an equality test on the raw value; all other types get
                // LIKE on upper-cased text wrapped in %, e.g. a text field CITY holding "Rio" gets
                // the parameter "%RIO%".
                if (field.DBType == DataFieldType.DateTime || field.DBType == DataFieldType.Number)
                {
                    pObject.Query = pObject.Query + " AND " + field.Name + "=" + ">>" + field.Name;
                    pObject.AddParameter(field.Name, pFields[field]);
                }
                else
                {
                    pObject.Query = pObject.Query + " AND " + field.Name + " LIKE " + ">>" + field.Name;
                    pObject.AddParameter(field.Name, "%" + pFields[field].DBToString().ToUpper() + "%");
                }

            }
        }
        
        /// <summary>
        /// Returns 0 for null or DBNull and unboxes a real decimal; anything else is parsed from
        /// ToString() in the current culture, so a boxed int 5 gives 5m and unparsable text gives
        /// 0.
        /// </summary>
        public static decimal DBToDecimal(this object pObject)
        {
            if (pObject == null || pObject == DBNull.Value)
                return new decimal(0);

            if (pObject.GetType() == typeof(decimal))
            {
                return (decimal)pObject;
            }

            decimal dValue = new decimal(0);
            if (decimal.TryParse(pObject.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
            {
                return dValue;
            }

            return new decimal(0);
        }
        public static UInt16 DBToUInt16(this object pObject)
        {
            if (pObject == null || pObject == DBNull.Value)
                return 0;

            if (pObject.GetType() == typeof(ushort))
            {
                return (ushort)pObject;
            }

            ushort dValue = 0;
            if (ushort.TryParse(pObject.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
            {
                return dValue;
            }

            return 0;
        }
        /// <summary>
        /// DateTime.MinValue stands for null, DBNull and text that TryParse rejects, so these
        /// cannot be told apart from a stored MinValue.
        /// </summary>
        public static DateTime DBToDateTime(this object pObject)
        {
            if (pObject == null || pObject == DBNull.Value)
                return DateTime.MinValue;

            if (pObject is DateTime)
            {
                return (DateTime)pObject;
            }

            DateTime dValue = DateTime.MinValue;
            if (DateTime.TryParse(pObject.ToString(), out dValue))
            {
                return dValue;
            }

            return DateTime.MinValue;
        }
        public static string DBToString(this object pObject)
        {
            if (pObject == null || pObject == DBNull.Value)
                return "";
            return pObject.ToString();
        }
        /// <summary>
        /// Matches digits with an optional dot and more digits: "12.5" passes, while "12.", "-1"
        /// and "12,5" do not.
        /// </summary>
        public static bool IsDecimalNumeric(this string pString)
        {
            return Regex.IsMatch(pString, @"^\d+(\.\d+)?$");
        }
        public static bool IsIntegerNumeric(this string pString)
        {
            return Regex.IsMatch(pString, "^[0-9]+$");
        }
        /// <summary>
        /// Removes every dot, comma, slash and hyphen, so "12.345/0001-99" becomes "12345000199".
        /// </summary>
        public static string ClearDocNumber(this string pString)
        {
            return pString.Replace(".", "").Replace(",", "").Replace("/", "").Replace("-", "");
        }
		public static string ClearString(this string pString)
		{
			return pString.Replace(".", "").Replace(",", "").Replace("/", "").Replace("-", "");
		}
	}
}
