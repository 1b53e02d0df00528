/*
 * Describes the APPSXVALIDATORCONDITIONS table, alias APPXVC, through three Number DataField
 * objects that together form the primary key, in the order ISS_ID, APP_ID, VC_ID. It also returns
 * the fixed sequence name as a plain string. As in the other definitions, the key list is built
 * after the fields, so text-order static initialization has already set them.
 */
using System.Collections.Generic;
using System;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{   
    [Serializable]
    public static class AppsXValidatorConditionsTd
    {
        public static string TableName
        {
            get
            {
                return "APPSXVALIDATORCONDITIONS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "APPXVC";
            }
        }

        public static string SequenceName
        {
            get
            {
                // Only the name is returned; this class neither reads nor advances the sequence.
                return "SEQ_APPSXVALIDATORCONDITIONS";
            }
        }

        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        public static DataField _APP_ID
        {
            get
            {
                return gAPP_ID;
            }
        }

        public static DataField _VC_ID
        {
            get
            {
                return gVC_ID;
            }
        }

        /// <summary>
        /// retorna cada chave primária como uma coleção de DataField
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                // Returns the shared key list, not a copy, so edits by one caller are seen by all.
                return _PKFields;
            }
        }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gVC_ID = new DataField("VC_ID", DataFieldType.Number);

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gISS_ID,
                gAPP_ID,
                gVC_ID
            };
    }
} 
