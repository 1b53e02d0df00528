// Control fields of Seltefen_Admin_CardGenerate_DeliveryProtocolStudent (no designer file came with the page): the controls its code-behind uses.
public partial class Seltefen_Admin_CardGenerate_DeliveryProtocolStudent {
    
    protected global::System.Web.UI.WebControls.Repeater rptProtocol;
}
