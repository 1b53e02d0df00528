/*
 * Maps the UNLOCKSECCARD table to eighteen DataField instances, exposed through static properties
 * named exactly after their columns. Every field is built with the one-argument constructor, so
 * each takes DataField's default type, the date and status columns included. The naming is
 * reversed from the sibling classes: backing fields carry the underscore, and properties have no
 * prefix. There is no key list, column list or sequence.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardSeccionamentoTd
    {
        #region Fields
        /// <summary>
        /// The backing fields are private and not readonly. ULSC_ID is the only one with a public
        /// setter, so it is the only column definition that can be replaced from outside.
        /// </summary>
        static DataField _ULSC_ID = new DataField("ULSC_ID");
        static DataField _UDS_ID = new DataField("UDS_ID");
        static DataField _SU_ID = new DataField("SU_ID");
        /// <summary>
        /// The USR and OPR column groups run in parallel: ISSID, CDID, CRDSNR and CRDCHKDG appear
        /// in both, and OPRPRSID appears only in the OPR group.
        /// </summary>
        static DataField _ULSC_USRISSID = new DataField("ULSC_USRISSID");
        static DataField _ULSC_USRCDID = new DataField("ULSC_USRCDID");
        static DataField _ULSC_USRCRDSNR = new DataField("ULSC_USRCRDSNR");
        static DataField _ULSC_USRCRDCHKDG = new DataField("ULSC_USRCRDCHKDG");
        static DataField _ULSC_OPRPRSID = new DataField("ULSC_OPRPRSID");
        static DataField _ULSC_OPRISSID = new DataField("ULSC_OPRISSID");
        static DataField _ULSC_OPRCDID = new DataField("ULSC_OPRCDID");
        static DataField _ULSC_OPRCRDSNR = new DataField("ULSC_OPRCRDSNR");
        static DataField _ULSC_OPRCRDCHKDG = new DataField("ULSC_OPRCRDCHKDG");
        static DataField _ULSC_SECIDENTRY = new DataField("ULSC_SECIDENTRY");
        static DataField _ULSC_SECIDEXIT = new DataField("ULSC_SECIDEXIT");
        static DataField _ULSC_FAREVALUE = new DataField("ULSC_FAREVALUE");
        static DataField _ULSC_STATUS = new DataField("ULSC_STATUS");
        static DataField _ULSC_REGDATE = new DataField("ULSC_REGDATE");
        static DataField _ULSC_REGUSER = new DataField("ULSC_REGUSER");
        #endregion

        #region Properties
        /// <summary>
        /// The returned table name is UNLOCKSECCARD; it is not derived from the class name.
        /// </summary>
        public static string TableName
        {
            get { return "UNLOCKSECCARD"; }
        }
        /// <summary>
        /// Assigning ULSC_ID replaces the shared instance for the whole process. Callers that
        /// stored the earlier object keep that object, while later reads of ULSC_ID return the new
        /// one. Nothing here rejects a null assignment.
        /// </summary>
        public static DataField ULSC_ID
        {
            get { return _ULSC_ID; }
            set { _ULSC_ID = value; }
        }
        public static DataField UDS_ID
        {
            get { return _UDS_ID; }
        }
        public static DataField SU_ID
        {
            get { return _SU_ID; }
        }
        public static DataField ULSC_USRISSID
        {
            get { return _ULSC_USRISSID; }
        }
        public static DataField ULSC_USRCDID
        {
            get { return _ULSC_USRCDID; }
        }
        public static DataField ULSC_USRCRDSNR
        {
            get { return _ULSC_USRCRDSNR; }
        }
        public static DataField ULSC_USRCRDCHKDG
        {
            get { return _ULSC_USRCRDCHKDG; }
        }
        public static DataField ULSC_OPRPRSID
        {
            get { return _ULSC_OPRPRSID; }
        }
        public static DataField ULSC_OPRISSID
        {
            get { return _ULSC_OPRISSID; }
        }
        public static DataField ULSC_OPRCDID
        {
            get { return _ULSC_OPRCDID; }
        }
        public static DataField ULSC_OPRCRDSNR
        {
            get { return _ULSC_OPRCRDSNR; }
        }
        public static DataField ULSC_OPRCRDCHKDG
        {
            get { return _ULSC_OPRCRDCHKDG; }
        }
        public static DataField ULSC_SECIDENTRY
        {
            get { return _ULSC_SECIDENTRY; }
        }
        public static DataField ULSC_SECIDEXIT
        {
            get { return _ULSC_SECIDEXIT; }
        }
        public static DataField ULSC_FAREVALUE
        {
            get { return _ULSC_FAREVALUE; }
        }
        public static DataField ULSC_STATUS
        {
            get { return _ULSC_STATUS; }
        }
        public static DataField ULSC_REGDATE
        {
            get { return _ULSC_REGDATE; }
        }
        public static DataField ULSC_REGUSER
        {
            get { return _ULSC_REGUSER; }
        }
        #endregion
    }
}
