/*
 * Describes the APPLICATIONSECTION table, alias AS, with nine shared DataField objects, keyed by
 * AS_ID alone. Besides its own columns it holds ISS_ID, KT_CODE and ASF_ID, whose names also
 * appear in other definitions, where each is a separate DataField instance. TableFields lists
 * every column in declaration order. Both lists are built after the fields, so text-order static
 * initialization has already filled them.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationSectionTd
    {
        public static string TableName
        {
            get
            {
                return "APPLICATIONSECTION";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "AS";
            }
        }

        public static DataField _AS_ID
        {
            get
            {
                return gAS_ID;
            }
        }

        /// <summary>
        /// AS_KEYBITMASK_A, AS_KEYBITMASK_B, AS_KEYLEVEL_A and AS_KEYLEVEL_B are all declared
        /// Number, each as its own field.
        /// </summary>
        public static DataField _AS_KEYBITMASK_A
        {
            get
            {
                return gAS_KEYBITMASK_A;
            }
        }

        public static DataField _AS_DESCRIPTION
        {
            get
            {
                return gAS_DESCRIPTION;
            }
        }

        public static DataField _AS_KEYBITMASK_B
        {
            get
            {
                return gAS_KEYBITMASK_B;
            }
        }

        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        /// <summary>
        /// KT_CODE is Text, while ISS_ID and ASF_ID are Number, the same types that ApplicationTd
        /// and ApplicationSectionFunctionTd give to those column names.
        /// </summary>
        public static DataField _KT_CODE
        {
            get
            {
                return gKT_CODE;
            }
        }

        public static DataField _AS_KEYLEVEL_A
        {
            get
            {
                return gAS_KEYLEVEL_A;
            }
        }

        public static DataField _AS_KEYLEVEL_B
        {
            get
            {
                return gAS_KEYLEVEL_B;
            }
        }

        public static DataField _ASF_ID
        {
            get
            {
                return gASF_ID;
            }
        }

        private static DataField gAS_ID = new DataField("AS_ID", DataFieldType.Number);
        private static DataField gAS_KEYBITMASK_A = new DataField("AS_KEYBITMASK_A", DataFieldType.Number);
        private static DataField gAS_DESCRIPTION = new DataField("AS_DESCRIPTION", DataFieldType.Text);
        private static DataField gAS_KEYBITMASK_B = new DataField("AS_KEYBITMASK_B", DataFieldType.Number);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gKT_CODE = new DataField("KT_CODE", DataFieldType.Text);
        private static DataField gAS_KEYLEVEL_A = new DataField("AS_KEYLEVEL_A", DataFieldType.Number);
        private static DataField gAS_KEYLEVEL_B = new DataField("AS_KEYLEVEL_B", DataFieldType.Number);
        private static DataField gASF_ID = new DataField("ASF_ID", DataFieldType.Number);
        
        /// <summary>
        /// retorna os campos da tabela como uma coleção de DataField
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// retorna cada chave primária como uma coleção de DataField
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                // Only AS_ID is in the key list, so ISS_ID and ASF_ID are ordinary columns for any
                // code that reads PKFields.
                return _PKFields;
            }
        }

        /// <summary>
        /// The order matches the declarations: AS_ID, AS_KEYBITMASK_A, AS_DESCRIPTION,
        /// AS_KEYBITMASK_B, ISS_ID, KT_CODE, the two key levels, then ASF_ID.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
            {
                gAS_ID,
                gAS_KEYBITMASK_A,
                gAS_DESCRIPTION,
                gAS_KEYBITMASK_B,
                gISS_ID,
                gKT_CODE,
                gAS_KEYLEVEL_A,
                gAS_KEYLEVEL_B,
                gASF_ID
            };

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gAS_ID
            };
    }
} 
