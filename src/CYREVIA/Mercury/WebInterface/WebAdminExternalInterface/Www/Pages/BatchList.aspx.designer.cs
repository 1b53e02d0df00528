namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BatchList
    {
        protected System.Web.UI.WebControls.Literal litUserType;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlUserType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnUrl;
        protected System.Web.UI.WebControls.RadioButton rbt1Via;
        protected System.Web.UI.WebControls.RadioButton rbt2via;
        protected System.Web.UI.WebControls.RadioButton rbt1ViaReimp;
        protected System.Web.UI.WebControls.RadioButton rbt2ViaReimp;
        protected System.Web.UI.WebControls.RadioButton rbtAvulso1Via;
        protected System.Web.UI.WebControls.RadioButton rbtAvulso2Via;
        protected System.Web.UI.WebControls.RadioButton rbtFuncional;
        protected System.Web.UI.WebControls.RadioButton rbtPagamentoAtrasado;
        protected System.Web.UI.WebControls.RadioButton rbtRecadastroEspecial;
        protected System.Web.UI.WebControls.RadioButton rbtChipMorto;
        protected System.Web.UI.WebControls.RadioButton rbtProvisorio;
        protected System.Web.UI.WebControls.Label litNameStudent;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlCities;
        protected System.Web.UI.WebControls.Label litPreRegistrationLocal;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlPreRegistrationLocal;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divPreRegistrationLocal;
        protected System.Web.UI.WebControls.Label litPeriod;
        protected System.Web.UI.WebControls.TextBox txtBegin;
        protected System.Web.UI.WebControls.Label lblEndPeriod;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.Label lblLetterBegin;
        protected System.Web.UI.WebControls.TextBox txtLetterBegin;
        protected System.Web.UI.WebControls.Label lblLetterEnd;
        protected System.Web.UI.WebControls.TextBox txtLetterEnd;
        protected System.Web.UI.WebControls.Label lblAvulso;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlUserAvulso;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divAvulso;
        protected System.Web.UI.WebControls.Literal litCommnet;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.Button btnPreview;
        protected System.Web.UI.WebControls.Button btnPendency;
        protected System.Web.UI.WebControls.Button btnBatch;
        protected System.Web.UI.WebControls.Label lblDeliveryLocal;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlDeliveryLocal;
        protected System.Web.UI.WebControls.Button btnBatchLocal;
    }
}
