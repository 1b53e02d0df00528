namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SamXTransportProvidersForm
    {
        /// <summary>
        /// FL_AVAILABLE filter of the SAM list: every SAM, only SAMs never linked to a transport
        /// provider, only SAMs already linked.
        /// </summary>
        private enum FilterAvailable
        {
            AllSAMs = 0,
            NewSAMsOnly = 1,
            UsedSAMsOnly = 2
        }

        /// <summary>
        /// FL_ACTIVE filter of the SAM list: only active links.
        /// </summary>
        private enum FilterActive
        {
            ActiveYesOnly = 1
        }
    }
}
