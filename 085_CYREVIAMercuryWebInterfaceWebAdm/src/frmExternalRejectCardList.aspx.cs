/*
 * Lists external card reject records in a paged DataGrid, filtered by rejection date, file type,
 * reason, lot, external batch, user and card parts, and lets the user treat selected rejects. On
 * the first request the RowId query string seeds one filter through hidRowEditId. A value without
 * "L" filters on EFID_ID; otherwise the text after the first "L" goes into the lot box. Row
 * binding formats dates, maps status codes to labels and shows a selection checkbox only on
 * eligible rows. btnProcess sends each selected row's cell values to
 * ExternalRejectCard.TreatRejection and then reloads page 1, while a client-side CheckAll script
 * built on first load backs the header checkbox.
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
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.BLL;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.Utilities;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.DataBaseSetCyrevia;
using CYREVIA.Mercury.DataObjects.BackOfficeExternalWallet;
using CYREVIA.Mercury.DataObjects.DAL;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRejectCardList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Cell positions in each dgdExternalRejectCard item, used to read bound values as cell
        /// text. They must follow the grid's column order; position 0 has no constant.
        /// </summary>
        private const Int32 CONST_ERJC_BATCHID = 1;
        private const Int32 CONST_ERCM_ID = 2;
        private const Int32 CONST_ERJFT_ID = 3;
        private const Int32 CONST_ERJFT_DESC = 4;
        private const Int32 CONST_ERJT_ID = 5;
        private const Int32 CONST_ERJT_DESC = 6;
        private const Int32 CONST_USR_ID_BUTTON = 7;
        private const Int32 CONST_Card = 8;
        private const Int32 CONST_ERJC_REJECTDATE = 9;
        private const Int32 CONST_ERJC_FILEDATE = 10;
        private const Int32 CONST_ERJC_ID = 11;
        private const Int32 CONST_USR_ID = 12;
        private const Int32 CONST_EXTCODE_ID = 13;
        private const Int32 CONST_ERJC_STATUS = 14;

        private static Boolean gReadRequest = false;

        /// <summary>
        /// Typed view of the request's profile. The cast throws if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)(this.Context.Profile); }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return (this.Context.ApplicationInstance); }
        }

        /// <summary>
        /// The "-1" placeholder is added first, and AppendDataBoundItems keeps it ahead of the
        /// bound rows. The list loader treats "-1" as "no file-type filter".
        /// </summary>
        private void LoadComboFileType()
        {
            ddlFileType.Items.Clear();
            ddlFileType.AppendDataBoundItems = true;
            ddlFileType.DataValueField = "ERJFT_ID";
            ddlFileType.DataTextField = "ERJFT_DESC";
            ddlFileType.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlFileType.DataSource = Select.TableFrom("SELECT * FROM EXTERNALREJECTFILETYPE ORDER BY ERJFT_ID", new DataFieldCollection(), LocalInstance.ConnectionInfo);
            ddlFileType.DataBind();
        }

        /// <summary>
        /// Same pattern as the file-type list, but sorted by description. The posted value is
        /// ERJT_ID.
        /// </summary>
        private void LoadComboReason()
        {
            ddlReason.Items.Clear();
            ddlReason.AppendDataBoundItems = true;
            ddlReason.DataValueField = "ERJT_ID";
            ddlReason.DataTextField = "ERJT_DESC";
            ddlReason.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlReason.DataSource = Select.TableFrom("SELECT * FROM EXTERNALREJECTTYPE ORDER BY ERJT_DESC", new DataFieldCollection(), LocalInstance.ConnectionInfo);
            ddlReason.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// A new search always starts at page 1, not at the pager's current page.
        /// </summary>
        protected void btnResearch_Click(object sender, EventArgs e)
        {
            Interface_LoadExternalRejectCardrList(1);
        }

        /// <summary>
        /// IPaging callback. The argument is ignored and the pager's own current page is loaded.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadExternalRejectCardrList(Wuc_Paginacao1.atualpage);
        }

        protected void dgdExternalRejectCard_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // The header checkbox calls CheckAll, the client function that FunctionsCheckAll
            // registers.
            if (e.Item.ItemType == ListItemType.Header)
            {
                //
                // For Header Items
                //
                CheckBox chkall = (CheckBox)e.Item.FindControl("chkAddAll");
                chkall.Attributes.Add("onclick", "javascript:CheckAll(this.checked);");
            }
            else
            {
                try
                {
                    // The emptiness test and the text shown both read ERJC_REJECTDATE. When the
                    // row lacks a usable value, the catch leaves the cell
                    // as the grid bound it.
                    if (!String.IsNullOrEmpty(((System.Data.DataRowView)(e.Item.DataItem))["ERJC_REJECTDATE"].ToString()))
                        e.Item.Cells[CONST_ERJC_REJECTDATE].Text = Convert.ToDateTime(((System.Data.DataRowView)(e.Item.DataItem))["ERJC_REJECTDATE"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                    else
                        e.Item.Cells[CONST_ERJC_REJECTDATE].Text = String.Empty;
                }
                catch { }

                try
                {
                    // The file date follows the same pattern and date-only format as the reject
                    // date.
                    if (!String.IsNullOrEmpty(((System.Data.DataRowView)(e.Item.DataItem))["ERJC_FILEDATE"].ToString()))
                        e.Item.Cells[CONST_ERJC_FILEDATE].Text = Convert.ToDateTime(((System.Data.DataRowView)(e.Item.DataItem))["ERJC_FILEDATE"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                    else
                        e.Item.Cells[CONST_ERJC_FILEDATE].Text = String.Empty;
                }
                catch{ }

                CheckBox chk = (CheckBox)e.Item.FindControl("chkAdd");

                if (chk != null)
                {
                    // Only file types "1" and "3" with a status other than "R" or "I" can be
                    // selected. For example, type "3" with status "A" shows the box, while the
                    // same row with status "R" hides it.
                    chk.Visible = ((e.Item.Cells[CONST_ERJFT_ID].Text == "1" || e.Item.Cells[CONST_ERJFT_ID].Text == "3") && e.Item.Cells[CONST_ERJC_STATUS].Text != "R" && e.Item.Cells[CONST_ERJC_STATUS].Text != "I");
                    // Any eligible row makes the process button visible. This handler never hides
                    // it.
                    if (chk.Visible)
                        btnProcess.Visible = true;
                }

                Label lblERJC_STATUS = (Label)e.Item.FindControl("lblERJC_STATUS");

                // The status is read from the cell text, so that column must hold the raw code.
                String erjc_status = e.Item.Cells[CONST_ERJC_STATUS].Text;

                if (lblERJC_STATUS != null)
                {
                    // For unknown codes the raw code follows the label, so "X" shows "Desconhecido
                    // X".
                    if (erjc_status == "A")
                        lblERJC_STATUS.Text = "Ativo";
                    else if (erjc_status == "I")
                        lblERJC_STATUS.Text = "Cancelado";
                    else if (erjc_status == "R")
                        lblERJC_STATUS.Text = "Tratado";
                    else if (erjc_status == "E")
                        lblERJC_STATUS.Text = "Rejeitado";
                    else
                        lblERJC_STATUS.Text = "Desconhecido " + erjc_status;
                }
            }
        }

        protected void btnProcess_Click(object sender, EventArgs e)
        {
            CheckBox chk = null;
            DataFieldCollection fldCol;
            // The grid's first child control is its table, and that table's first row is the
            // header, so this lookup needs the header row to be rendered.
            Boolean chkAll = ((CheckBox)this.dgdExternalRejectCard.Controls[0].Controls[0].FindControl("chkAddAll")).Checked;

            foreach (DataGridItem i in this.dgdExternalRejectCard.Items)
            {
                // Only data rows are processed; header, footer and pager items are skipped.
                if (i.ItemType == ListItemType.AlternatingItem || i.ItemType == ListItemType.Item)
                {
                    chk = (CheckBox)i.FindControl("chkAdd");
                        
                    if (chk != null)
                    {
                        // When the header box is ticked, every row whose checkbox is visible is
                        // sent, ticked or not. Rows whose checkbox is hidden as ineligible are
                        // skipped.
                        if (chk.Visible && (chk.Checked || chkAll))
                        {
                            fldCol = new DataFieldCollection();
                            // Type "1" builds user-export fields. The EXTCODE cell supplies
                            // USRE_ID, and the register user is the fixed text "ZALRITRO".
                            if (i.Cells[CONST_ERJFT_ID].Text == "1")
                            {
                                fldCol.Add(TableDefinitions.UserExportTd._USRE_ID, i.Cells[CONST_EXTCODE_ID].Text);
                                fldCol.Add(TableDefinitions.ExternalRejectCardTd._USR_ID, i.Cells[CONST_USR_ID].Text);
                                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, i.Cells[CONST_ERJFT_ID].Text);
                                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, i.Cells[CONST_ERJT_ID].Text);
                                fldCol.Add(TableDefinitions.UserExportTd._USRE_REGUSER, "ZALRITRO");
                            }
                            else if (i.Cells[CONST_ERJFT_ID].Text == "3")
                            {
                                // Type "3" needs the card cell to split on dots into exactly three
                                // parts: issuer, CD and serial. For example "12.34.567" gives
                                // ISS_ID 12, CD_ID 34 and CRD_SNR 567. Any other shape adds
                                // nothing to fldCol.
                                if (i.Cells[CONST_Card].Text.Split('.').Length == 3)
                                {
                                    fldCol.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_ID, i.Cells[CONST_EXTCODE_ID].Text);
                                    fldCol.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGUSER, "ZALRITRO");
                                    fldCol.Add(TableDefinitions.CardStockTd._ISS_ID, i.Cells[CONST_Card].Text.Split('.')[0].ToString());
                                    fldCol.Add(TableDefinitions.CardStockTd._CD_ID, i.Cells[CONST_Card].Text.Split('.')[1].ToString());
                                    fldCol.Add(TableDefinitions.CardStockTd._CRD_SNR, i.Cells[CONST_Card].Text.Split('.')[2].ToString());
                                    fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJC_ID, i.Cells[CONST_ERJC_ID].Text);
                                    fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, i.Cells[CONST_ERJFT_ID].Text);
                                    fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, i.Cells[CONST_ERJT_ID].Text);
                                }
                            }

                            // Rows that produced no fields, such as a card value of the wrong
                            // shape or another file type, are not sent.
                            if (fldCol.Count > 0)
                                ExternalRejectCard.TreatRejection(LocalInstance.ConnectionInfo, fldCol);
                        }
                    }
                }
            }
            
            // Reloads from page 1 so that treated rows show their new status and eligibility.
            Interface_LoadExternalRejectCardrList(1);
        }

        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)this.MasterPage).AddJavaScript("Pages/frmExternalRejectCardList.js");
                base.HasGrid = true;
                base.LoadHeader();
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    // "0" marks that no seed filter was passed.
                    if (Request.QueryString["RowId"] == null || String.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                        hidRowEditId.Value = "0";
                    else
                        hidRowEditId.Value = Request.QueryString["RowId"].ToString();
                    gReadRequest = true;

                    // The combos are filled before the list so that both still hold "-1" and add
                    // no filter. FunctionsCheckAll runs after the list because it needs the client
                    // ids of the bound rows.
                    LoadComboReason();
                    LoadComboFileType();
                    Interface_LoadExternalRejectCardrList();
                    FunctionsCheckAll();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadExternalRejectCardrList()
        {
            Interface_LoadExternalRejectCardrList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Builds the filter collection from the one-time seed and the search controls, then loads
        /// the requested page.
        /// </summary>
        private void Interface_LoadExternalRejectCardrList(Int32 pPage)
        {
            OperationResult op = new OperationResult();
            DataFieldCollection fldCol = new DataFieldCollection();
            DateTime erjc_regdate;

            if (hidRowEditId.Value.ToString() != "0")
            {
                // With no "L" in the value, the whole text, for example "E57", becomes an EFID_ID
                // filter. With an "L", the part after the first "L" goes to txtLot. For example
                // "L120" gives "120", which the lot check below turns into an ERCM_ID filter.
                if (hidRowEditId.Value.ToString().Split('L').Length == 1)
                {
                    fldCol.Add(TableDefinitions.ExternalRejectCardTd._EFID_ID, hidRowEditId.Value.ToString());
                }
                else
                    txtLot.Text = hidRowEditId.Value.ToString().Split('L')[1];

                // The seed is used once. An EFID_ID filter applies only to this listing, while an
                // "L" seed stays on as text in txtLot for later searches.
                hidRowEditId.Value = "0";
            }

            if (!String.IsNullOrEmpty(txtDateRejection.Text.Trim()))
            {
                try
                {
                    // The text must match dd/MM/yyyy exactly. Text that fails is cleared and no
                    // date filter is added.
                    erjc_regdate = DateTime.ParseExact(txtDateRejection.Text, "dd/MM/yyyy", null);
                    fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJC_REGDATE, erjc_regdate);
                }
                catch
                {
                    txtDateRejection.Text = String.Empty;
                }
            }

            // "-1" is the placeholder added by the combo loaders.
            if (ddlFileType.SelectedValue != "-1")
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, ddlFileType.SelectedValue);

            if (ddlReason.SelectedValue != "-1")
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, ddlReason.SelectedValue);

            // The text filters are tested after trimming but passed on as typed.
            if (!String.IsNullOrEmpty(txtLot.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERCM_ID, txtLot.Text);

            if (!String.IsNullOrEmpty(txtLotExt.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ERJC_BATCHID, txtLotExt.Text);

            if (!String.IsNullOrEmpty(txtUsrId.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._USR_ID, txtUsrId.Text);

            if (!String.IsNullOrEmpty(txtIssId.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._ISS_ID, txtIssId.Text);

            if (!String.IsNullOrEmpty(txtCdId.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._CD_ID, txtCdId.Text);

            if (!String.IsNullOrEmpty(txtCrdSnr.Text.Trim()))
                fldCol.Add(TableDefinitions.ExternalRejectCardTd._CRD_SNR, txtCrdSnr.Text);
            
            // Lists one page of rejects matching the collected filters, with the page size taken
            // from the validated settings.
            op = ExternalRejectCard.List(LocalInstance.ConnectionInfo, fldCol, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (op.IsValid)
            {
                Data data = (Data)op.ReturnObject;
                dgdExternalRejectCard.DataSource = data.dataTable;
                dgdExternalRejectCard.DataBind();
                Wuc_Paginacao1.Paging(data.paging);
                // ItemDataBound can only switch btnProcess on, so an empty result is where it gets
                // switched off.
                if(data.dataTable.Rows.Count == 0)
                    btnProcess.Visible = false;
            }
            else
                ((BaseMaster)this.MasterPage).JavaScriptAlert(op.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        private void FunctionsCheckAll()
        {
            // Builds a JavaScript CheckAll(checktype) that sets checked on each row checkbox by
            // its ClientID, so it covers only the rows bound when this runs.
            string script = "<script language=javascript>function CheckAll(checktype){";
            CheckBox chk;
            foreach (DataGridItem i in this.dgdExternalRejectCard.Items)
            {
                if (i.ItemType == ListItemType.Item || i.ItemType == ListItemType.AlternatingItem)
                {
                    chk = (CheckBox)i.FindControl("chkAdd");
                    script += "document.getElementById('" + chk.ClientID.ToString() + "')" + ".checked = checktype;";
                }
            }

            script += "}</script>";
            // Registered under the key "CheckAll" for this page type. A second registration with
            // the same key in one request is ignored.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", script);
        }
    }
}
