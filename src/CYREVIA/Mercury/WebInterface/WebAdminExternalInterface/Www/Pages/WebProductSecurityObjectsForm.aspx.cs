/*
 * Manages the links between one web product, identified by WPD_ID in the query string, and
 * security objects: a paged grid lists them, a small form adds or edits one link, and grid rows
 * can be deleted. Interface_LoadWpdSecurityObject(pPage) fills grdObject and the Wuc_Paginacao1
 * pager, which calls back through IPaging.PopulateSource when the user changes page. State shared
 * between postbacks sits in hidden fields: hidSoWpdId holds the link being edited, hidSoObjectId
 * and txtSecurityObject hold the chosen object, and hidWebProductId holds the product id for the
 * back button. Button visibility switches between insert mode (Insert and Back) and edit mode
 * (Update and Cancel). Both Insert and Update run the same save routine.
 */
using System;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebProductSecurityObjectsForm : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region Members
        /// <summary>
        /// Reloads using the page the pager currently holds, so the list stays on that page after a
        /// save or delete.
        /// </summary>
        private void Interface_LoadWpdSecurityObject()
        {
            this.Interface_LoadWpdSecurityObject(Wuc_Paginacao1.atualpage);
        }
        /// <summary>
        /// The query-string id is copied into hidWebProductId only when present, but the list
        /// filter always converts the query-string value with DBToDecimal. The page size comes from
        /// the validated settings, converted to int.
        /// </summary>
        private void Interface_LoadWpdSecurityObject(int pPage)
        {
            CYREVIA.Mercury.DataObjects.OperationResult result = new DataObjects.OperationResult();
            CYREVIA.Framework.DataBase.Data soData;
            DataObjects.DataFieldCollection dfc = new DataObjects.DataFieldCollection();

            // Adiciona os Filtros que vieram da Query String 
            if (Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name] != null)
                hidWebProductId.Value = Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].ToString();

            // Pesquisa os registros da tabela SecurityObjectsXWebProducts
            dfc.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._WPD_ID,
                Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].DBToDecimal());
            // On success, ReturnObject holds a Data object carrying both the rows to bind and the
            // paging state passed to the pager.
            result = DataObjects.SecurityObjectsXWebProducts.List(LocalInstance.ConnectionInfo, dfc,
                pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                soData = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                grdObject.DataSource = soData.dataTable;
                grdObject.DataBind();
                Wuc_Paginacao1.Paging(soData.paging);

                // Muda o botão Salvar para Visível  e o Cancelar para não Visível
                btnInsert.Visible = true;
                // A successful reload also puts the buttons back in insert mode. On failure only
                // the error alert is shown and the buttons are left untouched.
                btnBack.Visible = true;
                btnUpate.Visible = false;
                btnCancel.Visible = false;
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
            }
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// On every request the popup and page scripts, grid flag, header and onload call are
        /// registered. The search button setup and the first listing happen only on the first GET.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                MasterPage.AddJavaScript("Pages/WebProduct/SecurityObjectsXWebProducts.js");
                this.HasGrid = true;
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                if (!Page.IsPostBack)
                {
                    this.imgSecurityObjectSearch.ImageUrl = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
                    // The popup receives the client ids of hidSoObjectId and txtSecurityObject as
                    // its ParentFieldId and ParentFieldText query parameters.
                    this.imgSecurityObjectSearch.OnClientClick = "popUpSearchList('SecurityObjectsSearchPopUp.aspx"
                        + "?ParentFieldId=" + hidSoObjectId.ClientID
                        + "&ParentFieldText=" + txtSecurityObject.ClientID
                        + "','SecurityObjectsSearchPopUp');";
                    this.Interface_LoadWpdSecurityObject();
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, 0);
            }
        }

        /// <summary>
        /// Returns the form to insert mode. Clearing hidSoWpdId matters because the save routine
        /// adds SOWPD_ID only when that field is non-empty.
        /// </summary>
        private void Interface_ClearFields()
        {
            hidSoWpdId.Value = string.Empty;
            hidSoObjectId.Value = string.Empty;
            txtSecurityObject.Text = string.Empty;

            // Muda o botão Salvar para Visível  e o Cancelar para não Visível
            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        /// <summary>
        /// The only difference between an insert and an update sent from this page is whether
        /// SOWPD_ID is present. The product id comes from the query string, the object id from
        /// hidSoObjectId, and the status is always "A".
        /// </summary>
        private void Interface_SaveRegister()
        {
            CYREVIA.Mercury.DataObjects.OperationResult result = new DataObjects.OperationResult();
            System.Globalization.CultureInfo myCultureInfo =
                new System.Globalization.CultureInfo(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
                .LocalInstance.ValidatedSettings.UICulture);
            CYREVIA.Mercury.DataObjects.DataFieldCollection myDataFieldCollection = new DataObjects.DataFieldCollection();

            try
            {
                // Popula as informaçoes para edicao
                if (!string.IsNullOrEmpty(hidSoWpdId.Value))
                    myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_ID,
                                      hidSoWpdId.Value.DBToDecimal());
                myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._WPD_ID,
                    Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].DBToDecimal());
                myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SO_OBJECTID,
                                          hidSoObjectId.Value.DBToDecimal());
                myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_STATUS,
                                          "A");
                myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_REGDATE,
                                          DateTime.Now);
                myDataFieldCollection.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_REGUSER,
                                          SessionUser.TruncName);
                result = DataObjects.SecurityObjectsXWebProducts.SaveRegister(myDataFieldCollection,
                LocalInstance.ConnectionInfo);
                // On success the form is cleared before the reload, so the grid is rebuilt with
                // the buttons in insert mode on the current page.
                if (result.IsValid)
                {
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), 1);
                    Interface_ClearFields();
                    Interface_LoadWpdSecurityObject();
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Uses the id saved in hidWebProductId during loading rather than re-reading the query
            // string.
            Response.Redirect("WebProductForm.aspx?RowEditId=" + hidWebProductId.Value);
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.Interface_ClearFields();
        }

        /// <summary>
        /// EditRow expects an argument shaped like "15;42;Reports", which fills hidSoWpdId with 15,
        /// hidSoObjectId with 42 and the text box with Reports.
        /// </summary>
        protected void grdObject_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // Verifica Command
            if (e.CommandName == "EditRow")
            {
                // Find row
                string[] soId = e.CommandArgument.ToString().Split(new[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
                // Empty pieces are dropped by the split, and any count other than three is
                // ignored. For example, "15;;Reports" or a name containing ';' leaves the form
                // unchanged.
                if (soId.Length == 3)
                {
                    // Obtem as informaçoes para edicao
                    hidSoWpdId.Value = soId[0].ToString();
                    hidSoObjectId.Value = soId[1].ToString();
                    txtSecurityObject.Text = soId[2].ToString();

                    // Muda o botão visão do botão salvar para editar e mudo o visiblie do botao Cancelar
                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;
                    txtSecurityObject.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                // DeleteRow expects a bare link id. The registration time and user are sent along
                // with it.
                DataObjects.OperationResult result = new DataObjects.OperationResult();
                DataObjects.DataFieldCollection myDFC = new DataObjects.DataFieldCollection();
                decimal auxDecimal;

                // Popula as informaçoes da exclusao
                if (decimal.TryParse(e.CommandArgument.ToString(), out auxDecimal))
                {
                    myDFC.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_ID, auxDecimal);
                    myDFC.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_REGDATE, DateTime.Now);
                    myDFC.Add(DataObjects.TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_REGUSER, SessionUser.TruncName);

                    // Deleta o Registro
                    result = DataObjects.SecurityObjectsXWebProducts.Delete(myDFC, LocalInstance.ConnectionInfo);
                }
                else
                {
                    // A non-decimal argument skips the delete and stores a REGISTER_NON_EXISTS
                    // exception on the result instead.
                    result.OperationException = new DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // Verifica o resultado da operaçao, limpa os campos e recarrega a pagina
                if (result.IsValid)
                {
                    // After a successful delete the form is reset, the current page is reloaded,
                    // and then the success alert is queued.
                    this.Interface_ClearFields();
                    Interface_LoadWpdSecurityObject();
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), 1);
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
        }
        /// <summary>
        /// Only data rows are touched. Each row's imbDelete button gets a client-side confirm, with
        /// the localized message placed inside single quotes as is.
        /// </summary>
        protected void grdObject_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton btnDelete
                    = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
                btnDelete.OnClientClick
                    = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
        #endregion

        #region Pager
        /// <summary>
        /// IPaging callback from the pager. The paging argument is not used, and the list reloads
        /// from Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadWpdSecurityObject(Wuc_Paginacao1.atualpage);
        }
        #endregion

    }
}
