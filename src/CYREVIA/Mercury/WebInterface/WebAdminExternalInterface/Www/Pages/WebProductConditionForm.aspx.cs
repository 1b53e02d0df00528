/*
 * Lists the conditions linked to one web product, whose id comes from the query string, and saves
 * their active or inactive state as a single batch. On the first GET, LoadWebProductCondition
 * queries that product's conditions and binds them to rpWebProductCondition.
 * rpWebProductCondition_OnItemDataBound then checks one of two radio buttons per row from the
 * status column. On save, Interface_SaveRegister reads each repeater item's hidden ids and radio
 * state into one field collection per row, sends the whole list in one SaveRegister call, and on
 * success redirects to WebProductForm.aspx. Both loading and saving read the product id from the
 * query string again, so every request must carry it.
 */
using System;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebProductConditionForm : BaseSeltefenPage
    {
        #region Interface Menthods

        /// <summary>
        /// Runs on every request, postbacks included. The back button, script include, header and
        /// the PageIni() onload call are registered each time. Only the first GET binds data,
        /// because rebinding on a postback would rebuild the repeater items before the save handler
        /// reads the posted radio choices. Any exception becomes a type-0 client alert instead of
        /// propagating.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                BackPageButton = btnBack;
                MasterPage.AddJavaScript("Pages/WebProduct/WebProductConditionForm.js");
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                if (!Page.IsPostBack)
                {
                    LoadWebProductCondition();
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, 0);
            }
        }

        /// <summary>
        /// The product id is taken from the query-string key named by WebProductTd._WPD_ID.Name and
        /// converted with DBToDecimal. The resulting one-field filter feeds the
        /// qGetWebProductConditionsXWebProduct query.
        /// </summary>
        private void LoadWebProductCondition()
        {
            System.Data.DataTable dtWpdCondition;
            DataObjects.DataFieldCollection DataFieldCollection = new DataObjects.DataFieldCollection();

            DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductTd._WPD_ID,
                Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].DBToDecimal());

            dtWpdCondition = DataObjects.Select.TableFrom(DataObjects.QueryDictionaries.WebAdminExternalInterfaces.
                WebProductConditionQd.qGetWebProductConditionsXWebProduct, DataFieldCollection, LocalInstance.ConnectionInfo);

            if (dtWpdCondition.Rows.Count > 0)
            {
                rpWebProductCondition.DataSource = dtWpdCondition;
                rpWebProductCondition.DataBind();
            }
            else
            {
                // With no rows the repeater is never bound, so the page shows only this localized
                // message and no condition list.
                MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
            }
        }

        private void Interface_SaveRegister()
        {
            // wpdcId is reassigned for every repeater item, so it only holds the current row's
            // condition id.
            decimal wpdId = 0, wpdcId = 0;
            DataObjects.DataFieldCollection DataFieldCollection;
            System.Collections.Generic.List<DataObjects.DataFieldCollection>
                ltDataFieldCollection = new System.Collections.Generic.List<DataObjects.DataFieldCollection>();

            DataObjects.OperationResult result = new DataObjects.OperationResult();
            try
            {
                wpdId = Request.QueryString[DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].DBToDecimal();

                // The repeater is found by id under fdsMainForm. If the lookup returns null, the
                // foreach throws, and the catch below turns that into an alert.
                System.Web.UI.WebControls.Repeater rp = (System.Web.UI.WebControls.Repeater)fdsMainForm.FindControl("rpWebProductCondition");
                foreach (System.Web.UI.WebControls.RepeaterItem item in rp.Items)
                {
                    DataFieldCollection = new DataObjects.DataFieldCollection();
                    System.Web.UI.WebControls.HiddenField hidwpdcId =
                        (System.Web.UI.WebControls.HiddenField)item.FindControl("hidWpdcId");
                    System.Web.UI.WebControls.HiddenField hidSeqNbr =
                        (System.Web.UI.WebControls.HiddenField)item.FindControl("hidWpdWpdcSeqNbr");
                    System.Web.UI.HtmlControls.HtmlInputRadioButton rdbS =
                        (System.Web.UI.HtmlControls.HtmlInputRadioButton)item.FindControl("rdbValueS");

                    // Each row's collection carries the product id, the condition id, an optional
                    // sequence number, the status, the registration time and the user.
                    wpdcId = hidwpdcId.Value.DBToDecimal();
                    DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd._WPD_ID, wpdId);
                    DataFieldCollection.Add(
                        DataObjects.TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID, wpdcId);
                    // The sequence number is added only when the row's condition-id hidden field
                    // is non-empty. With an empty id the collection has WPD_ID and WPDC_ID but no
                    // SEQNBR.
                    if (hidwpdcId.Value != string.Empty)
                        DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd
                        ._WPDWPDC_SEQNBR, hidSeqNbr.Value.DBToDecimal());
                    // "A" when rdbValueS is checked, otherwise "I". For example, a row where
                    // rdbValueN is picked, or where neither radio is checked, is stored as "I".
                    if (rdbS.Checked)
                        DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd.
                            _WPDWPDC_STATUS, "A");
                    else
                        DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd.
                            _WPDWPDC_STATUS, "I");
                    DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd.
                        _WPDWPDC_REGDATE, DateTime.Now);
                    DataFieldCollection.Add(DataObjects.TableDefinitions.WebProductxWebProductConditionTd.
                        _WPDWPDC_REGUSER, SessionUser.TruncName);

                    ltDataFieldCollection.Add(DataFieldCollection);
                }

                // Every row goes to SaveRegister in one call, and the single result picks the
                // success branch or the error branch.
                result = DataObjects.WebProductxWebProductCondition.SaveRegister(ltDataFieldCollection,
                    LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    // The operation messages are queued as an alert, then the browser is
                    // redirected to WebProductForm.aspx with RowEditId set to the product id.
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), 1);
                    // Recarrega a página
                    Response.Redirect("WebProductForm.aspx" + "?RowEditId=" + wpdId);
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, 0);
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Runs once per bound repeater item and maps the stored status onto the two radio buttons.
        /// </summary>
        protected void rpWebProductCondition_OnItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            DataObjects.OperationResult result = new DataObjects.OperationResult();
            try
            {
                System.Data.DataRow row = ((System.Data.DataRowView)e.Item.DataItem).Row;
                System.Web.UI.HtmlControls.HtmlInputRadioButton rdbS =
                    (System.Web.UI.HtmlControls.HtmlInputRadioButton)e.Item.FindControl("rdbValueS");
                System.Web.UI.HtmlControls.HtmlInputRadioButton rdbN =
                    (System.Web.UI.HtmlControls.HtmlInputRadioButton)e.Item.FindControl("rdbValueN");

                // Only an exact "A" checks rdbValueS. Any other value, including a DBNull status
                // whose ToString gives an empty string, checks rdbValueN.
                if (row[DataObjects.TableDefinitions.WebProductxWebProductConditionTd
                    ._WPDWPDC_STATUS.Name].ToString() == "A")
                {
                    rdbS.Checked = true;
                }
                else
                {
                    rdbN.Checked = true;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion
    }
}
