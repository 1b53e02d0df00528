/*
 * Holds one SQL delete that removes export history rows whose USRE_ID is in a supplied list.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserExportHistQd
    {
        public static string qDeleteUserExportHist
        {
            get
            {
                return "DELETE FROM USEREXPORT_HIST WHERE USRE_ID IN (>>USREB_ID)";
            }
        }
    }
}
