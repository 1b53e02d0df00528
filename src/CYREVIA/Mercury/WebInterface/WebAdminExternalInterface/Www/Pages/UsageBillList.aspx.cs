/*
 * Searches usage plan bill closures by provider, pay limit date range, closure date range and
 * status, and shows them a page at a time. Page_Load runs Interface_LoadPage on every request,
 * which registers scripts and, on the first request only, wires the provider search popup and
 * fills the status list. The filter button loads page 1, and the paging control reloads its
 * current page through PopulateSource. Both paths go through
 * Interface_LoadUsagePlanBillClosureList, which refuses to query when no filter is set. Row
 * binding reformats dates and amounts and attaches two report buttons that pass the row id to
 * ViewReport.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using BillStatus = CYREVIA.Mercury.Library.Class.BillStatus;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsageBillList : BaseSeltefenPage, IPaging
    {
        #region Private Methods

        /// <summary>
        /// Loads the first page of the list for the current filter.
        /// </summary>
        private void Interface_LoadUsagePlanBillClosure()
        {
            // A new filter always starts from page 1.
            this.Interface_LoadUsagePlanBillClosureList(1);
        }

        private void Interface_LoadUsagePlanBillClosureList(int pPage)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            // hidProviderId is filled on the client by the provider search popup, whose
            // ParentFieldId points at it.
            if (!String.IsNullOrEmpty(hidProviderId.Value.Trim()))
            {
                dataFields.Add(TableDefinitions.ScheduledPaymentTd._PRV_ID,hidProviderId.Value);
            }

            // The date filters are passed as the raw text typed, with no parsing here. Blank or
            // whitespace-only fields are left out.
            if (!String.IsNullOrEmpty(txtPayLimitDateIni.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN, txtPayLimitDateIni.Text);
            }

            if (!String.IsNullOrEmpty(txtPayLimitDateEnd.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX, txtPayLimitDateEnd.Text);
            }

            if (!String.IsNullOrEmpty(txtClosureDateIni.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN, txtClosureDateIni.Text);
            }

            if (!String.IsNullOrEmpty(txtClosureDateEnd.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX, txtClosureDateEnd.Text);
            }

            if (!String.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()))
            {
                // The "select" option has an empty value, so choosing it adds no status filter.
                dataFields.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_STATUS, ddlStatus.SelectedValue);
            }

            // With no criteria, the query is skipped and the grid keeps whatever it showed before.
            // For example, choosing only a status gives Count 1, and the query runs.
            if (dataFields.Count == 0)
            {
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("FilterNotSelected").ToString());
                return;
            }

            operationResult = UsagePlanBillClosure.List(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationResult.IsValid)
            {
                Data dtbResult = (Data)operationResult.ReturnObject;
                this.grdUsagePlanBillClosure.DataSource = dtbResult.dataTable;
                this.grdUsagePlanBillClosure.DataBind();
                // The pager is updated and shown only when the page has rows; otherwise it is
                // hidden.
                if (dtbResult.dataTable.Rows.Count > 0)
                {
                    this.Wuc_Paginacao1.Visible = true;
                    this.Wuc_Paginacao1.Paging(dtbResult.paging);
                }
                else
                {
                    this.Wuc_Paginacao1.Visible = false;
                }

                // The grid is hidden when the result is empty.
                if (dtbResult.dataTable.Rows.Count == 0)
                {
                    this.grdUsagePlanBillClosure.Visible = false;
                }
                else
                {
                    this.grdUsagePlanBillClosure.Visible = true;
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/Admin/UsageBillList.js");
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;

                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    // The popup receives the client ids of the hidden field and text box so it can
                    // write the chosen provider id and name back into them.
                    this.imgProviderSearch.ImageUrl = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
                    this.imgProviderSearch.OnClientClick = "popUpSearchList('../WebProduct/ProviderSearchPopUp.aspx" +
                                                           "?ParentFieldId=" + this.hidProviderId.ClientID +
                                                           "&ParentFieldText=" + this.txtProvider.ClientID +
                                                           "','ProviderSearchPopUp');";

                    LoadComboStatus();

                    Wuc_Paginacao1.Visible = false;
                }

                // Copies the posted value of the provider text box, such as one set on the client
                // by the popup, into the control on every request. On a first request with no form
                // value, the text ends up empty.
                this.txtProvider.Text = Request[txtProvider.UniqueID];
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboStatus()
        {
            // AppendDataBoundItems keeps the items added below when DataBind runs.
            ddlStatus.AppendDataBoundItems = true;
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("optionSelect").ToString(), string.Empty));

            // Each option value is the enum's char code as a string. This matches the
            // Convert.ToChar cast used when rows are bound.
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(BillStatus.Pending), ((char)BillStatus.Pending).ToString()));
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(BillStatus.Cancel), ((char)BillStatus.Cancel).ToString()));
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(BillStatus.Pay), ((char)BillStatus.Pay).ToString()));

            ddlStatus.DataBind();
        }
        #endregion

        #region Events

        protected void grdUsagePlanBillClosure_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void grdUsagePlanBillClosure_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have no DataItem and are left unchanged.
            if (e.Row.DataItem != null)
            {
                DataRowView rowView = (DataRowView)e.Row.DataItem;

                // Cells 2 and 3 are parsed as dates and rewritten in the DateOutPut format from
                // settings.
                DateTime dttDate = Convert.ToDateTime(e.Row.Cells[2].Text);
                e.Row.Cells[2].Text = dttDate.ToString(LocalInstance.ValidatedSettings.DateOutPut);
                dttDate = Convert.ToDateTime(e.Row.Cells[3].Text);
                e.Row.Cells[3].Text = dttDate.ToString(LocalInstance.ValidatedSettings.DateOutPut);

                // The amount is formatted as currency in the UICulture setting; for example, 12.5
                // under "en-US" becomes "$12.50".
                e.Row.Cells[4].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", new object[] { Convert.ToDecimal(e.Row.Cells[4].Text) });

                // The null check reads the data column rather than the cell, because a GridView
                // renders an empty bound cell as "&nbsp;", which would not parse as a date.
                if (rowView[TableDefinitions.ScheduledPaymentTd._SP_DTPAYMENT.Name] != System.DBNull.Value)
                {
                    dttDate = Convert.ToDateTime(e.Row.Cells[5].Text);
                    e.Row.Cells[5].Text = dttDate.ToString(LocalInstance.ValidatedSettings.DateOutPut);
                }
                else
                {
                    e.Row.Cells[5].Text = string.Empty;
                }

                // The status is stored as one character and cast straight to BillStatus, so the
                // enum values are those character codes.
                BillStatus status = (BillStatus)Convert.ToChar(rowView[TableDefinitions.UsagePlanBillClosureTd._UPBC_STATUS.Name]);

                // The paid amount in cell 6 is shown only for paid bills. Every other status shows
                // zero as currency.
                if (status == BillStatus.Pay)
                {
                    e.Row.Cells[6].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", new object[] { Convert.ToDecimal(e.Row.Cells[6].Text) });

                }
                else
                {
                    e.Row.Cells[6].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", new object[] { new decimal(0) });
                }

                e.Row.Cells[7].Text = Enumeration.GetDescription(status);

                HiddenField hidRowId = (HiddenField)e.Row.FindControl("hidRowId");

                //Título do Relatório Resumo Fatura
                string reportName = "UsageBillSummary.rpt";
                string reportTitle = GetLocalResourceObject("ReportTitleInvoiceSummary").ToString();
                // hidRowId is expected to hold the closure id from the markup binding; an id of 42
                // gives "UPBC_ID=42". Both report buttons use this same parameter string.
                string reportParameters = "UPBC_ID" + "=" + hidRowId.Value.ToString();
                ImageButton imgReport = ((ImageButton)e.Row.FindControl("imbBillSummary"));
                imgReport.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imgReport.ImageUrl = "~/Images/relat_b.gif";
                // The click runs the client ViewReport function with the report file, title and
                // parameters.
                imgReport.Attributes.Add("OnClick", "ViewReport('" + reportName + "','" + reportTitle + "','" + reportParameters + "');");

                //Título do Relatório Resumo Detalhado
                reportName = "UsageBillDetail.rpt";
                reportTitle = GetLocalResourceObject("ReportTitleDetailedSummary").ToString();
                imgReport = ((ImageButton)e.Row.FindControl("imbBillDetail"));
                imgReport.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imgReport.ImageUrl = "~/Images/relat_b.gif";
                imgReport.Attributes.Add("OnClick", "ViewReport('" + reportName + "','" + reportTitle + "','" + reportParameters + "');");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The first-request-only work happens inside Interface_LoadPage through its IsPostBack
            // check.
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadUsagePlanBillClosure();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion

        #region Paging

        public void PopulateSource(Data.Paging paging)
        {
            // Ignores the paging argument and reloads the page number held by Wuc_Paginacao1,
            // using the filters currently on screen.
            this.Interface_LoadUsagePlanBillClosureList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion       
    }
}
