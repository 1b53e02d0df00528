// Control fields of Seltefen_Admin_CardGenerate_ReceiveBatchCards (no designer file came with the page): the controls its code-behind uses.
public partial class Seltefen_Admin_CardGenerate_ReceiveBatchCards {
    
    protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

    protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao2;

    protected global::System.Web.UI.WebControls.Button btnMultDevolucao;

    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlCardDeliveryLocal;

    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlFilterDeliveryLocal;

    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

    protected global::System.Web.UI.WebControls.DropDownList ddlTransId;

    protected global::System.Web.UI.WebControls.GridView grdBatch;

    protected global::System.Web.UI.WebControls.GridView grvCards;

    protected global::System.Web.UI.WebControls.HiddenField hdnCardIdBatch;

    protected global::System.Web.UI.WebControls.HiddenField hdnCards;

    protected global::System.Web.UI.WebControls.Label lblCommentDevolucao;

    protected global::System.Web.UI.WebControls.TextBox txtCardNumber;

    protected global::System.Web.UI.WebControls.TextBox txtCommentDevolucao;

    protected global::System.Web.UI.WebControls.TextBox txtDataBegin;

    protected global::System.Web.UI.WebControls.TextBox txtDataEnd;

    protected global::System.Web.UI.WebControls.TextBox txtDateReceiveCard;

    protected global::System.Web.UI.WebControls.TextBox txtIdBeggin;

    protected global::System.Web.UI.WebControls.TextBox txtIdEnd;
}
