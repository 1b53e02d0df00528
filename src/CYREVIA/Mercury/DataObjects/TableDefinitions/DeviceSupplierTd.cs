/*
 * Maps the DEVICESUPPLIER table, alias DSU, to five static DataField descriptors, each exposed by
 * a read-only property that returns the same instance on every call. Every descriptor appears in
 * TableFields in declaration order, and PKFields holds DSU_CODE alone as the key.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class DeviceSupplierTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "DEVICESUPPLIER";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "DSU";
            }
        }

        /// <summary>
        /// Number-typed key, first in TableFields and the only entry in PKFields.
        /// </summary>
        private static DataField gDSU_CODE = new DataField("DSU_CODE", DataFieldType.Number );
        public static DataField _DSU_CODE
        {
            get
            {
                return gDSU_CODE;
            }
        }

        private static DataField gDSU_STATUS = new DataField("DSU_STATUS", DataFieldType.String );
        public static DataField _DSU_STATUS
        {
            get
            {
                return gDSU_STATUS;
            }
        }

        private static DataField gDSU_REGDATE = new DataField("DSU_REGDATE", DataFieldType.Date );
        public static DataField _DSU_REGDATE
        {
            get
            {
                return gDSU_REGDATE;
            }
        }

        private static DataField gDSU_REGUSER = new DataField("DSU_REGUSER", DataFieldType.String );
        public static DataField _DSU_REGUSER
        {
            get
            {
                return gDSU_REGUSER;
            }
        }

        private static DataField gDSU_NAME = new DataField("DSU_NAME", DataFieldType.String );
        public static DataField _DSU_NAME
        {
            get
            {
                return gDSU_NAME;
            }
        }

        /// <summary>
        /// Relies on textual initializer order. The five fields above are already assigned when
        /// this list is built, so it holds no nulls. Unlike several sibling tables, nothing
        /// declared here is left out of it.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gDSU_CODE,gDSU_STATUS,gDSU_REGDATE,gDSU_REGUSER,gDSU_NAME };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list itself, so edits through it are visible to every caller.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly guards only the field reference. The list's contents can still be changed
        /// through PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gDSU_CODE };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            // One-element list: Count is 1 and PKFields[0] is the DSU_CODE descriptor.
            get
            {
                return _PKFields;
            }
        }
    }
}
