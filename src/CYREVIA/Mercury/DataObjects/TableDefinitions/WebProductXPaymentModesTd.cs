/*
 * Maps WEBPRODUCTXPAYMENTMODES, alias WPDPM, to thirteen static DataField descriptors with
 * read-only accessors. TableFields lists the first twelve in declaration order and omits
 * FL_UPDONLYSTATUS. PKFields holds WPDPM_ID alone. WPD_ID and PM_CODE carry other prefixes and are
 * ordinary Number entries in the field list, not part of the key. Descriptors and lists are
 * created once, in textual order, and shared.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class WebProductXPaymentModesTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "WEBPRODUCTXPAYMENTMODES";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "WPDPM";
            }
        }

        /// <summary>
        /// Key column, index 0 in TableFields and the only PKFields entry.
        /// </summary>
        private static DataField gWPDPM_ID = new DataField("WPDPM_ID", DataFieldType.Number );
        public static DataField _WPDPM_ID
        {
            get
            {
                return gWPDPM_ID;
            }
        }

        private static DataField gWPDPM_REGUSER = new DataField("WPDPM_REGUSER", DataFieldType.String );
        public static DataField _WPDPM_REGUSER
        {
            get
            {
                return gWPDPM_REGUSER;
            }
        }

        /// <summary>
        /// The limit-type columns are Number-typed. This class attaches no enum or allowed range to
        /// them, so any value passes through it unchecked.
        /// </summary>
        private static DataField gWPDPM_MAXTIMESLIMITTYPE = new DataField("WPDPM_MAXTIMESLIMITTYPE", DataFieldType.Number );
        public static DataField _WPDPM_MAXTIMESLIMITTYPE
        {
            get
            {
                return gWPDPM_MAXTIMESLIMITTYPE;
            }
        }

        private static DataField gWPDPM_REGDATE = new DataField("WPDPM_REGDATE", DataFieldType.Date );
        public static DataField _WPDPM_REGDATE
        {
            get
            {
                return gWPDPM_REGDATE;
            }
        }

        private static DataField gWPDPM_MAXTIMES = new DataField("WPDPM_MAXTIMES", DataFieldType.Number );
        public static DataField _WPDPM_MAXTIMES
        {
            get
            {
                return gWPDPM_MAXTIMES;
            }
        }

        /// <summary>
        /// Number column with another prefix, at index 5 of TableFields.
        /// </summary>
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.Number );
        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        private static DataField gWPDPM_VALUELIMITTYPE = new DataField("WPDPM_VALUELIMITTYPE", DataFieldType.Number );
        public static DataField _WPDPM_VALUELIMITTYPE
        {
            get
            {
                return gWPDPM_VALUELIMITTYPE;
            }
        }

        /// <summary>
        /// ORDERMAXVALUE, MINVALUE and MAXVALUE are separate Number descriptors. Nothing here
        /// relates MINVALUE to MAXVALUE, so no ordering between them is enforced by this class.
        /// </summary>
        private static DataField gWPDPM_ORDERMAXVALUE = new DataField("WPDPM_ORDERMAXVALUE", DataFieldType.Number );
        public static DataField _WPDPM_ORDERMAXVALUE
        {
            get
            {
                return gWPDPM_ORDERMAXVALUE;
            }
        }

        private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.Number );
        public static DataField _PM_CODE
        {
            get
            {
                return gPM_CODE;
            }
        }

        private static DataField gWPDPM_STATUS = new DataField("WPDPM_STATUS", DataFieldType.String );
        public static DataField _WPDPM_STATUS
        {
            get
            {
                return gWPDPM_STATUS;
            }
        }

        private static DataField gWPDPM_MINVALUE = new DataField("WPDPM_MINVALUE", DataFieldType.Number );
        public static DataField _WPDPM_MINVALUE
        {
            get
            {
                return gWPDPM_MINVALUE;
            }
        }

        private static DataField gWPDPM_MAXVALUE = new DataField("WPDPM_MAXVALUE", DataFieldType.Number );
        public static DataField _WPDPM_MAXVALUE
        {
            get
            {
                return gWPDPM_MAXVALUE;
            }
        }

        /// <summary>
        /// Belongs to neither list, so it is reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number );
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        /// <summary>
        /// Twelve entries that must follow the fields they name, or static initialization would
        /// store nulls. Example positions: WPD_ID sits at index 5, PM_CODE at index 8 and
        /// WPDPM_MAXVALUE at index 11.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gWPDPM_ID,gWPDPM_REGUSER,gWPDPM_MAXTIMESLIMITTYPE,gWPDPM_REGDATE,gWPDPM_MAXTIMES,gWPD_ID,gWPDPM_VALUELIMITTYPE,gWPDPM_ORDERMAXVALUE,gPM_CODE,gWPDPM_STATUS,gWPDPM_MINVALUE,gWPDPM_MAXVALUE };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list itself, so changes made through it reach every caller.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly protects only the reference. The one-element list can still be modified through
        /// PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gWPDPM_ID };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
