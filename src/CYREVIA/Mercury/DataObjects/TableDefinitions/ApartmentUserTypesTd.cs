using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes APARTMENTUSERTYPE with the alias SELTEFEN: an id and a description, keyed by SELTEFEN_ID.
    /// </summary>
    public static class ApartmentUserTypesTd
    {
        public static string TableName
        {
            get
            {
                return "APARTMENTUSERTYPE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "SELTEFEN";
            }
        }

        public static DataField _SELTEFEN_ID
        {
            get
            {
                return gSELTEFEN_ID;
            }
        }

        public static DataField _SELTEFEN_DESCRIPTION
        {
            get
            {
                return gSELTEFEN_DESCRIPTION;
            }
        }

        /// <summary>
        /// The field initializers must come before gTableFields and _PKFields, because static
        /// initializers run top to bottom and the lists read these values.
        /// </summary>
        private static DataField gSELTEFEN_ID = new DataField("SELTEFEN_ID", DataFieldType.Number);
        private static DataField gSELTEFEN_DESCRIPTION = new DataField("SELTEFEN_DESCRIPTION", DataFieldType.Text);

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
                return _PKFields;
            }
        }

        /// <summary>
        /// These are the full columns in order; any column added to the table must also be added
        /// here to appear in generated statements.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
            {
                gSELTEFEN_ID,
                gSELTEFEN_DESCRIPTION
            };

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gSELTEFEN_ID
            };
    }
} 
