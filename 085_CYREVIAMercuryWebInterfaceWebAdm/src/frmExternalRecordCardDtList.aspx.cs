/*
 * Shows one batch of external card records: its header fields in read-only text boxes and its
 * detail rows in a paged grid. On the first request the batch id comes from the RowId query string
 * and is stored in hidRowReadId, and both loaders read it from there, so later postbacks from the
 * pager still know the batch. The header is loaded before the list. A missing batch throws, so the
 * list is not loaded, and the error is shown as a script alert. Row binding formats dates and
 * turns status codes into labels. Rows with status "E" show a link instead, and its Reject command
 * opens the reject list for this batch.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRecordCardDtList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Set only on the first request. A page object lives for one request, so postbacks read
        /// the id back from hidRowReadId rather than from this field.
        /// </summary>
        private Decimal gUSREB_Id = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            // Any exception below, including the ones thrown for a missing RowId or an unknown
            // batch, reaches the catch and is shown as an error alert instead of an error page.
            try
            {
                ((BaseMaster)this.MasterPage).AddJavaScript("Pages/frmUserExportList.js");
                // HasGrid, the header and the body-onload script are set up on every request,
                // postbacks included, before the first-load branch.
                base.HasGrid = true;
                base.LoadHeader();
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    // A missing or empty RowId stops the load before any query runs.
                    if (Request.QueryString["RowId"] == null || String.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                        throw new Exception("");

                    // The converted id is stored as text in the hidden field, and both loaders
                    // read it from there.
                    gUSREB_Id = Request.QueryString["RowId"].DBToDecimal();
                    hidRowReadId.Value = gUSREB_Id.ToString();

                    // The header is loaded first: for an unknown batch it throws, so the detail
                    // list is never queried.
                    LoadExternalRecordCardMt();
                    Interface_LoadExternalRecordCardDtList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadExternalRecordCardDtList()
        {
            // Reloads the page the pager currently shows rather than page 1.
            Interface_LoadExternalRecordCardDtList(Wuc_Paginacao1.atualpage);
        }

        private void LoadExternalRecordCardMt()
        {
            OperationResult op = new OperationResult();
            DataFieldCollection fldCol = new DataFieldCollection();
            // The filter value is the id text kept in hidRowReadId on first load.
            fldCol.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_ID, hidRowReadId.Value);

            DataTable dtERM = Select.TableFrom
                (QueryDictionaries.GarvaRo.ExternalRecordCardMtQd.qExternalRecordCardMtById,
                fldCol,
                LocalInstance.ConnectionInfo);

            if (dtERM.Rows.Count > 0)
            {
                txtErcmFileName.Text = dtERM.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_FILENAME.Name].ToString();
                // The code box shows the batch id itself, ERCM_ID.
                txtErcmExtCode.Text = dtERM.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_ID.Name].ToString();
                txtErcmRegQty.Text = dtERM.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_REGQTY.Name].ToString();
                // Uses the format string in the DateTimeOutPutConfig app setting. A missing
                // setting or a non-date value throws here, and Interface_LoadPage catches it.
                txtErcmRegDate.Text = Convert.ToDateTime(dtERM.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_DATE.Name]).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
            }
            else
                throw new Exception("Lote inexistente.");
        }

        private void Interface_LoadExternalRecordCardDtList(Int32 pPage)
        {
            OperationResult op = new OperationResult();
            // Lists one page of detail rows for this batch id, with the page size taken from the
            // validated settings. On success ReturnObject holds a Data with the table and the
            // paging info.
            op = ExternalRecordCardDt.List(LocalInstance.ConnectionInfo, hidRowReadId.Value, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (op.IsValid)
            {
                Data data = (Data)op.ReturnObject;
                gvExternalRecordCardDt.DataSource = data.dataTable;
                gvExternalRecordCardDt.DataBind();
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
                ((BaseMaster)this.MasterPage).JavaScriptAlert(op.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// IPaging callback. The paging argument is not used; the page number is read from the
        /// pager control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadExternalRecordCardDtList(Wuc_Paginacao1.atualpage);
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Back returns to the batch list page under the master page's base URL.
            string strUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/IntegrZalriTro/frmExternalRecordCardMtList.aspx";
            Response.Redirect(strUrl);
        }

        protected void gvExternalRecordCardDt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string data = string.Empty;
            Label lblData = null;
            LinkButton lnkStatus = null;

            // Only data rows are formatted. Each of the three parts below has its own try, so a
            // failure in one still lets the others run.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    // A database null gives empty text here, which skips the conversion and leaves
                    // the label as bound.
                    data = System.Web.UI.DataBinder.Eval(e.Row.DataItem, "ERCD_REGDATE").ToString();
                    lblData = (Label)e.Row.FindControl("colERCD_REGDATE");

                    if (!String.IsNullOrEmpty(data))
                        lblData.Text = Convert.ToDateTime(data).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
                }
                catch (Exception)
                {
                    lblData.Text = String.Empty;
                }

                try
                {
                    // The birth date uses the date-only DateOutPutConfig format, unlike the
                    // date-and-time format of the registration date above.
                    data = System.Web.UI.DataBinder.Eval(e.Row.DataItem, "ERCD_USR_BIRTHDATE").ToString();
                    lblData = (Label)e.Row.FindControl("colERCD_BIRTHDATE");

                    if (!String.IsNullOrEmpty(data))
                        lblData.Text = Convert.ToDateTime(data).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
                catch (Exception)
                {
                    lblData.Text = String.Empty;
                }

                try
                {
                    lnkStatus = (LinkButton)e.Row.FindControl("btnStatus");
                    data = System.Web.UI.DataBinder.Eval(e.Row.DataItem, "ERCD_STATUS").ToString();
                    lblData = (Label)e.Row.FindControl("colERCD_STATUS");

                    if (lblData != null)
                    {
                        // RowCommand reads this row index back to locate the row.
                        lnkStatus.CommandArgument = e.Row.RowIndex.ToString();
                        lnkStatus.Visible = false;

                        // Maps codes to labels. For example "T" shows "Pronto", and "E" hides the
                        // label and shows the clickable status link; any unlisted code shows
                        // "Desconhecido".
                        if (data == "A")
                            lblData.Text = "Ativo";
                        else if (data == "T")
                            lblData.Text = "Pronto";
                        else if (data == "R")
                            lblData.Text = "Tratado";
                        else if (data == "I")
                            lblData.Text = "Cancelado";
                        else if (data == "E")
                        {
                            lblData.Visible = false;
                            lnkStatus.Visible = true;
                        }
                        else
                            lblData.Text = "Desconhecido";

                    }
                }
                catch { }
            }
        }

        protected void gvExternalRecordCardDt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if(e.CommandName == "Reject")
            {
                // CommandArgument holds the row index stored during row binding.
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = gvExternalRecordCardDt.Rows[index];
                // The target depends only on the batch id, not on the clicked row, so every status
                // link in this grid opens the same filtered list.
                HiddenField h = this.hidRowReadId;
                // The "E" prefix contains no "L", so the reject list treats this whole value as an
                // EFID_ID filter. The URL is built here and the page redirects to it.
                string Url = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/IntegrZalriTro/frmExternalRejectCardList.aspx?RowId=E" + h.Value;
                Response.Redirect(Url);
            }
        }
    }
}
