/*
 * Shows the security objects of one provider condition as a nested HTML list tree, with a checkbox
 * on each non-top-level node set from its stored permission flag, and saves the ids posted back in
 * a hidden field. Page_Load calls Interface_LoadPage, which reads the query string and, on the
 * first request only, fills the hidden fields and calls LoadSecurityObjectsXProviderConditions.
 * That method queries the data layer by condition id and by a class chosen from
 * hidProviderSecurityObject, then hands the rows to GetTreeViewSO, which recurses through parent
 * ids. The hidden fields carry the condition id and class filter across postbacks, and the update
 * button saves and then rebuilds the tree.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class SecurityObjectsXProviderCondForm : BaseSeltefenPage
    {
        //***********************************
        //LOAD ALL THE HTML CONTROLS USED
        //***********************************
        #region Html Controls
        
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidProviderConditionId;
        /// <summary>
        /// Holds the condition name from the query string, which is also shown as the page's group
        /// text.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidProviderConditionName;
        /// <summary>
        /// Holds "1600" only when the requested software matches the SF_COD software; it is kept
        /// across postbacks, so a reload after a save uses the same class filter.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidProviderSecurityObject;
        /// <summary>
        /// Its raw string is passed unchanged to the data layer's Save call as the selected ids.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidSOIds;

        protected System.Web.UI.WebControls.Literal litDescGroup;
        protected System.Web.UI.HtmlControls.HtmlGenericControl litVlGroup;
        /// <summary>
        /// Receives the generated tree on each load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivTreeView;

        protected System.Web.UI.WebControls.Button btnUpdate;
        protected System.Web.UI.WebControls.Button btnCancel;

        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
        #endregion
        //***********************************
        //LOAD THE CONTEXT OBJECTS
        //***********************************
        #region ContextObjects
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the context profile to the default profile type this page uses.
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        #endregion
        //***********************************
        //VARIABLES
        //***********************************
        #region Variables

        String gSoftware;

        #endregion
        //***********************************
        //LOAD PAGE
        //***********************************
        #region LoadPage
        private void Interface_LoadPage()
        {
            try
            {
                //INDICARA QUE DEVERA CARREGAR O CONTROLE DO WEBMANAGEMENT
                base.HasMaskedInput = true;
                // Both flags are set before LoadHeader runs.
                base.HasTreeView = true;
                base.LoadHeader();

                // Read on every request, postbacks included, so the cancel redirect can pass it
                // on.
                if (!String.IsNullOrEmpty(Request.QueryString["Software"]))
                {
                    gSoftware = Request.QueryString["Software"];
                }

                //***********************************
                //CHECK IF IS NOT POSTBACK
                //***********************************
                if (!Page.IsPostBack)
                {
                    //SE FOR SOFTWARE SF_COD, SETA O PROVIDERSECURITYOBJECT
                    if (!String.IsNullOrEmpty(gSoftware) && gSoftware.Contains(Softwares.Software_SF_COD.ToString()))
                    {
                        // Runs only on the first request; the hidden field keeps the value for
                        // later postbacks.
                        hidProviderSecurityObject.Value = Convert.ToString(1600);
                    }

                    //GET THE HIDDENS
                    hidProviderConditionName.Value = HttpContext.Current.Request.QueryString["ProviderCondName"];
                    litVlGroup.InnerText = hidProviderConditionName.Value;
                    hidProviderConditionId.Value = HttpContext.Current.Request.QueryString["ProviderCondId"];

                    //LOAD THE DATA
                    LoadSecurityObjectsXProviderConditions();
                    
                }
            }
            catch (Exception exc)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(exc.Message, JavaScriptAlertType.js_error);
            }
        }

        #endregion

            
        #region LoadData
        private void LoadSecurityObjectsXProviderConditions()
        {
            // Assigned but not read later in this method.
            String lErrorMessage = String.Empty;

             try
            {
                OperationResult lResult;
                //***********************************
                // LOAD THE CONDITION
                //***********************************
                DataFieldCollection dfc = new DataFieldCollection();
                // Filters the rows to the current provider condition.
                dfc.Add(DataObjectsTd.SecurityObjectsXProviderCondTd._PC_ID, hidProviderConditionId.Value.DBToDecimal());
                // "1600" selects VISIBILITY-class objects; any other value, including empty,
                // selects OPERATION-class objects.
                if (hidProviderSecurityObject.Value.Equals(Convert.ToString(1600)))
                {
                    dfc.Add(TableDefinitions.SecurityObjectsTd._SO_CLASS, SecurityObject.SO_CLASS.VISIBILITY);

                    
                }
                else
                {
                    dfc.Add(TableDefinitions.SecurityObjectsTd._SO_CLASS, SecurityObject.SO_CLASS.OPERATION);
                }
                //CALL METHOD TO GET DATA 
                lResult = CYREVIA.Mercury.DataObjects.DataObjects.SecurityObjectsXProviderCond.List(LocalInstance.ConnectionInfo, dfc);
                //***********************************
                //CHECK RESULTS
                //***********************************
                if (lResult.IsValid)
                {
                    // Starts the recursion at parent id 0, so rows whose parent column is 0 become
                    // the top-level items.
                    HtmlGenericControl _divPai = GetTreeViewSO((DataTable)lResult.ReturnObject, 0);

                    // A null result means no row had parent 0, and nothing is added to the
                    // container.
                    if (_divPai != null)
                    {
                        DivTreeView.Controls.Add(_divPai);  
                    }
                }
                else
                { 
                    //SE VIER ALGUMA MENSAGEM DE ERRO DO BANCO DE DADOS, MOSTRA AO USUARIO
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(lResult.GetErrorMessages(),JavaScriptAlertType.js_error);
                }
            }
            catch (Exception exc)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(exc.Message, JavaScriptAlertType.js_error);
            }
        }
        #endregion
        //***********************************
        //MONTA A ARVORE DO ÍCONE
        //***********************************
        #region "GetTreeView"

        /*MONTE UM LI E UM UL, QUANDO NIVEL DA ARVORE TIVER 0, É UMA LI NORMAL,
         * PEGUE A UL DO PAI OU AVO, O AVO ELE PEGA A DIV Q RODAR A ARVORE
         */
        private HtmlGenericControl GetTreeViewSO(DataTable pData, decimal pParent)
        {
            // Stays null when the parent has no children, which tells the caller that no sub-list
            // exists.
            HtmlGenericControl _ul = null;
            try
            {
                HtmlGenericControl lLi;
                HtmlGenericControl lSpan;

                // Builds a filter such as "<parent column> = 12" for pParent 12, returning only
                // the direct children of that node.
                DataRow[] drPai = pData.Select(TableDefinitions.SecurityObjectsTd._SO_PARENT.Name + " = " + pParent.ToString());
                // The list is created only when children exist; with no rows the loop below does
                // not run, so the null list is never used.
                if(drPai.Length > 0)
                    _ul = new HtmlGenericControl("ul"); /*ul(lista não ordenada, com as clas viradas*/

                  


                foreach (DataRow rowFilho in drPai)
                {
                    //li(lista normal)
                    lLi = new HtmlGenericControl("li");
                    //span para poder trocar o background
                    lSpan = new HtmlGenericControl("span");
                    // Gives each span a class from its type value, so a row with type 3 gets class
                    // "Type3" for its background.
                    lSpan.Attributes.Add("class", "Type" + rowFilho[TableDefinitions.SecurityObjectsTd._SO_TYPE.Name].ToString());
                    //pega a descrição
                    lSpan.InnerHtml = rowFilho[TableDefinitions.SecurityObjectsTd._SO_DESC.Name].ToString();
                    lLi.Controls.Add(lSpan);

                    // Top-level rows (parent 0) get the column header label; every deeper row gets
                    // the permission checkbox, with its own id and its parent id.
                    if(pParent > 0) //Se não for o pai adiciona os checkbox
                        GetTreeViewCheckBox(rowFilho[DataObjectsTd.SecurityObjectsXProviderCondTd._SOPC_PERMISSION.Name].ToString(), lLi, rowFilho[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal(), rowFilho[TableDefinitions.SecurityObjectsTd._SO_PARENT.Name].DBToDecimal());
                    else//Se for o pai adiciona uma legenda para os checkbox
                        GetTreeViewHeader(lLi);
                    
                    /*Verifico se o sub-nó tem um filho, se tiver retorno, caso contrario retorna null*/
                    lSpan = GetTreeViewSO(pData, rowFilho[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal());
                    // The span variable is reused here to hold the child list, if there is one.
                    if (lSpan != null)
                    {
                        lLi.Controls.Add(lSpan);
                    }

                    // Each row's item is added only after its whole subtree has been built.
                    _ul.Controls.Add(lLi);
                }
                    
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return _ul;
        }
        private void GetTreeViewCheckBox(String pPermission, HtmlGenericControl pLI, Decimal pSOID, Decimal pSOIDParent) {
            // One entry gives one checkbox per node; its index also picks which character of the
            // permission string sets it.
            string[] lSecurityObject = { "VIS" };
            HtmlInputCheckBox lCheckBox;


            try
            {
                //***********************************
                //CHECK AND SHOW THE CONTROLS
                //***********************************
                for (int i = 0; i < lSecurityObject.Length; i++)
                {
                    //***********************************
                    //CREATE THE CHECKTOBOX
                    //***********************************
                    lCheckBox = new HtmlInputCheckBox();
                    // Fixed 80px width lines the checkbox up under the 80px header label.
                    lCheckBox.Style.Add("width", "80px");
                    lCheckBox.Style.Add("float", "none");
                    lCheckBox.Style.Add("border-bottom", "none");
                    lCheckBox.Style.Add("border-left", "none");
                    lCheckBox.Style.Add("border-top", "none");
                    lCheckBox.Style.Add("border-right", "none");

                    //***********************************
                    //PUT THE ATTRIBUTES
                    //***********************************
                    lCheckBox.Attributes.Add("class", lSecurityObject[i]);
                    // For node 15 under parent 3 this gives myname "VIS_15" and fathername
                    // "VIS_3", so a child's fathername equals its parent's myname.
                    lCheckBox.Attributes.Add("myname", lSecurityObject[i] + "_" + pSOID.ToString());
                    lCheckBox.Attributes.Add("fathername", lSecurityObject[i] + "_" + pSOIDParent.ToString());
                    lCheckBox.Attributes.Add("onclick", "ControlCheck(this);");
                    //***********************************
                    //CHECK WHICH CHECKBOX TO SET
                    //***********************************
                    if (i < pPermission.Length && pPermission.Substring(i, 1).ToString() == "1")
                    {
                        lCheckBox.Checked = true;
                    }
                    // Checkboxes come after the description span in the item and before any child
                    // list.
                    pLI.Controls.Add(lCheckBox);
                }
            }
            catch(Exception exp)
            {
                throw exp;
            }
        }

        //adiciona a legenda das colunas quando for pai
        private void GetTreeViewHeader(HtmlGenericControl pLI)
        {
            // One header label per checkbox column; this array has as many entries as the one in
            // GetTreeViewCheckBox, so labels and checkboxes line up.
            string[] lSecurityObject = { "DS_COLUMN_VIEW" };
            HtmlGenericControl lHelp;


            try
            {
                //***********************************
                //CHECK AND SHOW THE CONTROLS
                //***********************************
                for (int i = 0; i < lSecurityObject.Length; i++)
                {
                    //***********************************
                    //CREATE THE LABEL
                    //***********************************
                    lHelp = new HtmlGenericControl("label");
                    // The text comes from the page's local resource under this key; a missing key
                    // gives null, ToString then throws, and the caller's catch shows the error as
                    // an alert.
                    lHelp.InnerHtml = GetLocalResourceObject(lSecurityObject[i]).ToString();
                    // Same 80px width as the checkboxes so the header sits over their column.
                    lHelp.Style.Add("width", "80px");
                    lHelp.Style.Add("margin-right", "0");
                    lHelp.Style.Add("margin-left", "0");
                    lHelp.Style.Add("text-align", "center");
                    lHelp.Style.Add("font-weight", "bold");

                    pLI.Controls.Add(lHelp);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            
        }
        #endregion


        #region SaveRegister
        /// <summary>
        /// Save register
        /// </summary>
        private void Interface_SaveRegister()
        {
            try
            {                
                OperationResult lResult;
                DataFieldCollection dfc = new DataFieldCollection();

                // An empty id list is saved as well, so the last permissions can be revoked.
                if (hidSOIds.Value != null)
                {
                    // The condition id comes from the hidden field set on the first request, not
                    // from the current query string.
                    dfc.Add(DataObjectsTd.SecurityObjectsXProviderCondTd._PC_ID, hidProviderConditionId.Value.DBToDecimal());

                    // The data layer receives the condition id and the raw id string together; the
                    // stored permissions for the condition come from that string.
                    lResult = CYREVIA.Mercury.DataObjects.DataObjects.SecurityObjectsXProviderCond.Save(LocalInstance.ConnectionInfo, dfc, hidSOIds.Value);
                    if (lResult.IsValid)
                    {
                        ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(lResult.GetOperationMessages(),JavaScriptAlertType.js_info);
                        // The tree is otherwise built only on the first request, so it is rebuilt
                        // here to show the saved state.
                        LoadSecurityObjectsXProviderConditions();
                    }
                    else
                    {
                        ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(lResult.GetErrorMessages(),JavaScriptAlertType.js_error);
                    }
                }
            }
            catch (Exception exc)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(exc.Message,JavaScriptAlertType.js_error);
            }
        }
        #endregion


        #region LoadEvents

        //***********************************
        //LOAD EVENTS
        //***********************************
        protected void Page_Load(object sender, EventArgs e)
        {
            //JÁ CARREGA A PÁGINA
            Interface_LoadPage();
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Saving runs only from this button's postback; page load on a postback skips loading
            // data.
            Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                string lUrl;
                // Passes the software value from this request's query string as "gSoftware"; if
                // none was given, null concatenates as an empty string.
                lUrl = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?gSoftware=" + gSoftware;
                Response.Redirect(lUrl);
            }
            catch (Exception exp)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(exp.Message, JavaScriptAlertType.js_error);
            }
        }
        #endregion

        
    }
}
