namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
    /// <summary>
    /// Base of the masters of signed-in pages (SeltefenMaster, SeltefenPopUpMaster).
    /// </summary>
    public class BaseSeltefenMaster : BaseMaster
    {
        /// <summary>
        /// The signed-in user (Session "_SessionUser"), null when none.
        /// </summary>
        public SystemUserSession SessionUser
        {
            get { return this.Session["_SessionUser"] as SystemUserSession; }
        }

        /// <summary>
        /// Name of the signed-in user shown by the master.
        /// </summary>
        public string UserName
        {
            get { return (this.SessionUser == null) ? string.Empty : this.SessionUser.TruncName; }
        }
    }
}
