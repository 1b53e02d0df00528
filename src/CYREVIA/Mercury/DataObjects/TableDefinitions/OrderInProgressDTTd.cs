/*
 * Describes the ORDERINPROGRESSDT table. It holds the table name, the alias OIPD, ten DataField
 * objects, and a column list and a key list over them. OIPM_ID and PRV_ID also appear in
 * OrderInProgressMTTd, but each class holds its own DataField objects for them. All ten fields are
 * listed in gTableFields in declaration order, and the key is OIPD_ID alone.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class OrderInProgressDTTd
    {
        public static string TableName
        {
            get
            {
                return "ORDERINPROGRESSDT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "OIPD";
            }
        }

        public static DataField _OIPD_ID
        {
            get
            {
                return gOIPD_ID;
            }
        }

        public static DataField _OIPD_REGDATE
        {
            get
            {
                return gOIPD_REGDATE;
            }
        }

        public static DataField _RISTF_ID
        {
            get
            {
                return gRISTF_ID;
            }
        }

        public static DataField _OIPD_STATUS
        {
            get
            {
                return gOIPD_STATUS;
            }
        }

        public static DataField _RI_ID
        {
            get
            {
                return gRI_ID;
            }
        }

        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }

        public static DataField _OIPD_RECHARGEVALUE
        {
            get
            {
                return gOIPD_RECHARGEVALUE;
            }
        }

        public static DataField _PRVGRP_SEQNBR
        {
            get
            {
                return gPRVGRP_SEQNBR;
            }
        }

        public static DataField _OIPM_ID
        {
            get
            {
                return gOIPM_ID;
            }
        }

        public static DataField _OIPD_REGUSER
        {
            get
            {
                return gOIPD_REGUSER;
            }
        }

        /// <summary>
        /// These field initializers must run before gTableFields and _PKFields, because static
        /// initializers execute in textual order.
        /// </summary>
        private static DataField gOIPD_ID = new DataField("OIPD_ID", DataFieldType.Number); //R_NUMBER16BYTES NOT NULL
        private static DataField gOIPD_REGDATE = new DataField("OIPD_REGDATE", DataFieldType.Date); //DATE        NOT NULL
        private static DataField gRISTF_ID = new DataField("RISTF_ID", DataFieldType.Number); //      NUMBER9       NOT NULL
        private static DataField gOIPD_STATUS = new DataField("OIPD_STATUS", DataFieldType.String); //    CHAR1        NOT NULL
        private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Number); //          NUMBER6       NOT NULL
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number); //         NUMBER8       NOT NULL
        private static DataField gOIPD_RECHARGEVALUE = new DataField("OIPD_RECHARGEVALUE", DataFieldType.Number); //NUMBER15,2 
        private static DataField gPRVGRP_SEQNBR = new DataField("PRVGRP_SEQNBR", DataFieldType.Number); //NUMBER
        private static DataField gOIPM_ID = new DataField("OIPM_ID", DataFieldType.Number); //NUMBER
        private static DataField gOIPD_REGUSER = new DataField("OIPD_REGUSER", DataFieldType.String); //T_CODE        NOT NULL

        /// <summary>
        /// The ten entries match the ten properties in declaration order. Iteration yields OIPD_ID
        /// first and OIPD_REGUSER last.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() { 
                                    gOIPD_ID,
                                    gOIPD_REGDATE,
                                    gRISTF_ID,
                                    gOIPD_STATUS,
                                    gRI_ID,
                                    gPRV_ID,
                                    gOIPD_RECHARGEVALUE,
                                    gPRVGRP_SEQNBR,
                                    gOIPM_ID,
                                    gOIPD_REGUSER
                                  };

        /// <summary>
        /// Returns the shared list rather than a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key is OIPD_ID only. RI_ID, PRV_ID, OIPM_ID and the other Number columns are not
        /// part of it.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gOIPD_ID };

        /// <summary>
        /// Returns the same one-entry list on every read.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
