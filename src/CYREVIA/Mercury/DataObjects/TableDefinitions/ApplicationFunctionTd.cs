/*
 * Describes the APPLICATIONFUNCTIONS table, alias AF, through five shared DataField objects, one
 * per column, each returned by its property as the same static instance. TableFields lists all
 * five columns in declaration order, and PKFields holds only AF_ID. Both lists are built from
 * fields declared above them, so static initialization, which runs in text order, finds those
 * fields already set.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationFunctionTd
    {
        public static string TableName
        {
            get
            {
                return "APPLICATIONFUNCTIONS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "AF";
            }
        }

        /// <summary>
        /// AF_ID is Number and is the only key column; ApplicationTd declares its own AF_ID
        /// DataField, a separate object with the same name and type.
        /// </summary>
        public static DataField _AF_ID
        {
            get
            {
                return gAF_ID;
            }
        }

        public static DataField _AF_REGDATE
        {
            get
            {
                return gAF_REGDATE;
            }
        }

        public static DataField _AF_DESC
        {
            get
            {
                return gAF_DESC;
            }
        }

        public static DataField _AF_STATUS
        {
            get
            {
                return gAF_STATUS;
            }
        }

        public static DataField _AF_REGUSER
        {
            get
            {
                return gAF_REGUSER;
            }
        }

        private static DataField gAF_ID = new DataField("AF_ID", DataFieldType.Number);
        /// <summary>
        /// AF_REGDATE is the only DateTime column; AF_DESC, AF_STATUS and AF_REGUSER are Text.
        /// </summary>
        private static DataField gAF_REGDATE = new DataField("AF_REGDATE", DataFieldType.DateTime);
        private static DataField gAF_DESC = new DataField("AF_DESC", DataFieldType.Text);
        private static DataField gAF_STATUS = new DataField("AF_STATUS", DataFieldType.Text);
        private static DataField gAF_REGUSER = new DataField("AF_REGUSER", DataFieldType.Text);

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
        /// Holds every column this class declares, so TableFields and the fields match; a new
        /// column has to be added both above and here.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
            {
                gAF_ID,
                gAF_REGDATE,
                gAF_DESC,
                gAF_STATUS,
                gAF_REGUSER
            };

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gAF_ID
            };
    }
} 
