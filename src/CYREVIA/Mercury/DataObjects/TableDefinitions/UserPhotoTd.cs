/*
 * Maps USERPHOTOS, alias USRPH, to seven static DataField descriptors exposed through read-only
 * properties that return the same instance on every call. No TableFields or PKFields list is
 * declared, so the descriptors are reachable only one at a time, and nothing here marks which of
 * them form a key.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class UserPhotoTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "USERPHOTOS";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "USRPH";
            }
        }

        /// <summary>
        /// Declared first here, unlike sibling tables that begin with an id column. Declaration
        /// order has no visible effect because no list is built from these fields.
        /// </summary>
        private static DataField gUSRPH_REGUSER = new DataField("USRPH_REGUSER", DataFieldType.String );
        public static DataField _USRPH_REGUSER
        {
            get
            {
                return gUSRPH_REGUSER;
            }
        }

        private static DataField gUSRPH_SEQNBR = new DataField("USRPH_SEQNBR", DataFieldType.Number );
        public static DataField _USRPH_SEQNBR
        {
            get
            {
                return gUSRPH_SEQNBR;
            }
        }

        private static DataField gUSRPHT_CODE = new DataField("USRPHT_CODE", DataFieldType.Number );
        public static DataField _USRPHT_CODE
        {
            get
            {
                return gUSRPHT_CODE;
            }
        }

        private static DataField gUSRPH_REGDATE = new DataField("USRPH_REGDATE", DataFieldType.Date );
        public static DataField _USRPH_REGDATE
        {
            get
            {
                return gUSRPH_REGDATE;
            }
        }

        private static DataField gUSRPH_STATUS = new DataField("USRPH_STATUS", DataFieldType.String );
        public static DataField _USRPH_STATUS
        {
            get
            {
                return gUSRPH_STATUS;
            }
        }

        /// <summary>
        /// The only Binary descriptor in this class.
        /// </summary>
        private static DataField gUSRPH_PHOTO = new DataField("USRPH_PHOTO", DataFieldType.Binary );
        public static DataField _USRPH_PHOTO
        {
            get
            {
                return gUSRPH_PHOTO;
            }
        }

        /// <summary>
        /// A Number column named with another prefix, declared like the rest with no list
        /// membership.
        /// </summary>
        private static DataField gBIE_ID = new DataField("BIE_ID", DataFieldType.Number );
        public static DataField _BIE_ID
        {
            get
            {
                return gBIE_ID;
            }
        }
    }
}
