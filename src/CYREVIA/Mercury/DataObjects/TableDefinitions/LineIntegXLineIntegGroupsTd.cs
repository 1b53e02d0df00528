/*
 * Describes the LINEINTEGXLINEINTEGGROUPS table, which has two columns and a key made of both,
 * LI_ID then LIG_ID. The column list and the key list hold the same two DataField instances in the
 * same order. Both lists are built after the field initializers, as textual order requires.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{

    public static class LineIntegXLineIntegGroupsTd
    {
        public static string TableName
        {
            get
            {
                return "LINEINTEGXLINEINTEGGROUPS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LIXLIG";
            }
        }

        public static DataField _LI_ID
        {
            get
            {
                return gLI_ID;
            }
        }

        public static DataField _LIG_ID
        {
            get
            {
                return gLIG_ID;
            }
        }

        private static DataField gLI_ID = new DataField("LI_ID", DataFieldType.Number); //Number
        private static DataField gLIG_ID = new DataField("LIG_ID", DataFieldType.Number); //Number

        private static List<DataField> gTableFields = 
            new List<DataField>() {
                 gLI_ID
                ,gLIG_ID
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
        /// A composite key in the order LI_ID, LIG_ID. For example, (LI_ID 7, LIG_ID 1) and (LI_ID
        /// 7, LIG_ID 2) are distinct keys.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLI_ID,
                                gLIG_ID
                              };

        /// <summary>
        /// Returns the same list object on every read.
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
