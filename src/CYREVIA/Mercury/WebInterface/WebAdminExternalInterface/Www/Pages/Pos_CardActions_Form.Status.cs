namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_CardActions_Form
    {
        /// <summary>
        /// Values of ddlStatus (PCA_STATUS): active, inactive.
        /// </summary>
        private enum Status
        {
            A,
            I
        }
    }
}
