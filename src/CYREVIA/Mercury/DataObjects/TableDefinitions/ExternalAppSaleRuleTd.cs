/*
 * Holds the static column metadata for EXTERNALAPPSALERULE: the table name, the alias EASR and
 * twenty-eight DataField instances, twenty of them Int, six Date and two String. Each field is
 * created once, listed in TableFields and exposed through a getter that returns that same
 * instance, and EASR_ID is reused as the only entry of PKFields. Query code can take the whole
 * column set from TableFields or pick single columns through the getters, and it gets identical
 * objects either way.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    /// <summary>
    /// Static column map for EXTERNALAPPSALERULE. Unlike most maps in this namespace it has no
    /// FL_UPDONLYSTATUS field.
    /// </summary>
    public static class ExternalAppSaleRuleTd {
        public static string TableName {
            get {
                return "EXTERNALAPPSALERULE";
            }
        }

        /// <summary>
        /// EASR is the prefix of twenty-six column names. APP_ID and ISS_ID are the two without it.
        /// </summary>
        public static string TableAlias {
            get {
                return "EASR";
            }
        }

        /// <summary>
        /// Index 0 in TableFields and the only entry of PKFields, so both lists hold this one
        /// instance.
        /// </summary>
        private static DataField gEASR_ID = new DataField("EASR_ID", DataFieldType.Int);

        /// <summary>
        /// Typed Int despite the DATE in its name, so values are bound as integers, not dates.
        /// </summary>
        private static DataField gEASR_APPCHECKVALDATE = new DataField("EASR_APPCHECKVALDATE", DataFieldType.Int);

        /// <summary>
        /// Price, future price and discount are all Int, so any fractional amount must be scaled to
        /// an integer before binding.
        /// </summary>
        private static DataField gEASR_PRICE = new DataField("EASR_PRICE", DataFieldType.Int);

        /// <summary>
        /// First of the six Date columns. The others are VALSTARTDATE, FUTUREDATE, SALESTARTDATE,
        /// SALEENDDATE and VALENDDATE, and EASR_APPCHECKVALDATE is not among them.
        /// </summary>
        private static DataField gEASR_REGDATE = new DataField("EASR_REGDATE", DataFieldType.Date);

        /// <summary>
        /// APP_ID is at index 4 of TableFields and ISS_ID at index 8. Both are plain Int columns
        /// with no place in PKFields.
        /// </summary>
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Int);

        /// <summary>
        /// Only the column types are declared here. Any rule that applies EASR_FUTUREPRICE from
        /// EASR_FUTUREDATE lives elsewhere.
        /// </summary>
        private static DataField gEASR_FUTUREPRICE = new DataField("EASR_FUTUREPRICE", DataFieldType.Int);

        /// <summary>
        /// VALSTARTDATE and VALENDDATE are both Date but declared far apart. VALENDDATE is the last
        /// field, at index 27 of TableFields.
        /// </summary>
        private static DataField gEASR_VALSTARTDATE = new DataField("EASR_VALSTARTDATE", DataFieldType.Date);

        /// <summary>
        /// CREDITTRANSFER, CREDITALLOWS and CREDITEXTRACTION are Int like the quantity columns, and
        /// nothing here limits them to particular values.
        /// </summary>
        private static DataField gEASR_CREDITTRANSFER = new DataField("EASR_CREDITTRANSFER", DataFieldType.Int);

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Int);

        private static DataField gEASR_CREDITALLOWS = new DataField("EASR_CREDITALLOWS", DataFieldType.Int);

        private static DataField gEASR_DISCOUNT = new DataField("EASR_DISCOUNT", DataFieldType.Int);

        private static DataField gEASR_CREDITEXTRACTION = new DataField("EASR_CREDITEXTRACTION", DataFieldType.Int);

        /// <summary>
        /// TRAVELQTY and TRAVELPERIOD are separate Int columns, at indices 12 and 16 of
        /// TableFields.
        /// </summary>
        private static DataField gEASR_TRAVELQTY = new DataField("EASR_TRAVELQTY", DataFieldType.Int);

        private static DataField gEASR_STARTTYPEVALIDITY = new DataField("EASR_STARTTYPEVALIDITY", DataFieldType.Int);

        /// <summary>
        /// One of the two String columns along with EASR_REGUSER. It sits at index 14 of
        /// TableFields.
        /// </summary>
        private static DataField gEASR_STATUS = new DataField("EASR_STATUS", DataFieldType.String);

        private static DataField gEASR_TIMEGROUP = new DataField("EASR_TIMEGROUP", DataFieldType.Int);

        private static DataField gEASR_TRAVELPERIOD = new DataField("EASR_TRAVELPERIOD", DataFieldType.Int);

        /// <summary>
        /// FUTUREDATE is a Date while EASR_FUTUREPRICE is an Int, so the two are bound with
        /// different types.
        /// </summary>
        private static DataField gEASR_FUTUREDATE = new DataField("EASR_FUTUREDATE", DataFieldType.Date);

        private static DataField gEASR_MAXCREDITQTY = new DataField("EASR_MAXCREDITQTY", DataFieldType.Int);

        /// <summary>
        /// AUTORELOADQTY and AUTORELOADPERIOD are both Int and sit two places apart in TableFields,
        /// at indices 19 and 21, with MINSELLQTY between them.
        /// </summary>
        private static DataField gEASR_AUTORELOADQTY = new DataField("EASR_AUTORELOADQTY", DataFieldType.Int);

        /// <summary>
        /// Min and max sell and credit quantities are independent Int columns, and nothing here
        /// enforces min not greater than max.
        /// </summary>
        private static DataField gEASR_MINSELLQTY = new DataField("EASR_MINSELLQTY", DataFieldType.Int);

        private static DataField gEASR_AUTORELOADPERIOD = new DataField("EASR_AUTORELOADPERIOD", DataFieldType.Int);

        private static DataField gEASR_MAXSELLQTY = new DataField("EASR_MAXSELLQTY", DataFieldType.Int);

        /// <summary>
        /// SALESTARTDATE and SALEENDDATE are adjacent Date columns at indices 23 and 24. No order
        /// between their values is checked here.
        /// </summary>
        private static DataField gEASR_SALESTARTDATE = new DataField("EASR_SALESTARTDATE", DataFieldType.Date);

        private static DataField gEASR_SALEENDDATE = new DataField("EASR_SALEENDDATE", DataFieldType.Date);

        private static DataField gEASR_REGUSER = new DataField("EASR_REGUSER", DataFieldType.String);

        /// <summary>
        /// MINCREDITQTY is at index 26, well away from MAXCREDITQTY at index 18, so the min and max
        /// pairs are not grouped in the list.
        /// </summary>
        private static DataField gEASR_MINCREDITQTY = new DataField("EASR_MINCREDITQTY", DataFieldType.Int);

        private static DataField gEASR_VALENDDATE = new DataField("EASR_VALENDDATE", DataFieldType.Date);

        /// <summary>
        /// All 28 declared fields appear here, in a different order from the declarations. This
        /// list must stay after them because static initializers run top to bottom.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gEASR_ID,
            gEASR_APPCHECKVALDATE,
            gEASR_PRICE,
            gEASR_REGDATE,
            gAPP_ID,
            gEASR_FUTUREPRICE,
            gEASR_VALSTARTDATE,
            gEASR_CREDITTRANSFER,
            gISS_ID,
            gEASR_CREDITALLOWS,
            gEASR_DISCOUNT,
            gEASR_CREDITEXTRACTION,
            gEASR_TRAVELQTY,
            gEASR_STARTTYPEVALIDITY,
            gEASR_STATUS,
            gEASR_TIMEGROUP,
            gEASR_TRAVELPERIOD,
            gEASR_FUTUREDATE,
            gEASR_MAXCREDITQTY,
            gEASR_AUTORELOADQTY,
            gEASR_MINSELLQTY,
            gEASR_AUTORELOADPERIOD,
            gEASR_MAXSELLQTY,
            gEASR_SALESTARTDATE,
            gEASR_SALEENDDATE,
            gEASR_REGUSER,
            gEASR_MINCREDITQTY,
            gEASR_VALENDDATE};

        /// <summary>
        /// Returns the cached instance rather than building a new DataField, so repeated calls and
        /// the entry in TableFields are the same object.
        /// </summary>
        public static DataField _EASR_ID {
            get {
                return gEASR_ID;
            }
        }

        public static DataField _EASR_APPCHECKVALDATE {
            get {
                return gEASR_APPCHECKVALDATE;
            }
        }

        public static DataField _EASR_PRICE {
            get {
                return gEASR_PRICE;
            }
        }

        public static DataField _EASR_REGDATE {
            get {
                return gEASR_REGDATE;
            }
        }

        public static DataField _APP_ID {
            get {
                return gAPP_ID;
            }
        }

        public static DataField _EASR_FUTUREPRICE {
            get {
                return gEASR_FUTUREPRICE;
            }
        }

        public static DataField _EASR_VALSTARTDATE {
            get {
                return gEASR_VALSTARTDATE;
            }
        }

        public static DataField _EASR_CREDITTRANSFER {
            get {
                return gEASR_CREDITTRANSFER;
            }
        }

        public static DataField _ISS_ID {
            get {
                return gISS_ID;
            }
        }

        public static DataField _EASR_CREDITALLOWS {
            get {
                return gEASR_CREDITALLOWS;
            }
        }

        public static DataField _EASR_DISCOUNT {
            get {
                return gEASR_DISCOUNT;
            }
        }

        public static DataField _EASR_CREDITEXTRACTION {
            get {
                return gEASR_CREDITEXTRACTION;
            }
        }

        public static DataField _EASR_TRAVELQTY {
            get {
                return gEASR_TRAVELQTY;
            }
        }

        public static DataField _EASR_STARTTYPEVALIDITY {
            get {
                return gEASR_STARTTYPEVALIDITY;
            }
        }

        public static DataField _EASR_STATUS {
            get {
                return gEASR_STATUS;
            }
        }

        public static DataField _EASR_TIMEGROUP {
            get {
                return gEASR_TIMEGROUP;
            }
        }

        public static DataField _EASR_TRAVELPERIOD {
            get {
                return gEASR_TRAVELPERIOD;
            }
        }

        public static DataField _EASR_FUTUREDATE {
            get {
                return gEASR_FUTUREDATE;
            }
        }

        public static DataField _EASR_MAXCREDITQTY {
            get {
                return gEASR_MAXCREDITQTY;
            }
        }

        public static DataField _EASR_AUTORELOADQTY {
            get {
                return gEASR_AUTORELOADQTY;
            }
        }

        public static DataField _EASR_MINSELLQTY {
            get {
                return gEASR_MINSELLQTY;
            }
        }

        public static DataField _EASR_AUTORELOADPERIOD {
            get {
                return gEASR_AUTORELOADPERIOD;
            }
        }

        public static DataField _EASR_MAXSELLQTY {
            get {
                return gEASR_MAXSELLQTY;
            }
        }

        public static DataField _EASR_SALESTARTDATE {
            get {
                return gEASR_SALESTARTDATE;
            }
        }

        public static DataField _EASR_SALEENDDATE {
            get {
                return gEASR_SALEENDDATE;
            }
        }

        public static DataField _EASR_REGUSER {
            get {
                return gEASR_REGUSER;
            }
        }

        public static DataField _EASR_MINCREDITQTY {
            get {
                return gEASR_MINCREDITQTY;
            }
        }

        public static DataField _EASR_VALENDDATE {
            get {
                return gEASR_VALENDDATE;
            }
        }

        /// <summary>
        /// Returns the shared list instance. Mutating it changes the column set for every query
        /// built from this class.
        /// </summary>
        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// The key is EASR_ID alone, so several rules may exist for one APP_ID and ISS_ID pair.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gEASR_ID};
        /// <summary>
        /// Works like TableFields: the one _PKFields list goes to every caller, and readonly only
        /// stops the reference from being reassigned.
        /// </summary>
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
