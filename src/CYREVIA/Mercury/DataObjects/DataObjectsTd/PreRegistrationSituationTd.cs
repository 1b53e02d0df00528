/*
 * Defines the PreRegistrationSituation table and two DataField columns, which are reached only
 * through their own properties because no TableFields list gathers them.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class PreRegistrationSituationTd
    {
        public static string TableName { get { return "PreRegistrationSituation"; } }
        public static DataField _PRS_CODE { get { return gPRS_CODE; } }
        public static DataField _PRS_DESC { get { return gPRS_DESC; } }

        private static DataField gPRS_CODE = new DataField("PRS_CODE", DataFieldType.Numeric);
        private static DataField gPRS_DESC = new DataField("PRS_DESC", DataFieldType.Numeric);

    }
}
