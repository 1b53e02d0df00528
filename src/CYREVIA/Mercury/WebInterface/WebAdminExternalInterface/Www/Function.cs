namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// What the image of an integration matrix row does when clicked (its FunctionType attribute):
    /// expand the row's details, inactivate an active record or reactivate an inactive one.
    /// </summary>
    public enum Function
    {
        Expand = 0,
        Inactive = 1,
        Reactive = 2
    }
}
