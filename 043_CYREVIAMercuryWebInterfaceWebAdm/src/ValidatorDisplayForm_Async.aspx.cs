/*
 * Answers asynchronous calls from a validator display editor, choosing an action by the TP
 * query-string value. TP=1 binds the active LED settings detail rows for VLS_ID to the grid and
 * returns the rendered form markup. TP=2 reads a JSON display definition from the request body,
 * turns it into one master field collection plus one detail collection per entry, and saves them
 * in one call. TP=3 reads JSON naming an image, writes its stored bytes to a configured folder and
 * returns the file's URL. Both JSON actions reply with the same ValidatorDisplayJSON object, where
 * IdReturn "-1" marks failure and DsReturn carries the message or result.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.Configuration;
    using System.Configuration;
    using System.Web.Script.Serialization;
    using BaseDataTable;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

    /// <summary>
    /// Display Validator Form.
    /// </summary>
    public partial class ValidatorDisplayForm_Async : BaseSeltefenPage
    {
        #region Properties

        /// <summary>
        /// Current user profile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        /// <summary>
        /// Current Http Application.
        /// </summary>
        protected new HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        #endregion

        #region Private Methods

        /// <summary>
        /// Form loading.
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception from the actions below is written as "ERROR: " plus its message, and
            // the response is ended there, so no page markup follows it.
            try
            {
                // Only non-postback requests are handled; a postback reaches the final
                // Response.End with nothing written.
                if (!Page.IsPostBack)
                {
                    if (Page.Request.QueryString["TP"] != null)
                    {
                        // A TP value other than 1, 2 or 3 falls to default and yields an empty
                        // response.
                        switch (Page.Request.QueryString["TP"])
                        {
                            case "1":
                                // Clear discards anything buffered so far, so the body holds only
                                // the action's output.
                                Page.Response.Clear();
                                this.LoadGrid(Page.Request.QueryString["VLS_ID"].DBToDecimal());
                                StringBuilder sb = new StringBuilder();
                                StringWriter stringWriter = new StringWriter(sb);
                                HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                                // Rendering form1 into a StringBuilder captures the bound grid's
                                // HTML, which becomes the whole response body for the caller to
                                // insert.
                                this.form1.RenderControl(htmlWriter);
                                Page.Response.Write(sb.ToString());
                                break;
                            case "2":
                                Page.Response.Clear();
                                this.SaveRegister();
                                break;
                            case "3":
                                Page.Response.Clear();
                                this.GetBackgroundImage();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                        Page.Response.Write("ERROR: Invalid TP.");
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }

            // Ending the response here stops the page lifecycle, so the page's own markup is never
            // appended to the action output.
            Page.Response.End();
        }

        /// <summary>
        /// Lists detail rows filtered by active status and the given settings id; if the list call
        /// is not valid the grid is left unbound.
        /// </summary>
        private void LoadGrid(decimal pVLS_ID)
        {
            try
            {
                OperationResult or;

                DataFieldCollection dfc = new DataFieldCollection();
                dfc.Add(ValidatorLedSettingsDtTd._VLSD_STATUS, RegStatus.Active);
                dfc.Add(ValidatorLedSettingsDtTd._VLS_ID, pVLS_ID);

                or = ValidatorLedSettings.ListValidatorDt(LocalInstance.ConnectionInfo, dfc);

                if (or.IsValid)
                {
                    grdValidLedSettingsDt.DataSource = (DataTable)or.ReturnObject;
                    grdValidLedSettingsDt.DataBind();
                }

            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Reads the display JSON from the request body, builds the master fields and one detail
        /// collection per entry in Details, saves them together, and writes the same object back as
        /// JSON with IdReturn and DsReturn filled.
        /// </summary>
        private void SaveRegister()
        {
            string json;
            decimal Bottom = 0;
            decimal MarginMove = 0;

            StreamReader sr;
            JavaScriptSerializer js;

            OperationResult or = new OperationResult();

            ValidatorDisplayJSON vdJSON = new ValidatorDisplayJSON();
            DataFieldCollection dataFieldCol = new DataFieldCollection();
            DataFieldCollection dataFieldVdsDT = new DataFieldCollection();
            List<DataFieldCollection> lstValidatorDisplaysDT = new List<DataFieldCollection>();

            try
            {
                sr = new StreamReader(Request.InputStream);
                json = sr.ReadToEnd();

                js = new JavaScriptSerializer();
                vdJSON = js.Deserialize<ValidatorDisplayJSON>(json);

                // The master row gets the description, active status, current time and session
                // user; _FL_UPDONLYSTATUS is set to 0.
                dataFieldCol.Add(ValidatorDisplaysMTTd._VDM_DESC, vdJSON.Desc.ToString());
                dataFieldCol.Add(ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active);
                dataFieldCol.Add(ValidatorDisplaysMTTd._VDM_REGDATE, DateTime.Now);
                dataFieldCol.Add(ValidatorDisplaysMTTd._VDM_REGUSER, this.SessionUser.TruncName);
                dataFieldCol.Add(ValidatorDisplaysMTTd._FL_UPDONLYSTATUS, 0);

                // Id, Image and Config arrive as strings and are added only when non-empty and
                // above zero after conversion, so an Id of "0" leaves _VDM_CODE out of the master
                // fields.
                if (!string.IsNullOrEmpty(vdJSON.Id) && vdJSON.Id.DBToDecimal() > 0)
                    dataFieldCol.Add(ValidatorDisplaysMTTd._VDM_CODE, vdJSON.Id.DBToDecimal());

                if (!string.IsNullOrEmpty(vdJSON.Image) && vdJSON.Image.DBToDecimal() > 0)
                    dataFieldCol.Add(ValidatorDisplaysMTTd._IMGMT_ID, vdJSON.Image.DBToDecimal());

                if (!string.IsNullOrEmpty(vdJSON.Config) && vdJSON.Config.DBToDecimal() > 0)
                    dataFieldCol.Add(ValidatorDisplaysMTTd._VLS_ID, vdJSON.Config.DBToDecimal());

                // Bottom and MarginMove carry across entries in dictionary order, so each entry's
                // line depends on the entries before it.
                foreach (KeyValuePair<string, ValidatorDisplayDtJSON> details in vdJSON.Details)
                {
                    dataFieldVdsDT = new DataFieldCollection();

                    if (!string.IsNullOrEmpty(vdJSON.Id) && vdJSON.Id.DBToDecimal() > 0)
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDM_CODE, vdJSON.Id.DBToDecimal());

                    if (!string.IsNullOrEmpty(details.Value.FontId) && details.Value.FontId.DBToDecimal() > 0)
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VFT_ID, details.Value.FontId.DBToDecimal());

                    if (!string.IsNullOrEmpty(details.Value.FontSize) && details.Value.FontSize.DBToDecimal() > 0)
                    {
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_FONTSIZE, details.Value.FontSize.DBToDecimal());
                        MarginMove = MarginMove + details.Value.FontSize.DBToDecimal();
                    }

                    if (!string.IsNullOrEmpty(details.Value.Color))
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_COLOR, details.Value.Color.ToString());

                    if (!string.IsNullOrEmpty(details.Value.Text))
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_TEXT, details.Value.Text);

                    // Column falls back to 1 when MarginLeft is empty or not above zero.
                    if (!string.IsNullOrEmpty(details.Value.MarginLeft) && details.Value.MarginLeft.DBToDecimal() > 0)
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_COLUMN, details.Value.MarginLeft.DBToDecimal());
                    else
                        dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_COLUMN, 1);

                    if (!string.IsNullOrEmpty(details.Value.MarginTop) && details.Value.MarginTop.DBToDecimal() > 0)
                    {
                        MarginMove = MarginMove + details.Value.MarginTop.DBToDecimal();
                        Bottom = Bottom + details.Value.MarginTop.DBToDecimal();
                    }

                    // The converted MarginTop is stored whatever the check above found; that check
                    // only decides whether the value moves the line arithmetic.
                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_MARGINTOP, details.Value.MarginTop.DBToDecimal());

                    // Only a positive bottom margin advances MarginMove, so it affects the next
                    // entry's line, not this one's.
                    if (!string.IsNullOrEmpty(details.Value.MarginBotton) && details.Value.MarginBotton.DBToDecimal() > 0)
                        MarginMove = MarginMove + details.Value.MarginBotton.DBToDecimal();

                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_MARGINBOTTOM, details.Value.MarginBotton.DBToDecimal());

                    if (Bottom == 0)
                        Bottom = Bottom + 1;

                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_LINE, Bottom);
                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_REGDATE, DateTime.Now);
                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_REGUSER, this.SessionUser.TruncName);
                    dataFieldVdsDT.Add(ValidatorDisplaysDTTd._VDD_STATUS, RegStatus.Active);

                    lstValidatorDisplaysDT.Add(dataFieldVdsDT);

                    // The next entry starts from the running total of all sizes and margins so
                    // far.
                    Bottom = MarginMove;
                }

                // On success ReturnObject holds the saved record's id, which becomes IdReturn; the
                // first operation message becomes DsReturn.
                or = ValidatorDisplaysMT.SaveRegister(LocalInstance.ConnectionInfo, dataFieldCol, lstValidatorDisplaysDT);

                if (or.IsValid)
                {
                    vdJSON.IdReturn = or.ReturnObject.ToString();
                    vdJSON.DsReturn = or.GetOperationMessages()[0];
                }
                else
                {
                    vdJSON.IdReturn = "-1";
                    vdJSON.DsReturn = or.GetErrorMessages()[0];
                }
            }
            catch (Exception ex)
            {
                // Exceptions become IdReturn "-1" with the exception message, so the caller still
                // receives JSON.
                vdJSON.IdReturn = "-1";
                vdJSON.DsReturn = ex.Message;
            }

            try
            {
                js = new JavaScriptSerializer();
                // The serialized object echoes the received fields along with IdReturn and
                // DsReturn.
                json = js.Serialize(vdJSON);

                Response.Write(json);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Reads JSON naming an image, loads that image's active detail rows, writes the first
        /// row's bytes to the display images folder, and returns the file's URL in DsReturn.
        /// </summary>
        private void GetBackgroundImage()
        {
            JavaScriptSerializer js;
            ValidatorDisplayJSON vdJSON = new ValidatorDisplayJSON();
            string json;

            try
            {
                StreamReader sr = new StreamReader(Request.InputStream);
                json = sr.ReadToEnd();

                js = new JavaScriptSerializer();
                vdJSON = js.Deserialize<ValidatorDisplayJSON>(json);

                DataFieldCollection dataFieldCol = new DataFieldCollection();
                // The Image value is added as received, without the numeric conversion
                // SaveRegister applies.
                dataFieldCol.Add(ImagesDTTd._IMGMT_ID, vdJSON.Image);
                dataFieldCol.Add(ImagesDTTd._IMGDT_STATUS, RegStatus.Active.ToString());

                OperationResult or;

                or = ImagesDT.List(LocalInstance.ConnectionInfo, dataFieldCol);

                if (or.IsValid)
                {
                    DataTable dt = (DataTable)or.ReturnObject;

                    // DisplayImagesFolder holds a virtual path; the physical folder is created
                    // when it does not yet exist.
                    string virtualPath = ConfigurationManager.AppSettings["DisplayImagesFolder"];

                    if (!Directory.Exists(Context.Server.MapPath(virtualPath)))
                    {
                        Directory.CreateDirectory(Context.Server.MapPath(virtualPath));
                    }

                    // Only the first returned row is used; its file name is joined to the mapped
                    // folder.
                    string path = System.IO.Path.Combine(Server.MapPath(virtualPath), dt.Rows[0][ImagesDTTd._IMGDT_FILENAME.Name].ToString());

                    byte[] bytesImg = null;

                    FileStream fstrm_image = null;

                    bytesImg = (byte[])dt.Rows[0][ImagesDTTd._IMGDT_DATA.Name];

                    // FileMode.Create replaces any existing file of that name, so each request
                    // rewrites it from the stored bytes.
                    fstrm_image = new FileStream(path, FileMode.Create, FileAccess.Write);

                    fstrm_image.Write(bytesImg, 0, bytesImg.Length);

                    fstrm_image.Close();

                    string url = "";

                    if (!string.IsNullOrEmpty(WebConfigurationManager.AppSettings["SSL"]))
                        url = string.Format("https://{0}{1}/", this.Context.Request.ServerVariables["HTTP_HOST"], virtualPath);
                    else
                        url = string.Format("http://{0}{1}/", this.Context.Request.ServerVariables["HTTP_HOST"], virtualPath);

                    url = url + dt.Rows[0][ImagesDTTd._IMGDT_FILENAME.Name].ToString();

                    // Here "0" marks success, whereas SaveRegister puts the saved record's id in
                    // IdReturn.
                    vdJSON.IdReturn = "0";
                    vdJSON.DsReturn = url;
                }
                else
                {
                    vdJSON.IdReturn = "-1";
                    vdJSON.DsReturn = or.GetErrorMessages()[0];
                }
            }
            catch (Exception ex)
            {
                // Failures reply with IdReturn "-1" and the exception message, in the same shape
                // as a failed list call.
                vdJSON.IdReturn = "-1"; ;
                vdJSON.DsReturn = ex.Message; ;
            }

            try
            {
                js = new JavaScriptSerializer();
                json = js.Serialize(vdJSON);

                Response.Write(json);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion

        #region Events
        /// <summary>
        /// Form loading event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All handling goes through Interface_LoadPage, which ends the response itself.
            this.Interface_LoadPage();
        }
        #endregion
    }
}
