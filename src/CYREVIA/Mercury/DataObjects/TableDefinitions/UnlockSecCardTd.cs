/*
 * Describes the UNLOCKSECCARD table, under the alias ULSC, as eighteen static DataField column
 * descriptors. Each descriptor is created once and exposed through a property that returns that
 * same instance. Two shared lists are built from the descriptors. TableFields holds all eighteen,
 * in the order they are declared. PKFields holds only the ULSC_ID descriptor. Because the lists
 * store references to the field objects, the lists depend on the fields being initialized first,
 * and C# guarantees this only because the fields appear earlier in the file.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Pure metadata: there are no instances and no behaviour beyond returning fixed names and
    /// descriptor objects.
    /// </summary>
    public static class UnlockSecCardTd
    {
        #region Class vars
        /// <summary>
        /// TableName is the full table name and TableAlias the short prefix; both are literal
        /// strings returned unchanged on every call.
        /// </summary>
        public static string TableName { get { return "UNLOCKSECCARD"; } }
        public static string TableAlias { get { return "ULSC"; } }

        /// <summary>
        /// Most columns are typed Number, including the issuer, card, check-digit, serial-number
        /// and security-ID columns. ULSC_STATUS and ULSC_REGUSER are String, and ULSC_REGDATE is
        /// Date.
        /// </summary>
        static DataField gULSC_ID = new DataField("ULSC_ID", DataFieldType.Number);
        static DataField gULSC_USRISSID = new DataField("ULSC_USRISSID", DataFieldType.Number);

        static DataField gULSC_STATUS = new DataField("ULSC_STATUS", DataFieldType.String);
        static DataField gULSC_USRCRDCHKDG = new DataField("ULSC_USRCRDCHKDG", DataFieldType.Number);

        static DataField gULSC_REGDATE = new DataField("ULSC_REGDATE", DataFieldType.Date);
        static DataField gULSC_USRCDID = new DataField("ULSC_USRCDID", DataFieldType.Number);
        static DataField gULSC_SECIDENTRY = new DataField("ULSC_SECIDENTRY", DataFieldType.Number);
        static DataField gULSC_OPRCRDCHKDG = new DataField("ULSC_OPRCRDCHKDG", DataFieldType.Number);
        static DataField gULSC_OPRISSID = new DataField("ULSC_OPRISSID", DataFieldType.Number);
        static DataField gULSC_OPRCDID = new DataField("ULSC_OPRCDID", DataFieldType.Number);
        static DataField gULSC_REGUSER = new DataField("ULSC_REGUSER", DataFieldType.String);
        static DataField gULSC_FAREVALUE = new DataField("ULSC_FAREVALUE", DataFieldType.Number);
        static DataField gULSC_OPRCRDSNR = new DataField("ULSC_OPRCRDSNR", DataFieldType.Number);
        /// <summary>
        /// UDS_ID and SU_ID carry no ULSC_ prefix but are declared, exposed and listed exactly like
        /// the prefixed columns.
        /// </summary>
        static DataField gUDS_ID = new DataField("UDS_ID", DataFieldType.Number);
        static DataField gULSC_USRCRDSNR = new DataField("ULSC_USRCRDSNR", DataFieldType.Number);
        static DataField gSU_ID = new DataField("SU_ID", DataFieldType.Number);
        static DataField gULSC_OPRPRSID = new DataField("ULSC_OPRPRSID", DataFieldType.Number);
        static DataField gULSC_SECIDEXIT = new DataField("ULSC_SECIDEXIT", DataFieldType.Number);

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the stored instance, so _ULSC_ID, TableFields[0] and PKFields[0]
        /// are one object.
        /// </summary>
        public static DataField _ULSC_ID { get { return gULSC_ID; } }
        public static DataField _ULSC_USRISSID { get { return gULSC_USRISSID; } }
        public static DataField _ULSC_STATUS { get { return gULSC_STATUS; } }
        public static DataField _ULSC_USRCRDCHKDG { get { return gULSC_USRCRDCHKDG; } }
        public static DataField _ULSC_REGDATE { get { return gULSC_REGDATE; } }
        public static DataField _ULSC_USRCDID { get { return gULSC_USRCDID; } }
        public static DataField _ULSC_SECIDENTRY { get { return gULSC_SECIDENTRY; } }
        public static DataField _ULSC_OPRCRDCHKDG { get { return gULSC_OPRCRDCHKDG; } }
        public static DataField _ULSC_OPRISSID { get { return gULSC_OPRISSID; } }
        public static DataField _ULSC_OPRCDID { get { return gULSC_OPRCDID; } }
        public static DataField _ULSC_REGUSER { get { return gULSC_REGUSER; } }
        public static DataField _ULSC_FAREVALUE { get { return gULSC_FAREVALUE; } }
        public static DataField _ULSC_OPRCRDSNR { get { return gULSC_OPRCRDSNR; } }
        public static DataField _UDS_ID { get { return gUDS_ID; } }
        public static DataField _ULSC_USRCRDSNR { get { return gULSC_USRCRDSNR; } }
        public static DataField _SU_ID { get { return gSU_ID; } }
        public static DataField _ULSC_OPRPRSID { get { return gULSC_OPRPRSID; } }
        public static DataField _ULSC_SECIDEXIT { get { return gULSC_SECIDEXIT; } }
        
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Lists all eighteen descriptors in declaration order, so TableFields[i] lines up with the
        /// i-th declared field, for example index 5 is ULSC_USRCDID. Adding a column means adding
        /// both the field and its entry here; leaving it out of this list hides it from anything
        /// that iterates TableFields.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gULSC_ID,
            gULSC_USRISSID,

            gULSC_STATUS,
            gULSC_USRCRDCHKDG,

            gULSC_REGDATE,
            gULSC_USRCDID,
            gULSC_SECIDENTRY,
            gULSC_OPRCRDCHKDG,
            gULSC_OPRISSID,
            gULSC_OPRCDID,
            gULSC_REGUSER,
            gULSC_FAREVALUE,
            gULSC_OPRCRDSNR,
            gUDS_ID,
            gULSC_USRCRDSNR,
            gSU_ID,
            gULSC_OPRPRSID,
            gULSC_SECIDEXIT
         };

        /// <summary>
        /// Returns the one shared List rather than a copy, so a caller that edits it changes the
        /// column set for all users.
        /// </summary>
        public static List<DataField> TableFields 
        { 

            get 
            {
                return gTableFields;
            }
        }
        #endregion

        #region "PK"

        /// <summary>
        /// Single-column key on ULSC_ID; the trailing comma after it is legal in a C# collection
        /// initializer and adds no element.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gULSC_ID,
        }
        /// <summary>
        /// Ends the _PKFields declaration.
        /// </summary>
        ;
        /// <summary>
        /// Returns the shared readonly reference; the list itself can still be modified through it.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
