/*
 * Describes the EXPORTLINEFARETYPE table. It holds the table name, the alias ELFT, fourteen
 * DataField objects, and a column list and a key list that reuse those objects. Not every declared
 * field is in the column list. FL_UPDONLYSTATUS, LG_ID_ORIG, ELFT_ORIG_ID and ELFT_ORIG_DESC are
 * reachable only through their own properties, so code that walks TableFields never sees them. The
 * lists are built by static initializers that come after the field initializers, and that order is
 * what keeps them free of nulls.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExportLineFareTypeTd
    {
        public static string TableName
        {
            get
            {
                return "EXPORTLINEFARETYPE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "ELFT";
            }
        }

        /// <summary>
        /// This FL_UPDONLYSTATUS is its own DataField instance, so it is not the same object as the
        /// same-named fields created in the other table definitions.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _ELFT_ID
        {
            get
            {
                return gELFT_ID;
            }
        }

        public static DataField _ELFT_ORIG_TYPE
        {
            get
            {
                return gELFT_ORIG_TYPE;
            }
        }

        public static DataField _LM_ID_DEST
        {
            get
            {
                return gLM_ID_DEST;
            }
        }

        public static DataField _LM_ID_ORIG
        {
            get
            {
                return gLM_ID_ORIG;
            }
        }

        /// <summary>
        /// LG_ID_ORIG is declared and exposed but, unlike LM_ID_ORIG and LM_ID_DEST beside it, it
        /// does not appear in gTableFields.
        /// </summary>
        public static DataField _LG_ID_ORIG
        {
            get
            {
                return gLG_ID_ORIG;
            }
        }

        public static DataField _ELFT_DEST_SECENTRY
        {
            get
            {
                return gELFT_DEST_SECENTRY;
            }
        }

        public static DataField _ELFT_DEST_SECEXIT
        {
            get
            {
                return gELFT_DEST_SECEXIT;
            }
        }

        public static DataField _ELFT_EXTCODE
        {
            get
            {
                return gELFT_EXTCODE;
            }
        }

        public static DataField _ELFT_STATUS
        {
            get
            {
                return gELFT_STATUS;
            }
        }

        public static DataField _ELFT_REGDATE
        {
            get
            {
                return gELFT_REGDATE;
            }
        }

        public static DataField _ELFT_REGUSER
        {
            get
            {
                return gELFT_REGUSER;
            }
        }

        /// <summary>
        /// ELFT_ORIG_ID and ELFT_ORIG_DESC are also outside gTableFields and are reachable only
        /// through these two properties.
        /// </summary>
        public static DataField _ELFT_ORIG_ID
        {
            get
            {
                return gELFT_ORIG_ID;
            }
        }

        public static DataField _ELFT_ORIG_DESC
        {
            get
            {
                return gELFT_ORIG_DESC;
            }
        }

        /// <summary>
        /// This is declared first, yet gTableFields leaves it out. Field declarations can be
        /// reordered only while every one of them stays above the two list initializers.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number); //Number

        private static DataField gELFT_ID = new DataField("ELFT_ID", DataFieldType.Number); //NUMBER8
        private static DataField gELFT_ORIG_TYPE = new DataField("ELFT_ORIG_TYPE", DataFieldType.String); //CHAR1             NOT NULL, 
        private static DataField gLM_ID_DEST = new DataField("LM_ID_DEST", DataFieldType.Number); //Numeric
        private static DataField gLM_ID_ORIG = new DataField("LM_ID_ORIG", DataFieldType.Number); //Numeric
        private static DataField gLG_ID_ORIG = new DataField("LG_ID_ORIG", DataFieldType.Number); //Numeric
        private static DataField gELFT_DEST_SECENTRY = new DataField("ELFT_DEST_SECENTRY", DataFieldType.Number);  //Numeric
        private static DataField gELFT_DEST_SECEXIT = new DataField("ELFT_DEST_SECEXIT", DataFieldType.Number);  //Numeric
        private static DataField gELFT_EXTCODE = new DataField("ELFT_EXTCODE", DataFieldType.Number);  //Numeric
        private static DataField gELFT_STATUS = new DataField("ELFT_STATUS", DataFieldType.String); //String
        private static DataField gELFT_REGDATE = new DataField("ELFT_REGDATE", DataFieldType.Date); //Date
        private static DataField gELFT_REGUSER = new DataField("ELFT_REGUSER", DataFieldType.String); //String
        private static DataField gELFT_ORIG_ID = new DataField("ELFT_ORIG_ID", DataFieldType.Number); //NUMBER8
        private static DataField gELFT_ORIG_DESC = new DataField("ELFT_ORIG_DESC", DataFieldType.String); //VARCHAR2255

        /// <summary>
        /// These ten entries set the order callers see when iterating TableFields, from ELFT_ID to
        /// ELFT_REGUSER. Positional pairing with values must follow this order.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gELFT_ID,
                gELFT_ORIG_TYPE,
                gLM_ID_DEST,
                gLM_ID_ORIG,
                gELFT_DEST_SECENTRY,
                gELFT_DEST_SECEXIT,
                gELFT_EXTCODE,
                gELFT_STATUS,
                gELFT_REGDATE,
                gELFT_REGUSER
            };

        /// <summary>
        /// Returns the shared list rather than a copy, so changes made through it last for the life
        /// of the process.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key is ELFT_ID alone, the same instance as the first entry of gTableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gELFT_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
