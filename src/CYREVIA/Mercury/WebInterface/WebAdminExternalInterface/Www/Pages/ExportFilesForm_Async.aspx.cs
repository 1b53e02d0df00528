/*
 * Renders one page of the export-run list as HTML and passes it to the parent window through
 * window.parent.page_CallBack, so it runs inside a child frame. Interface_LoadPage reads the
 * requested page, lists all runs and limits the page number to the pages that exist. It then binds
 * the grid to the table from Data, renders the grid to a string, escapes it and registers a
 * startup script that makes the call. During binding, grdListFiles_ItemDataBound fills the
 * download link for status "C" rows and the link to the detail page, and translates status codes.
 * Errors use the same callback with an "error:" prefix and zeros.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Collections.Generic;    
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.IO;

    using CYREVIA.Mercury.WebInterface;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

    public partial class ExportFilesForm_Async : BaseSeltefenPage, IRequiresSessionState {
        #region Controls

        protected HtmlHead Head1;
        protected DataGrid grdListFiles;
        protected HtmlForm form1;

        #endregion

                #region Properties

        protected new System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)(HttpContext.Current.Profile)); } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return HttpContext.Current.ApplicationInstance; } }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e) {
            Interface_LoadPage();            
        }        
        /// <summary>
        /// The cell indexes depend on the grid column layout: cell 4 holds the status code, 6 the
        /// download URL and 7 the run id.
        /// </summary>
        protected void grdListFiles_ItemDataBound(object sender, DataGridItemEventArgs e) {
            string vTmr_Url;
            
            HyperLink vTmr_HyperLink;
            HyperLink vTmr_HyperLinkRsrId;

            String vTmr_Status;

            string vTmr_ScriptScript;

            try {
                vTmr_Url = string.Empty;
                
                if (e.Item.ItemType == ListItemType.Item ||
                    e.Item.ItemType == ListItemType.SelectedItem ||
                    e.Item.ItemType == ListItemType.AlternatingItem
                ) {
                    vTmr_Url = e.Item.Cells[6].Text;

                    if (!String.IsNullOrEmpty(vTmr_Url)) {
                        // Compares the raw code "C". This must come before the switch below, which
                        // replaces the cell text with a localized label.
                        if (e.Item.Cells[4].Text == "C") {
                            vTmr_HyperLink = (HyperLink)e.Item.FindControl("lnkDownload");
                            
                            vTmr_HyperLink.ImageUrl = "~/Images/IconDownload.png";
                            vTmr_HyperLink.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                            vTmr_HyperLink.NavigateUrl = vTmr_Url;                              
                        }                        
                    }                    

                    vTmr_HyperLinkRsrId = (HyperLink)e.Item.FindControl("lnkRSR_ID");
                    
                    // Points to ExportFilesDetForm.aspx, which reads RSR_ID from the query string;
                    // the id is also the link text.
                    vTmr_HyperLinkRsrId.NavigateUrl = "ExportFilesDetForm.aspx?RSR_ID=" + e.Item.Cells[7].Text;
                    
                    vTmr_HyperLinkRsrId.Text = e.Item.Cells[7].Text;

                    vTmr_Status = e.Item.Cells[4].Text;

                    switch (vTmr_Status) {
                        case "O":
                            e.Item.Cells[4].Text = GetLocalResourceObject("RSR_STATUS_O").ToString();
                            break;

                        case "E":
                            e.Item.Cells[4].Text = GetLocalResourceObject("RSR_STATUS_E").ToString();
                            break;

                        case "C":
                            e.Item.Cells[4].Text = GetLocalResourceObject("RSR_STATUS_C").ToString();
                            break;

                        // Unknown codes are left in the cell as they came.
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception exc) {
                // Single quotes become double quotes so the message cannot end the JavaScript
                // string literal.
                vTmr_ScriptScript = "window.parent.page_CallBack('error:" + exc.Message.Replace("'", "\"") + "','0','0','0');";

                // The "ajax" key is the one Interface_LoadPage uses. Binding happens before that
                // method registers its script, so an error registered here comes first and the
                // later success script with the same type and key is not added.
                Page.ClientScript.RegisterStartupScript(GetType(), "ajax", string.Format("<script language=\"javascript\"> {0} </script>", vTmr_ScriptScript));                
            }
        }

        #endregion

        #region Methods              
        private void Interface_LoadPage() {
            // The "page" value must be present and an integer. This parse runs before the try, so
            // a failure here does not produce a page_CallBack error.
            int vTmr_CurrentPage = Convert.ToInt32(Request.QueryString["page"].ToString());

            String vTmr_ScriptScript;            

            try {
                CYREVIA.Mercury.DataObjects.OperationResult vOperaionResult = CYREVIA.Mercury.DataObjects.PosFiscalExportFiles.List(LocalInstance.ConnectionInfo);

                if (vOperaionResult.IsValid) {
                    System.Data.DataTable vTmr_DataTable = (System.Data.DataTable)vOperaionResult.ReturnObject;

                    // Ten rows per page, rounded up: 23 rows give 2, and the remainder adds 1 for
                    // 3 pages, while 0 rows give 0 pages.
                    int vNumberOfPages = vTmr_DataTable.Rows.Count / 10;

                    if (vTmr_DataTable.Rows.Count % 10 != 0)
                        vNumberOfPages = vNumberOfPages + 1;

                    // Lowers a page past the end to the last page: page 5 of 3 becomes 3. The page
                    // never drops below 1, so with no rows page 1 stays 1.
                    while (vTmr_CurrentPage > vNumberOfPages && vTmr_CurrentPage > 1) {
                        vTmr_CurrentPage = vTmr_CurrentPage - 1;
                    }

                    CYREVIA.Framework.DataBase.Data vTmr_Data = new CYREVIA.Framework.DataBase.Data(vTmr_DataTable.DefaultView, vTmr_CurrentPage, vNumberOfPages, vTmr_DataTable.Rows.Count, 10);

                    grdListFiles.DataSource = vTmr_Data.dataTable;
                    grdListFiles.DataBind();

                    System.IO.StringWriter vTmr_StringWriter = new System.IO.StringWriter();
                    HtmlTextWriter vTmr_HtmlTextWriter = new HtmlTextWriter(vTmr_StringWriter);

                    // Renders into a string rather than the response so the markup can be passed
                    // as a script argument.
                    grdListFiles.RenderControl(vTmr_HtmlTextWriter);

                    string vTmr_Html = vTmr_StringWriter.ToString();
                    // Line breaks and tabs are removed because a single-quoted JavaScript string
                    // cannot span lines.
                    vTmr_Html = vTmr_Html.Replace("\n", "").Replace("\r", "").Replace("\t", "");                    
                    
                    int vTmr_RealPages = 0;
                    int vTmr_RegisterNumber = vTmr_Data.paging.numberofregisters; ;

                    // Rounds up the total from the paging data the same way as above: 23 records
                    // give 3 pages.
                    vTmr_RealPages = vTmr_RegisterNumber / 10;

                    if (vTmr_RegisterNumber % 10 != 0)
                        vTmr_RealPages = vTmr_RealPages + 1;

                    // The HTML is inserted into single quotes, so backslashes, quotes and closing
                    // tags in the rendered grid are escaped first.
                    vTmr_Html = vTmr_Html.Replace("\\", "\\\\").Replace("'", "\\'").Replace("</", "<\\/");
                    // The arguments are, in order, the grid HTML, current page, page count and
                    // record count, each as a quoted string.
                    vTmr_ScriptScript = "window.parent.page_CallBack('" + vTmr_Html + "','" + vTmr_CurrentPage + "','" + vTmr_RealPages + "','" + vTmr_RegisterNumber + "');";

                    Page.ClientScript.RegisterStartupScript(GetType(), "ajax", string.Format("<script language=\"javascript\"> {0} </script>", vTmr_ScriptScript));                    
                }
                else {
                    // Uses the same error form as the catch: an "error:" prefix with single quotes
                    // replaced, and zeros for the paging values.
                    vTmr_ScriptScript = "window.parent.page_CallBack('error:" + vOperaionResult.GetFullErrorMessages().Replace("'", "\"") + "','0','0','0');";

                    Page.ClientScript.RegisterStartupScript(GetType(), "ajax", string.Format("<script language=\"javascript\"> {0} </script>", vTmr_ScriptScript));                    
                }
            }
            catch (System.Exception exc) {
                vTmr_ScriptScript = "window.parent.page_CallBack('error:" + exc.Message.Replace("'", "\"") + "','0','0','0');";

                Page.ClientScript.RegisterStartupScript(GetType(), "ajax", string.Format("<script language=\"javascript\"> {0} </script>", vTmr_ScriptScript));                
            }
        }
        #endregion
    }
}
