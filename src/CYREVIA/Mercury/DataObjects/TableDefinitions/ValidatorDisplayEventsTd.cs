/*
 * Describes the VALIDATORDISPLAYEVENTS table, under the alias VDE, as just two static DataField
 * column descriptors: a Number ID and a String description. Both descriptors appear in
 * TableFields, and the ID alone forms PKFields. Every property and list hands out the same shared
 * objects.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorDisplayEventsTd
    {
        #region "Class vars"

        public static string TableName { get { return "VALIDATORDISPLAYEVENTS"; } }
        public static string TableAlias { get { return "VDE"; } }

        /// <summary>
        /// These must stay above gTableFields and _PKFields, which read them during static
        /// initialization.
        /// </summary>
        static DataField gVDE_ID = new DataField("VDE_ID", DataFieldType.Number);
        static DataField gVDE_DESC = new DataField("VDE_DESC", DataFieldType.String);

        #endregion

        #region "Public Properties"

        public static DataField _VDE_ID { get { return gVDE_ID; } }
        public static DataField _VDE_DESC { get { return gVDE_DESC; } }
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Both columns, ID first.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gVDE_ID,
            gVDE_DESC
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
        #endregion

        #region "PK"

        /// <summary>
        /// Single-column key on VDE_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gVDE_ID
        }
        ;
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
