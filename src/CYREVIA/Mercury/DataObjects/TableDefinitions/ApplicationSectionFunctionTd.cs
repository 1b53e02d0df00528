/*
 * Describes the APPLICATIONSECTIONFUNCTION table, alias ASF, as three shared DataField objects: a
 * Number id and two Text columns. TableFields returns all three in declaration order, and PKFields
 * holds only ASF_ID. Both lists point to the same instances the properties return, and both are
 * built after those fields, so text-order static initialization has already set them.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationSectionFunctionTd
    {
        public static string TableName
        {
            get
            {
                return "APPLICATIONSECTIONFUNCTION";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "ASF";
            }
        }

        /// <summary>
        /// ApplicationSectionTd also exposes an ASF_ID column as its own DataField instance, with
        /// the same name and Number type.
        /// </summary>
        public static DataField _ASF_ID
        {
            get
            {
                return gASF_ID;
            }
        }

        public static DataField _ASF_SHORTDESC
        {
            get
            {
                return gASF_SHORTDESC;
            }
        }

        public static DataField _ASF_LONGDESC
        {
            get
            {
                return gASF_LONGDESC;
            }
        }

        private static DataField gASF_ID = new DataField("ASF_ID", DataFieldType.Number);
        private static DataField gASF_SHORTDESC = new DataField("ASF_SHORTDESC", DataFieldType.Text);
        private static DataField gASF_LONGDESC = new DataField("ASF_LONGDESC", DataFieldType.Text);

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
                // Returns the shared key list, not a copy, so changing it changes the key columns
                // that every caller sees.
                return _PKFields;
            }
        }

        private static List<DataField> gTableFields = new List<DataField>
            {
                gASF_ID,
                gASF_SHORTDESC,
                gASF_LONGDESC
            };

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gASF_ID
            };
    }
} 
