namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Security-object ids of page actions, as passed to Permissions.CanView/CanEdit/CanInsert.
    /// </summary>
    public static class EAction
    {
        /// <summary>Insert and edit of the provider-condition fees (the id the fee list checks).</summary>
        public const int EditLedSettings = 1316;
    }
}
