/*
 * Checks values in a DataFieldCollection and records each problem on an OperationResult instead of
 * throwing. ValidateRequired checks that one field is present and not blank. ValidateConversion
 * checks that Decimal and Date values parse, for one field or for every key. Each failure calls
 * InvalidField with the field name, a reason ("Required" or "Invalid") and, for conversions, the
 * rejected value, so one OperationResult can gather several failures.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.Base;


namespace CYREVIA.Mercury.DataObjects
{
    public static class GenericDataObject
    {
        private static void ValidateDecimal(string pFieldName, object pValue, OperationResult pOperationResult)
        {
            decimal v_Decimal;
            // Parsing uses the current culture, so "12,5" is accepted only where the comma is the
            // decimal separator.
            if (!Decimal.TryParse(pValue.ToString(), out v_Decimal))
            {
                pOperationResult.InvalidField(pFieldName, "Invalid", pValue);
            }
        }

        private static void ValidateDate(string pFieldName, object pValue, OperationResult pOperationResult)
        {
            // A value that is already a DateTime passes without being turned into text and parsed
            // back.
            if (pValue.GetType() == typeof(DateTime)) return;

            DateTime v_DateTime;
            if (!DateTime.TryParse(pValue.ToString(), out v_DateTime))
            {
                pOperationResult.InvalidField(pFieldName, "Invalid", pValue);
            }
        }

        /// <summary>
        /// Valida se o campo foi informado.
        /// </summary>
        /// <param name="pField">pField</param>
        /// <param name="pValues">Coleção a ser validada.</param>
        public static void ValidateRequired(DataField pField, DataFieldCollection pValues, OperationResult pOperationResult)
        {
            // A missing key, a null value and a blank value all report "Required". DBNull.Value
            // also counts as blank, because its ToString is "", and so does "   " after Trim.
            if (!pValues.ContainsKey(pField))
            {
                pOperationResult.InvalidField(pField.Name, "Required", null);
            }
            else
            {
                if (pValues[pField] == null)
                {
                    pOperationResult.InvalidField(pField.Name, "Required", null);
                }
                else
                {
                    if (pValues[pField].ToString().Trim() == "")
                        pOperationResult.InvalidField(pField.Name, "Required", null);
                }
            }
        }

        /// <summary>
        /// Valida um conjunto de campos verificando os tipos se são válidos (convertem em data e número)
        /// </summary>
        /// <param name="pValues">coleção de campos a serem validados.</param>
        public static void ValidateConversion(DataFieldCollection pValues, OperationResult pOperationResult) 
        {
            // Each key goes to the single-field overload, so all failures in the collection are
            // collected.
            foreach (DataField key in pValues.Keys)
            {
                ValidateConversion(pValues, key, pOperationResult);
            }
        }

        /// <summary>
        /// Valida somente um campo da coleção informada.
        /// </summary>
        /// <param name="pValues">Coleção de campos.</param>
        /// <param name="pField">Campo a ser validado.</param>
        public static void ValidateConversion(DataFieldCollection pValues, DataField pField, OperationResult pOperationResult)
        {
            // pField must be a key in pValues, or the indexer throws KeyNotFoundException. Null
            // and DBNull values skip the check, so use ValidateRequired to demand a value.
            if (pValues[pField] != null && pValues[pField] != System.DBNull.Value)
            {
                // Only Decimal and Date fields are checked; values of any other ItemType pass as
                // they are.
                switch ((ItemType)pField.DBType)
                {
                    case ItemType.Decimal:
                        ValidateDecimal(pField.Name, pValues[pField], pOperationResult);
                        break;
                    case ItemType.Date:
                        ValidateDate(pField.Name, pValues[pField], pOperationResult);
                        break;

                }
            }
        }
    }
}
