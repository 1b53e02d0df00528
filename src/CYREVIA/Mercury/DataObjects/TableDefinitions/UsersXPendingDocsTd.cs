using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class UsersXPendingDocsTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "USERSXPENDINGDOCS";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "USRPD";
            }
        }

        private static DataField gUSRPD_ID = new DataField("USRPD_ID", DataFieldType.Number );
        public static DataField _USRPD_ID
        {
            get
            {
                return gUSRPD_ID;
            }
        }

        private static DataField gUSRPD_STATUS = new DataField("USRPD_STATUS", DataFieldType.String );
        public static DataField _USRPD_STATUS
        {
            get
            {
                return gUSRPD_STATUS;
            }
        }

        private static DataField gUSRPD_REGDATE = new DataField("USRPD_REGDATE", DataFieldType.Date );
        public static DataField _USRPD_REGDATE
        {
            get
            {
                return gUSRPD_REGDATE;
            }
        }

        private static DataField gUSRPD_REGUSER = new DataField("USRPD_REGUSER", DataFieldType.String );
        public static DataField _USRPD_REGUSER
        {
            get
            {
                return gUSRPD_REGUSER;
            }
        }

        /// <summary>
        /// All four declared fields are listed, in declaration order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gUSRPD_ID,gUSRPD_STATUS,gUSRPD_REGDATE,gUSRPD_REGUSER };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// USRPD_ID alone makes up the key, so each value identifies one row.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gUSRPD_ID };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            // The same shared list is handed out on every call; changing it affects every caller.
            get
            {
                return _PKFields;
            }
        }
    }
}
