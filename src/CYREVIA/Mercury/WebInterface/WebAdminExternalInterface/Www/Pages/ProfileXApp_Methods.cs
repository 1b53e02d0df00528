namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Functions frmEodProfileForm_Async runs for the profile form's application grid (request "Function").
    /// </summary>
    public enum ProfileXApp_Methods
    {
        LoadNewRow = 0,
        LoadValuesRow = 1,
        RenderTable = 2,
        InactiveProfileXApp = 3
    }
}
