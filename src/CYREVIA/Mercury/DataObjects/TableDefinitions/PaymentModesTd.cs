/*
 * Describes the PAYMENTMODES table. It holds the table name, the alias PM, six DataField objects,
 * and a column list and a key list. The key column is PM_CODE, a Number field. PM_PAYGATECODE is a
 * second Number column that is not part of the key. All six fields are in gTableFields in
 * declaration order, with PM_PAYGATECODE between PM_REGUSER and PM_REGDATE.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class PaymentModesTd
    {        
        public static string TableName
        {
            get
            {
                return "PAYMENTMODES";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "PM";
            }
        }

        public static DataField _PM_CODE
        {
            get
            {
                return gPM_CODE;
            }
        }

        public static DataField _PM_DESC
        {
            get
            {
                return gPM_DESC;
            }
        }

        public static DataField _PM_STATUS
        {
            get
            {
                return gPM_STATUS;
            }
        }

        public static DataField _PM_REGUSER
        {
            get
            {
                return gPM_REGUSER;
            }
        }

        /// <summary>
        /// PM_PAYGATECODE is typed Number like PM_CODE, but only PM_CODE is in the key list.
        /// </summary>
        public static DataField _PM_PAYGATECODE
        {
            get
            {
                return gPM_PAYGATECODE;
            }
        }
        
        public static DataField _PM_REGDATE
        {
            get
            {
                return gPM_REGDATE;
            }
        }

        /// <summary>
        /// The field initializers must stay above gTableFields and _PKFields, because static
        /// initializers run in textual order.
        /// </summary>
        private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.Number); //Numeric
        private static DataField gPM_DESC = new DataField("PM_DESC", DataFieldType.String); //String
        private static DataField gPM_STATUS = new DataField("PM_STATUS", DataFieldType.String); //String
        private static DataField gPM_REGUSER = new DataField("PM_REGUSER", DataFieldType.String); //String
        private static DataField gPM_PAYGATECODE = new DataField("PM_PAYGATECODE", DataFieldType.Number); //Numeric
        private static DataField gPM_REGDATE = new DataField("PM_REGDATE", DataFieldType.Date); //Date

        /// <summary>
        /// Holds all six fields, so TableFields covers every declared property.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>() {
                gPM_CODE
                ,gPM_DESC
                ,gPM_STATUS
                ,gPM_REGUSER
                ,gPM_PAYGATECODE
                ,gPM_REGDATE
            };

        /// <summary>
        /// Returns the shared list, not a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key is PM_CODE alone.
        /// </summary>
        private static readonly List<DataField> _PKFields
        = new List<DataField>() { gPM_CODE };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
