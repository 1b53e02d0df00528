/*
 * Maintains a list of external lines, each with an issuer, a line id and a short description,
 * shown in a paged grid above an edit form. On the first request it fills the issuer combo with
 * active issuers, binds page 1 of active lines and clears the form; later postbacks rely on
 * control state. Choosing Edit on a grid row loads that record into the form and keeps its id in
 * hidRowEditId, which the save step reads to decide whether to send an id. Delete goes through the
 * same save step with the status-only flag set and an inactive status. Every failure is reported
 * as a JavaScript alert through the master page.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DTDIExternalLinesForm : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region Properties

        /// <summary>
        /// Uses an "as" cast, so this yields null when the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return this.Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the combo and rebuilds it from the issuers whose status is active, with a
        /// placeholder entry first.
        /// </summary>
        private void LoadComboIssuer()
        {
            //Esta rotina carrega o combo com as emissoras
            DataFieldCollection loFilter = new DataFieldCollection();
            OperationResult loRes = new OperationResult();

            try
            {
                loFilter.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                loRes = WebAdminExternalInterfaces.Issuer.List(loFilter, LocalInstance.ConnectionInfo);

                if (loRes.IsValid)
                {
                    ddlIssId.Items.Clear();
                    // Keeps the placeholder added below when DataBind runs, so the bound issuers
                    // are appended after it rather than replacing it.
                    ddlIssId.AppendDataBoundItems = true;
                    ddlIssId.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssId.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    // "-1" is the placeholder value that PrepareToInsert selects, PrepareToUpdate
                    // falls back to and Interface_SaveRegister treats as no issuer chosen.
                    ddlIssId.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlIssId.DataSource = (DataTable)loRes.ReturnObject;
                    ddlIssId.DataBind();
                }
                else
                {
                    (this.MasterPage as BaseMaster).JavaScriptAlert(loRes.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception err)
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(err.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadValidatorSysList()
        {
            // With no page given, the list starts at page 1.
            Interface_LoadValidatorSysList(1);
        }

        /// <summary>
        /// Reads one page of active lines, sized by the PageSize setting, into the grid and hands
        /// the paging data to the pager control.
        /// </summary>
        private void Interface_LoadValidatorSysList(int pPage)
        {
            OperationResult loRes = new OperationResult();
            DataFieldCollection loFil = new DataFieldCollection();

            loFil.Add(TableDefinitions.DTDIExternalLinesTd._DEL_STATUS, RegStatus.Active);

            loRes = WebAdminExternalInterfaces.DTDIExternalLines.List(
                    LocalInstance.ConnectionInfo,
                    loFil,
                    pPage,
                    Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (loRes.IsValid)
            {
                // The paged List returns a Data wrapper holding both the table and the paging
                // info, unlike the unpaged List in PrepareToUpdate, which returns a bare
                // DataTable.
                CYREVIA.Framework.DataBase.Data loData = (CYREVIA.Framework.DataBase.Data)loRes.ReturnObject;
                grdDTDIExternalLines.DataSource = loData.dataTable;
                grdDTDIExternalLines.DataBind();
                Wuc_Paginacao1.Paging(loData.paging);
                // The pager is hidden when the page returned no rows.
                Wuc_Paginacao1.Visible = (loData.dataTable.Rows.Count > 0);
            }
            else
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(loRes.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                // These flags and the header are set on every request, postback or not.
                this.HasGrid = true;
                this.HasMaskedInput = true;
                base.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    // The combo must be filled before PrepareToInsert, because that method selects
                    // the "-1" placeholder, which only exists once LoadComboIssuer has added it.
                    this.LoadComboIssuer();
                    this.Interface_LoadValidatorSysList();
                    this.PrepareToInsert();
                }
            }
            catch (Exception err)
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(err.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void PrepareToInsert()
        {
            try
            {
                //prepara para inserir
                btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
                // An empty hidden id means the next save sends no _DEL_ID for this form.
                hidRowEditId.Value = string.Empty;

                this.txtLineDesc.Text = string.Empty;
                this.txtLineId.Text = string.Empty;

                this.ddlIssId.SelectedValue = "-1";
                this.ddlIssId.Focus();
            }
            catch (Exception err)
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(err.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads the active record with the given id into the form and switches the save button to
        /// its update caption.
        /// </summary>
        private void PrepareToUpdate(decimal pID)
        {
            //prepara para edição
            OperationResult loRes;
            DataFieldCollection loFilter = new DataFieldCollection();
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_STATUS, RegStatus.Active);
            loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_ID, pID);

            loRes = WebAdminExternalInterfaces.DTDIExternalLines.List(
                LocalInstance.ConnectionInfo,
                loFilter);

            if (loRes.IsValid)
            {
                // Only the first row is used; a missing or inactive id yields no rows and the
                // not-exists alert.
                DataTable dt = (DataTable)loRes.ReturnObject;
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // Keeps the id in the form so the next btnSave click sends it as _DEL_ID.
                    hidRowEditId.Value = dr[TableDefinitions.DTDIExternalLinesTd._DEL_ID.Name].ToString();
                    txtLineId.Text = dr[TableDefinitions.DTDIExternalLinesTd._DEL_LINEID.Name].ToString();
                    txtLineDesc.Text = dr[TableDefinitions.DTDIExternalLinesTd._DEL_DESCSHORT.Name].ToString();

                    // An empty issuer on the stored row falls back to the placeholder "-1". A
                    // non-empty id that is not among the active issuers in the combo also falls
                    // back to it.
                    if (!string.IsNullOrEmpty(dr[TableDefinitions.DTDIExternalLinesTd._ISS_ID.Name].ToString())
                        && ddlIssId.Items.FindByValue(dr[TableDefinitions.DTDIExternalLinesTd._ISS_ID.Name].ToString()) != null)
                        ddlIssId.SelectedValue = dr[TableDefinitions.DTDIExternalLinesTd._ISS_ID.Name].ToString();
                    else
                        ddlIssId.SelectedValue = "-1";

                    ddlIssId.Focus();
                }
                else
                {
                    (this.MasterPage as BaseMaster).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(loRes.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Builds the field set for SaveRegister from the form. With pOnlyInactive false it sends
        /// the form values; with true it sends only the id, an inactive status and the audit
        /// fields.
        /// </summary>
        private void Interface_SaveRegister(bool pOnlyInactive)
        {
            //Métodos de validação e inclusão
            OperationResult loRes;
            DataFieldCollection loFilter = new DataFieldCollection();

            if (!pOnlyInactive)
            {
                // Issuer, line id and description are each added only when filled in. For example,
                // issuer "-1" with an empty line id sends neither field.
                if (this.ddlIssId.SelectedValue != "-1")
                    loFilter.Add(TableDefinitions.DTDIExternalLinesTd._ISS_ID, ddlIssId.SelectedValue);

                if (!string.IsNullOrEmpty(txtLineId.Text.Trim()) && txtLineId.Text.DBToDecimal() > 0)
                    loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_LINEID, txtLineId.Text.DBToDecimal());

                // The blank check uses the trimmed text, but the untrimmed text is what is stored.
                if (!string.IsNullOrEmpty(txtLineDesc.Text.Trim()))
                    loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_DESCSHORT, txtLineDesc.Text);

                // Status, registration time and user are sent on every save, whatever the form
                // holds.
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_STATUS, RegStatus.Active);
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_REGDATE, DateTime.Now);
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_REGUSER, base.SessionUser.TruncName);

                // The id is sent only when the hidden field holds a positive number, so after
                // PrepareToInsert no id is sent.
                if (!string.IsNullOrEmpty(this.hidRowEditId.Value) && hidRowEditId.Value.DBToDecimal() > 0)
                    loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_ID, hidRowEditId.Value.DBToDecimal());

                // "0" here and "1" in the delete branch tell SaveRegister whether the whole row or
                // only its status is being written.
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._FL_UPDONLYSTATUS, "0");
            }
            else
            {
                if (!string.IsNullOrEmpty(this.hidRowEditId.Value) && hidRowEditId.Value.DBToDecimal() > 0)
                    loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_ID, hidRowEditId.Value.DBToDecimal());

                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_STATUS, RegStatus.Inactive);
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_REGDATE, DateTime.Now);
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._DEL_REGUSER, base.SessionUser.TruncName);
                loFilter.Add(TableDefinitions.DTDIExternalLinesTd._FL_UPDONLYSTATUS, "1");
            }

            loRes = WebAdminExternalInterfaces.DTDIExternalLines.SaveRegister(LocalInstance.ConnectionInfo, loFilter);

            if (loRes.IsValid)
            {
                // Clearing first drops the saved row's id from hidRowEditId; the grid then reloads
                // at page 1, whatever page the pager showed.
                this.PrepareToInsert();
                this.Interface_LoadValidatorSysList();
                (this.MasterPage as BaseMaster).JavaScriptAlert(loRes.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(loRes.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Saves the form as it stands, either with or without an id, depending on what
        /// hidRowEditId holds.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister(false);
        }

        protected void btnClean_Click(object sender, EventArgs e)
        {
            // Discards any edit in progress, including the kept row id.
            this.PrepareToInsert();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        /// <summary>
        /// CommandArgument is taken as the index of the row in the grid's current Rows, and the
        /// record id is read from that row's hidRowId field.
        /// </summary>
        protected void grdDTDIExternalLines_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditRow")
            {
                decimal rowId = 0;
                GridViewRow row = grdDTDIExternalLines.Rows[Convert.ToInt32(e.CommandArgument)];

                rowId = ((HiddenField)row.FindControl("hidRowId")).Value.DBToDecimal();
                this.PrepareToUpdate(rowId);
            }
            else if (e.CommandName == "DeleteRow")
            {
                GridViewRow row = grdDTDIExternalLines.Rows[Convert.ToInt32(e.CommandArgument)];
                // Copying the id into hidRowEditId replaces any row being edited; after a
                // successful delete the form is cleared as well.
                this.hidRowEditId.Value = ((HiddenField)row.FindControl("hidRowId")).Value;
                this.Interface_SaveRegister(true);
            }
        }

        /// <summary>
        /// Gives each data row's delete button a fixed style and a confirm dialog; returning false
        /// from onclick cancels the postback.
        /// </summary>
        protected void grdDTDIExternalLines_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                imbDelete.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imbDelete.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("MESSAGE_CONFIRM_DELETE").ToString() + "');");
            }
        }
        #endregion

        #region IPaging

        /// <summary>
        /// The paging argument is not used; the page number is read from the pager control's
        /// atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadValidatorSysList(Wuc_Paginacao1.atualpage);
        }

        #endregion IPaging

        #region CONSTRUTORES

        public DTDIExternalLinesForm()
        {
        }

        #endregion CONSTRUTORES
    }
}
