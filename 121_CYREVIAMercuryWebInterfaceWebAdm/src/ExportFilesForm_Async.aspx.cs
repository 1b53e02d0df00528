/*
 * Serves one page of the export-run list as script for a parent window rather than as a visible
 * page. On load it reads the page number from the query string and lists all runs through
 * PosFiscalExportFiles.List. It keeps ten rows per page, binds that slice to the DataGrid and
 * renders the grid to an HTML string. The HTML, the page, the page count and the row count go to
 * window.parent.page_CallBack in a startup script; a failure sends an error: message and zeros
 * instead. While rows bind, grdListFiles_ItemDataBound sets download and detail links and replaces
 * status codes with localized text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using System.IO;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExportFilesForm_Async : BaseSeltefenPage
    {        
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        protected void grdListFiles_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            String vPath;
            HyperLink vLink;
            HyperLink lnkRSR_ID;
            try
            {
                vPath = string.Empty;
                // Execute the following logic for Items and Alternating Items.
                if (e.Item.ItemType == ListItemType.Item ||
                    e.Item.ItemType == ListItemType.SelectedItem ||
                    e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    // Cells are read by position: 6 is the file path, 4 the status code and 7 the
                    // run id. Reordering the grid's columns changes what these lookups read.
                    vPath = e.Item.Cells[6].Text;
                    // Only rows with a path and status C get a download link; other rows keep the
                    // template's link as it is.
                    if (!string.IsNullOrEmpty(vPath) && (e.Item.Cells[4].Text == "C"))
                    {
                        vLink = (HyperLink)(e.Item.FindControl("lnkDownload"));
                        vLink.ImageUrl = "~/Images/IconDownload.png";
                        vLink.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                        vLink.NavigateUrl = vPath;
                    }

                    lnkRSR_ID = (HyperLink)(e.Item.FindControl("lnkRSR_ID"));
                    lnkRSR_ID.NavigateUrl = "ExportFilesDetForm.aspx?RSR_ID="+e.Item.Cells[7].Text;
                    lnkRSR_ID.Text = e.Item.Cells[7].Text;

                    // The code is replaced only after the C check above, which needs the raw
                    // value. Codes other than O, E and C stay as they are.
                    switch (e.Item.Cells[4].Text)
                    {
                        case "O":
                            e.Item.Cells[4].Text = this.GetLocalResourceObject("RSR_STATUS_O").ToString();
                            break;
                        case "E": 
                            e.Item.Cells[4].Text = this.GetLocalResourceObject("RSR_STATUS_E").ToString(); 
                            break;
                        case "C":
                            e.Item.Cells[4].Text = this.GetLocalResourceObject("RSR_STATUS_C").ToString(); 
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Single quotes become double quotes so that the message does not end the
                // JavaScript string early. Binding happens inside Interface_LoadPage before it
                // registers its own "ajax" script, and only the first script per type and key is
                // emitted. So this error callback is the one the parent receives.
                String vScript = "window.parent.page_CallBack('error:" + ex.Message.Replace("'", "\"") + "','0','0','0');";                
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ajax", String.Format("<script language=\"javascript\"> {0} </script>", vScript));
            }
        }
        #endregion        
        #region Methods
        private void Interface_LoadPage()
        {          
            // This runs before the try, so a missing page parameter throws here and never reaches
            // page_CallBack.
            Int32 pPage = Convert.ToInt32(Request.QueryString["page"].ToString());
            OperationResult vOpResult;
            DataTable dtTemp;
            CYREVIA.Framework.DataBase.Data data;
            Int32 nroPaginas;
            StringWriter tw;
            HtmlTextWriter hw;
            String gridHTML;
            Int32 pages;
            Int32 numberOfRegisters;
            String vScript;

            try
            {
                vOpResult = PosFiscalExportFiles.List(LocalInstance.ConnectionInfo);
                if (vOpResult.IsValid)
                {
                    dtTemp = (DataTable)vOpResult.ReturnObject;
                    // Ceiling division by the page size of ten: 25 rows give 2, and the remainder
                    // of 5 adds one, making 3.
                    nroPaginas = dtTemp.Rows.Count / 10;
                    if (((dtTemp.Rows.Count % 10) != 0))
                    {
                        nroPaginas++;
                    }
                    // A page past the end is pulled back to the last page: with 3 pages, page 7
                    // becomes 3. With no rows the count is 0 and the loop stops at page 1.
                    while (((pPage > nroPaginas) & (pPage > 1)))
                    {
                        pPage--;
                    }            
                    
                    data = new CYREVIA.Framework.DataBase.Data(dtTemp.DefaultView, pPage, nroPaginas, dtTemp.Rows.Count, 10);
                    grdListFiles.DataSource = data.dataTable;
                    grdListFiles.DataBind();
                    tw = new StringWriter();
                    hw = new HtmlTextWriter(tw);
                    // RenderControl writes the grid's HTML into the StringWriter instead of the
                    // response, so it can be sent as a string.
                    grdListFiles.RenderControl(hw);
                    gridHTML = tw.ToString();
                    // Line breaks are removed because the HTML is placed inside a single-quoted
                    // JavaScript string; backslashes and single quotes inside the HTML are escaped.
                    gridHTML = gridHTML.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("\\", "\\\\").Replace("'", "\\'");
                    pages = 0;
                    // The page count is worked out again from Data's own register count with the
                    // same ten-row ceiling. This value, not nroPaginas, is what the callback
                    // receives.
                    numberOfRegisters = data.paging.numberofregisters;
                    pages = (numberOfRegisters / 10);

                    if (((numberOfRegisters % 10) != 0))
                        pages++;

                    // Arguments in order: HTML, current page, page count, row count, each as a
                    // quoted string.
                    vScript = "window.parent.page_CallBack('" + gridHTML + "','" + pPage + "','" + pages + "','" + numberOfRegisters + "');";
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ajax", String.Format("<script language=\"javascript\"> {0} </script>", vScript));
                }
                else
                {
                    vScript = "window.parent.page_CallBack('error:" + vOpResult.GetFullErrorMessages().Replace("'", "\"") + "','0','0','0');";                    
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ajax", String.Format("<script language=\"javascript\"> {0} </script>", vScript));             
                }
            }
            catch (Exception ex)
            {
                vScript = "window.parent.page_CallBack('error:" + ex.Message.Replace("'", "\"") + "','0','0','0');";
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ajax", String.Format("<script language=\"javascript\"> {0} </script>", vScript));                
            }
        }        
        #endregion
        #region Properties
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        #endregion        
    }
}
