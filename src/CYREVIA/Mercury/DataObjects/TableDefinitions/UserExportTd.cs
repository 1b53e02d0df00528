/*
 * Describes the UserExport table as shared DataField objects exposed through read-only properties,
 * together with its name, the USRE_ID sequence, and three field lists: PKFields,
 * DisableForUpdateFields and RequiredFields. Each list holds the same objects that the matching
 * properties return, and each getter returns its list itself, not a copy.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserExportTd
    {
        #region Table Info
        public static string TableName { get { return "UserExport"; } }
        public static string SequenceName { get { return "USRE_ID"; } }
        #endregion

        #region USERExport fields

        /// <summary>
        /// USRE_ID is both the key column and the name returned by SequenceName; USR_ID and
        /// USREB_ID below use the one-argument constructor's default type.
        /// </summary>
        private static readonly DataField gUSRE_ID = new DataField("USRE_ID");
        private static readonly DataField gUSR_ID = new DataField("USR_ID");
        /// <summary>
        /// USREB_ID has the same column name that UserExportBatchTd uses for its key, but the
        /// object here is separate.
        /// </summary>
        private static readonly DataField gUSREB_ID = new DataField("USREB_ID");
        private static readonly DataField gUSRE_EXPORTDATE = new DataField("USRE_EXPORTDATE", DataFieldType.DateTime);
        private static readonly DataField gUSRE_RETURNDATE = new DataField("USRE_RETURNDATE", DataFieldType.DateTime);

        private static readonly DataField gUSRES_ID = new DataField("USRES_ID");

        //Novas Colunas para o processo de Job de export.
        private static readonly DataField gUSRE_NAME = new DataField("USRE_NAME", DataFieldType.String);
        /// <summary>
        /// USRE_BIRTHDATE is typed DateTime, while USRE_NAME, USRE_NAMEMOTHER and the two
        /// USRE_DOCNUMBER columns are typed String.
        /// </summary>
        private static readonly DataField gUSRE_BIRTHDATE = new DataField("USRE_BIRTHDATE", DataFieldType.DateTime);
        private static readonly DataField gUSRE_NAMEMOTHER = new DataField("USRE_NAMEMOTHER", DataFieldType.String);
        private static readonly DataField gUSRE_DOCNUMBER_CPF = new DataField("USRE_DOCNUMBER_CPF", DataFieldType.String);
        private static readonly DataField gUSRE_DOCNUMBER_RG = new DataField("USRE_DOCNUMBER_RG", DataFieldType.String);

        /// <summary>
        /// USRE_RECSTATUS is typed String and is a separate column from USRES_ID above.
        /// </summary>
        private static readonly DataField gUSRE_RECSTATUS = new DataField("USRE_RECSTATUS", DataFieldType.String);

        private static readonly DataField gUSRE_REGDATE = new DataField("USRE_REGDATE", DataFieldType.DateTime);
        private static readonly DataField gUSRE_REGUSER = new DataField("USRE_REGUSER", DataFieldType.String);

        #endregion

        #region TablesProperties

        public static DataField _USRE_ID { get { return UserExportTd.gUSRE_ID; } }
        public static DataField _USR_ID { get { return UserExportTd.gUSR_ID; } }
        public static DataField _USREB_ID { get { return UserExportTd.gUSREB_ID; } }
        public static DataField _USRE_EXPORTDATE { get { return UserExportTd.gUSRE_EXPORTDATE; } }
        public static DataField _USRE_RETURNDATE { get { return UserExportTd.gUSRE_RETURNDATE; } }
        
        public static DataField _USRES_ID { get { return UserExportTd.gUSRES_ID; } }

        public static DataField _USRE_NAME { get { return UserExportTd.gUSRE_NAME; } }
        public static DataField _USRE_BIRTHDATE { get { return UserExportTd.gUSRE_BIRTHDATE; } }
        public static DataField _USRE_NAMEMOTHER { get { return UserExportTd.gUSRE_NAMEMOTHER; } }
        public static DataField _USRE_DOCNUMBER_CPF { get { return UserExportTd.gUSRE_DOCNUMBER_CPF; } }
        public static DataField _USRE_DOCNUMBER_RG { get { return UserExportTd.gUSRE_DOCNUMBER_RG; } }

        public static DataField _USRE_RECSTATUS { get { return UserExportTd.gUSRE_RECSTATUS; } }

        public static DataField _USRE_REGDATE { get { return UserExportTd.gUSRE_REGDATE; } }
        public static DataField _USRE_REGUSER { get { return UserExportTd.gUSRE_REGUSER; } }

        #endregion

        #region Table PropertiesLists
        /// <summary>
        /// Holds only USRE_ID, and a change any caller makes to this shared instance is seen by all
        /// other callers.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gUSRE_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// Holds USR_ID alone, not the key USRE_ID, which is listed in PKFields instead.
        /// </summary>
        private static readonly List<DataField> _DisableForUpdateFields = new List<DataField>() { gUSR_ID };
        public static List<DataField> DisableForUpdateFields { get { return _DisableForUpdateFields; } }

        /// <summary>
        /// Holds USRE_REGDATE and USRE_REGUSER, in that order; no other column, including the key,
        /// is in this list.
        /// </summary>
        private static readonly List<DataField> _RequiredFields = new List<DataField>() { gUSRE_REGDATE, gUSRE_REGUSER };
        public static List<DataField> RequiredFields { get { return _RequiredFields; } }
        #endregion

    }
}
