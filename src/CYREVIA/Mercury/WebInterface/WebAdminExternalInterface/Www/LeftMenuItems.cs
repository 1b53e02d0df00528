/*
 * Names the left menu entries, with None as the zero default.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    public enum LeftMenuItems { None = 0, Access, PreUserRegister, Schedule }
}
