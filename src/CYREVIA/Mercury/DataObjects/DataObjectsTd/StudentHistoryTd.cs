/*
 * Describes the PreRegistrationHistory table as twenty-two DataField objects, each created once in
 * a private static field and handed out by a read-only property. Twenty-one of them are also
 * collected into TableFields in declaration order. P_TOTAL_COUNT is the one left out, so it is
 * reachable only through its own property. Several column names, such as PRV_ID and PRS_CODE, also
 * occur in other classes, but each class builds its own DataField, so the type chosen here applies
 * only to this table's definition.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class StudentHistoryTd
    {
        public static string TableName { get { return "PreRegistrationHistory"; } }

        /// <summary>
        /// PRH_ID comes first both here and in TableFields, but there is no PKFields list, so
        /// nothing here marks any column as the key.
        /// </summary>
        public static DataField _PRH_ID { get { return gPRH_ID; } }
        public static DataField _PRSTU_ID { get { return gPRSTU_ID; } }
        public static DataField _PRV_ID { get { return gPRV_ID; } }
        public static DataField _USR_ID { get { return gUSR_ID; } }
        public static DataField _PRB_ID { get { return gPRB_ID; } }
        /// <summary>
        /// The three PRC_ID_ columns share one prefix and differ only by suffix; each is its own
        /// Numeric DataField, so code that needs all three must read each property.
        /// </summary>
        public static DataField _PRC_ID_SCHOOLCATEGORY { get { return gPRC_ID_SCHOOLCATEGORY; } }
        public static DataField _PRC_ID_SCHOOLLEVEL { get { return gPRC_ID_SCHOOLLEVEL; } }
        public static DataField _PRC_ID_SCHOOLPERIOD { get { return gPRC_ID_SCHOOLPERIOD; } }
        /// <summary>
        /// PRS_CODE is declared String here, while PreRegistrationSituationTd builds a separate
        /// DataField of the same name as Numeric; which type a caller gets depends on which class
        /// it reads from.
        /// </summary>
        public static DataField _PRS_CODE { get { return gPRS_CODE; } }
        public static DataField _PRSTU_NAME { get { return gPRSTU_NAME; } }
        public static DataField _PRSTU_NAMEMOTHER { get { return gPRSTU_NAMEMOTHER; } }
        public static DataField _PRSTU_NAMEFATHER { get { return gPRSTU_NAMEFATHER; } }
        /// <summary>
        /// The birth date, registration date and REGDATE columns are DateTime, while
        /// PRSTU_ACADEMICYEAR is Numeric, so the year is held as a number rather than a date.
        /// </summary>
        public static DataField _PRSTU_BIRTHDATE { get { return gPRSTU_BIRTHDATE; } }
        public static DataField _PRSTU_REGISTRATIONID { get { return gPRSTU_REGISTRATIONID; } }
        public static DataField _PRSTU_CLASS { get { return gPRSTU_CLASS; } }
        public static DataField _PRSTU_COURSE { get { return gPRSTU_COURSE; } }
        public static DataField _PRSTU_ACADEMICYEAR { get { return gPRSTU_ACADEMICYEAR; } }
        public static DataField _PRSTU_REGISTRATIONDATE { get { return gPRSTU_REGISTRATIONDATE; } }
        public static DataField _PRSTU_STATUS { get { return gPRSTU_STATUS; } }
        public static DataField _PRSTU_REGDATE { get { return gPRSTU_REGDATE; } }
        public static DataField _PRSTU_REGUSER { get { return gPRSTU_REGUSER; } }
        /// <summary>
        /// P_TOTAL_COUNT is exposed like a column but left out of gTableFields, so code that walks
        /// TableFields never sees it.
        /// </summary>
        public static DataField _P_TOTAL_COUNT { get { return gP_TOTAL_COUNT; } }

        private static DataField gPRH_ID = new DataField("PRH_ID", DataFieldType.Numeric);
        private static DataField gPRSTU_ID = new DataField("PRSTU_ID", DataFieldType.Numeric);
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Numeric);
        private static DataField gPRB_ID = new DataField("PRB_ID", DataFieldType.Numeric);
        private static DataField gPRC_ID_SCHOOLCATEGORY = new DataField("PRC_ID_SCHOOLCATEGORY", DataFieldType.Numeric);
        private static DataField gPRC_ID_SCHOOLLEVEL = new DataField("PRC_ID_SCHOOLLEVEL", DataFieldType.Numeric);
        private static DataField gPRC_ID_SCHOOLPERIOD = new DataField("PRC_ID_SCHOOLPERIOD", DataFieldType.Numeric);
        private static DataField gPRS_CODE = new DataField("PRS_CODE", DataFieldType.String);
        private static DataField gPRSTU_NAME = new DataField("PRSTU_NAME", DataFieldType.String);
        private static DataField gPRSTU_NAMEMOTHER = new DataField("PRSTU_NAMEMOTHER", DataFieldType.String);
        private static DataField gPRSTU_NAMEFATHER = new DataField("PRSTU_NAMEFATHER", DataFieldType.String);
        private static DataField gPRSTU_BIRTHDATE = new DataField("PRSTU_BIRTHDATE", DataFieldType.DateTime);
        private static DataField gPRSTU_REGISTRATIONID = new DataField("PRSTU_REGISTRATIONID", DataFieldType.String);
        private static DataField gPRSTU_CLASS = new DataField("PRSTU_CLASS", DataFieldType.String);
        private static DataField gPRSTU_COURSE = new DataField("PRSTU_COURSE", DataFieldType.String);
        private static DataField gPRSTU_ACADEMICYEAR = new DataField("PRSTU_ACADEMICYEAR", DataFieldType.Numeric);
        private static DataField gPRSTU_REGISTRATIONDATE = new DataField("PRSTU_REGISTRATIONDATE", DataFieldType.DateTime);
        private static DataField gPRSTU_STATUS = new DataField("PRSTU_STATUS", DataFieldType.String);
        private static DataField gPRSTU_REGDATE = new DataField("PRSTU_REGDATE", DataFieldType.DateTime);
        private static DataField gPRSTU_REGUSER = new DataField("PRSTU_REGUSER", DataFieldType.String);
        private static DataField gP_TOTAL_COUNT = new DataField("P_TOTAL_COUNT", DataFieldType.String);
        /// <summary>
        /// Lists twenty-one fields in declaration order; static initializers run in textual order,
        /// so this list must follow the fields it names or it would capture nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gPRH_ID,
                                                                    gPRSTU_ID,
                                                                    gPRV_ID,
                                                                    gUSR_ID,
                                                                    gPRB_ID,
                                                                    gPRC_ID_SCHOOLCATEGORY,
                                                                    gPRC_ID_SCHOOLLEVEL,
                                                                    gPRC_ID_SCHOOLPERIOD,
                                                                    gPRS_CODE,
                                                                    gPRSTU_NAME,
                                                                    gPRSTU_NAMEMOTHER,
                                                                    gPRSTU_NAMEFATHER,
                                                                    gPRSTU_BIRTHDATE,
                                                                    gPRSTU_REGISTRATIONID,
                                                                    gPRSTU_CLASS,
                                                                    gPRSTU_COURSE,
                                                                    gPRSTU_ACADEMICYEAR,
                                                                    gPRSTU_REGISTRATIONDATE,
                                                                    gPRSTU_STATUS,
                                                                    gPRSTU_REGDATE,
                                                                    gPRSTU_REGUSER
                                                                };
        /// <summary>
        /// Hands out the shared list instance, so a caller that adds P_TOTAL_COUNT or removes an
        /// entry changes what every later caller sees.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

    }
}
