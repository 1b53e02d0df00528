namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// EditStatus of an integration matrix item: 1 shown from storage and not edited, 2 altered,
    /// 4 excluded (the numbers ConfirmIntegration and the save procedure read).
    /// </summary>
    public enum EditMode
    {
        List = 1,
        Update = 2,
        Delete = 4
    }
}
