/*
 * Lists applications in a grid, filtered by status, issuer, application id and short and long
 * description, with server-side paging. On the first request the status and issuer dropdowns are
 * filled. The filter button then loads page 1 through Applications.ListApplications, using the
 * page size from the validated settings. The paging control reloads other pages by calling
 * PopulateSource through IPaging. Choosing Edit on a row redirects to the application form,
 * carrying the application and issuer ids. Exceptions and invalid operation results are shown as
 * JavaScript alerts through the master page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmApplicationsList: BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        #region Properties
        /// <summary>
        /// The property hides the inherited Profile and uses an as-cast, so it yields null when the
        /// context profile is not a DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return this.Context.Profile as System.Web.Profile.DefaultProfile; } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, postbacks included, but it never fills the grid; only
            // the filter button and the paging control do that.
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadGridApplications();
        }

        protected void bntInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("frmApplicationsForm.aspx");
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                this.HasGrid = true;

                base.LoadHeader();

                // Items are appended with Add and never cleared in LoadComboStatus, so filling on
                // postbacks too would repeat the status entries that view state already restores.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboIssuer();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboStatus()
        {
            try
            {
                // "-1" is the placeholder value that Interface_LoadGridApplications treats as no
                // filter for that dropdown.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));
                ddlStatus.SelectedValue = "-1";
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboIssuer()
        {
            var objFi = new DataFieldCollection();
            OperationResult objOr = new OperationResult();

            try
            {
                // Only issuers whose status equals the Active value are requested for the
                // dropdown.
                objFi.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

                objOr = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Issuer.List(objFi, LocalInstance.ConnectionInfo);

                if (objOr.IsValid)
                {
                    ddlIssuer.Items.Clear();
                    // With AppendDataBoundItems set, DataBind adds the issuers after the "-1"
                    // placeholder added just below instead of replacing it.
                    ddlIssuer.AppendDataBoundItems = true;
                    ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                    // The cast assumes ReturnObject is a DataTable; any other type throws an
                    // exception that the catch below reports as an alert.
                    ddlIssuer.DataSource = (DataTable)objOr.ReturnObject;
                    ddlIssuer.DataBind();
                }
                else
                {
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(objOr));
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #endregion


        #region
        private void Interface_LoadGridApplications()
        {
            // A new filter request always starts at page 1, whatever page the pager last showed.
            Interface_LoadGridApplications(1);
        }

        private void Interface_LoadGridApplications(int pPage)
        {
            try
            {
                Data objRdata;
                var objOr = new OperationResult();
                // A criterion is added only when its control holds a value, so with every dropdown
                // on "-1" and every text box blank the collection stays empty and no filter is
                // applied.
                var objFi = new DataFieldCollection();

                if (ddlStatus.SelectedValue != "-1")
                {
                    objFi.Add(TableDefinitions.ApplicationTd._APP_STATUS, ddlStatus.SelectedValue);
                }

                if (ddlIssuer.SelectedValue != "-1")
                {
                    objFi.Add(TableDefinitions.ApplicationTd._ISS_ID, ddlIssuer.SelectedValue);
                }

                if (!string.IsNullOrEmpty(txtApp.Text.Trim()))
                {
                    objFi.Add(TableDefinitions.ApplicationTd._APP_ID, txtApp.Text);
                }

                if (!string.IsNullOrEmpty(txtDescShort.Text.Trim()))
                {
                    objFi.Add(TableDefinitions.ApplicationTd._APP_DESCSHORT, txtDescShort.Text);
                }

                if (!string.IsNullOrEmpty(txtDescLong.Text.Trim()))
                {
                    objFi.Add(TableDefinitions.ApplicationTd._APP_DESCLONG, txtDescLong.Text);
                }

                // The PageSize setting goes through Convert.ToInt32, so a non-numeric value throws
                // a FormatException that the catch below turns into an alert.
                objOr = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, objFi, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));                

                if (objOr.IsValid)
                {
                    objRdata = (Data)objOr.ReturnObject;
                    grdApplications.DataSource = objRdata.dataTable;
                    grdApplications.DataBind();
                    // The pager is handed the paging data that came back with the rows, so it
                    // reflects the page and totals the data layer computed.
                    Wuc_Paginacao1.Paging(objRdata.paging);

                    // The pager is hidden when the requested page returns no rows and shown again
                    // as soon as a later search returns any.
                    if (objRdata.dataTable.Rows.Count == 0)
                        Wuc_Paginacao1.Visible = false;
                    else
                        Wuc_Paginacao1.Visible = true;

                }
                else
                {
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(objOr));
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        protected void grdApplications_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Edit")
                {
                    // For a GridView button command the argument is the row index within the
                    // currently displayed page, so it indexes grdApplications.Rows directly.
                    int index = Convert.ToInt32(e.CommandArgument);

                    GridViewRow objGr = grdApplications.Rows[index];
                    string appId = objGr.Cells[0].Text;
                    string issuerId = objGr.Cells[1].Text;
                    // The application id is taken from the first cell and the issuer id from the
                    // second, so both depend on the grid's column order. For example, cells "A1"
                    // and "3" give ...frmApplicationsForm.aspx?APP=A1&ISS=3.
                    string url = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/Application/frmApplicationsForm.aspx?APP=" + appId + "&ISS=" + issuerId;
                    
                    this.Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Paginação
        /// <summary>
        /// The pager calls this through IPaging; the page to load is read from the control's
        /// atualpage rather than from the paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // The filter controls are read again here, so the requested page is built from
            // whatever filter values are on screen at the moment of paging.
            Interface_LoadGridApplications(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
