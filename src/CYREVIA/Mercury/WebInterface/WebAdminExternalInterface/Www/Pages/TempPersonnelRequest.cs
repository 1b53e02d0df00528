/*
 * Fields for the page's server controls, matching the ids that the code-behind reads. The form's
 * inputs are the provider and function lists, the name, HR number and quantity boxes, and the
 * photo upload.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TempPersonnelRequest
    {
        protected Literal ltlDadosProvisorio;
        protected ValidationSummary vsuPage;
        protected Label lblTP_ID;
        protected DropDownList ddlTP_ID;
        protected Label lblPF_ID;
        protected DropDownList ddlPF_ID;
        protected Label lblUSR_NAME;
        protected TextBox txtUSR_NAME;
        protected Label lblPRS_HRID;
        protected TextBox txtPRS_HRID;
        protected Label lblQty;
        protected TextBox txtQty;
        protected Image imgPhoto;
        /// <summary>
        /// Its posted stream supplies the photo bytes stored for every generated user.
        /// </summary>
        protected FileUpload fUpload;
        protected Button btnUpload;
    }
}
