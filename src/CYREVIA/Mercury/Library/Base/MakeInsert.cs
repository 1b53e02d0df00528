/*
 * Collects the columns of one INSERT and renders them as SQL text. ItemInsert holds a column's
 * name, value and type. MakeInsert keeps the table name and the items added through AddItemInsert,
 * and ToString writes columns and values in that same order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// One column of an INSERT kept for the log: its name, value and type.
    /// </summary>
    public class ItemInsert
    {
        public ItemInsert(string pName, object pValue, ItemType pType)
        {
            Name = pName;
            Value = pValue;
            Type = pType;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
        public ItemType Type { get; private set; }
    }

    /// <summary>
    /// Builds the text of an INSERT for the processes' log (the insert itself runs through
    /// InsertCommand): ToString gives INSERT INTO table (columns) VALUES (values).
    /// </summary>
    public class MakeInsert
    {
        private readonly string gTableName;
        private readonly List<ItemInsert> gItems = new List<ItemInsert>();

        public MakeInsert(string pTableName)
        {
            gTableName = pTableName;
        }

        public void AddItemInsert(ItemInsert pItem)
        {
            gItems.Add(pItem);
        }

        public override string ToString()
        {
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            foreach (ItemInsert item in gItems)
            {
                // Both builders grow together, so checking only the column list also decides the
                // separator for the values.
                if (columns.Length > 0)
                {
                    columns.Append(", ");
                    values.Append(", ");
                }
                columns.Append(item.Name);
                // Null or DBNull gives an unquoted NULL whatever the type. Decimals use invariant
                // culture, so 1.5 stays "1.5". Other text doubles single quotes, so O'Neil becomes
                // 'O''Neil'.
                if (item.Value == null || item.Value == DBNull.Value)
                    values.Append("NULL");
                else if (item.Type == ItemType.Decimal)
                    values.Append(Convert.ToString(item.Value, CultureInfo.InvariantCulture));
                else if (item.Type == ItemType.Date)
                    values.Append("'").Append(Convert.ToDateTime(item.Value).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)).Append("'");
                else
                    values.Append("'").Append(item.Value.ToString().Replace("'", "''")).Append("'");
            }
            // The table and column names go in unquoted. With no items the result is "INSERT INTO
            // T () VALUES ()".
            return "INSERT INTO " + gTableName + " (" + columns + ") VALUES (" + values + ")";
        }
    }
}
