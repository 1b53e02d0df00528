/*
 * Builds and runs a paged, filtered and sorted list query over usage data files. List starts from
 * the qList query text and appends one AND clause for each filter key present in pFilterValues,
 * binding values to >>Name placeholders paired with parameters of the same name. The error type
 * filter is a comma-separated list whose items may arrive quoted or wrapped in UPPER(...);
 * UnquoteListItem reduces each item to its bare value before it is bound. The caller's sort
 * expression is used only if SortExpressionPattern matches it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable()]
    public static class UsageDataFile
    {
        /// <summary>
        /// Accepts one or more comma-separated column names, each starting with a letter or
        /// underscore and possibly dotted, each optionally followed by ASC or DESC in any case;
        /// "t.UDF_FILEDATE desc, NAME" matches, while anything with parentheses, quotes or
        /// semicolons does not.
        /// </summary>
        private static readonly Regex SortExpressionPattern = new Regex(
            @"^\s*[A-Za-z_][\w.]*(\s+(ASC|DESC))?\s*(,\s*[A-Za-z_][\w.]*(\s+(ASC|DESC))?\s*)*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Recursive: an UPPER(...) wrapper is stripped first and its inner item unquoted and
        /// upper-cased. Worked: "UPPER('o''k')" has 13 characters, Substring(6, 6) gives "'o''k'",
        /// unquoting gives "o'k", and the result is "O'K".
        /// </summary>
        private static string UnquoteListItem(string pItem)
        {
            string item = pItem.Trim();
            // FileStatusList sends each item as UPPER('x'): the value compared is X.
            if (item.StartsWith("UPPER(", StringComparison.OrdinalIgnoreCase) && item.EndsWith(")"))
                return UnquoteListItem(item.Substring(6, item.Length - 7)).ToUpper();
            // Only an item with a quote at both ends loses them, and doubled quotes inside
            // collapse to one; anything else comes back just trimmed.
            if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                item = item.Substring(1, item.Length - 2).Replace("''", "'");
            return item;
        }

        /// <summary>
        /// Objective: List all UsageDataFile objects
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount, string pSortExpression)
        {

            DataBase database;
            SelectCommand query;
            FieldList parameterList = new FieldList();
            string sql;
            OperationResult operationResult = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                // Each filter is appended to qList with " AND ", so it extends whatever condition
                // that query text ends with.
                sql = UsageDataFileQd.qList;

                if(pFilterValues.ContainsKey(UsageDataFileTd._UDF_FILEDATE_START))
                {
                    // The start date is inclusive.
                    sql += " AND " + UsageDataFileTd._UDF_FILEDATE.Name + " >= >>" + UsageDataFileTd._UDF_FILEDATE_START.Name;
                    parameterList.Add(UsageDataFileTd._UDF_FILEDATE_START.Name, pFilterValues[UsageDataFileTd._UDF_FILEDATE_START].DBToDateTime());
                }
                if(pFilterValues.ContainsKey(UsageDataFileTd._UDF_FILEDATE_END))
                {
                    sql += " AND " + UsageDataFileTd._UDF_FILEDATE.Name + " <= >>" + UsageDataFileTd._UDF_FILEDATE_END.Name;
                    // The end date is pushed 86399 seconds forward, so a date at midnight becomes
                    // 23:59:59 of the same day and the <= comparison covers that whole day.
                    parameterList.Add(UsageDataFileTd._UDF_FILEDATE_END.Name, pFilterValues[UsageDataFileTd._UDF_FILEDATE_END].DBToDateTime().AddSeconds(86399));
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._DVT_ID))
                {
                    sql += " AND " + UsageDataFileTd._DVT_ID.Name + " = >>" + UsageDataFileTd._DVT_ID.Name;
                    parameterList.Add(UsageDataFileTd._DVT_ID.Name, pFilterValues[UsageDataFileTd._DVT_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._DV_ID))
                {
                    sql += " AND " + UsageDataFileTd._DV_ID.Name + " = >>" + UsageDataFileTd._DV_ID.Name;
                    parameterList.Add(UsageDataFileTd._DV_ID.Name, pFilterValues[UsageDataFileTd._DV_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._TP_ID))
                {
                    sql += " AND " + UsageDataFileTd._TP_ID.Name + " = >>" + UsageDataFileTd._TP_ID.Name;
                    parameterList.Add(UsageDataFileTd._TP_ID.Name, pFilterValues[UsageDataFileTd._TP_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._DP_ID))
                {
                    sql += " AND " + UsageDataFileTd._DP_ID.Name + " = >>" + UsageDataFileTd._DP_ID.Name;
                    parameterList.Add(UsageDataFileTd._DP_ID.Name, pFilterValues[UsageDataFileTd._DP_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._VEH_ID))
                {
                    sql += " AND " + UsageDataFileTd._VEH_ID.Name + " = >>" + UsageDataFileTd._VEH_ID.Name;
                    parameterList.Add(UsageDataFileTd._VEH_ID.Name, pFilterValues[UsageDataFileTd._VEH_ID].DBToDecimal());
                }

                // The serial filter takes its key and column name from the Devices table
                // definition and is bound as a decimal.
                if (pFilterValues.ContainsKey(DevicesTd._DV_SERIAL))
                {
                    sql += " AND " + DevicesTd._DV_SERIAL.Name + " = >>" + DevicesTd._DV_SERIAL.Name;
                    parameterList.Add(DevicesTd._DV_SERIAL.Name, pFilterValues[DevicesTd._DV_SERIAL].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._UDF_FILENAME))
                {
                    // Case-insensitive contains match: the column is upper-cased in SQL and the
                    // value upper-cased here, so "abc" is bound as "%ABC%".
                    sql += " AND UPPER(" + UsageDataFileTd._UDF_FILENAME.Name + ") LIKE >>" + UsageDataFileTd._UDF_FILENAME.Name;
                    parameterList.Add(UsageDataFileTd._UDF_FILENAME.Name, "%" + pFilterValues[UsageDataFileTd._UDF_FILENAME].ToString().ToUpper() + "%");
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._UDF_STATUS))
                {
                    // Only the exact values "E" and "C" are written into the SQL text; any other
                    // status value, an empty one included, selects both C and E rows.
                    if((pFilterValues[UsageDataFileTd._UDF_STATUS].ToString() == "E") || (pFilterValues[UsageDataFileTd._UDF_STATUS].ToString() == "C"))
                    {
                        sql += " AND " + UsageDataFileTd._UDF_STATUS.Name + " = '"+ pFilterValues[UsageDataFileTd._UDF_STATUS].ToString() + "'";
                    }
                    else
                    {
                        sql += " AND " + UsageDataFileTd._UDF_STATUS.Name + " IN('C','E')";
                    }
                }

                if (pFilterValues.ContainsKey(UsageDataFileTd._UDF_ERRORTYPE))
                {
                    // Worked: "UPPER('a'),UPPER('b')" splits into two items, bound as the column
                    // name plus 0 and plus 1 with values "A" and "B", and the clause becomes
                    // UPPER(column) IN (>>name0,>>name1).
                    string[] errorTypes = pFilterValues[UsageDataFileTd._UDF_ERRORTYPE].ToString().Split(',');
                    List<string> errorTypeParameters = new List<string>();
                    for (int i = 0; i < errorTypes.Length; i++)
                    {
                        string parameterName = UsageDataFileTd._UDF_ERRORTYPE.Name + i;
                        errorTypeParameters.Add(">>" + parameterName);
                        parameterList.Add(parameterName, UnquoteListItem(errorTypes[i]));
                    }
                    sql += " AND UPPER(" + UsageDataFileTd._UDF_ERRORTYPE.Name + ") IN (" + string.Join(",", errorTypeParameters) + ")";
                }

                // A missing sort expression, or one the pattern rejects, falls back to newest file
                // date first, then device type description; a matching one is appended as given.
                if (string.IsNullOrEmpty(pSortExpression) || !SortExpressionPattern.IsMatch(pSortExpression))
                {
                    sql += " ORDER BY " + UsageDataFileTd._UDF_FILEDATE.Name + " DESC," 
                        + DeviceTypesTd._DVT_DESC.Name + " ASC";
                }
                else
                    sql += " ORDER BY " + pSortExpression;

                query = new SelectCommand(sql);
                query.Fields.AddRange(parameterList);
                operationResult.ReturnObject = query.ReturnData(database, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // Errors are returned in OperationException rather than thrown, leaving
                // ReturnObject unset.
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }
    }
}
