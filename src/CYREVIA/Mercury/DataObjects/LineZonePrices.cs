/*
 * Lists line-zone prices by adding optional filters to a base query from LineZonePricesQd, with a
 * paged and an unpaged overload of each method. A filter is used only when its key is present in
 * the input collection. Each filter appends " AND <column> = >><column>" to the SQL and adds a
 * field of the same name to a FieldList, which is attached to the SelectCommand so the placeholder
 * is bound to that value. The grouped methods start from qDeviceZonePrices and can also append a
 * GROUP BY. Exceptions are caught and returned in the OperationResult.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;


    [Serializable]
    public class LineZonePrices
    {
        /// <summary>
        /// With LD_ID 5 and status "a" in pLineZoneValues, the SQL becomes the base query plus an
        /// LD_ID test and then a status test, bound to 5 and "A". With an empty collection, the
        /// base query runs unchanged.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pLineZoneValues, int pPage, int pRowCount)
        {
            DataBase dataBase;
            SelectCommand query;
            FieldList fieldList = new FieldList();
            string sql;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);

                // Every appended filter starts with AND, so this base query has to end inside a
                // WHERE clause that already holds a condition.
                sql = LineZonePricesQd.qAllZonePrices;

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LD_ID))
                {
                    sql += @" AND " + LineZonePricesTd._LD_ID.Name + @" = >>" + LineZonePricesTd._LD_ID.Name;
                    // The placeholder and the field both use the column's Name, which is how the
                    // value is matched to its placeholder. The value is converted with DBToDecimal
                    // before it is bound.
                    fieldList.Add(LineZonePricesTd._LD_ID.Name, pLineZoneValues[LineZonePricesTd._LD_ID].DBToDecimal());
                }

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LZP_STATUS))
                {
                    sql += @" AND " + LineZonePricesTd._LZP_STATUS.Name + @" = >>" + LineZonePricesTd._LZP_STATUS.Name;
                    // The status is upper-cased before binding, so a caller's "a" is compared as
                    // "A".
                    fieldList.Add(LineZonePricesTd._LZP_STATUS.Name, pLineZoneValues[LineZonePricesTd._LZP_STATUS].ToString().ToUpper());
                }

                query = new SelectCommand(sql);
                query.Fields.AddRange(fieldList);
                // Passes the page and row count to ReturnData. The unpaged overload below is
                // identical except for this call, so any change to the filters has to be made in
                // both.
                result.ReturnObject = query.ReturnData(dataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }

        /// <summary>
        /// Unpaged counterpart of the method above: same filters and binding, but all matching rows
        /// are returned.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pLineZoneValues)
        {
            DataBase dataBase;
            SelectCommand query;
            FieldList fieldList = new FieldList();
            string sql;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);

                sql = LineZonePricesQd.qAllZonePrices;

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LD_ID))
                {
                    sql += @" AND " + LineZonePricesTd._LD_ID.Name + @" = >>" + LineZonePricesTd._LD_ID.Name;
                    fieldList.Add(LineZonePricesTd._LD_ID.Name, pLineZoneValues[LineZonePricesTd._LD_ID].DBToDecimal());
                }

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LZP_STATUS))
                {
                    sql += @" AND " + LineZonePricesTd._LZP_STATUS.Name + @" = >>" + LineZonePricesTd._LZP_STATUS.Name;
                    fieldList.Add(LineZonePricesTd._LZP_STATUS.Name, pLineZoneValues[LineZonePricesTd._LZP_STATUS].ToString().ToUpper());
                }

                query = new SelectCommand(sql);
                query.Fields.AddRange(fieldList);
                result.ReturnObject = query.ReturnData(dataBase);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }


        /// <summary>
        /// Uses the same filter logic as List but starts from qDeviceZonePrices, and it can group
        /// the result by LD_ID.
        /// </summary>
        public static OperationResult GroupedList(ConnectionInfo pConnInfo, DataFieldCollection pLineZoneValues, int pPage, int pRowCount)
        {
            DataBase dataBase;
            SelectCommand query;
            FieldList fieldList = new FieldList();
            string sql;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);

                sql = LineZonePricesQd.qDeviceZonePrices;

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LD_ID))
                {
                    sql += @" AND " + LineZonePricesTd._LD_ID.Name + @" = >>" + LineZonePricesTd._LD_ID.Name;
                    fieldList.Add(LineZonePricesTd._LD_ID.Name, pLineZoneValues[LineZonePricesTd._LD_ID].DBToDecimal());
                }

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LZP_STATUS))
                {
                    // GROUP BY LD_ID is appended only when a status filter is given, and it comes
                    // after the LD_ID filter. A filter added after this branch would land after
                    // the GROUP BY, so new filters must be added before it.
                    sql += @" AND " + LineZonePricesTd._LZP_STATUS.Name + @" = >>" + LineZonePricesTd._LZP_STATUS.Name + " GROUP BY LD_ID";
                    fieldList.Add(LineZonePricesTd._LZP_STATUS.Name, pLineZoneValues[LineZonePricesTd._LZP_STATUS].ToString().ToUpper());
                }

                query = new SelectCommand(sql);
                query.Fields.AddRange(fieldList);
                result.ReturnObject = query.ReturnData(dataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }
        /// <summary>
        /// Unpaged counterpart of GroupedList. Its filters and GROUP BY placement must stay in step
        /// with the paged version.
        /// </summary>
        public static OperationResult GroupedList(ConnectionInfo pConnInfo, DataFieldCollection pLineZoneValues)
        {
            DataBase dataBase;
            SelectCommand query;
            FieldList fieldList = new FieldList();
            string sql;
            OperationResult result = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);

                sql = LineZonePricesQd.qDeviceZonePrices;

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LD_ID))
                {
                    sql += @" AND " + LineZonePricesTd._LD_ID.Name + @" = >>" + LineZonePricesTd._LD_ID.Name;
                    fieldList.Add(LineZonePricesTd._LD_ID.Name, pLineZoneValues[LineZonePricesTd._LD_ID].DBToDecimal());
                }

                if (pLineZoneValues.ContainsKey(LineZonePricesTd._LZP_STATUS))
                {
                    // As in the paged version, grouping is added only together with the status
                    // filter and must stay the last clause appended.
                    sql += @" AND " + LineZonePricesTd._LZP_STATUS.Name + @" = >>" + LineZonePricesTd._LZP_STATUS.Name + " GROUP BY LD_ID";
                    fieldList.Add(LineZonePricesTd._LZP_STATUS.Name, pLineZoneValues[LineZonePricesTd._LZP_STATUS].ToString().ToUpper());
                }

                query = new SelectCommand(sql);
                query.Fields.AddRange(fieldList);
                result.ReturnObject = query.ReturnData(dataBase);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }

    }
}
