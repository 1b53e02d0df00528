/*
 * Describes the columns of the WebProduct table as static DataField objects, each built once with
 * its column name and value type: decimal for the ids and value columns, string for the
 * descriptions, login URL, status and user, and date-time for WPD_REGDATE. Properties hand out
 * these same instances, and the TableFields and PKFields lists hold them too, so a field taken
 * from a property is the very object found in either list. TableName and SequenceName return fixed
 * strings, and nothing here touches a database.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Column definitions for the WebProduct table. Its WPD_ID column also appears in the tax,
    /// recharge template, cad field and condition link tables.
    /// </summary>
    public static class WebProductTd
    {

        /// <summary>
        /// This DataField is built here and is not the WPD_ID instance of WebProductTaxTd or the
        /// other product tables. Each of those classes constructs its own, so a change to one
        /// instance is not seen through the others.
        /// </summary>
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.DecimalValue);
        private static DataField gWPD_DESC = new DataField("WPD_DESC", DataFieldType.StringValue);
        private static DataField gWPD_SHORTDESC = new DataField("WPD_SHORTDESC", DataFieldType.StringValue);
        /// <summary>
        /// ISS_ID and APP_ID carry the same column names that ApplicationsXValidatorActions.Insert
        /// writes to APPSXVALIDATORACTIONS.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.DecimalValue);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.DecimalValue);
        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.DecimalValue);
        private static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.DecimalValue);
        private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.DecimalValue);
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.DecimalValue);
        private static DataField gSKN_ID = new DataField("SKN_ID", DataFieldType.DecimalValue);
        /// <summary>
        /// The five value columns from here through WPD_SECONDCARDVALUE all use DecimalValue, the
        /// same type as the id columns above.
        /// </summary>
        private static DataField gWPD_MINSELLVALUE = new DataField("WPD_MINSELLVALUE", DataFieldType.DecimalValue);
        private static DataField gWPD_MINFIRSTSELLVALUE = new DataField("WPD_MINFIRSTSELLVALUE", DataFieldType.DecimalValue);
        private static DataField gWPD_MAXVALUE = new DataField("WPD_MAXVALUE", DataFieldType.DecimalValue);
        private static DataField gWPD_CARDVALUE = new DataField("WPD_CARDVALUE", DataFieldType.DecimalValue);
        private static DataField gWPD_SECONDCARDVALUE = new DataField("WPD_SECONDCARDVALUE", DataFieldType.DecimalValue);
        private static DataField gWPD_LOGINURL = new DataField("WPD_LOGINURL", DataFieldType.StringValue);
        /// <summary>
        /// STATUS, REGDATE and REGUSER with the table's prefix form the same closing trio found in
        /// most other table definitions here, such as WebProductTaxTd and WeekDaysTd.
        /// </summary>
        private static DataField gWPD_STATUS = new DataField("WPD_STATUS", DataFieldType.StringValue);
        private static DataField gWPD_REGDATE = new DataField("WPD_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWPD_REGUSER = new DataField("WPD_REGUSER", DataFieldType.StringValue);
        /// <summary>
        /// Lists every column in declaration order. It must follow the nineteen field declarations,
        /// because static initializers run top to bottom and a field read before its initializer is
        /// still null. A new column needs an entry here as well as its own property.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>()
            { gWPD_ID, 
              gWPD_DESC,
              gWPD_SHORTDESC,
              gISS_ID,
              gAPP_ID,
              gCD_ID,
              gCTE_ID,
              gUT_ID,
              gPRV_ID,
              gSKN_ID,
              gWPD_MINSELLVALUE,
              gWPD_MINFIRSTSELLVALUE,
              gWPD_MAXVALUE,
              gWPD_CARDVALUE,
              gWPD_SECONDCARDVALUE,
              gWPD_LOGINURL,
              gWPD_STATUS,
              gWPD_REGDATE,
              gWPD_REGUSER };

        /// <summary>
        /// Single-column key. The readonly modifier only stops reassignment of the field; callers
        /// can still change the list contents through PKFields.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPD_ID };

        /// <summary>
        /// Returns the list object itself rather than a copy, so a caller that adds or removes
        /// entries changes the column set that every later caller sees.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// Returns a fixed mixed-case string, so a caller that builds SQL text from it gets exactly
        /// WebProduct.
        /// </summary>
        public static string TableName
        {
            get { return "WebProduct"; }
        }
        /// <summary>
        /// Sequence name for this table. It is the same text as the key column name, not the SEQ_
        /// prefix form used in WeekDaysTd.
        /// </summary>
        public static string SequenceName
        {
            get { return "WPD_ID"; }
        }

        /// <summary>
        /// Returns the same instance that is listed first in TableFields and alone in PKFields, so
        /// a reference comparison between this property and either list's entry matches.
        /// </summary>
        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        public static DataField _WPD_DESC
        {
            get
            {
                return gWPD_DESC;
            }
        }

        public static DataField _WPD_SHORTDESC
        {
            get
            {
                return gWPD_SHORTDESC;
            }
        }

        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        public static DataField _APP_ID
        {
            get
            {
                return gAPP_ID;
            }
        }

        public static DataField _CD_ID
        {
            get
            {
                return gCD_ID;
            }
        }

        public static DataField _CTE_ID
        {
            get
            {
                return gCTE_ID;
            }
        }

        public static DataField _UT_ID
        {
            get
            {
                return gUT_ID;
            }
        }

        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }

        public static DataField _SKN_ID
        {
            get
            {
                return gSKN_ID;
            }
        }

        public static DataField _WPD_MINSELLVALUE
        {
            get
            {
                return gWPD_MINSELLVALUE;
            }
        }

        public static DataField _WPD_MINFIRSTSELLVALUE
        {
            get
            {
                return gWPD_MINFIRSTSELLVALUE;
            }
        }

        public static DataField _WPD_MAXVALUE
        {
            get
            {
                return gWPD_MAXVALUE;
            }
        }

        public static DataField _WPD_CARDVALUE
        {
            get
            {
                return gWPD_CARDVALUE;
            }
        }

        public static DataField _WPD_SECONDCARDVALUE
        {
            get
            {
                return gWPD_SECONDCARDVALUE;
            }
        }

        /// <summary>
        /// WPD_LOGINURL is held as a plain StringValue, and this class applies no length or format
        /// rule to it.
        /// </summary>
        public static DataField _WPD_LOGINURL
        {
            get
            {
                return gWPD_LOGINURL;
            }
        }

        public static DataField _WPD_STATUS
        {
            get
            {
                return gWPD_STATUS;
            }
        }

        public static DataField _WPD_REGDATE
        {
            get
            {
                return gWPD_REGDATE;
            }
        }

        /// <summary>
        /// Like each of the nineteen column properties, this has only a getter, so callers cannot
        /// replace the DataField it returns.
        /// </summary>
        public static DataField _WPD_REGUSER
        {
            get
            {
                return gWPD_REGUSER;
            }
        }






    }
}
