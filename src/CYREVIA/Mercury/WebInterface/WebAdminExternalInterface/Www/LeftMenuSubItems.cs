/*
 * Left menu sub-entries; None, the zero default, is the only one.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    public enum LeftMenuSubItems { None = 0 }
}
