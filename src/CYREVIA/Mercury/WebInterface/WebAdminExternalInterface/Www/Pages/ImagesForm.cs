/*
 * An admin page for one image record and its list of images. On the first request the query string
 * decides between insert mode and edit mode, and the header row is then filled from ImagesMT.
 * Saving the header either returns to the list page or switches the form to edit mode using the
 * new id. Once a header exists, image files are read from the upload folder and saved through
 * ImagesDT, and grid rows can be set inactive. hidRowEditId carries the header id from one
 * postback to the next.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Resources;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// IRequiresSessionState makes session state available to the page, which SessionUser.TruncName
    /// relies on when saves record the acting user.
    /// </summary>
    public class ImagesForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState {

        /// <summary>
        /// Holds the header id as text. "0" means insert mode, and any other value means a header
        /// exists, which SetPageH3, Interface_SaveRegister and the image methods all check.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        /// <summary>
        /// Rebuilt on each grid bind as a comma-separated list of the image orders already in use,
        /// for the browser to read.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidUsedImageOrders;

        /// <summary>
        /// Holds a file name relative to the upload folder. It is expected to contain "___", with
        /// the stored file name after it.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidImageFilePath;

        protected global::System.Web.UI.WebControls.Literal litID;

        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.Literal litImageType;

        protected global::System.Web.UI.WebControls.DropDownList ddlImageType;

        protected global::System.Web.UI.WebControls.Literal litDescription;

        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        protected global::System.Web.UI.WebControls.Literal litChangeTime;

        protected global::System.Web.UI.WebControls.TextBox txtChangeTime;

        protected global::System.Web.UI.WebControls.Literal litStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.WebControls.Literal litTabName;

        protected global::System.Web.UI.WebControls.Literal litImageOrder;

        protected global::System.Web.UI.WebControls.TextBox txtImageOrder;

        protected global::System.Web.UI.WebControls.Button btnSaveImage;

        protected global::System.Web.UI.WebControls.Button btnClearImage;

        protected global::System.Web.UI.WebControls.GridView grdImages;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsImages;

        protected global::System.Web.UI.WebControls.Panel pnlTabs;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Set only while handling a request, from the query string or from a save result. A new
        /// page instance is built for each request, so this value does not outlive the request;
        /// hidRowEditId is what survives postbacks.
        /// </summary>
        private int gRowEditId;

        /// <summary>
        /// ddlStatus items load.
        /// </summary>
        private void LoadComboStatus() {
            // Clearing first means a reload does not add the items twice. The first item is
            // Active, which PrepareToInsert selects by index 0.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// ddlImageType items load.
        /// </summary>
        private void LoadComboImageType() {

            OperationResult lSourceValueType = new OperationResult();

            try {

                lSourceValueType = ImagesMT.ListImageTypes(LocalInstance.ConnectionInfo);

                if (lSourceValueType.IsValid) {
                    // Clearing first, with AppendDataBoundItems set, keeps exactly one "-1"
                    // placeholder ahead of the bound rows. Index 0 is therefore always the
                    // placeholder, which PrepareToInsert selects and Interface_SaveRegister skips.
                    ddlImageType.Items.Clear();
                    ddlImageType.AppendDataBoundItems = true;
                    ddlImageType.DataTextField = "IMGT_DESC";
                    ddlImageType.DataValueField = "IMGT_ID";
                    ddlImageType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlImageType.DataSource = (DataTable)lSourceValueType.ReturnObject;
                    ddlImageType.DataBind();
                } else {
                    // A failed lookup leaves the list as it was, and the error is shown as a
                    // browser alert and not thrown.
                    this.MasterPage.JavaScriptAlert(lSourceValueType.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            } catch (Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads the page.
        /// </summary>
        private void Interface_LoadPage() {
            try {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                LoadHeader();
                // The form is filled only on the first request. On postbacks the controls keep
                // their values through view state, so reloading them would overwrite what the user
                // typed. The header and heading are still set on every request.
                if (!Page.IsPostBack) LoadEditMode();
                SetPageH3();
            } catch (Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Sets the page heading for insert or edit mode.
        /// </summary>
        private void SetPageH3() {
            // The edit heading is used for any value other than the text "0", so a header saved
            // during this visit also shows the edit heading once hidRowEditId holds its id.
            if (hidRowEditId.Value.ToString().Trim() != 0.ToString()) this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <summary>
        /// Loads the edit mode.
        /// </summary>
        private void LoadEditMode() {

            bool lQueryStringExists;

            // A missing or empty RowEditId selects insert mode and stores "0". Otherwise the value
            // must parse as an int, or Convert.ToInt32 throws.
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())) {
                lQueryStringExists = false;
                hidRowEditId.Value = 0.ToString();
            } else {
                lQueryStringExists = true;
                gRowEditId = System.Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            // Both lists must be filled before PrepareToInsert or PrepareToUpdate set
            // SelectedIndex or SelectedValue on them.
            LoadComboStatus();
            LoadComboImageType();

            if (!lQueryStringExists)
                PrepareToInsert();
            else
                PrepareToUpdate(false);
        }

        /// <summary>
        /// Prepares to insert.
        /// </summary>
        private void PrepareToInsert() {

            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = string.Empty;
            ddlImageType.SelectedIndex = 0;
            txtDescription.Text = string.Empty;
            ddlStatus.SelectedIndex = 0;
            // A new record always starts Active. Status can only be changed once the record
            // exists, and PrepareToUpdate enables the list again.
            ddlStatus.Enabled = false;
            // The image tab stays hidden until a header id exists, because image saves attach to
            // hidRowEditId.
            pnlTabs.Visible = false;

            ddlImageType.Focus();

        }

        /// <summary>
        /// Prepares to update.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert) {

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            OperationResult loOperationResult;
            // With pAfterInsert true the row is not read back. The id comes from hidRowEditId,
            // which Interface_SaveRegister has just set, and the other fields keep the values the
            // user entered.
            if (pAfterInsert) {
                txtID.Text = hidRowEditId.Value.ToString();
                Interface_LoadImages();
                pnlTabs.Visible = true;

                ddlImageType.Focus();
            } else {

                // Reads the header by gRowEditId, which LoadEditMode took from the query string.
                loOperationResult = ImagesMT.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
                if (loOperationResult.IsValid) {

                    DataRow dr = (DataRow)loOperationResult.ReturnObject;
                    if (dr != null) {
                        txtID.Text = dr[TableDefinitions.ImagesMTTd._IMGMT_ID.Name].ToString();
                        // SelectedValue must match an item that LoadComboImageType or
                        // LoadComboStatus added, or the assignment throws and the catch in
                        // Interface_LoadPage shows the alert.
                        ddlImageType.SelectedValue = dr[TableDefinitions.ImagesMTTd._IMGT_ID.Name].ToString();
                        txtDescription.Text = dr[TableDefinitions.ImagesMTTd._IMGMT_DESC.Name].ToString();
                        txtChangeTime.Text = dr[TableDefinitions.ImagesMTTd._IMGMT_CHANGETIME.Name].ToString();
                        ddlStatus.SelectedValue = dr[TableDefinitions.ImagesMTTd._IMGMT_STATUS.Name].ToString();
                        ddlStatus.Enabled = true;

                        Interface_LoadImages();
                        pnlTabs.Visible = true;

                        ddlImageType.Focus();
                    } else {
                        // A valid result with no row means the id in the query string matches no
                        // record. The form stays empty and the image tab stays hidden.
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }

                } else {
                    this.MasterPage.JavaScriptAlert(loOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

            }
        }

        /// <summary>
        /// Saves the register.
        /// </summary>
        private void Interface_SaveRegister() {

            OperationResult lOperationResult;
            bool lInsertFlag = false;

            DataFieldCollection lParameters = new DataFieldCollection();
            // The placeholder at index 0 is left out of the parameters, as are empty description
            // and change time, so SaveRegister receives only the fields that were filled in.
            if (ddlImageType.SelectedIndex > 0) lParameters.Add(TableDefinitions.ImagesMTTd._IMGT_ID, ddlImageType.SelectedValue);
            if (txtDescription.Text.Trim() != string.Empty) lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_DESC, txtDescription.Text);
            if (txtChangeTime.Text.Trim() != string.Empty) lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_CHANGETIME, txtChangeTime.Text);
            lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_STATUS, ddlStatus.SelectedValue);
            lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_REGDATE, DateTime.Now);
            lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_REGUSER, SessionUser.TruncName);

            // hidRowEditId above zero means an existing header. Its id is passed and lInsertFlag
            // is set, which after a successful save sends the user back to the list page.
            if (hidRowEditId.Value.DBToDecimal() > 0) {
                lParameters.Add(TableDefinitions.ImagesMTTd._IMGMT_ID, hidRowEditId.Value.DBToDecimal());
                lInsertFlag = true;
            }

            // "0" here marks a full save. The grid's status change passes "1" with only the status
            // fields.
            lParameters.Add(TableDefinitions.ImagesMTTd._FL_UPDONLYSTATUS, "0");
            lOperationResult = ImagesMT.SaveRegister(LocalInstance.ConnectionInfo, lParameters);

            if (lOperationResult.IsValid) {
                this.MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                if (lInsertFlag) {
                    var vURL = this.MasterPage.BaseURL + "Seltefen/Admin/Images/ImagesList.aspx";
                    Response.Redirect(vURL);
                } else {
                    // For a new header the result is the new id. It is kept in both the hidden
                    // field and gRowEditId, and the form switches to edit mode with the image tab
                    // shown, without leaving the page.
                    hidRowEditId.Value = lOperationResult.ReturnObject.ToString();
                    gRowEditId = System.Convert.ToInt32(lOperationResult.ReturnObject);
                    PrepareToUpdate(true);
                }
            } else {
                this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Empties only the image inputs and keeps the header fields and the grid as they are.
        /// </summary>
        private void Interface_ClearImage() {
            txtImageOrder.Text = string.Empty;
            hidImageFilePath.Value = string.Empty;

            txtImageOrder.Focus();
        }

        private void Interface_SaveImage() {

            OperationResult lOperationResult;
            DataFieldCollection lParameters = new DataFieldCollection();
            // Every image is attached to the current header id held in hidRowEditId.
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGMT_ID, hidRowEditId.Value);

            if (!String.IsNullOrEmpty(txtImageOrder.Text.Trim())) lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_ORDER, txtImageOrder.Text);

            string lTempFilePath = null;
            if (!String.IsNullOrEmpty(hidImageFilePath.Value)) {

                // The folder comes from the UploadImagesFolder app setting, with forward slashes
                // turned into backslashes, and is resolved under the application root. It is
                // created if it does not exist.
                string lDirPath = Path.Combine(Server.MapPath("~"), System.Configuration.ConfigurationManager.AppSettings["UploadImagesFolder"].ToString().Replace("/", "\\"));
                if (!Directory.Exists(lDirPath)) Directory.CreateDirectory(lDirPath);

                // The trailing separator keeps a sibling folder whose name starts with the same
                // text from passing the prefix test. For example, a base of "Uploads\" does not
                // match "UploadsOld\a.png".
                string lBaseDir = Path.GetFullPath(lDirPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string lFilePath = Path.GetFullPath(Path.Combine(lDirPath, hidImageFilePath.Value.ToString()));
                // After GetFullPath resolves any ".." segments, the file must still lie inside the
                // upload folder, or the save stops with UnauthorizedAccessException.
                if (!lFilePath.StartsWith(lBaseDir, StringComparison.OrdinalIgnoreCase)) throw new UnauthorizedAccessException();
                Stream file = System.IO.File.OpenRead(lFilePath);
                // The buffer is sized to the whole file, so the image bytes are held in memory and
                // sent to ImagesDT.SaveRegister as one value, together with the file length as its
                // size.
                byte[] lFileBinary = new byte[file.Length];
                file.Read(lFileBinary, 0, Convert.ToInt32(file.Length));
                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_SIZE, file.Length);

                string[] lSeparator = { "___" };
                // The stored name is the text after the first "___". For example,
                // "a1b2___photo.png" becomes "photo.png".
                if (!String.IsNullOrEmpty(hidImageFilePath.Value)) lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_FILENAME, hidImageFilePath.Value.Split(lSeparator, StringSplitOptions.None)[1]);

                file.Close();
                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_DATA, lFileBinary);
                // The uploaded file is only a temporary copy. Its bytes now travel in the
                // parameters, so it is removed once the save below succeeds.
                lTempFilePath = lFilePath;
            }

            // Each new image is saved as Active, stamped with the current time and the session
            // user.
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_REGDATE, DateTime.Now);
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_REGUSER, SessionUser.TruncName);
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_STATUS, RegStatus.Active.ToString());
            lOperationResult = ImagesDT.SaveRegister(LocalInstance.ConnectionInfo, lParameters);

            if (lOperationResult.IsValid) {
                this.MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                // The grid is reloaded before the inputs are cleared, so the new image and its
                // order appear in hidUsedImageOrders straight away.
                Interface_LoadImages();

                // The file on disk is deleted only after a successful save. After a failure it
                // stays in place and hidImageFilePath still points to it, so the save can be tried
                // again.
                if (lTempFilePath != null) File.Delete(lTempFilePath);
                txtImageOrder.Text = string.Empty;
                hidImageFilePath.Value = string.Empty;
            } else {
                this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Lists only the Active images of the current header. Inactivated images drop out of the
        /// grid after a reload.
        /// </summary>
        private void Interface_LoadImages() {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lParameters = new DataFieldCollection();
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGMT_ID, hidRowEditId.Value);
            lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_STATUS, RegStatus.Active.ToString());
            lOperationResult = ImagesDT.List(LocalInstance.ConnectionInfo, lParameters);

            if (lOperationResult.IsValid) {
                // Cleared before DataBind because grdImages_RowDataBound appends to it for each
                // row. Without the reset, orders from the previous bind would stay in the list.
                hidUsedImageOrders.Value = string.Empty;
                grdImages.DataSource = (DataTable)lOperationResult.ReturnObject;
                grdImages.DataBind();
            } else {
                this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e) {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e) {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Leaves without saving. Anything typed on the form is discarded.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e) {
            var vURL = this.MasterPage.BaseURL + "Seltefen/Admin/Images/ImagesList.aspx";
            Response.Redirect(vURL);
        }

        protected void btnSaveImage_Click(object sender, EventArgs e) {
            Interface_SaveImage();
        }

        protected void btnClearImage_Click(object sender, EventArgs e) {
            Interface_ClearImage();
        }

        protected void grdImages_RowDataBound(object sender, GridViewRowEventArgs e) {

            if (e.Row.RowType == DataControlRowType.DataRow) {
                ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                // The status button always shows the Active tooltip, since only Active rows are
                // bound.
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                // The confirm dialog returns false when the user cancels, which stops the postback
                // and so the RowCommand.
                imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");

                DataRowView drv = (DataRowView)e.Row.DataItem;
                // Builds the list row by row. For example, orders 1, 2 and 4 give "1,2,4".
                if (hidUsedImageOrders.Value.ToString() == string.Empty) hidUsedImageOrders.Value = drv[TableDefinitions.ImagesDTTd._IMGDT_ORDER.Name].ToString();
                else hidUsedImageOrders.Value = hidUsedImageOrders.Value + "," + drv[TableDefinitions.ImagesDTTd._IMGDT_ORDER.Name].ToString();
            }
        }

        /// <summary>
        /// Handles the RowCommand event of the grdImages control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void grdImages_RowCommand(object sender, GridViewCommandEventArgs e) {

            if (e.CommandName == "UpdateStatus") {
                OperationResult lOperationResult = new OperationResult();
                DataFieldCollection lParameters = new DataFieldCollection();

                // CommandArgument is read as the index of the clicked grid row, and the row's
                // hidden hidRowId supplies the image id.
                GridViewRow lRow = grdImages.Rows[Convert.ToInt32(e.CommandArgument)];
                HiddenField hidRowId = (HiddenField)lRow.FindControl("hidRowId");
                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_ID, hidRowId.Value.ToString());

                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_STATUS, RegStatus.Inactive.ToString());
                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_REGDATE, DateTime.Now);
                lParameters.Add(TableDefinitions.ImagesDTTd._IMGDT_REGUSER, SessionUser.TruncName);
                // "1" marks a status-only update. The parameters carry just the id, Inactive
                // status, time and user, with no file data or order.
                lParameters.Add(TableDefinitions.ImagesDTTd._FL_UPDONLYSTATUS, "1");
                lOperationResult = ImagesDT.SaveRegister(LocalInstance.ConnectionInfo, lParameters);

                if (lOperationResult.IsValid) {
                    // Reloading the grid removes the inactivated row and rebuilds
                    // hidUsedImageOrders without its order.
                    Interface_LoadImages();
                    this.MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                } else {
                    this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
    }
}
