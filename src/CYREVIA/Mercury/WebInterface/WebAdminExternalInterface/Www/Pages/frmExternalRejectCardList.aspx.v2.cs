/*
 * Lists rejected external card records in a paged DataGrid, filtered by date, file type, reason,
 * lot, external batch, user and card fields, and sends ticked rows to
 * ExternalRejectCard.TreatRejection. Page_Load fills the two combos and binds the first list only
 * on the initial request. After that, the search button, the pager callback and the process button
 * each rebind through Interface_LoadExternalRejectCardrList. Each bind runs ItemDataBound once per
 * row, which formats dates, decides which rows get a checkbox and reveals the process button.
 * FunctionsCheckAll then writes the client script that the header checkbox calls, and a RowId
 * query value seeds the first search once through hidRowEditId.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRejectCardList : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
        #region CONSTANTES

        /// <summary>
        /// Cell indexes into each DataGrid row, used by ItemDataBound, btnProcess_Click and
        /// FunctionsCheckAll; they must line up with the grid's column order, or every cell lookup
        /// reads the wrong column.
        /// </summary>
        private const int CONST_ERJC_BATCHID = 01;
        private const int CONST_ERCM_ID = 02;
        private const int CONST_ERJFT_ID = 03;
        private const int CONST_ERJFT_DESC = 04;
        private const int CONST_ERJT_ID = 05;
        private const int CONST_ERJT_DESC = 06;
        private const int CONST_USR_ID_BUTTON = 07;
        private const int CONST_Card = 08;
        private const int CONST_ERJC_REJECTDATE = 09;
        private const int CONST_ERJC_FILEDATE = 10;
        private const int CONST_ERJC_ID = 11;
        private const int CONST_USR_ID = 12;
        private const int CONST_EXTCODE_ID = 13;
        private const int CONST_ERJC_STATUS = 14;
       
        #endregion

        #region CONTROLES

        protected Literal litDateRejection;
        protected TextBox txtDateRejection;
        protected Literal litFileType;
        protected DropDownList ddlFileType;
        protected Literal litReason;
        protected DropDownList ddlReason;
        protected Literal litLot;
        protected TextBox txtLot;
        protected Literal litLotExt;
        protected TextBox txtLotExt;
        protected Literal litUsrId;
        protected TextBox txtUsrId;
        protected Literal  litIssId;
        protected TextBox txtIssId;
        protected Literal litCdId;
        protected TextBox txtCdId;
        protected Literal litCrdSnr;
        protected TextBox txtCrdSnr;
        protected Button btnResearch;
        protected DataGrid dgdExternalRejectCard;
        protected uc_Paging Wuc_Paginacao1;
        protected Button btnProcess;
        protected HiddenField hidRowEditId;
        protected  System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea; 

        #endregion

        #region FUNCTIONS

        #region LoadCombos

        /// <summary>
        /// Fills the file type filter with a leading placeholder whose value -1 means no filter.
        /// AppendDataBoundItems keeps that item when DataBind adds the table rows after it, and
        /// clearing first stops a second call from doubling the list.
        /// </summary>
        private void LoadComboFileType()
        {
            ddlFileType.Items.Clear();
            ddlFileType.AppendDataBoundItems = true;

            ddlFileType.DataValueField = "ERJFT_ID";
            ddlFileType.DataTextField = "ERJFT_DESC";
            ddlFileType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlFileType.DataSource = Select.TableFrom("SELECT * FROM EXTERNALREJECTFILETYPE ORDER BY ERJFT_ID", new DataFieldCollection(), LocalInstance.ConnectionInfo);
            ddlFileType.DataBind();
        }

        /// <summary>
        /// Uses the same pattern as the file type combo but orders by description instead of id; -1
        /// again means the reason filter is skipped.
        /// </summary>
        private void LoadComboReason()
        {
            ddlReason.Items.Clear();
            ddlReason.AppendDataBoundItems = true;

            ddlReason.DataValueField = "ERJT_ID";
            ddlReason.DataTextField = "ERJT_DESC";
            ddlReason.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlReason.DataSource = Select.TableFrom("SELECT * FROM EXTERNALREJECTTYPE ORDER BY ERJT_DESC", new DataFieldCollection(), LocalInstance.ConnectionInfo);
            ddlReason.DataBind();
        }

        #endregion

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Restarts at page 1, so a narrower filter never asks for a page past its last one.
        /// </summary>
        protected void btnResearch_Click(object sender, EventArgs e)
        {
            Interface_LoadExternalRejectCardrList(1);
        }

        #region IPaging

        /// <summary>
        /// Pager callback; the paging argument is not read, and the page number comes from the
        /// pager's atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadExternalRejectCardrList(Wuc_Paginacao1.atualpage);
        }

        #endregion

        #region DataGrid Events

        /// <summary>
        /// Runs once per bound row during DataBind, before FunctionsCheckAll reads the checkbox
        /// visibility set here.
        /// </summary>
        protected void dgdExternalRejectCard_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            // The header checkbox drives the client-side CheckAll function that FunctionsCheckAll
            // registers each time the list is loaded.
            if (e.Item.ItemType == ListItemType.Header)
                (((CheckBox)e.Item.FindControl("chkAddAll"))).Attributes.Add("onclick", "javascript:CheckAll(this.checked);");
            else
            {
                // If the date value does not convert, the empty catch keeps the error from the
                // page and the cell keeps the text the grid bound.
                try
                {
                    if (!string.IsNullOrEmpty(((DataRowView)e.Item.DataItem)["ERJC_REJECTDATE"].ToString()))
                        e.Item.Cells[CONST_ERJC_REJECTDATE].Text = Convert.ToDateTime(((DataRowView)e.Item.DataItem)["ERJC_REGDATE"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                    else
                        e.Item.Cells[CONST_ERJC_REJECTDATE].Text = string.Empty;
                }
                catch
                { }
                // Converts the file date the same way and writes it in the DateOutPutConfig app
                // setting format; an empty value blanks the cell.
                try
                {
                    if (!string.IsNullOrEmpty(((DataRowView)e.Item.DataItem)["ERJC_FILEDATE"].ToString()))
                        e.Item.Cells[CONST_ERJC_FILEDATE].Text = Convert.ToDateTime(((DataRowView)e.Item.DataItem)["ERJC_FILEDATE"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                    else
                        e.Item.Cells[CONST_ERJC_FILEDATE].Text = string.Empty;
                }
                catch
                { }
                var chkAdd = (CheckBox)e.Item.FindControl("chkAdd");
                if (chkAdd != null)
                {
                    // A checkbox is shown only for file types 1 and 3 and for status other than R
                    // and I. For example, type 3 with status A shows it, while type 2, or any type
                    // with status R, hides it. These are the two types btnProcess_Click builds a
                    // request for.
                    chkAdd.Visible = (e.Item.Cells[CONST_ERJFT_ID].Text == "1" || e.Item.Cells[CONST_ERJFT_ID].Text == "3") &&
                        e.Item.Cells[CONST_ERJC_STATUS].Text != "R" &&
                        e.Item.Cells[CONST_ERJC_STATUS].Text != "I";
                    
                    // Any one shown checkbox reveals the process button; it is hidden again only
                    // when a bind returns no rows.
                    if (chkAdd.Visible)
                        btnProcess.Visible = true;
                }
                var lblERJC_STATUS = (Label)e.Item.FindControl("lblERJC_STATUS");
                var erjc_status = e.Item.Cells[CONST_ERJC_STATUS].Text;
                if (lblERJC_STATUS != null)
                {
                    // Maps status codes to Portuguese labels; an unknown code is shown after a
                    // prefix so the raw value stays visible.
                    if (erjc_status == "A")
                    {
                        lblERJC_STATUS.Text = "Ativo";
                    }
                    else if (erjc_status == "I")
                    {
                        lblERJC_STATUS.Text = "Cancelado";
                    }
                    else if (erjc_status == "R")
                    {
                        lblERJC_STATUS.Text = "Tratado";
                    }
                    else if (erjc_status == "E")
                    {
                        lblERJC_STATUS.Text = "Rejeitado";
                    }
                    else
                    {
                        lblERJC_STATUS.Text = "Desconhecido " + erjc_status;
                    }
                }
            }
        }

        #endregion

        protected void btnProcess_Click(object sender, EventArgs e)
        {
            CheckBox chkAdd = null;
            DataFieldCollection objDataField;

            // The grid is not rebound on postback before this handler runs, so the rows, their
            // cell texts, checked state and checkbox visibility come back from the posted page.
            foreach (DataGridItem ObjDataGridItem in dgdExternalRejectCard.Items)
            {
                if ((ObjDataGridItem.ItemType == ListItemType.AlternatingItem)
                || (ObjDataGridItem.ItemType == ListItemType.Item))
                {
                    chkAdd = (CheckBox)ObjDataGridItem.FindControl("chkAdd");
                    if (chkAdd != null)
                    {
                        // Only rows whose checkbox is shown and ticked are sent; the header box
                        // ticks the shown row checkboxes on the client.
                        if (chkAdd.Checked && chkAdd.Visible)
                        {
                            objDataField = new DataFieldCollection();

                            // Type 1 rows send the export code cell as USRE_ID, together with the
                            // user, file type and reason.
                            if (ObjDataGridItem.Cells[CONST_ERJFT_ID].Text == "1")
                            {
                                objDataField.Add(TableDefinitions.UserExportTd._USRE_ID, ObjDataGridItem.Cells[CONST_EXTCODE_ID].Text);
                                objDataField.Add(TableDefinitions.ExternalRejectCardTd._USR_ID, ObjDataGridItem.Cells[CONST_USR_ID].Text);
                                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, ObjDataGridItem.Cells[CONST_ERJFT_ID].Text);
                                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, ObjDataGridItem.Cells[CONST_ERJT_ID].Text);
                                objDataField.Add(TableDefinitions.UserExportTd._USRE_REGUSER, "ZALRITRO");
                            }
                            else if (ObjDataGridItem.Cells[CONST_ERJFT_ID].Text == "3")
                            {
                                // Type 3 needs the card text as exactly three dot-separated parts:
                                // issuer, CD and serial. For example, "12.3.456" gives ISS_ID 12,
                                // CD_ID 3 and CRD_SNR 456. A card text of any other shape adds
                                // nothing.
                                if (ObjDataGridItem.Cells[CONST_Card].Text.Split('.').Length == 3)
                                {
                                    objDataField.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_ID, ObjDataGridItem.Cells[CONST_EXTCODE_ID].Text);
                                    objDataField.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGUSER, "ZALRITRO");

                                    objDataField.Add(TableDefinitions.CardStockTd._ISS_ID, ObjDataGridItem.Cells[CONST_Card].Text.Split('.')[0] );
                                    objDataField.Add(TableDefinitions.CardStockTd._CD_ID, ObjDataGridItem.Cells[CONST_Card].Text.Split('.')[1] );
                                    objDataField.Add(TableDefinitions.CardStockTd._CRD_SNR, ObjDataGridItem.Cells[CONST_Card].Text.Split('.')[2] );

                                    objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJC_ID, ObjDataGridItem.Cells[CONST_ERJC_ID].Text);
                                    objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, ObjDataGridItem.Cells[CONST_ERJFT_ID].Text);
                                    objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, ObjDataGridItem.Cells[CONST_ERJT_ID].Text);
                                }
                            }

                            // An empty collection, from a type 3 card of the wrong shape, skips
                            // that row; each accepted row is a separate TreatRejection call.
                            if (objDataField.Count > 0)
                                ExternalRejectCard.TreatRejection(LocalInstance.ConnectionInfo, objDataField);
                        }
                    }
                }
            }
            // Rebinds from page 1 with the current filters once every ticked row has been sent.
            Interface_LoadExternalRejectCardrList(1);
        }

        #endregion

        #region REGION INTERFACE

        private static bool gReadRequest = false;
        /// <summary>
        /// Script and header registration run on every request, postbacks included. Reading RowId,
        /// filling the combos and the first bind run only on the first request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster) this.MasterPage).AddJavaScript("Pages/frmExternalRejectCardList.js");
                HasGrid = true;
                LoadHeader();
                ((BaseMaster) this.MasterPage).AddJavaScriptBodyOnLoad("PageIni();");
                if (!this.Page.IsPostBack)
                {
                    // A missing or empty RowId stores "0", the value the list loader treats as no
                    // preset filter.
                    if (Request.QueryString["RowId"] == null || string.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                    {
                        hidRowEditId.Value = "0";
                    }
                    else
                    {
                        hidRowEditId.Value = Request.QueryString["RowId"].ToString();
                    }
                    gReadRequest = true;
                    // The combos are filled before the first bind, so their -1 placeholder is
                    // selected and adds no filter.
                    LoadComboReason();
                    LoadComboFileType();

                    // Also registers the CheckAll script for the rows it binds.
                    Interface_LoadExternalRejectCardrList();
                }
            }
            catch (Exception error)
            {
                ((BaseMaster) this.MasterPage).JavaScriptAlert(error.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Rebinds the page the pager currently shows.
        /// </summary>
        private void Interface_LoadExternalRejectCardrList()
        {
            Interface_LoadExternalRejectCardrList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Builds a filter collection from hidRowEditId and every non-empty search control, then
        /// asks ExternalRejectCard.List for one page of PageSize rows.
        /// </summary>
        private void Interface_LoadExternalRejectCardrList(int pPage)
        {
            OperationResult ObjOperationResult = new OperationResult();
            DataFieldCollection objDataField = new DataFieldCollection();

            if (hidRowEditId.Value.ToString() != "0")
            {
                // A value with no 'L' filters by EFID_ID as it stands. Otherwise the text after
                // the first 'L', up to any second one, goes into txtLot; for example, "L42" sets
                // txtLot to 42, which the lot check below then adds as ERCM_ID.
                if (hidRowEditId.Value.ToString().Split('L').Length == 1)
                    objDataField.Add(TableDefinitions.ExternalRejectCardTd._EFID_ID, hidRowEditId.Value.ToString());
                else
                    txtLot.Text = hidRowEditId.Value.ToString().Split('L')[1];
                // Resetting to "0" makes the preset apply to a single bind; later searches and
                // page changes use only the form controls.
                hidRowEditId.Value = "0";
            }

            if (!string.IsNullOrEmpty(txtDateRejection.Text.Trim()))
            {
                try
                {
                    // Parses with the exact dd/MM/yyyy pattern, so a day or month without a
                    // leading zero throws. In that case the box is cleared and no date filter is
                    // added.
                    var d = DateTime.ParseExact(txtDateRejection.Text, "dd/MM/yyyy", null);
                    objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJC_REGDATE, d);
                }
                catch {
                    txtDateRejection.Text = string.Empty;
                }
            }
            if (ddlFileType.SelectedValue != "-1")
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJFT_ID, ddlFileType.SelectedValue);
            
            if (ddlReason.SelectedValue != "-1")
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJT_ID, ddlReason.SelectedValue);
            
            // Each text filter is tested after trimming but added with its untrimmed text.
            if (!string.IsNullOrEmpty(txtLot.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERCM_ID, txtLot.Text);

            if (!string.IsNullOrEmpty(txtLotExt.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ERJC_BATCHID, txtLotExt.Text);

            if (!string.IsNullOrEmpty(txtUsrId.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._USR_ID, txtUsrId.Text);
            
            if (!string.IsNullOrEmpty(txtIssId.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._ISS_ID, txtIssId.Text);

            if (!string.IsNullOrEmpty(txtCdId.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._CD_ID, txtCdId.Text);

            if (!string.IsNullOrEmpty(txtCrdSnr.Text.Trim()))
                objDataField.Add(TableDefinitions.ExternalRejectCardTd._CRD_SNR, txtCrdSnr.Text);

            // PageSize comes from the validated settings and must convert to an int.
            ObjOperationResult = ExternalRejectCard.List(LocalInstance.ConnectionInfo, objDataField, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (ObjOperationResult.IsValid)
            {
                Data objData = (Data)ObjOperationResult.ReturnObject;
                dgdExternalRejectCard.DataSource = objData.dataTable;
                dgdExternalRejectCard.DataBind();
                // The pager receives the paging data returned with this page, so its links match
                // this query.
                Wuc_Paginacao1.Paging(objData.paging);

                // A bind that returns no rows hides the process button; otherwise it stays as
                // ItemDataBound left it.
                if (objData.dataTable.Rows.Count == 0)
                    btnProcess.Visible = false;

                // Called after DataBind, so the script lists exactly the checkboxes that
                // ItemDataBound just made visible.
                FunctionsCheckAll();
            }
            else
            {
                ((BaseMaster) this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(ObjOperationResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Writes a CheckAll function that ticks each shown row checkbox by client id. It is
        /// registered each time the list is bound, so it lists the checkboxes of the current page.
        /// </summary>
        private void FunctionsCheckAll()
        {
            string sJavascript;
            sJavascript = "<script language=javascript>";
            sJavascript += "function CheckAll(checktype){";
            foreach (DataGridItem ObjDataGridItem in dgdExternalRejectCard.Items)
            {
                if (((ObjDataGridItem.ItemType == ListItemType.Item)
                || (ObjDataGridItem.ItemType == ListItemType.AlternatingItem))
                && ObjDataGridItem.FindControl("chkAdd") != null
                && ObjDataGridItem.FindControl("chkAdd").Visible)
                {
                    // Uses ClientID rather than ID because the grid's naming container prefixes
                    // each row's control id.
                    sJavascript += "document.getElementById('" + ((CheckBox)ObjDataGridItem.FindControl("chkAdd")).ClientID + "').checked = checktype;";
                }
            }
            sJavascript += "}</script>";
            // Registration is keyed by the page type and "CheckAll", so a second registration in
            // the same request is ignored and the first script stands.
            Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "CheckAll", sJavascript);
        }

        #endregion
    }
}
