/*
 * Shows and saves a group's permissions over a tree of security objects. On the first request, the
 * group id from the query string goes into a hidden field and the objects of class WST are listed
 * for that group. GetTreeViewSo turns the flat result table into nested ul/li elements by
 * recursing on each row's parent id, starting from parent 0. Top-level items get a header label
 * and deeper items get permission checkboxes. Saving reads hidSOIds as comma-separated
 * "id;permission" pairs, saves each pair in its own data call, then alerts the outcome and builds
 * the tree again.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschUserGroupPermissionsForm : BaseSeltefenPage
    {
        #region "EVENTOS DO FORM"

        /// <summary>
        /// Carrega a interface.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                this.HasTreeView = true;
                this.HasJQueryAlert = true;
                this.LoadHeader();

                if (!IsPostBack)
                {
                    // The id goes into a hidden field so it is posted back with the form; the save
                    // reads it from there rather than from the query string.
                    hidGroupId.Value = HttpContext.Current.Request.QueryString["GroupId"];
                    this.LoadSecurityObjects();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion EVENTOS DO FORM




        #region ROTINAS DO FORM

        /// <summary>
        /// Carrega a lista de objetos de segurança.
        /// </summary>
        private void LoadSecurityObjects()
        {
            try
            {
                // The listed rows carry this group's SGD_PERMISSION value for each object, which
                // GetTreeViewCheckBox reads to set each box.
                DataFieldCollection objFields = new DataFieldCollection()
                {
	                 {DataObjectsTd.UserGroupTd._SG_GROUPID, hidGroupId.Value},
                     {DataObjectsTd.UserGroupTd._SO_CLASS, "WST"}
                };

                OperationResult objResult = DataObjects.UserGroup.ListSecurytObjects(LocalInstance.ConnectionInfo, objFields);

                if (objResult.IsValid)
                {
                    // Starting from parent 0 builds the whole tree. A null result means no row has
                    // parent 0, and nothing is added to the page.
                    HtmlGenericControl objTreeView = this.GetTreeViewSo((DataTable)objResult.ReturnObject, 0);
                    if (objTreeView != null) DivTreeView.Controls.Add(objTreeView);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(objResult));
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Monta a TreeView de objetos de segurança
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="pParent"></param>
        /// <returns></returns>
        private HtmlGenericControl GetTreeViewSo(DataTable pData, decimal pParent)
        {
            HtmlGenericControl objReturn = null;

            try
            {
                /*Caso eu tenha alguns SO para esse parent ele cria uma lista*/
                DataRow[] objDataRow = pData.Select(TableDefinitions.SecurityObjectsTd._SO_PARENT.Name + " = " + pParent.ToString(CultureInfo.InvariantCulture));
                // The ul is created only when rows match, so leaves get no empty list and callers
                // can test the result for null.
                if (objDataRow.Length > 0)
                    objReturn = new HtmlGenericControl("ul");

                foreach (System.Data.DataRow objRow in objDataRow)
                {
                    var li = new HtmlGenericControl("li");

                    /*SPAN que irá colcoar a imagem de acordo com o tipo de objeto*/
	                var span = new HtmlGenericControl("span");
                    // The class is "Type" followed by the row's SO_TYPE value; for example, type 3
                    // gives class Type3.
                    span.Attributes.Add("class","Type" + objRow[TableDefinitions.SecurityObjectsTd._SO_TYPE.Name].ToString());
                    span.InnerHtml = objRow[TableDefinitions.SecurityObjectsTd._SO_DESC.Name].ToString();
                    // Items directly under parent 0 get the column header, and every deeper item
                    // gets the permission checkboxes.
                    li.Controls.Add(span);

                    /*Caso eu tenha filhos monto checkBox*/
                    if (pParent > 0)
                        this.GetTreeViewCheckBox(objRow[DataObjectsTd.UserGroupTd._SGD_PERMISSION.Name].ToString(), li, objRow[DataObjectsTd.UserGroupTd._SO_OBJECTID.Name].DBToDecimal(), objRow[DataObjectsTd.UserGroupTd._SO_PARENT.Name].DBToDecimal());
                    /*Sen nao monto header*/
                    else
                        this.GetTreeViewHeader(li);
                        
                    // Recurses with this row's id as the next parent. The span variable is reused
                    // to hold the returned ul, which is null for a leaf and then not added.
                    span = this.GetTreeViewSo(pData, objRow[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal());
                    if (span != null) li.Controls.Add(span);

                    // objReturn is always set when this loop runs, because the loop only iterates
                    // when rows matched.
                    if (objReturn != null) objReturn.Controls.Add(li);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objReturn;
        }

        //Monta as checkBox de permissão do objeto
        private void GetTreeViewCheckBox(String pPermission, HtmlGenericControl pLi, decimal pSoid, decimal pSoidParent)
        {
            // Each entry yields one checkbox. The index i selects both the checkbox class and the
            // four characters read from the permission string.
            String[] permissionArray = { "VIS" };

            try
            {
                for (int i = 0; i < permissionArray.Length; i++)
                {
                    HtmlInputCheckBox checkBox = new HtmlInputCheckBox();
                    checkBox.Style.Add("width", "80px");
                    checkBox.Style.Add("float", "none");
                    checkBox.Style.Add("border-bottom", "none");
                    checkBox.Style.Add("border-left", "none");
                    checkBox.Style.Add("border-top", "none");
                    checkBox.Style.Add("border-right", "none");
                    checkBox.Attributes.Add("class", permissionArray[i]);
                    // For object 12 under parent 3, these attributes are VIS_12 and VIS_3. They
                    // give the onclick handler the names of this box and of its parent's box.
                    checkBox.Attributes.Add("myname", permissionArray[i] + "_" + pSoid.ToString(CultureInfo.InvariantCulture));
                    checkBox.Attributes.Add("fathername", permissionArray[i] + "_" + pSoidParent.ToString(CultureInfo.InvariantCulture));
                    checkBox.Attributes.Add("onclick", "ControlCheck(this);");

                    // The box is checked only when the four characters starting at i are 1111. An
                    // empty permission string, which a DBNull value also gives, leaves it
                    // unchecked.
                    if (i < pPermission.Length)
                        if (pPermission.Substring(i, 4) == "1111") checkBox.Checked = true;
                    
                    pLi.Controls.Add(checkBox);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Monta o HEADER dos checkboxs que controlam o acesso do usuario ao objeto
        private void GetTreeViewHeader(HtmlGenericControl pLi)
        {
            // There is one header label per permission column, matching permissionArray in
            // GetTreeViewCheckBox.
            String[] headerArray = { "DS_COLUMN_VIEW" };

            try
            {
                foreach (String IdLabel in headerArray)
                {
                    HtmlGenericControl li = new HtmlGenericControl("label");
                    // The label text is looked up by key in the page's local resources.
                    li.InnerHtml = GetLocalResourceObject(IdLabel).ToString();
                    li.Style.Add("width", "80px");
                    li.Style.Add("margin-right", "0");
                    li.Style.Add("margin-left", "0");
                    li.Style.Add("text-align","center");
                    li.Style.Add("font-weight","bold");
                    
                    pLi.Controls.Add(li);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion ROTINAS DO FORM



        #region "FUNÇÕES"

        /// <summary>
        /// Salva as permissões do grupo.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult objResult = null;

            try
            {
                var objFields = new DataFieldCollection();

                // An empty hidden field means there is nothing to save: no data call, no alert,
                // and no tree reload.
                if (!string.IsNullOrEmpty(hidSOIds.Value))
                {
                    foreach (String soData in hidSOIds.Value.Split(','))
                    {
                        // The same collection is reused for every object, so it is cleared before
                        // each object's fields are added.
                        objFields.Clear();

                        /*Tratando a string, pois contém SOID;Permissão*/
                        String[] arrayData = soData.Split(';');
                        // Each entry needs an id and a permission separated by ';'; for example,
                        // "12;1111" gives soId 12 and permission 1111. An entry without ';' makes
                        // arrayData[1] throw. The catch then alerts the message, and entries after
                        // it are not saved, while earlier ones already are.
                        String soId = arrayData[0];
                        String permission = arrayData[1];

                        objFields.Add(DataObjectsTd.UserGroupTd._SG_GROUPID, hidGroupId.Value.DBToDecimal());
                        objFields.Add(DataObjectsTd.UserGroupTd._SG_REGDATE, DateTime.Now);
                        objFields.Add(DataObjectsTd.UserGroupTd._SG_REGUSER, SessionUser.Name);
                        objFields.Add(DataObjectsTd.UserGroupTd._SG_STATUS, "A");
	                    objFields.Add(DataObjectsTd.UserGroupTd._SO_OBJECTID, soId);
                        objFields.Add(DataObjectsTd.UserGroupTd._SGD_PERMISSION, permission);

                        // Each object is saved in its own call. objResult keeps the first failed
                        // result, or the last one when every save succeeds.
                        OperationResult objSave = DataObjects.UserGroup.SavePermissions(LocalInstance.ConnectionInfo, objFields);
                        if (objResult == null || objResult.IsValid) objResult = objSave;
                    }

                    // Split always returns at least one entry, so objResult has been set by this
                    // point.
                    if (objResult != null && objResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert("Operação realizada com sucesso.", MessageType.Information);
                        // The tree is rebuilt in both branches because its controls are created at
                        // run time and are not restored on postback. Rebuilding also shows the
                        // permissions as now stored.
                        this.LoadSecurityObjects();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(objResult));
                        this.LoadSecurityObjects();
                    }
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void Page_Load(object sender,EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The groups list page address is built from the master page's base URL.
                String NewPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UsersGroupsList.aspx";
                Response.Redirect(NewPath);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion "FUNÇÕES"
    }
}
