namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Security objects (SECURITYOBJECTS.SO_OBJECTID) of the options the pages pass straight to
    /// Permissions.CanView/CanEdit/CanInsert.
    /// </summary>
    public static class MenuOption
    {
        /// <summary>SAM validity parameters (SamValidityForm).</summary>
        public const int SVP = 1701;
    }
}
