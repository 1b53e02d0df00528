namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Definition of the physical structure of the table "SECURITYOBJECTS": the tree of screens
    /// and operations that permissions are given on (SO_PARENT points at the parent object).
    /// </summary>
    public static class SecurityObjectsTd
    {
        public static string TableName { get { return "SECURITYOBJECTS"; } }

        private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.Number);
        private static DataField gSO_PARENT = new DataField("SO_PARENT", DataFieldType.Number);
        private static DataField gSO_DESC = new DataField("SO_DESC", DataFieldType.String);
        private static DataField gSO_TYPE = new DataField("SO_TYPE", DataFieldType.String);
        private static DataField gSO_CLASS = new DataField("SO_CLASS", DataFieldType.String);
        private static DataField gSO_STATUS = new DataField("SO_STATUS", DataFieldType.String);

        public static DataField _SO_OBJECTID { get { return gSO_OBJECTID; } }
        public static DataField _SO_PARENT { get { return gSO_PARENT; } }
        public static DataField _SO_DESC { get { return gSO_DESC; } }
        public static DataField _SO_TYPE { get { return gSO_TYPE; } }
        public static DataField _SO_CLASS { get { return gSO_CLASS; } }
        public static DataField _SO_STATUS { get { return gSO_STATUS; } }
    }
}
