/*
 * Exposes only the EOD_FILESMT table name and a ProviderFlag enum with General 0 and Company 1.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class EODFilesMtTd
    {
        public enum ProviderFlag
        {
            General = 0,
            Company = 1
        }

        public static string TableName
        {
            get { return "EOD_FILESMT"; }
        }

    }
}
