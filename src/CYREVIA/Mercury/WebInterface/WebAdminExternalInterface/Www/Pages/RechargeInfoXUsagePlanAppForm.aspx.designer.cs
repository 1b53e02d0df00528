 namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
 {
     public partial class RechargeInfoXUsagePlanAppForm
     {
         protected global::System.Web.UI.WebControls.HiddenField hidRiupAppId;
         protected global::System.Web.UI.WebControls.HiddenField hidRechargeInfoId;
         protected global::System.Web.UI.WebControls.HiddenField hidIsPostpaid;
         protected global::System.Web.UI.WebControls.Literal litUserId;
         protected global::System.Web.UI.WebControls.TextBox txtUserId;
         protected global::System.Web.UI.WebControls.Literal litUserName;
         protected global::System.Web.UI.WebControls.TextBox txtUserName;
         protected global::System.Web.UI.WebControls.Literal litUsagePlan;
         protected global::System.Web.UI.WebControls.DropDownList ddlUsagePlan;
         protected global::System.Web.UI.WebControls.Literal litApplication;
         protected global::System.Web.UI.WebControls.DropDownList ddlApplication;
         protected global::System.Web.UI.WebControls.Button btnSave;
         protected global::System.Web.UI.WebControls.Button btnBack;
         protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
     }
 }
