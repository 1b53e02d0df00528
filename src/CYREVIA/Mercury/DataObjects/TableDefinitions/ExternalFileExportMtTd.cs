/*
 * Describes the EXTERNALFILEEXPORTMT table as typed column definitions. It also exposes the key
 * column list and the columns an insert has to supply. Both lists reference the same static
 * DataField objects that the individual properties return.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalFileExportMtTd
    {
        #region PUBLIC PROPERTIES
        public static string TableName
        {
            get				
            {
                return "EXTERNALFILEEXPORTMT";
            }
        }

        /// <summary>
        /// Derived from the EFE_ID field's Name instead of a literal, so renaming that field also
        /// changes the sequence name.
        /// </summary>
        public static string SequenceName
        {
            get				
            {
                return gEFE_ID.Name;
            }
        }


        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFE_ID
        {
            get
            {
                return gEFE_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFE_FILENAME
        {
            get
            {
                return gEFE_FILENAME;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFE_REGQTY
        {
            get
            {
                return gEFE_REGQTY;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFE_HASH
        {
            get
            {
                return gEFE_HASH;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFT_ID
        {
            get
            {
                return gEFT_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _EFE_FILESEQUENCES
        {
            get
            {
                return gEFE_FILESEQUENCES;
            }
        }
        /// <summary>
        /// Returns the same mutable list on every call. readonly only stops reassignment of the
        /// field, so a caller that adds or removes entries changes the list for every other caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
        /// <summary>
        /// Lists EFE_FILENAME and EFT_ID, and not EFE_ID, which sits in the key list instead.
        /// </summary>
        public static List<DataField> RequiredFieldsInsert
        {
            get
            {
                return _RequiredFieldsInsert;
            }
        }
        #endregion PUBLIC PROPERTIES


        #region PRIVATE PROPERTIES
        
 
        private static DataField gEFE_ID = new DataField("EFE_ID", DataFieldType.Numeric);
        private static DataField gEFE_FILENAME = new DataField("EFE_FILENAME", DataFieldType.Alphanumeric);
        private static DataField gEFE_REGQTY = new DataField("EFE_REGQTY", DataFieldType.Numeric);
        private static DataField gEFE_HASH = new DataField("EFE_HASH", DataFieldType.Alphanumeric);
        private static DataField gEFT_ID = new DataField("EFT_ID", DataFieldType.Numeric);
        private static DataField gEFE_FILESEQUENCES = new DataField("EFE_FILESEQUENCES", DataFieldType.Numeric);

        /// <summary>
        /// Static field initializers run in textual order, so these lists must stay below the
        /// DataField fields they reference. Moved above them, the lists would capture null entries.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gEFE_ID
                                                                                , };
        private static readonly List<DataField> _RequiredFieldsInsert = new List<DataField> { gEFE_FILENAME
                                                                                            , gEFT_ID
                                                                                            , };
        #endregion PRIVATE PROPERTIES
    }
}
