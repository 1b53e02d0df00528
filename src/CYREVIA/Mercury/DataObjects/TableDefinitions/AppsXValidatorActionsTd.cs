/*
 * Describes the APPSXVALIDATORACTIONS table, alias APPXVA, as three Number DataField objects that
 * together make up the primary key list, in the order ISS_ID, APP_ID, VA_ID. The key list is built
 * from fields declared above it, which relies on static initializers running in text order.
 */
using System.Collections.Generic;
using System;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    [Serializable]
    public static class AppsXValidatorActionsTd
    {
        public static string TableName
        {
            get
            {
                return "APPSXVALIDATORACTIONS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "APPXVA";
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

        public static DataField _VA_ID
        {
           get
           {
               return gVA_ID;
           }
        }

        /// <summary>
        /// retorna cada chave primária como uma coleção de DataField
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                // Returns the shared list, not a copy, so a change made by any caller alters the
                // key for all callers.
                return _PKFields;
            }
        }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        /// <summary>
        /// The trailing comma after gVA_ID in the list below is legal C# and adds no element, so
        /// the key has exactly three columns.
        /// </summary>
        private static DataField gVA_ID = new DataField("VA_ID", DataFieldType.Number);

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gISS_ID,
                gAPP_ID,
                gVA_ID,
            };
    }
}
