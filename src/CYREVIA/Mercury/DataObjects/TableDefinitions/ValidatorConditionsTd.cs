/*
 * Describes the VALIDATORCONDITIONS table, under the alias VC, as seven static DataField column
 * descriptors, each exposed as one shared instance. The layout matches the validator actions
 * definition column for column, but every name uses the VC_ prefix and the sequence name is
 * SEQ_VALIDATORCONDITIONS. PKFields holds only VC_ID.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Marked Serializable even though it is a static class.
    /// </summary>
    [Serializable()]
    public static class ValidatorConditionsTd
    {
        #region "Class vars"

        public static string TableName { get { return "VALIDATORCONDITIONS"; } }
        public static string TableAlias { get { return "VC"; } }
        /// <summary>
        /// A literal returned on every read; this file shows nothing that consumes it.
        /// </summary>
        public static string SequenceName { get { return "SEQ_VALIDATORCONDITIONS"; } }

        /// <summary>
        /// These descriptors are separate objects from the matching VA_ descriptors in the other
        /// validator table class, and their names differ only by prefix.
        /// </summary>
        static DataField gVC_ID = new DataField("VC_ID", DataFieldType.Number);
        static DataField gVC_DDS = new DataField("VC_DDS", DataFieldType.Number);
        static DataField gVC_DESC = new DataField("VC_DESC", DataFieldType.String);
        static DataField gVC_BINID = new DataField("VC_BINID", DataFieldType.Number);
        static DataField gVC_STATUS = new DataField("VC_STATUS", DataFieldType.String);
        static DataField gVC_REGDATE = new DataField("VC_REGDATE", DataFieldType.Date);
        static DataField gVC_REGUSER = new DataField("VC_REGUSER", DataFieldType.String);
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the stored instance, so _VC_ID and PKFields[0] are the same
        /// object.
        /// </summary>
        public static DataField _VC_ID { get { return gVC_ID; } }
        public static DataField _VC_DDS { get { return gVC_DDS; } }
        public static DataField _VC_DESC { get { return gVC_DESC; } }
        public static DataField _VC_BINID { get { return gVC_BINID; } }
        public static DataField _VC_STATUS { get { return gVC_STATUS; } }
        public static DataField _VC_REGDATE { get { return gVC_REGDATE; } }
        public static DataField _VC_REGUSER { get { return gVC_REGUSER; } }
        #endregion

        #region "PK"

        /// <summary>
        /// Single-column key on VC_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gVC_ID
        }
        ;
        /// <summary>
        /// Returns the shared readonly reference; its contents remain mutable.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
