/*
 * Defines the UserFingerPrints table for the data-object layer: name, alias, sequence name, one
 * static DataField per column, a Status enum and two field lists. TableFields holds all fifteen
 * column descriptors, and PKFields holds the composite key of USR_ID and USRFP_SEQNBR.
 * SequenceName matches the USRFP_SEQNBR column name, the second key part. Each field list is built
 * once from the private descriptors when the class is first used, so every caller shares the same
 * DataField and List instances.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserFingerPrintsTd
    {
        public static string TableName
        {
            get { return "UserFingerPrints"; }
        }   

        /// <summary>
        /// The alias text matches the USRFP prefix used by most of this table's columns.
        /// </summary>
        public static string TableAlias
        {
            get { return "USRFP"; }
        }

        public static string SequenceName
        {
            get { return "USRFP_SEQNBR"; }
        }

        public static DataField _USR_ID { get { return gUSR_ID; } }
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Int);

        public static DataField _USRFP_SEQNBR { get { return gUSRFP_SEQNBR; } }
        private static DataField gUSRFP_SEQNBR = new DataField("USRFP_SEQNBR", DataFieldType.Int);

        public static DataField _USRFP_COLLECTDATE { get { return gUSRFP_COLLECTDATE; } }
        private static DataField gUSRFP_COLLECTDATE = new DataField("USRFP_COLLECTDATE", DataFieldType.Date);

        /// <summary>
        /// This is the only column typed Binary in this table; the size, count, rate and score
        /// columns beside it are Int.
        /// </summary>
        public static DataField _USRFP_FINGERPRINT { get { return gUSRFP_FINGERPRINT; } }
        private static DataField gUSRFP_FINGERPRINT = new DataField("USRFP_FINGERPRINT", DataFieldType.Binary);

        public static DataField _USRFP_STATUS { get { return gUSRFP_STATUS; } }
        private static DataField gUSRFP_STATUS = new DataField("USRFP_STATUS", DataFieldType.String);

        public static DataField _USRFP_REGDATE { get { return gUSRFP_REGDATE; } }
        private static DataField gUSRFP_REGDATE = new DataField("USRFP_REGDATE", DataFieldType.Date);

        public static DataField _USRFP_REGUSER { get { return gUSRFP_REGUSER; } }
        private static DataField gUSRFP_REGUSER = new DataField("USRFP_REGUSER", DataFieldType.String);

        public static DataField _USRFP_HAND { get { return gUSRFP_HAND; } }
        private static DataField gUSRFP_HAND = new DataField("USRFP_HAND", DataFieldType.String);

        public static DataField _USRF_ID { get { return gUSRF_ID; } }
        private static DataField gUSRF_ID = new DataField("USRF_ID", DataFieldType.Int);

        public static DataField _FPAD_ID { get { return gFPAD_ID; } }
        public static DataField gFPAD_ID = new DataField("FPAD_ID", DataFieldType.Int);

        public static DataField _USRFP_TEMPLATESIZE { get { return gUSRFP_TEMPLATESIZE; } }
        private static DataField gUSRFP_TEMPLATESIZE = new DataField("USRFP_TEMPLATESIZE", DataFieldType.Int);

        public static DataField _USRFP_FINGERPRINTTYPE { get { return gUSRFP_FINGERPRINTTYPE; } }
        private static DataField gUSRFP_FINGERPRINTTYPE = new DataField("USRFP_FINGERPRINTTYPE", DataFieldType.String);

        public static DataField _USRFP_SIMILARITYRATE { get { return gUSRFP_SIMILARITYRATE; } }
        private static DataField gUSRFP_SIMILARITYRATE = new DataField("USRFP_SIMILARITYRATE", DataFieldType.Int);

        public static DataField _USRFP_VALIDATIONSCORE { get { return gUSRFP_VALIDATIONSCORE; } }
        private static DataField gUSRFP_VALIDATIONSCORE = new DataField("USRFP_VALIDATIONSCORE", DataFieldType.Int);

        public static DataField _USRFP_MINUTIACOUNT { get { return gUSRFP_MINUTIACOUNT; } }
        private static DataField gUSRFP_MINUTIACOUNT = new DataField("USRFP_MINUTIACOUNT", DataFieldType.Int);

        /// <summary>
        /// Members carry char values, so the underlying ints are 65 for Active and 73 for Inactive.
        /// (char)Status.Active yields 'A', while ToString() yields "Active", so code that turns a
        /// member into its one-letter text needs the cast.
        /// </summary>
        public enum Status
        {
            Active = 'A',
            Inactive = 'I'
        }        

        /// <summary>
        /// Built in text order after every descriptor it names, so none of its entries is null. It
        /// lists all fifteen columns but not in declaration order, with FPAD_ID third and
        /// TEMPLATESIZE last, so code that pairs these fields with values by position must follow
        /// this order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {gUSR_ID,
                                                                           gUSRFP_SEQNBR,
                                                                           gFPAD_ID,
                                                                           gUSRFP_SIMILARITYRATE,
                                                                           gUSRFP_VALIDATIONSCORE,
                                                                           gUSRFP_MINUTIACOUNT,
                                                                           gUSRFP_REGUSER,
                                                                           gUSRF_ID,
                                                                           gUSRFP_HAND,                                                                       
                                                                           gUSRFP_STATUS,
                                                                           gUSRFP_FINGERPRINTTYPE,
                                                                           gUSRFP_COLLECTDATE,
                                                                           gUSRFP_FINGERPRINT,
                                                                           gUSRFP_REGDATE,
                                                                           gUSRFP_TEMPLATESIZE
                                                                           };

        /// <summary>
        /// Returns the stored list itself, not a copy, so an Add, Remove or reorder by one caller
        /// changes what every later caller gets.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// Composite key: a user's fingerprint rows are told apart by USRFP_SEQNBR, so two rows for
        /// one USR_ID need different sequence numbers.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gUSR_ID,
                gUSRFP_SEQNBR
            };

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
