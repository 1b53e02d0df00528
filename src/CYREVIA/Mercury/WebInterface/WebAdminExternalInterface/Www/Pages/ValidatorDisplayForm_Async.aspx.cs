/*
 * Serves asynchronous requests for a validator display editor: on the page's first load, the TP
 * query value picks one of three actions, and the response is ended right after so only that
 * action's output is sent. TP 1 fills the grid with active LED settings rows for a VLS_ID and
 * sends the rendered form markup. TP 2 reads a display and its detail rows as JSON from the
 * request body and saves them. TP 3 writes a stored image to a configured folder and returns its
 * URL; TP 2 and TP 3 both answer with ValidatorDisplayJSON, where IdReturn "-1" marks failure.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;



    /// <summary>
    /// Carries session state because SaveRegister stamps every saved row with the session user's
    /// TruncName.
    /// </summary>
    public class ValidatorDisplayForm_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected GridView grdValidLedSettingsDt;
        protected HtmlForm form1;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }        

        /// <summary>
        /// Dispatches on TP; a TP value other than "1", "2" or "3" writes nothing, and a missing TP
        /// writes a plain error text instead of JSON.
        /// </summary>
        private void Interface_LoadPage() 
        {
            try
            {
                // Postbacks skip every action, but still reach the Response.End below, so they
                // send back nothing from this page.
                if (!Page.IsPostBack)
                {
                    if (Page.Request.QueryString["TP"] != null)
                    {
                        string _tp = Page.Request.QueryString["TP"];

                        switch (_tp)
                        {
                            case "1":
                                // Clearing first drops any output already buffered, so the caller
                                // receives only the fragment or JSON written next.
                                Page.Response.Clear();
                                this.LoadGrid(Page.Request.QueryString["VLS_ID"].DBToDecimal());

                                StringBuilder _strHTMLBuilder = new StringBuilder();
					            StringWriter _sw = new StringWriter(_strHTMLBuilder);
					            HtmlTextWriter _htw = new HtmlTextWriter(_sw);
					            // Only form1 and its grid are rendered into the string, not the
					            // whole page, giving the caller an HTML fragment to insert.
					            form1.RenderControl(_htw);
					            Page.Response.Write(_strHTMLBuilder.ToString());

                                break;
                            case "2":
                                Page.Response.Clear();
                                this.SaveRegister();
                                break;
                            case "3":
                                Page.Response.Clear();
                                this.GetBackgroundImage();
                                break;
                        }
                    }
                    else
                        Page.Response.Write("ERROR: Invalid TP.");
                }
            }
            catch (Exception _ex)
            {
                // Any exception from an action, including one rethrown by LoadGrid, reaches the
                // caller as "ERROR: " plus its message.
                Page.Response.Write(string.Concat("ERROR: ", _ex.Message));
                Page.Response.End();
            }

            // Ending the response here stops the rest of the page lifecycle, so the normal page
            // markup is never appended after the action's output.
            Page.Response.End();
        }

        /// <summary>
        /// Lists detail rows of one LED settings record filtered to active status; if the listing
        /// result is not valid the grid is left unbound and renders without rows.
        /// </summary>
        private void LoadGrid(Decimal pVLS_ID)
        {
            try
            {
                OperationResult _or = new OperationResult();
                DataFieldCollection _dfc = new DataFieldCollection();

                _dfc.Add(TableDefinitions.ValidatorLedSettingsDtTd._VLSD_STATUS, RegStatus.Active);
                _dfc.Add(TableDefinitions.ValidatorLedSettingsDtTd._VLS_ID, pVLS_ID);

                _or = ValidatorLedSettings.ListValidatorDt(LocalInstance.ConnectionInfo, _dfc);

                if (_or.IsValid)
                {
                    grdValidLedSettingsDt.DataSource = (DataTable)_or.ReturnObject;
                    grdValidLedSettingsDt.DataBind();
                }

            }
            catch (Exception _ex)
            {
                // Rethrown so Interface_LoadPage turns it into its "ERROR: " reply.
                throw _ex;
            }
        }

        /// <summary>
        /// Builds one master field set and one field set per detail entry from the posted JSON,
        /// hands both to ValidatorDisplaysMT.SaveRegister, then writes the JSON back with the
        /// outcome.
        /// </summary>
        private void SaveRegister() 
        {
            string _str;
            // _restSize is the running total of font sizes and top and bottom margins of the
            // details processed so far; _line becomes each detail's stored line position.
            Decimal _line = 0, _restSize = 0;
            StreamReader _sr;
            JavaScriptSerializer _js;
            OperationResult _or = new OperationResult();
            ValidatorDisplayJSON _vdJSON = new ValidatorDisplayJSON();
            DataFieldCollection _dfc = new DataFieldCollection();
            DataFieldCollection _dfc_Dt = new DataFieldCollection();
            List<DataFieldCollection> _lstvdDt = new List<DataFieldCollection>();

            try
            {
                _sr = new StreamReader(Request.InputStream);
                _str = _sr.ReadToEnd();

                _js = new System.Web.Script.Serialization.JavaScriptSerializer();
                _vdJSON = _js.Deserialize<ValidatorDisplayJSON>(_str);

                _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC, _vdJSON.Desc.ToString());
                _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active);
                _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_REGDATE, DateTime.Now);
                _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_REGUSER, base.SessionUser.TruncName);
                _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._FL_UPDONLYSTATUS, 0);

                // The display code is sent only when Id parses to a positive number; the same
                // check gates the code on every detail row below.
                if (!string.IsNullOrEmpty(_vdJSON.Id) && _vdJSON.Id.DBToDecimal() > 0)
                    _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE, _vdJSON.Id.DBToDecimal());

                if (!string.IsNullOrEmpty(_vdJSON.Image) && _vdJSON.Image.DBToDecimal() > 0)
                    _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._IMGMT_ID, _vdJSON.Image.DBToDecimal());

                if (!string.IsNullOrEmpty(_vdJSON.Config) && _vdJSON.Config.DBToDecimal() > 0)
                    _dfc.Add(TableDefinitions.ValidatorDisplaysMTTd._VLS_ID, _vdJSON.Config.DBToDecimal());

                // Details are handled in the order the collection enumerates them, which matters
                // because each line position depends on all earlier entries.
                foreach (KeyValuePair<string, ValidatorDisplayDtJSON> _vddtJSON in _vdJSON.Details)
                {
                    _dfc_Dt = new DataFieldCollection();
                    if (!string.IsNullOrEmpty(_vdJSON.Id) && _vdJSON.Id.DBToDecimal() > 0)
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDM_CODE, _vdJSON.Id.DBToDecimal());

                    if (!string.IsNullOrEmpty(_vddtJSON.Value.FontId) && _vddtJSON.Value.FontId.DBToDecimal() > 0)
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VFT_ID, _vddtJSON.Value.FontId.DBToDecimal());

                    if (!string.IsNullOrEmpty(_vddtJSON.Value.FontSize) && _vddtJSON.Value.FontSize.DBToDecimal() > 0)
                    {
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_FONTSIZE, _vddtJSON.Value.FontSize.DBToDecimal());
                        // Only positive font sizes count toward the running height.
                        _restSize += _vddtJSON.Value.FontSize.DBToDecimal(); 
                    }

                    if (!string.IsNullOrEmpty(_vddtJSON.Value.Color))
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLOR, _vddtJSON.Value.Color.ToString());

                    if (!string.IsNullOrEmpty(_vddtJSON.Value.Text))
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_TEXT, _vddtJSON.Value.Text);

                    // A missing or non-positive left margin falls back to column 1.
                    if (!string.IsNullOrEmpty(_vddtJSON.Value.MarginLeft) && _vddtJSON.Value.MarginLeft.DBToDecimal() > 0)
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLUMN, _vddtJSON.Value.MarginLeft.DBToDecimal());
                    else
                        _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLUMN, 1);

                    // A positive top margin pushes this detail down from where the previous one
                    // ended, and also adds to the running height.
                    if (!string.IsNullOrEmpty(_vddtJSON.Value.MarginTop) && _vddtJSON.Value.MarginTop.DBToDecimal() > 0)
                    { 
                        _restSize += _vddtJSON.Value.MarginTop.DBToDecimal();
                        _line += _vddtJSON.Value.MarginTop.DBToDecimal(); 
                    }

                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINTOP, _vddtJSON.Value.MarginTop.DBToDecimal());

                    if (!string.IsNullOrEmpty(_vddtJSON.Value.MarginBotton) && _vddtJSON.Value.MarginBotton.DBToDecimal() > 0)
                        _restSize += _vddtJSON.Value.MarginBotton.DBToDecimal();

                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINBOTTOM, _vddtJSON.Value.MarginBotton.DBToDecimal());

                    // Keeps the first position at 1 when nothing above has added height, so a
                    // stored line is never 0.
                    if (_line == 0)
                        ++_line;

                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_LINE, _line);
                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_REGDATE, DateTime.Now);
                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_REGUSER, base.SessionUser.TruncName);
                    _dfc_Dt.Add(TableDefinitions.ValidatorDisplaysDTTd._VDD_STATUS, RegStatus.Active);

                    _lstvdDt.Add(_dfc_Dt);

                    _line = _restSize;
                }

                // On success ReturnObject becomes IdReturn and the first operation message becomes
                // DsReturn; otherwise IdReturn is "-1" with the first error message.
                _or = ValidatorDisplaysMT.SaveRegister(LocalInstance.ConnectionInfo, _dfc, _lstvdDt);

                if (_or.IsValid)
                {
                    _vdJSON.IdReturn = _or.ReturnObject.ToString();
                    _vdJSON.DsReturn = _or.GetOperationMessages()[0];
                }
                else 
                {
                    _vdJSON.IdReturn = "-1";
                    _vdJSON.DsReturn = _or.GetErrorMessages()[0];
                }
            }
            catch (Exception _ex)
            {
                _vdJSON.IdReturn = "-1";
                _vdJSON.DsReturn = _ex.Message;
            }
            
            // Parse and save failures were already folded into the JSON above; only a failure
            // while serializing or writing escapes, through Interface_LoadPage's catch.
            try
            {
                _js = new System.Web.Script.Serialization.JavaScriptSerializer();
                _str = _js.Serialize(_vdJSON);
                Page.Response.Write(_str);
            }
            catch (Exception _ex)
            {
                throw _ex;
            }
        }

        /// <summary>
        /// Looks up the active image detail rows for the posted Image id, copies the first row's
        /// bytes to disk and replies with a URL built from the request host.
        /// </summary>
        private void GetBackgroundImage()
        {
            JavaScriptSerializer _js;
            ValidatorDisplayJSON _vdJSON = new ValidatorDisplayJSON();
            String _str;
            DataFieldCollection _dfc = new DataFieldCollection();
            OperationResult _orImage;
            
            try
            {
                StreamReader _sr = new StreamReader(Request.InputStream);
                _str = _sr.ReadToEnd();

                _js = new System.Web.Script.Serialization.JavaScriptSerializer();
                _vdJSON = _js.Deserialize<ValidatorDisplayJSON>(_str);

                // The Image value is passed as received, unlike SaveRegister, which converts it
                // and checks that it is positive.
                _dfc.Add(TableDefinitions.ImagesDTTd._IMGMT_ID, _vdJSON.Image);
                _dfc.Add(TableDefinitions.ImagesDTTd._IMGDT_STATUS, RegStatus.Active.ToString());

                _orImage = ImagesDT.List(LocalInstance.ConnectionInfo, _dfc);

                // When the lookup is not valid, IdReturn is "-1" and DsReturn carries the first
                // error message.
                if (_orImage.IsValid)
                {
                    var _dt = (DataTable)_orImage.ReturnObject;
                    var _relativePath = ConfigurationManager.AppSettings["DisplayImagesFolder"];

                    // The target folder is created on demand so the first image write does not
                    // fail on a missing directory.
                    if (!Directory.Exists(Context.Server.MapPath(_relativePath)))
                        Directory.CreateDirectory(Context.Server.MapPath( _relativePath));

                    var _pathF = Path.Combine(Server.MapPath(_relativePath), _dt.Rows[0][TableDefinitions.ImagesDTTd._IMGDT_FILENAME.Name].ToString());
                    byte[] _file = null;
                    FileStream _op = null;

                    _file = (byte[])_dt.Rows[0][TableDefinitions.ImagesDTTd._IMGDT_DATA.Name];
                    // FileMode.Create overwrites a file with the same name, so the copy on disk
                    // always matches the latest stored bytes.
                    _op = new FileStream(_pathF, FileMode.Create, FileAccess.Write);
                    _op.Write(_file, 0, _file.Length);
                    _op.Close();

                    var _fullPath = "";
                    if (!string.IsNullOrEmpty(WebConfigurationManager.AppSettings["SSL"]))
                    {
                        _fullPath = string.Format("https://{0}{1}/", Context.Request.ServerVariables["HTTP_HOST"], _relativePath);
                    }
                    else
                    {
                        _fullPath = string.Format("http://{0}{1}/", Context.Request.ServerVariables["HTTP_HOST"], _relativePath);
                    }
                    _fullPath += _dt.Rows[0][TableDefinitions.ImagesDTTd._IMGDT_FILENAME.Name].ToString() ;

                    // "0" signals success here, and DsReturn carries the image URL rather than a
                    // message.
                    _vdJSON.IdReturn = "0";
                    _vdJSON.DsReturn = _fullPath;
                }
                else
                {
                    _vdJSON.IdReturn = "-1";
                    _vdJSON.DsReturn = _orImage.GetErrorMessages()[0];
                }
            }
            catch (Exception _ex)
            {
                _vdJSON.IdReturn = "-1";
                _vdJSON.DsReturn = _ex.Message;
            }

            try
            {
                _js = new System.Web.Script.Serialization.JavaScriptSerializer();
                _str = _js.Serialize(_vdJSON);
                Page.Response.Write(_str);
            }
            catch (Exception _ex)
            {
                throw _ex;
            }
        }

        /// <summary>
        /// All work goes through Interface_LoadPage, which ends the response itself.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();            
        }
    }
}
