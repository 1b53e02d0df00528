/*
 * Builds a group's permission editor as a nested HTML list and saves the checked permissions back.
 * On first load the group id is taken from the query string into a hidden field, the group's
 * security objects of class "WST" are read as one table, and GetTreeViewSo turns that table into
 * nested ul/li elements by recursing on the parent column. Top-level rows get a column label, and
 * deeper rows get a checkbox whose state comes from the stored permission string. On save, the
 * hidden field of selected objects is split into id and permission pairs, each pair is written
 * separately, and the tree is rebuilt for display.
 */
namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
    using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
    using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// Classe para manipulação das permissões ao sistema
    /// </summary>
    public class SeltefenAdminWschUserGroupPermissionsForm : BaseSeltefenPage, IRequiresSessionState
    {
        /// <summary>
        /// Holds the group id across postbacks, because the query string is only read on the first
        /// request.
        /// </summary>
        protected HtmlInputHidden hidGroupId;
        /// <summary>
        /// Filled on the client with pairs of object id and permission; the save code splits the
        /// list on commas and each pair on semicolons, e.g. "12;1111,15;0000".
        /// </summary>
        protected HtmlInputHidden hidSOIds;
        protected Literal litDescGroup;
        protected HtmlGenericControl litVlGroup;
        protected HtmlGenericControl DivTreeView;
        protected Button btnUpdate;
        protected Button btnCancel;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Gets set de perfil
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the context profile is not a
                // DefaultProfile.
                return (DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Gets aplicação atual
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #region [ Load Page ]

        /// <summary>
        /// Carrego o formulário base para suporte ao layout
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before the header is
                // loaded.
                this.HasMaskedInput = true;
                this.HasTreeView = true;
                this.HasJQueryAlert = true;

                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    // The tree is built only here on first load; on a postback it is rebuilt only
                    // by the save path after a non-empty save.
                    this.hidGroupId.Value = HttpContext.Current.Request.QueryString["GroupId"];
                    this.LoadSecurityObjects();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void LoadSecurityObjects()
        {
            try
            {
                // configura o dataFieldCollection para leitura dos objetos de segurança
                DataFieldCollection dataFields = new DataFieldCollection();
                // The list call is filtered by the group id held in the hidden field and by the
                // object class.
                dataFields.Add(DataObjectsTd.UserGroupTd._SG_GROUPID, this.hidGroupId.Value);
                dataFields.Add(DataObjectsTd.UserGroupTd._SO_CLASS, "WST");

                // obtem os objetos de segurança
                OperationResult operResult = DataObjects.UserGroup.ListSecurytObjects(LocalInstance.ConnectionInfo, dataFields);
                if (operResult.IsValid)
                {
                    // Passing 0 as the parent makes the rows whose parent column is 0 the top
                    // level of the tree.
                    HtmlGenericControl html = this.GetTreeViewSo((DataTable)operResult.ReturnObject, 0);
                    // A null result means no row has parent 0, so nothing is added.
                    if (html != null)
                    {
                        this.DivTreeView.Controls.Add(html);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Returns a ul holding one li per row whose parent equals pParent, each li nesting the ul
        /// for that row's own children, or null when there are no such rows, so leaves get no empty
        /// list. A cycle in the parent links would recurse without end.
        /// </summary>
        private HtmlGenericControl GetTreeViewSo(DataTable pData, decimal pParent)
        {
            HtmlGenericControl html = null;
            try
            {
                // obtem todos os nós com o nó pai passado
                DataRow[] drs = pData.Select(TableDefinitions.SecurityObjectsTd._SO_PARENT.Name + " = " + pParent.ToString(CultureInfo.InvariantCulture));

                if (drs.Length > 0)
                {
                    html = new HtmlGenericControl("ul");
                }

                // percorro todos os nós existente no nó atual
                foreach (DataRow dr in drs)
                {
                    // cria código novo do LI
                    HtmlGenericControl div;
                    HtmlGenericControl li = new HtmlGenericControl("li");

                    // escreve span do objeto de segurança
                    div = new HtmlGenericControl("span");
                    // The CSS class is built from the type column, e.g. type 3 gives "Type3".
                    div.Attributes.Add("class", "Type" + dr[TableDefinitions.SecurityObjectsTd._SO_TYPE.Name]);
                    div.InnerHtml = dr[TableDefinitions.SecurityObjectsTd._SO_DESC.Name].ToString();
                    li.Controls.Add(div);

                    // cria os CheckBox das permissões para os objetos de segurança
                    if (pParent > 0)
                    {
                        this.GetTreeViewCheckBox(dr[DataObjectsTd.UserGroupTd._SGD_PERMISSION.Name].ToString(), li, dr[DataObjectsTd.UserGroupTd._SO_OBJECTID.Name].DBToDecimal(), dr[DataObjectsTd.UserGroupTd._SO_PARENT.Name].DBToDecimal());
                    }
                    else
                    {
                        this.GetTreeViewHeader(li);
                    }

                    // obtem o código do proximo nó
                    div = this.GetTreeViewSo(pData, dr[TableDefinitions.SecurityObjectsTd._SO_OBJECTID.Name].DBToDecimal());
                    if (div != null)
                    {
                        li.Controls.Add(div);
                    }

                    if (html != null)
                    {
                        html.Controls.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return html;
        }

        /// <summary>
        /// Adds one checkbox per entry of link to the li; with the single entry "VIS" exactly one
        /// checkbox is added.
        /// </summary>
        private void GetTreeViewCheckBox(string pPermission, HtmlGenericControl pLi, decimal pSoid, decimal pSoidParent)
        {
            string[] link = new string[] { "VIS" };
            try
            {
                for (int i = 0; i < link.Length; i++)
                {
                    // cria um novo CheckBox
                    HtmlInputCheckBox chk = new HtmlInputCheckBox();
                    chk.Style.Add("width", "80px");
                    chk.Style.Add("float", "none");
                    chk.Style.Add("border-bottom", "none");
                    chk.Style.Add("border-left", "none");
                    chk.Style.Add("border-top", "none");
                    chk.Style.Add("border-right", "none");
                    chk.Attributes.Add("class", link[i]);
                    // For object 12 under parent 5 the attributes become myname "VIS_12" and
                    // fathername "VIS_5", tying each checkbox by value to its parent's checkbox
                    // for the client-side ControlCheck handler.
                    chk.Attributes.Add("myname", link[i] + "_" + pSoid.ToString(CultureInfo.InvariantCulture));
                    chk.Attributes.Add("fathername", link[i] + "_" + pSoidParent.ToString(CultureInfo.InvariantCulture));
                    chk.Attributes.Add("onclick", "ControlCheck(this);");

                    // An empty permission string leaves the box unchecked, since the length test
                    // fails for i = 0.
                    if (i < pPermission.Length)
                    {
                        // Only a four-character block of all ones checks the box, e.g. "1111" is
                        // checked while "0000" or "1011" is not.
                        if (pPermission.Substring(i, 4) == "1111")
                        {
                            chk.Checked = true;
                        }
                    }

                    pLi.Controls.Add(chk);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds the bold column captions shown on the top-level rows, taking the caption text from
        /// the page's local resources.
        /// </summary>
        private void GetTreeViewHeader(HtmlGenericControl pLi)
        {
            string[] link = new string[] { "DS_COLUMN_VIEW"};
            try
            {
                // Select is deferred, so the labels are created only while the foreach below
                // enumerates them.
                IEnumerable<HtmlGenericControl> htmlControl = link.Select(t =>
                {
                    HtmlGenericControl lbl;
                    lbl = new HtmlGenericControl("label");
                    lbl.InnerHtml = this.GetLocalResourceObject(t).ToString();
                    return lbl;
                });

                foreach (HtmlGenericControl control in htmlControl)
                {
                    control.Style.Add("width", "80px");
                    control.Style.Add("margin-right", "0");
                    control.Style.Add("margin-left", "0");
                    control.Style.Add("text-align", "center");
                    control.Style.Add("font-weight", "bold");
                    pLi.Controls.Add(control);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region [ Save Register]

        /// <summary>
        /// Salva as permissões do grupo
        /// </summary>
        private void Interface_SaveRegister()
        {
            // Stays null until the first save result is assigned.
            OperationResult operResult = null;
            try
            {
                // configura o objeto para gravar 
                DataFieldCollection dataFields = new DataFieldCollection();

                // se existir algo a ser gravado
                if (!string.IsNullOrEmpty(this.hidSOIds.Value))
                {
                    // percorre todos os objetos de segurança selecionados
                    string[] rows = this.hidSOIds.Value.Split(',');
                    foreach (string row in rows)
                    {
                        // One collection is reused for every row, so it must be cleared before
                        // each row's fields are added.
                        dataFields.Clear();

                        // copia os dados da linha 
                        string[] items = row.Split(';');
                        // Each row is expected to hold at least two parts, object id first and
                        // permission second.
                        string soId = items[0];
                        string permissao = items[1];

                        // configura o datafieldcollection para ser gravado
                        dataFields.Add(DataObjectsTd.UserGroupTd._SG_GROUPID, this.hidGroupId.Value.DBToDecimal());
                        // Every saved row carries the current time, the session user's name and
                        // status "A".
                        dataFields.Add(DataObjectsTd.UserGroupTd._SG_REGDATE, DateTime.Now);
                        dataFields.Add(DataObjectsTd.UserGroupTd._SG_REGUSER, this.SessionUser.Name);
                        dataFields.Add(DataObjectsTd.UserGroupTd._SG_STATUS, "A");
                        dataFields.Add(DataObjectsTd.UserGroupTd._SO_OBJECTID, soId);
                        dataFields.Add(DataObjectsTd.UserGroupTd._SGD_PERMISSION, permissao);

                        // salva as permiões
                        OperationResult saveResult = DataObjects.UserGroup.SavePermissions(LocalInstance.ConnectionInfo, dataFields);
                        // Once a failed result is stored, later results no longer replace it, so
                        // the error shown belongs to the first failure.
                        if (operResult == null || operResult.IsValid) operResult = saveResult;
                    }

                    // operResult keeps the first failed save, or the last one when every save
                    // succeeds.
                    if (operResult != null && operResult.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        // The tree is rebuilt on both outcomes because the controls added on the
                        // first request are not recreated on a postback.
                        this.LoadSecurityObjects();
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(operResult.GetErrorMessages());
                        this.LoadSecurityObjects();
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region [ WebForm ]

        /// <summary>
        /// Carrega página
        /// </summary>
        /// <param name="sender">Parâmetro padrão</param>
        /// <param name="e">Parâmetro padrão</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request; only the first request reads the group id and builds the
            // tree.
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Botão de salvar as permissões ao grupo de acesso
        /// </summary>
        /// <param name="sender">Parâmetro padrão</param>
        /// <param name="e">Parâmetro padrão</param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // The save uses whatever the client wrote into the hidden field before the postback.
            this.Interface_SaveRegister();
        }

        /// <summary>
        /// Botão de cancelar
        /// </summary>
        /// <param name="sender">Parâmetro padrão</param>
        /// <param name="e">Parâmetro padrão</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The list page path is appended to the master page's base URL, so that URL is
                // expected to end with a slash.
                string baseUrl = this.MasterPage.BaseURL;
                baseUrl += "Seltefen/Admin/WSCH/UsersGroupsList.aspx";
                this.Response.Redirect(baseUrl);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion
    }
}
