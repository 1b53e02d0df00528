/*
 * Lists the conditions linked to one web product, identified by the product id in the query
 * string, and lets the user mark each condition as active or inactive. On the first request, a
 * query result is bound to a repeater, and each bound row checks one of two radio buttons from its
 * stored status. On save, every repeater item becomes one field collection holding the product id,
 * condition id, optional sequence number, status and registration date and user. The whole list
 * goes to a single SaveRegister call, and on success the user is sent back to the product form for
 * the same product. Errors are caught and shown as JavaScript alerts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using static CYREVIA.Mercury.DataObjects.SerializableException;
using static CYREVIA.Mercury.DataObjects.Select;
using static CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces.WebProductConditionQd;
using static CYREVIA.Mercury.DataObjects.TableDefinitions.WebProductxWebProductConditionTd;
using static CYREVIA.Mercury.DataObjects.WebProductxWebProductCondition;
using System.Data;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class WebProductConditionForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Repeater rpWebProductCondition;
        protected Button btnSave;
        protected Button btnBack;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Gets the Profile property from the current context, and casts it to the DefaultProfile type.
        /// This allows type - safe access to the current profile
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        /// <summary>
        /// A typed System.Web.HttpApplication. The HttpApplication class defines the methods, properties, and
        /// events that are common to all application objects within an ASP.NET application, use this if you need
        /// to access the ASP.NET HttpApplication properties and methods in a typed manner
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        //***  Inicio da Região das Interfaces  ***
        private void Interface_LoadPage()
        {
            try
            {
                BackPageButton = btnBack;
                MasterPage.AddJavaScript("Pages/WebProduct/WebProductConditionForm.js");
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                // Binding happens only on the first request. On postback the repeater items come
                // back from view state, so rebinding here would overwrite the radio choices before
                // the save handler reads them.
                if (!Page.IsPostBack)
                {
                    LoadWebProductCondition();
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message);
            }
        }

        private void LoadWebProductCondition()
        {
            DataTable vdt;
            DataFieldCollection cols = new DataFieldCollection();
            // The product id is read from the query string under the key named by the product
            // table's id field.
            cols.Add(WebProductTd._WPD_ID, Request.QueryString[WebProductTd._WPD_ID.Name].DBToDecimal());
            vdt = TableFrom(qGetWebProductConditionsXWebProduct, cols, LocalInstance.ConnectionInfo);
            // With no rows the repeater stays unbound, so there is nothing to save, and an
            // information alert is shown instead.
            if (vdt.Rows.Count > 0)
            {
                rpWebProductCondition.DataSource = vdt;
                rpWebProductCondition.DataBind();
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (byte)MessagesType.Information);
            }
        }

        private void Interface_SaveRegister()
        {
            Decimal vProductId = 0;
            Decimal vConditionId = 0;
            DataFieldCollection cols;
            List<DataFieldCollection> vcols = new List<DataFieldCollection>();
            OperationResult vror = new OperationResult();
            try
            {
                vProductId = Request.QueryString[WebProductTd._WPD_ID.Name].DBToDecimal();
                Repeater rp = (Repeater)fdsMainForm.FindControl("rpWebProductCondition");

                // Builds one field collection per displayed condition, all sharing the same
                // product id. For example, three listed conditions give three collections in the
                // list sent to SaveRegister.
                foreach (RepeaterItem item in rp.Items)
                {
                    cols = new DataFieldCollection();
                    HiddenField hidWpdcID = (HiddenField)item.FindControl("hidWpdcId");
                    HiddenField hidWpdWpdcSeqNbr = (HiddenField)item.FindControl("hidWpdWpdcSeqNbr");
                    vConditionId = hidWpdcID.Value.DBToDecimal();
                    HtmlInputRadioButton rdbtstatus = (HtmlInputRadioButton)item.FindControl("rdbValueS");
                    cols.Add(_WPD_ID, vProductId);
                    cols.Add(_WPDC_ID, vConditionId);
                    // The sequence number is added only when the sequence number field is not empty.
                    if(hidWpdWpdcSeqNbr.Value != String.Empty)
                    {
                        cols.Add(_WPDWPDC_SEQNBR, hidWpdWpdcSeqNbr.Value.DBToDecimal());
                    }
                    // Only the "S" radio button counts. Any other state, including neither button
                    // checked, is saved as "I".
                    if (rdbtstatus.Checked == true)
                    { cols.Add(_WPDWPDC_STATUS, "A"); }
                    else
                    { cols.Add(_WPDWPDC_STATUS, "I"); }
                    cols.Add(_WPDWPDC_REGDATE, DateTime.Now);
                    cols.Add(_WPDWPDC_REGUSER, SessionUser.TruncName);
                    vcols.Add(cols);
                }
                // All items are saved together in one call using the local connection.
                vror = CYREVIA.Mercury.DataObjects.WebProductxWebProductCondition.SaveRegister(vcols, LocalInstance.ConnectionInfo);
                if (vror.IsValid)
                {
                    MasterPage.JavaScriptAlert(vror.GetOperationMessages(), (byte)MessagesType.Information);
                    // Returns to the product form with the same product id passed as RowEditId.
                    Response.Redirect("WebProductForm.aspx" + "?RowEditId=" + vProductId);
                }
                else
                    MasterPage.JavaScriptAlert(vror.GetErrorMessages());
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message);
            }
        }
        //***  Fim da Região das Interfaces   ***


        //***  Inicio da Região dos Eventos  ***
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
        //***  Fim da Região dos Eventos   ***

        protected void rpWebProductCondition_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            OperationResult vror = new OperationResult();
            try
            {
                // The repeater is bound to a DataTable, so each data item is a DataRowView.
                DataRow drv = ((DataRowView)e.Item.DataItem).Row;

                HtmlInputRadioButton rdbValueS = (HtmlInputRadioButton)e.Item.FindControl("rdbValueS");
                HtmlInputRadioButton rdbValueN = (HtmlInputRadioButton)e.Item.FindControl("rdbValueN");

                // Only status "A" checks the "S" button. Any other value, including a null status
                // that ToString turns into an empty string, checks the "N" button.
                if (drv[_WPDWPDC_STATUS.Name].ToString() == "A"){ rdbValueS.Checked = true; }else { rdbValueN.Checked = true; }

            } 
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message);
            }
        }
    }
} 
