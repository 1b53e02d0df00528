/*
 * Adds print-style page breaks to a DataGrid while its items are handled: WriteHeader runs per
 * item, counts rows in the instance field gCount, and when a page is full appends markup to the
 * item's last cell that closes the current table and opens a new one with a logo, title, date and
 * a copy of the column headers. The header item gets the same title block. When a nested DataGrid
 * name is given, items are counted by that inner grid's rows instead of by item index.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace CYREVIA.Mercury.Library.Base
{
    public class Report : WebPage
    {
        /// <summary>
        /// Rows counted since the last break; it lives as long as the page instance and is reset to
        /// 0 at each break.
        /// </summary>
        private int gCount = 0;
       
        public void WriteHeader(DataGridItemEventArgs pEventArgs, DataGrid pDaraGrid, string pTitulo, int pTotalRegistrosPagina, string pInternalDataGrid)
        {
            try
            {
                // With a nested grid, each data item adds the inner grid's rows plus one for a
                // shown header and one for a shown footer, so 8 rows with both shown adds 10.
                // Otherwise the count is simply the item's index, so it follows the grid's own
                // numbering on every call.
                if (pInternalDataGrid != string.Empty && (pEventArgs.Item.ItemType != ListItemType.Header && pEventArgs.Item.ItemType != ListItemType.Footer))
                {

                    DataGrid lDataGrid = (DataGrid)pEventArgs.Item.FindControl(pInternalDataGrid);
                    gCount += lDataGrid.Items.Count;
                    if (lDataGrid.ShowFooter)
                        gCount++;
                    if (lDataGrid.ShowHeader)
                        gCount++;
                }
                else
                    gCount = pEventArgs.Item.ItemIndex;



                // The new text starts by closing the header's first cell and adding an empty
                // spanning cell, so the item's own row holds no header look and its CssClass is
                // cleared. The grid writes the cell's closing tag after this text, which is why
                // the markup ends by reopening a CabecalhoGrid row and cell holding the original
                // first-column text; the remaining header cells then fall into that row.
                if (pEventArgs.Item.ItemType == ListItemType.Header)
                {
                    pEventArgs.Item.CssClass = "";
                    TableCell tc = pEventArgs.Item.Cells[0];

                    tc.Text = "</td><td colspan=" + (pEventArgs.Item.Cells.Count - 1) + "></td></tr>" +
                        "<tr>" +
                        "<td align=center colspan=" + pEventArgs.Item.Cells.Count + ">" +
                        "<table width=\"100%\" height=\"46\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">" +
                        "<tr>" +
                        "<td width=\"151\"><img src=\"../Images/logo_pb.jpg\"></td>" +
                        "<td width=\"100%\" align=center>" + pTitulo + "</td>" +
                        "<td width=\"151 px\" align=\"center\" valign=\"middle\">" + System.DateTime.Now.ToString("dd/MM/yyyy") + "</td>" +
                        "</tr>" +
                         "</table>" +
                         "</td>" +
                        "</tr>" +
                        "<tr class=CabecalhoGrid>" +
                            "<td>" + pEventArgs.Item.Cells[0].Text;
                }

                if (pInternalDataGrid != string.Empty)
                {
                    // In nested mode the break fires once the running count reaches the page size,
                    // so one large inner grid can push a page past pTotalRegistrosPagina rows.
                    if (gCount >= pTotalRegistrosPagina && gCount != 0)
                    {
                        gCount = 0;

                        string str = "</tr></table><br><table width=\"100%\" class=break>" +
                            "<tr>" +
                            "<td align=center colspan=" + pEventArgs.Item.Cells.Count + ">" +
                            "<table width=\"100%\" height=\"46\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">" +
                            "<tr>" +
                            "<td width=\"151\"><img src=\"../Images/logo_pb.jpg\" width=\"148\" height=\"44\"></td>" +
                            "<td width=\"100%\" align=center>" + pTitulo + "</td>" +
                            "<td width=\"151 px\" align=\"center\" valign=\"middle\">" + System.DateTime.Now.ToString("dd/MM/yyyy") + "</td>" +
                            "</tr>" +
                                        "</table>" +
                                        "</td>" +
                                        "</tr>" +
                                        "<tr class=CabecalhoGrid>";
                        // Copies each column's header text, with its HeaderStyle width written as
                        // a percentage.
                        for (int i = 0; i <= pDaraGrid.Columns.Count - 1; i++)
                        {
                            str += "<td style=\"width:" + pDaraGrid.Columns[i].HeaderStyle.Width.Value + "%;\">" + pDaraGrid.Columns[i].HeaderText + "</td>";
                        }
                        // Drops the final "</td>" (5 characters) so the last header cell stays
                        // open; the grid's own closing tags for the current cell and row complete
                        // it.
                        str = str.Substring(0, str.Length - 5);
                        string ls_ctrl = String.Empty;
                        System.IO.StringWriter output = new System.IO.StringWriter();


                        // Setting TableCell.Text clears the cell's child controls, so they are
                        // first rendered to markup and kept inside the new text. Every writer
                        // shares one StringWriter, so after the loop ls_ctrl holds the output of
                        // all the controls.
                        foreach (System.Web.UI.Control c in pEventArgs.Item.Cells[pEventArgs.Item.Cells.Count - 1].Controls)
                        {
                            System.Web.UI.HtmlTextWriter hWriter = new System.Web.UI.HtmlTextWriter(output);
                            c.RenderControl(hWriter);


                            ls_ctrl = output.ToString();
                        }

                        pEventArgs.Item.Cells[pEventArgs.Item.Cells.Count - 1].Text = pEventArgs.Item.Cells[pEventArgs.Item.Cells.Count - 1].Text + ls_ctrl + "</td></tr>" + str;
                    }
                }
                else
                {
                    // Without a nested grid a break follows each item whose index is a multiple of
                    // pTotalRegistrosPagina: with 20, items 20, 40, 60 and so on get the new
                    // header after their last cell. Header and footer items have index -1 and
                    // never match. A page size of 0 makes the modulo throw.
                    if ((gCount % pTotalRegistrosPagina) == 0 && gCount != 0)
                    {
                        gCount = 0;

                        string str = "</tr></table><br><table width=\"100%\" class=break>" +
                            "<tr>" +
                            "<td align=center colspan=" + pEventArgs.Item.Cells.Count + ">" +
                            "<table width=\"100%\" height=\"46\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">" +
                            "<tr>" +
                            "<td width=\"151\"><img src=\"../Images/logo_pb.jpg\" width=\"148\" height=\"44\"></td>" +
                            "<td width=\"100%\" align=center>" + pTitulo + "</td>" +
                            "<td width=\"151 px\" align=\"center\" valign=\"middle\">" + System.DateTime.Now.ToString("dd/MM/yyyy") + "</td>" +
                            "</tr>" +
                                        "</table>" +
                                        "</td>" +
                                        "</tr>" +
                                        "<tr class=CabecalhoGrid>";
                        for (int i = 0; i <= pDaraGrid.Columns.Count - 1; i++)
                        {
                            str += "<td style=\"width:" + pDaraGrid.Columns[i].HeaderStyle.Width.Value + "%;\">" + pDaraGrid.Columns[i].HeaderText + "</td>";
                        }
                        str = str.Substring(0, str.Length - 5);
                        pEventArgs.Item.Cells[pEventArgs.Item.Cells.Count - 1].Text = pEventArgs.Item.Cells[pEventArgs.Item.Cells.Count - 1].Text + "</td></tr>" + str;
                    }
                }


            }
            catch (System.Exception lexcErro)
            {
                throw lexcErro;
            }

        }
    }
}
