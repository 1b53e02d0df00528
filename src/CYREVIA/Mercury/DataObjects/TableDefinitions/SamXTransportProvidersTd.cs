/*
 * Maps SAMXTRANSPORTPROVIDERS, alias SAMTP, to eighteen static DataField descriptors exposed by
 * read-only properties. TableFields holds the first ten and leaves out all eight FL_ descriptors.
 * PKFields is a composite of the first five, so the key is the combination of TP_ID, ISS_ID,
 * STP_ID, SAM_SNR and SAMTP_SEQNBR rather than any one of them. Everything is created once, in
 * textual order, and shared by all callers.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class SamXTransportProvidersTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "SAMXTRANSPORTPROVIDERS";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "SAMTP";
            }
        }

        /// <summary>
        /// First of the five key parts. The key descriptors are declared one after another, in the
        /// same order they appear in PKFields.
        /// </summary>
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number );
        public static DataField _TP_ID
        {
            get
            {
                return gTP_ID;
            }
        }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number );
        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        private static DataField gSTP_ID = new DataField("STP_ID", DataFieldType.Number );
        public static DataField _STP_ID
        {
            get
            {
                return gSTP_ID;
            }
        }

        private static DataField gSAM_SNR = new DataField("SAM_SNR", DataFieldType.Number );
        public static DataField _SAM_SNR
        {
            get
            {
                return gSAM_SNR;
            }
        }

        /// <summary>
        /// Completes the composite key, and is the only key part with this table's own prefix.
        /// </summary>
        private static DataField gSAMTP_SEQNBR = new DataField("SAMTP_SEQNBR", DataFieldType.Number );
        public static DataField _SAMTP_SEQNBR
        {
            get
            {
                return gSAMTP_SEQNBR;
            }
        }

        private static DataField gSAMTP_STATUS = new DataField("SAMTP_STATUS", DataFieldType.String );
        public static DataField _SAMTP_STATUS
        {
            get
            {
                return gSAMTP_STATUS;
            }
        }

        private static DataField gSAMTP_REGDATE = new DataField("SAMTP_REGDATE", DataFieldType.Date );
        public static DataField _SAMTP_REGDATE
        {
            get
            {
                return gSAMTP_REGDATE;
            }
        }

        private static DataField gSAMTP_REGUSER = new DataField("SAMTP_REGUSER", DataFieldType.String );
        public static DataField _SAMTP_REGUSER
        {
            get
            {
                return gSAMTP_REGUSER;
            }
        }

        /// <summary>
        /// Besides the REGDATE and REGUSER pair, this table has an UPDDATE and UPDUSER pair. Both
        /// pairs are in TableFields, the update pair at indexes 8 and 9.
        /// </summary>
        private static DataField gSAMTP_UPDDATE = new DataField("SAMTP_UPDDATE", DataFieldType.Date );
        public static DataField _SAMTP_UPDDATE
        {
            get
            {
                return gSAMTP_UPDDATE;
            }
        }

        private static DataField gSAMTP_UPDUSER = new DataField("SAMTP_UPDUSER", DataFieldType.String );
        public static DataField _SAMTP_UPDUSER
        {
            get
            {
                return gSAMTP_UPDUSER;
            }
        }

        /// <summary>
        /// From here down, all eight descriptors start with FL_, are typed Number and belong to
        /// neither list. They are reachable only through their own properties, so code that
        /// iterates TableFields or PKFields never meets them.
        /// </summary>
        private static DataField gFL_AVAILABLE = new DataField("FL_AVAILABLE", DataFieldType.Number );
        public static DataField _FL_AVAILABLE
        {
            get
            {
                return gFL_AVAILABLE;
            }
        }

        private static DataField gFL_ACTIVE = new DataField("FL_ACTIVE", DataFieldType.Number );
        public static DataField _FL_ACTIVE
        {
            get
            {
                return gFL_ACTIVE;
            }
        }

        /// <summary>
        /// FL_SAM_SNRSTART and FL_SAM_SNREND are independent descriptors. Nothing in this class
        /// relates one to the other or to SAM_SNR.
        /// </summary>
        private static DataField gFL_SAM_SNRSTART = new DataField("FL_SAM_SNRSTART", DataFieldType.Number );
        public static DataField _FL_SAM_SNRSTART
        {
            get
            {
                return gFL_SAM_SNRSTART;
            }
        }

        private static DataField gFL_SAM_SNREND = new DataField("FL_SAM_SNREND", DataFieldType.Number );
        public static DataField _FL_SAM_SNREND
        {
            get
            {
                return gFL_SAM_SNREND;
            }
        }

        private static DataField gFL_SAM_INTSNR = new DataField("FL_SAM_INTSNR", DataFieldType.Number );
        public static DataField _FL_SAM_INTSNR
        {
            get
            {
                return gFL_SAM_INTSNR;
            }
        }

        private static DataField gFL_LINKLIST = new DataField("FL_LINKLIST", DataFieldType.Number );
        public static DataField _FL_LINKLIST
        {
            get
            {
                return gFL_LINKLIST;
            }
        }

        private static DataField gFL_REMOVELIST = new DataField("FL_REMOVELIST", DataFieldType.Number );
        public static DataField _FL_REMOVELIST
        {
            get
            {
                return gFL_REMOVELIST;
            }
        }

        private static DataField gFL_MOVELIST = new DataField("FL_MOVELIST", DataFieldType.Number );
        public static DataField _FL_MOVELIST
        {
            get
            {
                return gFL_MOVELIST;
            }
        }

        /// <summary>
        /// Ten entries, TP_ID at index 0 through SAMTP_UPDUSER at index 9. It must stay below those
        /// fields so static initialization finds them already assigned rather than null.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gTP_ID,gISS_ID,gSTP_ID,gSAM_SNR,gSAMTP_SEQNBR,gSAMTP_STATUS,gSAMTP_REGDATE,gSAMTP_REGUSER,gSAMTP_UPDDATE,gSAMTP_UPDUSER };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list, so additions or removals through it affect every caller.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// Composite key of five entries. Each is also in TableFields in the same relative order,
        /// so PKFields equals the first five elements of TableFields. Example: TableFields[4] and
        /// PKFields[4] are both the SAMTP_SEQNBR instance.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gTP_ID,gISS_ID,gSTP_ID,gSAM_SNR,gSAMTP_SEQNBR };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            // Hands out the shared list. readonly above does not stop its contents from being
            // changed through it.
            get
            {
                return _PKFields;
            }
        }
    }
}
