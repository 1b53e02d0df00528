/*
 * Edits which security objects a provider condition can see, shown as a nested checkbox tree. On
 * the first request the condition id and name and the Software value come from the query string. A
 * Software value containing the Expert code stores 1600 in hidProviderSecurityObject, which makes
 * the object search use the ExpertPortal class instead of Corporative.
 * LoadSecurityObjectsXProviderConditions fetches the objects with their permission strings, and
 * GetTreeViewSO turns the flat rows into nested lists: header labels on root items, checkboxes
 * below them. Saving sends the condition id and the contents of hidSOIds, then rebuilds the tree.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.Security;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SecurityObjectsXProviderCondForm : BaseSeltefenPage
    {
        /// <summary>
        /// Software query value. It is set only during the first request and used there to choose
        /// the security-object class. It is not kept across postbacks, so the cancel button reads
        /// the query string again.
        /// </summary>
        private string gSoftware;

        #region Control Events
        #region General Page/Controls Events

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Events Buttons

        /// <summary>
        /// btnUpdate_Click
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void btnUpdate_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Returns to the provider condition list with the same Software value, so the list
                // keeps its software filter.
                string url = MasterPage.BaseURL + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?Software=" + Request.QueryString["Software"];
                Response.Redirect(url.ToString());
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Interface Methods

        /// <summary>
        /// Load PAge
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasTreeView = true;
                LoadHeader();

                // The tree is built here only on the first request. On later postbacks it is built
                // again only after a successful save.
                if (!Page.IsPostBack)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["Software"]))
                        gSoftware = Request.QueryString["Software"];

                    if (!string.IsNullOrEmpty(gSoftware))
                    {
                        // The value is compared as text in LoadSecurityObjectsXProviderConditions.
                        // When it is not set, the Corporative class is used.
                        if (gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.Expert.ToString()))
                            hidProviderSecurityObject.Value = Convert.ToString(1600);

                    }

                    // The condition name is kept in a hidden field and also shown in the page's
                    // group label.
                    hidProviderConditionName.Value = HttpContext.Current.Request.QueryString["ProviderCondName"];
                    litVlGroup.InnerText = hidProviderConditionName.Value;
                    hidProviderConditionId.Value = HttpContext.Current.Request.QueryString["ProviderCondId"];
                    LoadSecurityObjectsXProviderConditions();
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        /// <summary>
        /// LoadSecurityXProvider
        /// </summary>
        private void LoadSecurityObjectsXProviderConditions()
        {
            OperationResult _Result = new OperationResult();
            string _Message = string.Empty;

            try
            {
                DataFieldCollection _SearchItems = new DataFieldCollection();
                // Searches by condition id, plus the security-object class chosen from
                // hidProviderSecurityObject.
                _SearchItems.Add(DataObjectsTd.SecurityObjectsXProviderCondTd._PC_ID, hidProviderConditionId.Value.DBToDecimal());

                if (hidProviderSecurityObject.Value.Equals(Convert.ToString(1600)))
                    _SearchItems.Add(TableDefinitions.SecurityObjectsTd._SO_CLASS, SecurityObject.SO_CLASS.ExpertPortal);
                else
                    _SearchItems.Add(TableDefinitions.SecurityObjectsTd._SO_CLASS, SecurityObject.SO_CLASS.Corporative);

                _Result = DataObjects.DataObjects.SecurityObjectsXProviderCond.List(LocalInstance.ConnectionInfo, _SearchItems);

                if (_Result.IsValid)
                {
                    // Builds the tree starting from root rows, those whose parent is 0. A null
                    // result means there are no root rows, and then nothing is added.
                    HtmlGenericControl UL_MENU = GetTreeViewSO((DataTable)_Result.ReturnObject, 0);

                    if (UL_MENU != null)
                        DivTreeView.Controls.Add(UL_MENU);
                }
                else
                    MasterPage.JavaScriptAlert(_Result.GetErrorMessages(), 0);

            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        /// <summary>
        /// Returns a ul with one li per row whose SO_PARENT equals pParent. Each li holds a span
        /// with the description and a "Type" plus SO_TYPE CSS class, then recurses on the row's own
        /// object id to nest its children. Returns null when no row has that parent, so leaf items
        /// get no empty list. Example: rows 10 (parent 0) and 11 (parent 10) give a root li for 10
        /// with header labels, and a nested li for 11 whose checkbox has myname VIS_11 and
        /// fathername VIS_10.
        /// </summary>
        private HtmlGenericControl GetTreeViewSO(DataTable pData, decimal pParent)
        {
            HtmlGenericControl HTML_UL = null;
            try
            {
                HtmlGenericControl HTML_UL_LI;
                HtmlGenericControl HTML_ITEM_CONECTION;
                DataRow[] drWorking = pData.Select(TableDefinitions.SecurityObjectsTd._SO_PARENT.Name + " = " + pParent.ToString());

                if (drWorking.Length > 0)
                    HTML_UL = new HtmlGenericControl("ul");

                foreach (DataRow dr in drWorking)
                {
                    HTML_UL_LI = new HtmlGenericControl("li");
                    HTML_ITEM_CONECTION = new HtmlGenericControl("span");
                    HTML_ITEM_CONECTION.Attributes.Add("class", "Type" + dr[TableDefinitions.SecurityObjectsTd._SO_TYPE.Name].ToString());
                    HTML_ITEM_CONECTION.InnerHtml = dr[TableDefinitions.SecurityObjectsTd._SO_DESC.Name].ToString();
                    HTML_UL_LI.Controls.Add(HTML_ITEM_CONECTION);

                    // Root items (parent 0) get column header labels instead of checkboxes; deeper
                    // items get one checkbox per right.
                    if (pParent > 0)
                        GetTreeViewCheckBox(dr[DataObjectsTd.SecurityObjectsXProviderCondTd._SOPC_PERMISSION.Name].ToString(), HTML_UL_LI, dr[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal(), dr[TableDefinitions.SecurityObjectsTd._SO_PARENT.Name].DBToDecimal());
                    else
                        GetTreeViewHeader(HTML_UL_LI);

                    HTML_ITEM_CONECTION = GetTreeViewSO(pData, dr[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal());

                    if (HTML_ITEM_CONECTION != null)
                        HTML_UL_LI.Controls.Add(HTML_ITEM_CONECTION);

                    HTML_UL.Controls.Add(HTML_UL_LI);
                }
            }
            catch (Exception error)
            {
                throw error;
            }

            return HTML_UL;

        }

        /// <summary>
        /// Adds one checkbox per right name; right x is checked when character x of pPermission is
        /// "1". With only VIS defined, "1000" checks the box, while "0100" or an empty string
        /// leaves it clear. The myname and fathername attributes hold right_objectid keys for the
        /// item and its parent, and a click calls the page script ControlCheck.
        /// </summary>
        private void GetTreeViewCheckBox(string pPermission, HtmlGenericControl pLI, decimal pSOID, decimal pSOIDParent)
        {
            // list of BOOT TREE
            string[] _BOOTTREE_RIGHTS = { "VIS" };
            try
            {

                for (int x = 0; x <= _BOOTTREE_RIGHTS.Length - 1; x++)
                {
                    HtmlInputCheckBox _RightCheckBox = new HtmlInputCheckBox();

                    // properties
                    _RightCheckBox.Style.Add("width", "80px");
                    _RightCheckBox.Style.Add("float", "none");
                    _RightCheckBox.Style.Add("border-bottom", "none");
                    _RightCheckBox.Style.Add("border-left", "none");
                    _RightCheckBox.Style.Add("border-top", "none");
                    _RightCheckBox.Style.Add("border-right", "none");

                    _RightCheckBox.Attributes.Add("class", _BOOTTREE_RIGHTS[x]);
                    _RightCheckBox.Attributes.Add("myname", _BOOTTREE_RIGHTS[x] + "_" + pSOID.ToString());
                    _RightCheckBox.Attributes.Add("fathername", _BOOTTREE_RIGHTS[x] + "_" + pSOIDParent.ToString());
                    _RightCheckBox.Attributes.Add("onclick", "ControlCheck(this);");

                    // The length check keeps a short permission string from throwing; missing
                    // positions count as unchecked.
                    if (x < pPermission.Length)
                        if (pPermission.Substring(x, 1).ToString() == "1")
                            _RightCheckBox.Checked = true;

                    // add in html control
                    pLI.Controls.Add(_RightCheckBox);
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Adds one bold, centred label per column. Each label uses the same 80px width as the
        /// checkboxes so it sits over its column. The text comes from the page's local resources.
        /// </summary>
        private void GetTreeViewHeader(HtmlGenericControl pLI)
        {
            // list of BOOT TREE
            string[] _BOOTTREE_COLUMNS = { "DS_COLUMN_VIEW" };
            try
            {
                for (int x = 0; x <= _BOOTTREE_COLUMNS.Length - 1; x++)
                {
                    // label to column header
                    HtmlGenericControl _Label = new HtmlGenericControl("label");
                    _Label.InnerHtml = GetLocalResourceObject(_BOOTTREE_COLUMNS[x]).ToString();

                    // set properties
                    _Label.Style.Add("width", "80px");
                    _Label.Style.Add("margin-right", "0");
                    _Label.Style.Add("margin-left", "0");
                    _Label.Style.Add("text-align", "center");
                    _Label.Style.Add("font-weight", "bold");

                    // add in html control
                    pLI.Controls.Add(_Label);
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// OperationResult
        /// </summary>
        private void Interface_SaveRegister()
        {

            try
            {
                OperationResult opResult;
                DataFieldCollection parameters = new DataFieldCollection();

                // Nothing is saved when hidSOIds is empty. Otherwise its contents are passed to
                // Save unchanged, together with the condition id.
                if (!string.IsNullOrEmpty(hidSOIds.Value))
                {
                    //Update
                    parameters.Add(DataObjectsTd.SecurityObjectsXProviderCondTd._PC_ID, hidProviderConditionId.Value.DBToDecimal());
                    opResult = DataObjects.DataObjects.SecurityObjectsXProviderCond.Save(LocalInstance.ConnectionInfo, parameters, hidSOIds.Value);
                    if (opResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), 1);
                        // Rebuilds the tree to show the saved permissions. The tree controls are
                        // created dynamically and are not recreated on their own during a
                        // postback.
                        LoadSecurityObjectsXProviderConditions();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), 0);
                    }
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        #endregion

        #endregion
    }
}
