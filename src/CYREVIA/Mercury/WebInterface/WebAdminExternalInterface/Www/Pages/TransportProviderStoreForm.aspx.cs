/*
 * Add and edit form for a transport provider store. On the first request a non-empty RowEditId
 * query value selects edit mode, which loads the store's description, provider and address and
 * enables the links to two schedule sub-pages. Otherwise the form opens empty for insertion.
 * hidRowEditId carries the id across postbacks, holding "0" for a new store. Saving sends the
 * fields and returns to the store list on success.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Profile;

using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TransportProviderStoreForm : BaseSeltefenPage
    {

        #region [ Private Variables ]
        /// <summary>
        /// Set only in LoadEditMode on the first request; because a new page instance handles each
        /// postback, later handlers read hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId = 0;
        #endregion

        #region [ Private Methods ]

        #region [ Interface_LoadPage - Método chamado ao abrir a tela ]
        private void Interface_LoadPage()
        {
            try
            {
                this.BackPageButton = btnBack;

                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                this.MasterPage.AddJavaScript("Pages/TransportProvider/TransportProviderStoreForm.js");

                base.HasValidation = true;

                base.LoadHeader();

                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    // The insert or edit decision and the loading of fields happen only on the
                    // first request.
                    LoadEditMode();
                }

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region [ LoadEditMode - ]
        /// <summary>
        /// CARREGA NO MODO DE INCLUSÃO OU EDIÇÃO
        /// </summary>
        private void LoadEditMode()
        {
            imgTranspProviderSearch.ImageUrl = @"~/Skin/" + MasterPage.SkinFolder + @"/Img/ico_lista.gif";

            // The popup receives the client ids of the hidden provider id field and the provider
            // text box so it can fill both with the chosen provider.
            imgTranspProviderSearch.OnClientClick = @"popUpSearchList('TransportProviderSearchPopUp.aspx" +

                                                @"?ParentFieldId=" + hidTranspProviderId.ClientID +

                                                @"&ParentFieldText=" + txtTranspProvider.ClientID + "','TransportProviderSearchPopUp');";


            bool isEditScreen;

            // For example, ?RowEditId=15 sets gRowEditId to 15 and hidRowEditId to "15"; a missing
            // or empty value gives insert mode.
            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                isEditScreen = true;
                gRowEditId = Request.QueryString["RowEditId"].ToString().DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                isEditScreen = false;
                // "0" marks insert mode; Interface_SaveRegister adds TPS_ID only when this value
                // is greater than zero.
                hidRowEditId.Value = "0";
            }

            if (isEditScreen)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        #endregion

        #region [ PrepareToInsert - Método chamado para preparar a tela para inclusão ]
        private void PrepareToInsert()
        {
            // In insert mode there is no store id yet to pass to the sub-pages, so both links are
            // disabled.
            lnkDefaultCalendar.Enabled = false;
            lnkPeriodsExceptions.Enabled = false;

            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDescription.Text = string.Empty;
            hidTranspProviderId.Value = string.Empty;
            txtTranspProvider.Text = string.Empty;
            txtAddress.Text = string.Empty;
        }
        #endregion

        #region [ PrepareToUpdate - Método chamado para preparar a tela para alteração ]
        private void PrepareToUpdate()
        {
            OperationResult l_result;
            DataTable l_dtResult;
            DataFieldCollection filters = new DataFieldCollection();

            lnkDefaultCalendar.Enabled = true;
            lnkPeriodsExceptions.Enabled = true;

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Filters by the edited id and uses only the first returned row.
            filters.Add(TranspProviderStoreTd._TPS_ID, gRowEditId);
            l_result = TranspProviderStore.List(LocalInstance.ConnectionInfo, filters);
            if (l_result.IsValid)
            {
                l_dtResult = (DataTable)l_result.ReturnObject;
                if (l_dtResult.Rows.Count > 0)
                {
                    txtDescription.Text = l_dtResult.Rows[0][TranspProviderStoreTd._TPS_DESC.Name].ToString();
                    // The store list result also carries the provider's TP_ID and TP_DESC columns,
                    // which fill the hidden id and the provider text.
                    hidTranspProviderId.Value = l_dtResult.Rows[0][TransportProvidersTd._TP_ID.Name].ToString();
                    txtTranspProvider.Text = l_dtResult.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
                    txtAddress.Text = l_dtResult.Rows[0][TranspProviderStoreTd._TPS_ADDRESS.Name].ToString();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(l_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }

        }
        #endregion

        #region [ Interface_SaveRegister - Salva um Registro ]
        private void Interface_SaveRegister()
        {
            OperationResult l_result;

            DataFieldCollection filters = new DataFieldCollection();

            // For example, "15" adds TPS_ID 15 to the saved fields, while "0" leaves TPS_ID out.
            if (hidRowEditId.Value.DBToDecimal() > 0)
                filters.Add(TranspProviderStoreTd._TPS_ID, hidRowEditId.Value.DBToDecimal());

            filters.Add(TranspProviderStoreTd._TPS_DESC, txtDescription.Text);

            // The provider id comes from the hidden field filled by the search popup or by
            // PrepareToUpdate.
            filters.Add(TranspProviderStoreTd._TP_ID, hidTranspProviderId.Value);

            filters.Add(TranspProviderStoreTd._TPS_ADDRESS, txtAddress.Text);


            // Each save writes status "A", whether the store was new or edited.
            filters.Add(TranspProviderStoreTd._TPS_STATUS, "A");

            filters.Add(TranspProviderStoreTd._TPS_REGDATE, DateTime.Now);
            filters.Add(TranspProviderStoreTd._TPS_REGUSER, SessionUser.TruncName);

            l_result = TranspProviderStore.SaveRegister(LocalInstance.ConnectionInfo, filters);
            if (l_result.IsValid)
            {
                this.MasterPage.JavaScriptAlert(l_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                // On success the page goes back to the store list; on failure it stays on the form
                // with the error messages.
                Response.Redirect(MasterPage.BaseURL + @"/Seltefen/TransportProvider/TransportProviderStoreList.aspx");
            }
            else
            {
                this.MasterPage.JavaScriptAlert(l_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }

        }
        #endregion

        #region [ Interface_LoadDdefaultCalendar -  Carregar Default Calendar  ]
        /// <summary>
        /// Opens the schedule time limits page for this store, passing hidRowEditId as TPS_ID,
        /// which that page reads from its query string.
        /// </summary>
        protected void Interface_LoadDefaultCalendar()
        {
            string linkURL;

            // Forms the link from BaseURL with no slash of its own, unlike the save redirect,
            // which adds "/Seltefen".
            linkURL = MasterPage.BaseURL + @"Seltefen/TransportProvider/TranspProviderStoreXScheduleTimeLimitsForm.aspx" + "?" + TranspProviderStoreTd._TPS_ID.Name + "=" + hidRowEditId.Value;

            Response.Redirect(linkURL);
        }
        #endregion

        #region [ Interface_LoadPeriodsExceptions -   Carregar Grid Of Period Exceptions  ]
        protected void Interface_LoadPeriodsExceptions()
        {
            string linkURL;

            // Builds the link to the schedule hours days page the same way, with hidRowEditId
            // passed as TPS_ID.
            linkURL = MasterPage.BaseURL + @"Seltefen/TransportProvider/TransportProviderStoreScheduleHoursDaysForm.aspx" + "?" + TranspProviderStoreTd._TPS_ID.Name + "=" + hidRowEditId.Value;

            Response.Redirect(linkURL);
        }
        #endregion

        #endregion

        #region [ Eventos da Página ]

        #region [ Page_Load ]
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        protected void lnkDefaultCalendar_Click(object sender, EventArgs e)
        {
            Interface_LoadDefaultCalendar();
        }

        protected void lnkPeriodsExceptions_Click(object sender, EventArgs e)
        {
            Interface_LoadPeriodsExceptions();
        }

        #region [ btnSave_Click ]
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        #endregion

        #region [ btnBack_Click ]
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Redirects relative to the current page's folder, unlike the save, which redirects
            // through BaseURL.
            Response.Redirect("TransportProviderStoreList.aspx");
        }
        #endregion
        #endregion

    }
}
