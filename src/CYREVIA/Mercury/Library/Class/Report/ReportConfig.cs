/*
 * Lets a report be defined as lists of SQL fragments (tables, joins, visible fields, group and
 * order terms, parameters), then turned into query text and saved to or loaded from XML.
 * ReportConfigParam holds the definition: BuildSelect assembles the full SELECT, while
 * BuildGroupSelect and BuildSumGroupSelect build a count or a sum restricted to one group value.
 * Fragments are concatenated as given, so each must already be valid SQL for the target database.
 * ReportConfig supplies Oracle catalog lookups for tables and columns and runs a built select one
 * page at a time. GetXml writes the same element names that PopulateWithXml reads, so a saved
 * definition can be reloaded.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;

namespace CYREVIA.Mercury.Library.Class.Report
{
    public class ReportConfig
    {
        /// <summary>
        /// Lists tables from Oracle's all_tables, skipping temporary tables, the SYSTEM and MDSYS
        /// owners and names containing '$'. For any other database type the command text stays
        /// empty.
        /// </summary>
        public static DataTable ReturnAllTables()
        {
            string sql = string.Empty;
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                sql = @"select table_name from all_tables
                        where temporary = 'N' and OWNER not in ('SYSTEM', 'MDSYS')  
                        and table_name not like '%$%' order by table_name";
            }
            SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), sql);
            return query.ExecuteDataTable();
        }

        /// <summary>
        /// Returns TABLE_NAME and COLUMN_NAME for the given table, sorted by column name; the name
        /// is bound as a parameter, so it must match the catalog's spelling and case exactly.
        /// </summary>
        public static DataTable ReturnAllColumns(string tablename)
        {
            string sql = string.Empty;
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                sql = "select TABLE_NAME, COLUMN_NAME  from all_tab_columns where table_name = >>TABLE_NAME order by column_name";
            }
            SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), sql);
            // The parameter is only bound when the Oracle text was set, since the empty command
            // has no >>TABLE_NAME marker.
            if (sql != string.Empty)
                query.AddParameter("TABLE_NAME", tablename);
            return query.ExecuteDataTable();
        }

        /// <summary>
        /// Builds the SELECT from rparam with BuildSelect and passes page and numberofregs to
        /// SelectCommand.ReturnData to fetch one page of rows.
        /// </summary>
        public static Data ReturnData(ReportConfigParam rparam, int page, int numberofregs)
        {
            SelectCommand select = new SelectCommand(rparam.BuildSelect());
            return select.ReturnData(DataBase.Instance.CreateDatabase(), page, numberofregs);
        }
    }

    public class ReportConfigParam
    {
        /// <summary>
        /// Definition lists are public and kept in insertion order; PopulateWithXml appends to them
        /// without clearing, so loading into a filled instance adds entries.
        /// </summary>
        public List<string> tables = new List<string>();
        public List<VisibleFields> visibleFiels = new List<VisibleFields>();
        public List<string> fields = new List<string>();
        public List<string> joins = new List<string>();
        public List<string> orders = new List<string>();
        public List<string> groupby = new List<string>();
        public List<Parameters> parameters = new List<Parameters>();
        /// <summary>
        /// filter is appended right after WHERE 1 = 1 and the joins, with no connector added, so it
        /// must be empty or start with its own keyword, e.g. " AND X.STATUS = 'A'".
        /// </summary>
        public string filter = string.Empty;
        public string ReportTitle = string.Empty;
        public string ReportDescription = string.Empty;

        /// <summary>
        /// Counts rows for one group value; the first loop only tests whether groupby has entries.
        /// Without grouping it emits COUNT(1); with grouping, COUNT(COUNT(1)) counts the groups, a
        /// nested aggregate that Oracle accepts.
        /// </summary>
        public string BuildGroupSelect(string fieldgroupby, string objectgroupby)
        {
            string groupByForFields = string.Empty;
            StringBuilder sql = new StringBuilder();
            bool hasGroupBy = false;
            foreach (string gp in groupby)
            {
                hasGroupBy = true;
                break;
            }
            if (!hasGroupBy)
                sql.Append("SELECT COUNT(1)  ");
            else
                sql.Append("SELECT COUNT(COUNT(1))  ");
            sql.Append(" FROM ");
            string separator = string.Empty;
            foreach (string s in tables)
            {
                sql.Append(separator + s);
                separator = ",";
            }

            sql.Append(" WHERE 1 = 1 ");
            foreach (string j in joins)
            {
                sql.Append(" AND " + j);
            }
            // fieldgroupby and objectgroupby are inserted verbatim, so a text value must bring its
            // own quotes. For example, tables [A], no joins, fieldgroupby A.CAT and objectgroupby
            // 'X' give SELECT COUNT(1)   FROM A WHERE 1 = 1  AND A.CAT = 'X'.
            sql.Append(" AND " + fieldgroupby + " = " + objectgroupby);
            sql.Append(filter);
            // The first group term gets the GROUP BY keyword and later ones a comma, so [A.CAT,
            // B.TYPE] gives GROUP BY A.CAT,B.TYPE.
            string gbSep = " GROUP BY ";
            foreach (string gp in groupby)
            {
                hasGroupBy = true;
                sql.Append(gbSep + gp);
                gbSep = ",";
            }

            if (groupByForFields != string.Empty && hasGroupBy)
                sql.Append("," + groupByForFields);

            return sql.ToString();
        }


        /// <summary>
        /// Same shape as BuildGroupSelect but sums fieldSum for one group value; when groupby has
        /// entries, SUM(SUM(...)) adds up the per-group totals.
        /// </summary>
        public string BuildSumGroupSelect(string fieldgroupby, string objectgroupby, string fieldSum)
        {
            string groupByForFields = string.Empty;
            StringBuilder sql = new StringBuilder();
            bool hasGroupBy = false;
            foreach (string gp in groupby)
            {
                hasGroupBy = true;
                break;
            }
            // Drops a column alias so the expression is valid inside SUM. The search for " AS "
            // ignores case, and the cut keeps everything up to and including the space before it:
            // "T.PRICE as P" finds index 7 and yields "T.PRICE ".
            string sumField = fieldSum.ToUpper().IndexOf(" AS ") == -1 ? fieldSum : fieldSum.Substring(0, fieldSum.ToUpper().IndexOf(" AS ") + 1);
            if (!hasGroupBy)
                sql.Append("SELECT SUM(" + sumField + ")  ");
            else
                sql.Append("SELECT SUM(SUM(" + sumField + "))  ");
            sql.Append(" FROM ");
            string separator = string.Empty;
            foreach (string s in tables)
            {
                sql.Append(separator + s);
                separator = ",";
            }

            sql.Append(" WHERE 1 = 1 ");
            foreach (string j in joins)
            {
                sql.Append(" AND " + j);
            }
            sql.Append(" AND " + fieldgroupby + " = " + objectgroupby);
            sql.Append(filter);
            string gbSep = " GROUP BY ";
            foreach (string gp in groupby)
            {
                hasGroupBy = true;
                sql.Append(gbSep + gp);
                gbSep = ",";
            }

            if (groupByForFields != string.Empty && hasGroupBy)
                sql.Append("," + groupByForFields);

            return sql.ToString();
        }

        /// <summary>
        /// Assembles the full report query in this order: visible fields, tables, WHERE 1 = 1 plus
        /// joins and filter, group terms, then order terms.
        /// </summary>
        public string BuildSelect()
        {
            string groupByForFields = string.Empty;

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            string separator = string.Empty;
            foreach (VisibleFields fi in visibleFiels)
            {
                sql.Append(separator + fi.field);
                separator = ",";
                // A visible field marked groupby also adds its fieldgrouplabel column right after
                // it; groupByForFields keeps the label of the last such field.
                if (fi.groupby)
                {
                    sql.Append(separator + fi.fieldgrouplabel);
                    groupByForFields = fi.fieldgrouplabel;
                }
            }
            if (sql.ToString().IndexOf(groupByForFields) < 0)
                sql.Append("," + groupByForFields);
            sql.Append(" FROM ");
            separator = string.Empty;
            foreach (string s in tables)
            {
                sql.Append(separator + s);
                separator = ",";
            }

            sql.Append(" WHERE 1 = 1 ");
            foreach (string s in joins)
            {
                sql.Append(" AND " + s);
            }
            sql.Append(filter);
            bool hasGroupBy = false;
            string gbSep = " GROUP BY ";
            foreach (string s in groupby)
            {
                hasGroupBy = true;
                sql.Append(gbSep + s);
                gbSep = ",";
            }

            // The kept label is appended to GROUP BY only when groupby has terms, so the extra
            // selected label column is grouped along with them.
            if (groupByForFields != string.Empty && hasGroupBy)
                sql.Append("," + groupByForFields);

            // Only the first order term carries ORDER BY and later ones get a comma, so [A.NAME,
            // B.DATE DESC] gives ORDER BY A.NAME,B.DATE DESC.
            string gp = " ORDER BY ";
            separator = string.Empty;
            foreach (string s in orders)
            {
                sql.Append(separator + gp + s);
                gp = string.Empty;
                separator = ",";
            }

            return sql.ToString();
        }

        /// <summary>
        /// Serializes the definition into a single query element whose child element and attribute
        /// names are the ones PopulateTable reads back. Values are concatenated as they are, and a
        /// visible field's format is written under the attribute type.
        /// </summary>
        public string GetXml()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            xml.Append("<query reporttitle='" + ReportTitle + "' reportdescription='" + ReportDescription + "'>");

            foreach (VisibleFields field in visibleFiels)
            {
                xml.Append("<visiblefield type=\"" + field.format + "\" headername=\"" + field.headername + "\" groupby=\"" + (field.groupby ? "1" : "0") + "\" fieldgrouplabel='" + field.fieldgrouplabel + "' value=\"" + field.field + "\" />");
            }

            foreach (string tb in tables)
            {
                xml.Append("<table value=\"" + tb + "\" />");
            }

            foreach (string joi in joins)
            {
                xml.Append("<join value=\"" + joi + "\" />");
            }

            foreach (string fi in fields)
            {
                xml.Append("<field value=\"" + fi + "\" />");
            }

            foreach (Parameters par in parameters)
            {
                xml.Append("<param type=\"" + par.type + "\" value=\"" + par.parameter + "\" title=\"" + par.parametertitle + "\" cboquery=\"" + par.comboquery + "\"/>");
            }

            foreach (string gr in groupby)
            {
                xml.Append("<groupby value=\"" + gr + "\" />");
            }

            foreach (string ord in orders)
            {
                xml.Append("<orderby value=\"" + ord + "\" />");
            }

            xml.Append("</query>");

            return xml.ToString();
        }

        public void PopulateWithXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, Load does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(path);
            // Takes the second top-level node as the query element, so the file must begin with an
            // XML declaration, as GetXml output does. The reporttitle and reportdescription
            // attributes must also be present.
            XmlNode node = doc.ChildNodes[1];
            ReportTitle = node.Attributes["reporttitle"].Value;
            ReportDescription = node.Attributes["reportdescription"].Value;
            foreach (XmlNode n in node.ChildNodes)
            {
                PopulateTable(n);
            }
        }

        /// <summary>
        /// Routes one child element into the matching list by element name, and ignores any other
        /// name. Every attribute read must exist, because the indexer returns null for a missing
        /// one and reading Value then throws.
        /// </summary>
        private void PopulateTable(XmlNode node)
        {
            if (node.Name == "table")
            {
                tables.Add(node.Attributes["value"].Value);
                return;
            }
            if (node.Name == "join")
            {
                joins.Add(node.Attributes["value"].Value);
                return;
            }
            if (node.Name == "field")
            {
                fields.Add(node.Attributes["value"].Value);
                return;
            }
            if (node.Name == "visiblefield")
            {
                // Only the exact value "1" means grouped; any other value is false.
                bool groupby = node.Attributes["groupby"].Value == "1" ? true : false;
                visibleFiels.Add(new VisibleFields(node.Attributes["value"].Value, node.Attributes["type"].Value, node.Attributes["headername"].Value, groupby, node.Attributes["fieldgrouplabel"].Value));
                return;
            }
            if (node.Name == "param")
            {
                parameters.Add(new Parameters(node.Attributes["value"].Value, node.Attributes["type"].Value, node.Attributes["title"].Value, node.Attributes["cboquery"].Value));
                return;
            }
            if (node.Name == "groupby")
            {
                groupby.Add(node.Attributes["value"].Value);
                return;
            }
            if (node.Name == "orderby")
            {
                orders.Add(node.Attributes["value"].Value);
                return;
            }
        }

        /// <summary>
        /// One displayed column: field is the SQL expression placed in the SELECT list, and
        /// fieldgrouplabel is the extra column added when groupby is set. format and headername are
        /// only carried to and from XML in this class.
        /// </summary>
        public class VisibleFields
        {
            public string field;
            public string format;
            public string headername;
            public bool groupby;
            public string fieldgrouplabel;

            public VisibleFields(string field, string format, string headername, bool groupby, string fieldgrouplabel)
            {
                this.field = field;
                this.format = format;
                this.headername = headername;
                this.groupby = groupby;
                this.fieldgrouplabel = fieldgrouplabel;
            }
        }

        /// <summary>
        /// A report parameter as stored in XML: parameter goes to the value attribute,
        /// parametertitle to title and comboquery to cboquery.
        /// </summary>
        public class Parameters
        {
            public string parameter;
            public string type;
            public string parametertitle;
            public string comboquery;

            public Parameters(string parameter, string type, string parametertitle, string comboquery)
            {
                this.parameter = parameter;
                this.type = type;
                this.parametertitle = parametertitle;
                this.comboquery = comboquery;
            }
        }
    }
}
