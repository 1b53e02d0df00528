/*
 * Describes the APARTMENT table, alias AP, as DataField objects that each pair a column name with
 * a DataFieldType. Each column is a private static DataField, created once when the class is first
 * used and returned unchanged by its property, so every caller shares one instance per column.
 * TableFields collects nine of the ten columns, and PKFields names AP_ID as the only key column.
 * Both lists are built from the fields declared above them, which works because C# runs static
 * initializers in text order.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApartmentTd
    {
        public static string TableName
        {
            get
            {
                return "APARTMENT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "AP";
            }
        }

        public static DataField _AP_ID
        {
            get
            {
                return gAP_ID;
            }
        }

        public static DataField _CND_ID
        {
            get
            {
                return gCND_ID;
            }
        }

        public static DataField _AP_REFERENCENAME
        {
            get
            {
                return gAP_REFERENCENAME;
            }
        }

        public static DataField _AP_APARTMENTNUMBER
        {
            get
            {
                return gAP_APARTMENTNUMBER;
            }
        }

        public static DataField _AP_APARTMENTRGI
        {
            get
            {
                return gAP_APARTMENTRGI;
            }
        }

        public static DataField _AP_STATUS
        {
            get
            {
                return gAP_STATUS;
            }
        }

        public static DataField _AP_REGDATE
        {
            get
            {
                return gAP_REGDATE;
            }
        }

        public static DataField _AP_REGUSER
        {
            get
            {
                return gAP_REGUSER;
            }
        }

        public static DataField _AP_FREIGHTENABLED
        {
            get
            {
                return gAP_FREIGHTENABLED;
            }
        }

        /// <summary>
        /// FL_UPDONLYSTATUS can be reached only through this property, because it is left out of
        /// gTableFields, so any code that walks TableFields will not see it.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        /// <summary>
        /// These must stay above gTableFields and _PKFields: static initializers run in text order,
        /// so a list placed earlier would capture null entries.
        /// </summary>
        private static DataField gAP_ID = new DataField("AP_ID", DataFieldType.Number);
        private static DataField gCND_ID = new DataField("CND_ID", DataFieldType.Number);
        private static DataField gAP_REFERENCENAME = new DataField("AP_REFERENCENAME", DataFieldType.Text);
        private static DataField gAP_APARTMENTNUMBER = new DataField("AP_APARTMENTNUMBER", DataFieldType.Text);
        private static DataField gAP_APARTMENTRGI = new DataField("AP_APARTMENTRGI", DataFieldType.Text);
        private static DataField gAP_STATUS = new DataField("AP_STATUS", DataFieldType.Text);
        /// <summary>
        /// AP_REGDATE is the only DateTime column; AP_ID, CND_ID, AP_FREIGHTENABLED and
        /// FL_UPDONLYSTATUS are Number, and the rest are Text.
        /// </summary>
        private static DataField gAP_REGDATE = new DataField("AP_REGDATE", DataFieldType.DateTime);
        private static DataField gAP_REGUSER = new DataField("AP_REGUSER", DataFieldType.Text);
        private static DataField gAP_FREIGHTENABLED = new DataField("AP_FREIGHTENABLED", DataFieldType.Number);
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);

        /// <summary>
        /// retorna os campos da tabela como uma coleção de DataField
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                // Returns the shared list itself, not a copy, so an Add or Remove by any caller
                // changes the columns that every later caller sees.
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
                // readonly fixes which list _PKFields points to, but its single entry, AP_ID, can
                // still be changed through the returned reference.
                return _PKFields;
            }
        }

        /// <summary>
        /// The order follows the field declarations, so code that depends on column position sees
        /// AP_ID first and AP_FREIGHTENABLED last.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
            {
                gAP_ID,
                gCND_ID,
                gAP_REFERENCENAME,
                gAP_APARTMENTNUMBER,
                gAP_APARTMENTRGI,
                gAP_STATUS,
                gAP_REGDATE,
                gAP_REGUSER,
                gAP_FREIGHTENABLED
            };

        // lista de campos que compõem a chave primária
        // define a propriedade Chave da classe DataField
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gAP_ID
            };
    }
} 
