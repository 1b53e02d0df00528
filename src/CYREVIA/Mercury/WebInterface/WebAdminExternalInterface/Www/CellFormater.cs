/*
 * HTML-encodes the visible text of one DataGrid row in place, depending on the row's type. Item,
 * alternating, selected, header and footer rows are encoded; edit, pager and separator rows are
 * left alone. In a cell with child controls, the text of buttons, hyperlinks and link buttons is
 * encoded, and a label reading exactly "REJECTED" turns red. A cell without controls has its own
 * text encoded unless that text is a non-breaking-space placeholder.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Xml.Schema;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    public class CellFormater
    {
        public CellFormater()
        {
        }

        public void AdHocHTMLEncode(DataGridItem item)
        {
            bool encode = false;
            // Row types not listed below leave encode false, so their cells are left untouched.
            switch (item.ItemType)
            {
                // datagriditemtypes where encoding is OK
                case ListItemType.Item:
                    encode = true;
                    break;
                case ListItemType.AlternatingItem:
                    encode = true;
                    break;
                case ListItemType.SelectedItem:
                    encode = true;
                    break;
                case ListItemType.EditItem:
                    encode = false;
                    break;
                case ListItemType.Header:
                    encode = true;
                    break;
                case ListItemType.Footer:
                    encode = true;
                    break;
                case ListItemType.Pager:
                    encode = false;
                    break;
                case ListItemType.Separator:
                    encode = false;
                    break;
            }
            if (encode == true)
            {
                TableCellCollection ca = item.Cells;
                // Text is encoded each time this runs, so calling it twice on a row
                // double-encodes: "&" becomes "&amp;" and then "&amp;amp;".
                foreach (TableCell cell in ca)
                {
                    if (cell.Controls.Count != 0)
                    {
                        foreach (Control ctrl in cell.Controls)
                        {
                            if (ctrl is Button)
                            {
                                Button b = (Button) ctrl;
                                b.Text = HttpUtility.HtmlEncode(b.Text);
                            }
                            else if (ctrl is HyperLink)
                            {
                                HyperLink h = (HyperLink) ctrl;
                                h.Text = HttpUtility.HtmlEncode(h.Text);
                            }
                            else if (ctrl is LinkButton)
                            {
                                LinkButton lb = (LinkButton) ctrl;
                                lb.Text = HttpUtility.HtmlEncode(lb.Text);
                            }
                            else if (ctrl is Label)
                            {
                                Label l = (Label) ctrl;
                                // Label text is only compared, never encoded, and the match is
                                // exact and case-sensitive, so "Rejected" stays uncoloured.
                                if (l.Text == "REJECTED")
                                    l.ForeColor = System.Drawing.Color.Red;
                            }
                        }
                    }
                    else
                    {
                        // The placeholder check ignores case and surrounding spaces, so " &NBSP; "
                        // is also skipped; encoding it would show the literal text "&nbsp;"
                        // instead of a blank cell.
                        if (cell.Text.ToLower().Trim() != "&nbsp;")
                            cell.Text = HttpUtility.HtmlEncode(cell.Text);
                    }
                }
            }
        }

    }
}
