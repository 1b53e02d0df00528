namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Security objects (SECURITYOBJECTS.SO_OBJECTID) of the menu entries the pages check with
    /// Permissions.CanView/CanEdit/CanInsert.
    /// </summary>
    public enum MenuValue
    {
        BankStatementGenerator = 1659,
        DeviceFirmwareVersion = 1700
    }
}
