/*
 * Describes the Providers table as 28 columns, each held as one private static DataField built
 * once from its column name and DataFieldType and returned unchanged by a public property.
 * PKFields names PRV_ID alone as the key. The address, email, document, group and info definitions
 * each declare a PRV_ID column of their own. Those descriptors are separate objects even where the
 * column name matches, so a descriptor from one class is a different instance from the same-named
 * one in another.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderTd
    {
        /// <summary>
        /// Returns the literal Providers. The other provider definitions use longer names that
        /// start from it, such as ProviderAddresses and ProvidersInfo.
        /// </summary>
        public static string TableName
        {
            get
            {
                return "Providers";
            }
        }
        /// <summary>
        /// Sole key column. Each of the other provider definitions declares its own PRV_ID
        /// descriptor rather than reusing this one.
        /// </summary>
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }
        /// <summary>
        /// SHORTDESC, DESC and LONGDESC are three distinct String columns, and other columns are
        /// declared between them.
        /// </summary>
        private static DataField gPRV_SHORTDESC = new DataField("PRV_SHORTDESC", DataFieldType.String);
        public static DataField _PRV_SHORTDESC
        {
            get
            {
                return gPRV_SHORTDESC;
            }
        }
        /// <summary>
        /// INSCRESTADUAL and INSCRMUNICIPAL are both String, while TPS_ID, declared between them,
        /// is Numeric, so declaration order does not group columns by type.
        /// </summary>
        private static DataField gPRV_INSCRESTADUAL = new DataField("PRV_INSCRESTADUAL", DataFieldType.String);
        public static DataField _PRV_INSCRESTADUAL
        {
            get
            {
                return gPRV_INSCRESTADUAL;
            }
        }
        private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Numeric);
        public static DataField _TPS_ID
        {
            get
            {
                return gTPS_ID;
            }
        }
        private static DataField gPRV_INSCRMUNICIPAL = new DataField("PRV_INSCRMUNICIPAL", DataFieldType.String);
        public static DataField _PRV_INSCRMUNICIPAL
        {
            get
            {
                return gPRV_INSCRMUNICIPAL;
            }
        }
        private static DataField gPRV_DESC = new DataField("PRV_DESC", DataFieldType.String);
        public static DataField _PRV_DESC
        {
            get
            {
                return gPRV_DESC;
            }
        }
        private static DataField gPRV_LONGDESC = new DataField("PRV_LONGDESC", DataFieldType.String);
        public static DataField _PRV_LONGDESC
        {
            get
            {
                return gPRV_LONGDESC;
            }
        }
        private static DataField gPRV_CONTACT = new DataField("PRV_CONTACT", DataFieldType.String);
        public static DataField _PRV_CONTACT
        {
            get
            {
                return gPRV_CONTACT;
            }
        }
        private static DataField gPRV_STATUS = new DataField("PRV_STATUS", DataFieldType.String);
        public static DataField _PRV_STATUS
        {
            get
            {
                return gPRV_STATUS;
            }
        }
        /// <summary>
        /// The only DateTime column here; every other column is String or Numeric.
        /// </summary>
        private static DataField gPRV_REGDATE = new DataField("PRV_REGDATE", DataFieldType.DateTime);
        public static DataField _PRV_REGDATE
        {
            get
            {
                return gPRV_REGDATE;
            }
        }
        private static DataField gPRV_REGUSER = new DataField("PRV_REGUSER", DataFieldType.String);
        public static DataField _PRV_REGUSER
        {
            get
            {
                return gPRV_REGUSER;
            }
        }
        /// <summary>
        /// From here through PRV_CARDTYPE every column is Numeric: PRV_ADMINTAX, PRV_MINADMINTAX,
        /// the eleven columns ending in _CORP, and PRV_CARDTYPE.
        /// </summary>
        private static DataField gPRV_ADMINTAX = new DataField("PRV_ADMINTAX", DataFieldType.Numeric);
        public static DataField _PRV_ADMINTAX
        {
            get
            {
                return gPRV_ADMINTAX;
            }
        }
        /// <summary>
        /// MIN and MAX columns are only descriptors; nothing in this class compares one against the
        /// other or enforces a range.
        /// </summary>
        private static DataField gPRV_MINADMINTAX = new DataField("PRV_MINADMINTAX", DataFieldType.Numeric);
        public static DataField _PRV_MINADMINTAX
        {
            get
            {
                return gPRV_MINADMINTAX;
            }
        }
        /// <summary>
        /// Several _CORP columns share a stem with a column that lacks the suffix, such as
        /// PRV_ADMINTAX_CORP and PRV_ADMINTAX. Each is a separate column with its own descriptor,
        /// and nothing here links them.
        /// </summary>
        private static DataField gPRV_MAXIMUMCARD_CORP = new DataField("PRV_MAXIMUMCARD_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MAXIMUMCARD_CORP
        {
            get
            {
                return gPRV_MAXIMUMCARD_CORP;
            }
        }
        private static DataField gPRV_CARDVALUE_CORP = new DataField("PRV_CARDVALUE_CORP", DataFieldType.Numeric);
        public static DataField _PRV_CARDVALUE_CORP
        {
            get
            {
                return gPRV_CARDVALUE_CORP;
            }
        }
        private static DataField gPRV_ADMINTAXCARD_CORP = new DataField("PRV_ADMINTAXCARD_CORP", DataFieldType.Numeric);
        public static DataField _PRV_ADMINTAXCARD_CORP
        {
            get
            {
                return gPRV_ADMINTAXCARD_CORP;
            }
        }
        private static DataField gPRV_MINADMINTAXCARD_CORP = new DataField("PRV_MINADMINTAXCARD_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MINADMINTAXCARD_CORP
        {
            get
            {
                return gPRV_MINADMINTAXCARD_CORP;
            }
        }
        private static DataField gPRV_ADMINTAX_CORP = new DataField("PRV_ADMINTAX_CORP", DataFieldType.Numeric);
        public static DataField _PRV_ADMINTAX_CORP
        {
            get
            {
                return gPRV_ADMINTAX_CORP;
            }
        }
        private static DataField gPRV_MINADMINTAX_CORP = new DataField("PRV_MINADMINTAX_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MINADMINTAX_CORP
        {
            get
            {
                return gPRV_MINADMINTAX_CORP;
            }
        }
        private static DataField gPRV_MINFIRSTRECHARGE_CORP = new DataField("PRV_MINFIRSTRECHARGE_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MINFIRSTRECHARGE_CORP
        {
            get
            {
                return gPRV_MINFIRSTRECHARGE_CORP;
            }
        }
        private static DataField gPRV_MINRECHARGE_CORP = new DataField("PRV_MINRECHARGE_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MINRECHARGE_CORP
        {
            get
            {
                return gPRV_MINRECHARGE_CORP;
            }
        }
        private static DataField gPRV_MAXRECHARGE_CORP = new DataField("PRV_MAXRECHARGE_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MAXRECHARGE_CORP
        {
            get
            {
                return gPRV_MAXRECHARGE_CORP;
            }
        }
        private static DataField gPRV_MINCARDORDER_CORP = new DataField("PRV_MINCARDORDER_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MINCARDORDER_CORP
        {
            get
            {
                return gPRV_MINCARDORDER_CORP;
            }
        }
        private static DataField gPRV_MAXCARDORDER_CORP = new DataField("PRV_MAXCARDORDER_CORP", DataFieldType.Numeric);
        public static DataField _PRV_MAXCARDORDER_CORP
        {
            get
            {
                return gPRV_MAXCARDORDER_CORP;
            }
        }
        private static DataField gPRV_CARDTYPE = new DataField("PRV_CARDTYPE", DataFieldType.Numeric);
        public static DataField _PRV_CARDTYPE
        {
            get
            {
                return gPRV_CARDTYPE;
            }
        }
        /// <summary>
        /// PRV_CONTACT_CORP breaks the Numeric run: like PRV_CONTACT earlier, it is a String.
        /// </summary>
        private static DataField gPRV_CONTACT_CORP = new DataField("PRV_CONTACT_CORP", DataFieldType.String);
        public static DataField _PRV_CONTACT_CORP
        {
            get
            {
                return gPRV_CONTACT_CORP;
            }
        }
        /// <summary>
        /// BK_ID and CED_ID are the last two columns and are not part of the key.
        /// </summary>
        private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Numeric);
        public static DataField _BK_ID
        {
            get
            {
                return gBK_ID;
            }
        }
        private static DataField gCED_ID = new DataField("CED_ID", DataFieldType.Numeric);
        public static DataField _CED_ID
        {
            get
            {
                return gCED_ID;
            }
        }

        /// <summary>
        /// Key list holding PRV_ID only. It must stay after gPRV_ID, because static initializers
        /// run in textual order and gPRV_ID would still be null above its own declaration. The same
        /// List instance goes to every caller of PKFields, so its contents are shared.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gPRV_ID };
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
