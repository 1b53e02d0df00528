/*
 * Maps the UserRegistrationHistory table to six static DataField descriptors, each returned
 * unchanged by its property. No alias, TableFields or PKFields is declared, so callers must name
 * each descriptor individually.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class UserRegistrationHistoryTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "UserRegistrationHistory";
            }
        }

        private static DataField gURH_ID = new DataField("URH_ID", DataFieldType.Number );
        public static DataField _URH_ID
        {
            get
            {
                return gURH_ID;
            }
        }

        /// <summary>
        /// A Number column carrying another table's prefix, kept beside this table's own URH_
        /// columns.
        /// </summary>
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number );
        public static DataField _USR_ID
        {
            get
            {
                return gUSR_ID;
            }
        }

        /// <summary>
        /// Two Date descriptors exist, URH_REGISTRATIONDATE here and URH_REGDATE below. They are
        /// distinct columns and distinct objects.
        /// </summary>
        private static DataField gURH_REGISTRATIONDATE = new DataField("URH_REGISTRATIONDATE", DataFieldType.Date );
        public static DataField _URH_REGISTRATIONDATE
        {
            get
            {
                return gURH_REGISTRATIONDATE;
            }
        }

        private static DataField gURH_STATUS = new DataField("URH_STATUS", DataFieldType.String );
        public static DataField _URH_STATUS
        {
            get
            {
                return gURH_STATUS;
            }
        }

        private static DataField gURH_REGDATE = new DataField("URH_REGDATE", DataFieldType.Date );
        public static DataField _URH_REGDATE
        {
            get
            {
                return gURH_REGDATE;
            }
        }

        private static DataField gURH_REGUSER = new DataField("URH_REGUSER", DataFieldType.String );
        public static DataField _URH_REGUSER
        {
            get
            {
                return gURH_REGUSER;
            }
        }
    }
}
