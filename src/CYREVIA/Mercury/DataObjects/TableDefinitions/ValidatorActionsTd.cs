/*
 * Describes the VALIDATORACTIONS table, under the alias VA, as seven static DataField column
 * descriptors, each returned as one shared instance by its property. Alongside the table name and
 * alias, the class names a sequence, SEQ_VALIDATORACTIONS. PKFields holds only VA_ID. Because the
 * key list refers to gVA_ID, it must stay after the field declarations.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// The class is marked Serializable; being static, it has no instances of its own.
    /// </summary>
    [Serializable()]
    public static class ValidatorActionsTd
    {
        #region "Class vars"

        public static string TableName { get { return "VALIDATORACTIONS"; } }
        public static string TableAlias { get { return "VA"; } }
        /// <summary>
        /// A literal returned on every read; this file shows only the name and nothing that reads
        /// it.
        /// </summary>
        public static string SequenceName { get { return "SEQ_VALIDATORACTIONS"; } }

        /// <summary>
        /// VA_DDS and VA_BINID are Number columns, VA_DESC, VA_STATUS and VA_REGUSER are String,
        /// and VA_REGDATE is Date.
        /// </summary>
        static DataField gVA_ID = new DataField("VA_ID", DataFieldType.Number);
        static DataField gVA_DDS = new DataField("VA_DDS", DataFieldType.Number);
        static DataField gVA_DESC = new DataField("VA_DESC", DataFieldType.String);
        static DataField gVA_BINID = new DataField("VA_BINID", DataFieldType.Number);
        static DataField gVA_STATUS = new DataField("VA_STATUS", DataFieldType.String);
        static DataField gVA_REGDATE = new DataField("VA_REGDATE", DataFieldType.Date);
        static DataField gVA_REGUSER = new DataField("VA_REGUSER", DataFieldType.String);
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the stored instance, so _VA_ID and PKFields[0] are one object.
        /// </summary>
        public static DataField _VA_ID { get { return gVA_ID; } }
        public static DataField _VA_DDS { get { return gVA_DDS; } }
        public static DataField _VA_DESC { get { return gVA_DESC; } }
        public static DataField _VA_BINID { get { return gVA_BINID; } }
        public static DataField _VA_STATUS { get { return gVA_STATUS; } }
        public static DataField _VA_REGDATE { get { return gVA_REGDATE; } }
        public static DataField _VA_REGUSER { get { return gVA_REGUSER; } }
        #endregion

        #region "PK"

        /// <summary>
        /// Single-column key on VA_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gVA_ID
        }
        ;
        /// <summary>
        /// Returns the shared List, whose contents can still be changed despite readonly.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
