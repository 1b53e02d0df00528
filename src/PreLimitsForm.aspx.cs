/*
 * ASP.NET page code-behind that lets an admin create a batch of pre-registered users, each with a
 * personnel record and a copy of one uploaded photo. Every request runs Page_Load, which sets page
 * options and the header, and fills the transport provider and function dropdowns only on the
 * first request. The save handler validates the form, then loops once per requested card, adding a
 * user, its personnel row and its photo. The photo bytes are read from the upload once and reused
 * for every later user. The back button redirects to the request form list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using MasterPages = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.IO;

public partial class Seltefen_Admin_WSCH_PreLimitsForm : BaseSeltefenPage {

    private int gPrliID {
        // Returns 0 when nothing has been stored in ViewState yet; otherwise parses the stored
        // value back to an int.
        get { return (ViewState["PrliID"] != null) ? int.Parse(ViewState["PrliID"].ToString()) : 0; }
        set { ViewState["PrliID"] = value; }
    }

    private int gCitxPrl_id {
        get { return (ViewState["CitxPrl_id"] != null) ? int.Parse(ViewState["CitxPrl_id"].ToString()): 0; }
        set { ViewState["CitxPrl_id"] = value;}
    }

    private void Interface_LoadPage() {
        try {
            HasMaskedInput = true;
            HasCalendar = true;
            LoadHeader();

            // Binding only on the first request keeps the dropdown choices; rebinding on postback
            // would reset them before the save handler reads them.
            if (!Page.IsPostBack) {
                
                //Preenche combos
                ddlTransportProvider.DataSource = CYREVIA.Mercury.DataObjects.TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                ddlTransportProvider.DataTextField = "TP_DESC";
                ddlTransportProvider.DataValueField = "TP_ID";
                ddlTransportProvider.DataBind();
                // A blank first item means no provider is preselected, so its empty value can
                // reach the save handler.
                ddlTransportProvider.Items.Insert(0, new ListItem() {
                    Text = "",
                    Value = ""
                });

                ddlFunction.DataSource = CYREVIA.Mercury.Library.PersonnelFunctions.List();
                ddlFunction.DataTextField = "PF_DESC";
                ddlFunction.DataValueField = "PF_ID";
                ddlFunction.DataBind();
                ddlFunction.Items.Insert(0, new ListItem() {
                    Text = "",
                    Value = ""
                });
            }
        }
        catch (Exception ex) {
            // Errors during loading are shown to the user as an alert rather than failing the
            // page.
            MasterPage.JavaScriptAlert(ex.Message);
        }

    }

    protected void Page_Load(object sender, EventArgs e) {
        Interface_LoadPage();
    }

    protected void btnSalvar_Click(object sender, EventArgs e) {
        try {
            int qtyGenerated;
            // Non-numeric text stops here before anything is saved; zero or a negative number
            // passes, the loop runs no times and the success alert still appears.
            if (!int.TryParse(txtQtyGenerated.Text, out qtyGenerated)) {
                MasterPage.JavaScriptAlert("Quantidade inserida está incorreta.");
                return;
            }

            if (!fUpload.HasFile) {
                MasterPage.JavaScriptAlert("Selecione uma foto para a geração de cartão");
                return;
            }

            // All checks run before the loop, so an over-limit request creates no users at all.
            if (qtyGenerated > 1000) {
                MasterPage.JavaScriptAlert("O quantidade maxima de a ser gerada é 1000.");
                return;
            }
            // Caches the photo bytes across iterations: the upload stream is disposed after the
            // first read, so later users reuse this array.
            byte[] _Photo = null;
            for (int index = 0; index < qtyGenerated; index++) {
                PreInsertUsers insertUser = new PreInsertUsers();
                insertUser.PIU_NAME = txtName.Text;
                // The first user keeps the name as typed and later ones get a suffix; for 3 cards
                // named "Temp": "Temp", "Temp - 1", "Temp - 2".
                if (index > 0) {
                    insertUser.PIU_NAME = string.Concat(insertUser.PIU_NAME, " - ", index);
                }

                //Insert the User
                int userTypeWebLimits = int.Parse(CYREVIA.Mercury.DataObjects.Select.SystemParameter("WEBSTUDENT", "UTPERSONNELDETTACARD", LocalInstance.ConnectionInfo).ReturnObject.ToString()); ;
                insertUser.UT_ID = userTypeWebLimits;
                CYREVIA.Mercury.Library.Class.User newUser = CYREVIA.Mercury.Library.Class.User.AddUser(insertUser, SessionUser.Name, false);

                DataFieldCollection paramPersonnelTd = new DataFieldCollection();
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._UT_ID, userTypeWebLimits);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._USR_ID, newUser.USR_ID);
                // Each new user gets a single personnel row, so its sequence number is fixed at 1.
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._USRUT_SEQNBR, 1);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._TP_ID, ddlTransportProvider.Value);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._PF_ID, ddlFunction.Value);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._PRS_REGUSER, SessionUser.Name);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._PRS_STATUS, "A");
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._PRS_TEMPCARD, 2);
                paramPersonnelTd.Add(CYREVIA.Mercury.DataObjects.PersonnelTd._PRS_LICENSE, txtRegistry.Text);
                CYREVIA.Mercury.DataObjects.Personnel.AddPersonnel(LocalInstance.ConnectionInfo, paramPersonnelTd);

                DataFieldCollection paramFields = new DataFieldCollection();

                // HasFile was already required above, so this block runs for every user.
                if (fUpload.HasFile || _Photo != null) {
                    if (_Photo == null) {
                        using (var stream = fUpload.PostedFile.InputStream) {
                            using (var br = new BinaryReader(stream)) {
                                // Reads the whole posted file in one call, using the stream length
                                // as the byte count.
                                _Photo = br.ReadBytes((Int32)stream.Length);
                            }
                        }
                    }
                    paramFields.Add(TableDefinitions.UserPhotoTd._USRPH_PHOTO, _Photo);
                    paramFields.Add(TableDefinitions.UserTd._USR_ID, newUser.USR_ID);
                    paramFields.Add(TableDefinitions.UserPhotoTd._USRPH_REGUSER, SessionUser.Name);
                    paramFields.Add(TableDefinitions.UserPhotoTd._USRPH_STATUS, RegStatus.Active);
                    CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SaveUserPhoto(LocalInstance.ConnectionInfo, paramFields);
                }
            }

            MasterPage.JavaScriptAlert("Os cartões estão pendentes para impressão. Para gerar a impressão utilize o menu Geração de Cartão em lote no menu Bureau", MasterPages.BaseMaster.JavaScriptAlertType.Information);
        } catch (Exception ex) {
            // Any exception ends the loop at that point; users already created in earlier
            // iterations stay saved.
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    protected void btnBack_Click(object sender, EventArgs e) {
        // Builds the target from the master page's base URL so the redirect works under any site
        // root.
        String newURL = MasterPage.BaseURL + "Seltefen/Admin/RequestForm/RequestFormList.aspx";
        Response.Redirect(newURL);

    }
}
