/*
 * Maps the DEVICEFIRMWAREVERSION table, alias DFV, to ten static DataField descriptors that are
 * created once and exposed through read-only properties returning the same instance each time. Two
 * lists are assembled from those descriptors after they exist. TableFields holds nine of them in
 * declaration order and leaves out FL_UPDONLYSTATUS. PKFields holds only DFV_ID, a single-column
 * key. DSU_CODE has the same name and type as the key descriptor declared in DeviceSupplierTd.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class DeviceFirmwareVersionTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "DEVICEFIRMWAREVERSION";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "DFV";
            }
        }

        /// <summary>
        /// The key column, and first in both TableFields and PKFields.
        /// </summary>
        private static DataField gDFV_ID = new DataField("DFV_ID", DataFieldType.Number );
        public static DataField _DFV_ID
        {
            get
            {
                return gDFV_ID;
            }
        }

        private static DataField gDFV_VERSION = new DataField("DFV_VERSION", DataFieldType.Number );
        public static DataField _DFV_VERSION
        {
            get
            {
                return gDFV_VERSION;
            }
        }

        /// <summary>
        /// Same column name and Number type as DeviceSupplierTd's key descriptor, but created by
        /// its own new, so the two are different objects.
        /// </summary>
        private static DataField gDSU_CODE = new DataField("DSU_CODE", DataFieldType.Number );
        public static DataField _DSU_CODE
        {
            get
            {
                return gDSU_CODE;
            }
        }

        private static DataField gDFV_REGDATE = new DataField("DFV_REGDATE", DataFieldType.Date );
        public static DataField _DFV_REGDATE
        {
            get
            {
                return gDFV_REGDATE;
            }
        }

        private static DataField gDFV_DATESTART = new DataField("DFV_DATESTART", DataFieldType.Date );
        public static DataField _DFV_DATESTART
        {
            get
            {
                return gDFV_DATESTART;
            }
        }

        private static DataField gDFV_REGUSER = new DataField("DFV_REGUSER", DataFieldType.String );
        public static DataField _DFV_REGUSER
        {
            get
            {
                return gDFV_REGUSER;
            }
        }

        private static DataField gDFV_STATUS = new DataField("DFV_STATUS", DataFieldType.String );
        public static DataField _DFV_STATUS
        {
            get
            {
                return gDFV_STATUS;
            }
        }

        private static DataField gDFV_DATEEND = new DataField("DFV_DATEEND", DataFieldType.Date );
        public static DataField _DFV_DATEEND
        {
            get
            {
                return gDFV_DATEEND;
            }
        }

        private static DataField gDVT_ID = new DataField("DVT_ID", DataFieldType.Number );
        public static DataField _DVT_ID
        {
            get
            {
                return gDVT_ID;
            }
        }

        /// <summary>
        /// Has a property but is placed in neither TableFields nor PKFields, so code that iterates
        /// those lists never meets it. It can only be reached through _FL_UPDONLYSTATUS.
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
        /// Built from fields declared above. Static initializers run top to bottom, so moving this
        /// line earlier would fill the list with nulls. Nine entries, from DFV_ID at index 0 to
        /// DVT_ID at index 8.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gDFV_ID,gDFV_VERSION,gDSU_CODE,gDFV_REGDATE,gDFV_DATESTART,gDFV_REGUSER,gDFV_STATUS,gDFV_DATEEND,gDVT_ID };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Hands out the one shared list, not a copy, so changes made through it persist for
            // all callers.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly only stops the field from being reassigned. The list it points to can still be
        /// changed through PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gDFV_ID };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            // One-element list, so its Count is 1 and PKFields[0] is the same instance _DFV_ID
            // returns.
            get
            {
                return _PKFields;
            }
        }
    }
}
