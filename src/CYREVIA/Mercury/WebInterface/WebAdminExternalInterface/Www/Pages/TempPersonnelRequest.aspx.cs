/*
 * Code-behind for a page that bulk-creates temporary personnel records from a name prefix, a
 * starting HR number, a quantity and one uploaded photo. Page_Load binds the transport-provider
 * and function drop-downs on the first request. The upload button checks the required inputs, then
 * GenerateUsers runs. For each user, GenerateUsers inserts a user, saves the photo, links the user
 * type and adds personnel, all through one shared transaction that is committed once after the
 * loop or rolled back at the first failing step. The Get*DataField helpers build the column/value
 * sets for each insert from the form controls and the session user.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using Personnel = CYREVIA.Mercury.DataObjects.Personnel;
using TransportProviders = CYREVIA.Mercury.DataObjects.TransportProviders;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

using System.IO;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TempPersonnelRequest : BaseSeltefenPage
    {
        #region [ Control Properties ]
        /// <summary>
        /// Hides the base Profile so the page sees the request context's profile typed as
        /// DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // FileBytes.Length of zero covers both an empty file and no file chosen, so a photo is
            // required before any record is created.
            if (String.IsNullOrEmpty(txtUSR_NAME.Text) || String.IsNullOrEmpty(txtPRS_HRID.Text) || String.IsNullOrEmpty(txtQty.Text) || fUpload.FileBytes.Length == 0)
            {
                this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_REQUIRED_FIELDS"), BaseMaster.JavaScriptAlertType.Error);
                return;
            }
            else
            {
                GenerateUsers();
            }
        }

        private void GenerateUsers()
        {
            try
            {
                UsersXUserTypes oUxUt = new UsersXUserTypes();
                // This one transaction is shared by every insert in the loop below, so a failure
                // on any user can roll back the users already added in this batch.
                Transaction oTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                Int32 PRS_HRID = 0;
                Int32 USR_ID = 0;
                Int32 UT_ID = 0;

                // The user type given to every generated user comes from a system parameter. When
                // the lookup is not valid, UT_ID stays 0 and generation stops before anything is
                // inserted.
                OperationResult opr = Select.SystemParameter("WEBGARAGE", "USERTYPEROAD", true, LocalInstance.ConnectionInfo);
                if (opr.IsValid)
                    UT_ID = Convert.ToInt32(opr.ReturnObject);

                if (UT_ID == 0)
                {
                    this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("UserTypeNotConfigured"), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                // txtQty is parsed again on each pass. A non-numeric value throws into the outer
                // catch, which shows the exception message. A quantity of 0 or less skips the
                // loop, so the empty transaction is committed and the success alert is still
                // shown.
                for (int i = 0; i < int.Parse(txtQty.Text); i++)
                {
                    // HR numbers start one above the entered value and then go up by one. For
                    // example, 100 with a quantity of 3 gives 101, 102 and 103.
                    if (PRS_HRID == 0)
                        PRS_HRID = int.Parse(txtPRS_HRID.Text) + 1;
                    else
                        PRS_HRID++;

                    OperationResult opr1 = UserDo.Insert(GetUserDataField(PRS_HRID), oTransaction, LocalInstance.ConnectionInfo);
                    if (!opr1.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GENERATING_TEMP_USER"), BaseMaster.JavaScriptAlertType.Error);
                        oTransaction.Rollback();
                        return;
                    }

                    // The new user's id comes back in ReturnObject and keys the photo, the
                    // user-type link and the personnel row that follow.
                    USR_ID = int.Parse(opr1.ReturnObject.ToString());

                    opr1 = PreRegistrationStudent.SaveUserPhoto(LocalInstance.ConnectionInfo, this.GetUserPhotosDataField(USR_ID));
                    if (!opr1.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GENERATING_TEMP_USER"), BaseMaster.JavaScriptAlertType.Error);
                        oTransaction.Rollback();
                        return;
                    }

                    try
                    {
                        // Add signals failure by throwing, not through an OperationResult, so it
                        // has its own try/catch that rolls back like the other steps.
                        oUxUt.Add(GetUserxUserTypesDataField(USR_ID, UT_ID), oTransaction);
                    }
                    catch (Exception ex)
                    {
                        this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GENERATING_TEMP_USER"), BaseMaster.JavaScriptAlertType.Error);
                        oTransaction.Rollback();
                        return;
                    }

                    opr1 = Personnel.AddPersonnel(oTransaction, GetPersonnelDataField(USR_ID, PRS_HRID, UT_ID));
                    if (!opr1.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GENERATING_TEMP_USER"), BaseMaster.JavaScriptAlertType.Error);
                        oTransaction.Rollback();
                        return;
                    }
                }
                // The commit is reached only when every step succeeded for all requested users.
                oTransaction.Commit();

                this.MasterPage.JavaScriptAlert((string)GetLocalResourceObject("SUCCESS_GENERATING_TEMP_USER"), BaseMaster.JavaScriptAlertType.Success);

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private DataFieldCollection GetUserDataField(int pPRS_HRID)
        {
            DataFieldCollection oDtFieldCol = new DataFieldCollection();

            // Each name is the typed prefix plus the HR number, for example "TEMP" and 101 give
            // "TEMP 101". The result is upper-cased and reused for the user's name and both
            // parent-name columns.
            string strUSR_NAME = this.txtUSR_NAME.Text + " " + pPRS_HRID;

            oDtFieldCol.Add(TableDefinitions.UserTd._USR_NAME, strUSR_NAME.ToUpper());
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, strUSR_NAME.ToUpper());
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_NAMEFATHER, strUSR_NAME.ToUpper());
            // The birth date is filled with the creation time, so these rows carry placeholder
            // personal data.
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_BIRTHDATE, DateTime.Now);
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_GENDER, 'M');
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_STATUS, "A");
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_REGDATE, DateTime.Now);
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_REGUSER, this.SessionUser.Name);
            return oDtFieldCol;
        }

        private DataFieldCollection GetPersonnelDataField(int pUSRID, int pPRS_HRID, int pUtId)
        {
            DataFieldCollection oDtFieldCol = new DataFieldCollection();
            oDtFieldCol.Add(PersonnelTd._USR_ID, pUSRID);
            oDtFieldCol.Add(PersonnelTd._UT_ID, pUtId);
            oDtFieldCol.Add(PersonnelTd._USRUT_SEQNBR, 1);

            // The provider and function ids are taken as the current drop-down values. Those
            // values exist because Interface_LoadPage binds the lists only once and view state
            // keeps them across postbacks.
            oDtFieldCol.Add(PersonnelTd._TP_ID, ddlTP_ID.SelectedValue);
            oDtFieldCol.Add(PersonnelTd._PRS_HRID, pPRS_HRID);
            // The temporary-card flag is set to 1 for every row this page creates.
            oDtFieldCol.Add(PersonnelTd._PRS_TEMPCARD, 1);
            oDtFieldCol.Add(PersonnelTd._PF_ID, ddlPF_ID.SelectedValue);
            oDtFieldCol.Add(PersonnelTd._PRS_DTACTIVE, DateTime.Now);
            oDtFieldCol.Add(PersonnelTd._PRS_STATUS, "A");
            oDtFieldCol.Add(PersonnelTd._PRS_REGDATE, DateTime.Now);
            oDtFieldCol.Add(PersonnelTd._PRS_REGUSER, this.SessionUser.Name);

            return oDtFieldCol;
        }

        private DataFieldCollection GetUserPhotosDataField(int pUSRID)
        {
            DataFieldCollection oDtFieldCol = new DataFieldCollection();

            Stream fs = this.fUpload.PostedFile.InputStream;
            {
                BinaryReader br = new BinaryReader(fs);
                {
                    // The same posted stream is read once per generated user. Seeking back to the
                    // start is what lets every user after the first receive the full image instead
                    // of zero bytes.
                    fs.Seek(0, SeekOrigin.Begin);
                    // The stream length is cast to Int32, and the whole file is read in one call.
                    Byte[] bytes = br.ReadBytes((Int32)fs.Length);
                    oDtFieldCol.Add(TableDefinitions.UserPhotoTd._USRPH_PHOTO, bytes);
                }
            }
            
            oDtFieldCol.Add(TableDefinitions.UserTd._USR_ID, pUSRID);
            oDtFieldCol.Add(TableDefinitions.UserPhotoTd._USRPH_REGUSER, this.SessionUser.Name);
            oDtFieldCol.Add(TableDefinitions.UserPhotoTd._USRPH_STATUS, RegStatus.Active);

            return oDtFieldCol;
        }

        private UsersXUserTypes GetUserxUserTypesDataField(int pUSRID, int pUtId)
        {
            // The sequence number 1 here matches the USRUT_SEQNBR written into the personnel row,
            // so both rows refer to the same user/type pairing.
            return new UsersXUserTypes { UT_ID = pUtId, USR_ID = pUSRID, USRUT_REGDATE = DateTime.Now, USRUT_REGUSER = this.SessionUser.Name, USRUT_SEQNBR = 1, USRUT_STATUS = "A" };

        }

        #region [ Interface Events ]
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before the header
                // loads.
                base.HasMaskedInput = true;
                base.HasCalendar = true;

                this.LoadHeader();

                // The drop-downs are bound only on the first request, so the selections posted
                // back by the user are not replaced by a fresh bind.
                if (!Page.IsPostBack)
                {
                    // Only ReturnObject is used here, and the result's IsValid is never checked.
                    this.ddlTP_ID.DataSource = TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                    this.ddlTP_ID.DataTextField = "TP_DESC";
                    this.ddlTP_ID.DataValueField = "TP_ID";
                    this.ddlTP_ID.DataBind();

                    this.ddlPF_ID.DataSource = PersonnelFunctions.List();
                    this.ddlPF_ID.DataTextField = "PF_DESC";
                    this.ddlPF_ID.DataValueField = "PF_ID";
                    this.ddlPF_ID.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }


        }
        #endregion
        protected void ddlPF_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name prefix becomes the provider text plus the function text. Changing the
            // function overwrites anything typed into txtUSR_NAME.
            this.txtUSR_NAME.Text = this.ddlTP_ID.SelectedItem.Text + " " + this.ddlPF_ID.SelectedItem.Text;
        }
    }
}
