/*
 * Describes the STOCKTRANSFERDTXSTOCKUNIT table, alias STDTXSTU, whose rows carry both an STU_ID
 * and an STDT_ID column besides their own STDTXSTU_ID key. Each column is a single static
 * DataField object returned by a getter. Six of them form TableFields and STDTXSTU_ID alone forms
 * PKFields, while FL_UPDONLYSTATUS is exposed but listed in neither.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class StockTransferDTXStockUnitTd {
        public static string TableName {
            get {
                return "STOCKTRANSFERDTXSTOCKUNIT";
            }
        }

        public static string TableAlias {
            get {
                return "STDTXSTU";
            }
        }

        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        private static DataField gSTDTXSTU_ID = new DataField("STDTXSTU_ID", DataFieldType.Int);

        private static DataField gSTDTXSTU_STATUS = new DataField("STDTXSTU_STATUS", DataFieldType.String);

        private static DataField gSTDTXSTU_REGDATE = new DataField("STDTXSTU_REGDATE", DataFieldType.Date);

        /// <summary>
        /// STU_ID and STDT_ID are both Int and lack the STDTXSTU prefix that the other columns use.
        /// </summary>
        private static DataField gSTU_ID = new DataField("STU_ID", DataFieldType.Int);

        private static DataField gSTDT_ID = new DataField("STDT_ID", DataFieldType.Int);

        private static DataField gSTDTXSTU_REGUSER = new DataField("STDTXSTU_REGUSER", DataFieldType.String);

        /// <summary>
        /// Six entries in declaration order, with STDTXSTU_ID first. Each field referenced here has
        /// to stay declared above, since static initializers run top to bottom.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gSTDTXSTU_ID,
            gSTDTXSTU_STATUS,
            gSTDTXSTU_REGDATE,
            gSTU_ID,
            gSTDT_ID,
            gSTDTXSTU_REGUSER};

        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _STDTXSTU_ID {
            get {
                return gSTDTXSTU_ID;
            }
        }

        public static DataField _STDTXSTU_STATUS {
            get {
                return gSTDTXSTU_STATUS;
            }
        }

        public static DataField _STDTXSTU_REGDATE {
            get {
                return gSTDTXSTU_REGDATE;
            }
        }

        public static DataField _STU_ID {
            get {
                return gSTU_ID;
            }
        }

        public static DataField _STDT_ID {
            get {
                return gSTDT_ID;
            }
        }

        public static DataField _STDTXSTU_REGUSER {
            get {
                return gSTDTXSTU_REGUSER;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// Holds the same object _STDTXSTU_ID returns, so the key list and the column list share
        /// one descriptor.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gSTDTXSTU_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
