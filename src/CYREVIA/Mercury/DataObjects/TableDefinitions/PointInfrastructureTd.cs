/*
 * Describes the POINTINFRASTRUCTURE table as static metadata: its physical name, the PTI alias,
 * the sequence name and one DataField per column with its type. PKFields holds only PTI_ID.
 * TableFields holds all eight DataField instances in an order of its own, using the same objects
 * the properties return.
 */
using System.Collections.Generic;
using CYREVIA.Framework;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que mapeia os campos e propriedades da tabela POINTINFRASTRUCTURE (INFRAESTRUTURA DO PONTO)
    /// </summary>
    public static class PointInfrastructureTd
    {
        /// <summary>
        /// Nome físico da tabela PointInfrastructure
        /// </summary>
        public static string TableName
        {
            get { return @"POINTINFRASTRUCTURE"; }
        }

        /// <summary>
        /// Alias para a tabela PointInfrastructure 
        /// </summary>
        public static string TableAlias
        {
            get { return @"PTI"; }
        }

        /// <summary>
        /// Nome do sequenciador da tabela PointInfrastructure
        /// </summary>
        public static string SequenceName
        {
            // Same name as PTI_ID, the only key column.
            get { return "PTI_ID"; }
        }

        #region Mapeamento dos campos da tabela POINTINFRASTRUCTURE

        static DataField gPTI_ID = new DataField("PTI_ID", DataFieldType.Number);
        public static DataField _PTI_ID { get { return gPTI_ID; } }

        static DataField gPTI_DESC = new DataField("PTI_DESC", DataFieldType.String);
        public static DataField _PTI_DESC { get { return gPTI_DESC; } }

        /// <summary>
        /// DVM_ID and VPT_ID keep their own prefixes rather than PTI_, and the column names are
        /// passed to DataField exactly as written.
        /// </summary>
        static DataField gDVM_ID = new DataField("DVM_ID", DataFieldType.Number);
        public static DataField _DVM_ID { get { return gDVM_ID; } }

        static DataField gVPT_ID = new DataField("VPT_ID", DataFieldType.Number);
        public static DataField _VPT_ID { get { return gVPT_ID; } }

        static DataField gPTI_SEQUENCE = new DataField("PTI_SEQUENCE", DataFieldType.Number);
        public static DataField _PTI_SEQUENCE { get { return gPTI_SEQUENCE; } }

        static DataField gPTI_STATUS = new DataField("PTI_STATUS", DataFieldType.String);
        public static DataField _PTI_STATUS { get { return gPTI_STATUS; } }

        static DataField gPTI_REGDATE = new DataField("PTI_REGDATE", DataFieldType.Date);
        public static DataField _PTI_REGDATE { get { return gPTI_REGDATE; } }

        static DataField gPTI_REGUSER = new DataField("PTI_REGUSER", DataFieldType.String);
        public static DataField _PTI_REGUSER { get { return gPTI_REGUSER; } }

        /// <summary>
        /// Lista de campos que compõe a PK da tabela PointInfrastructure
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>{gPTI_ID};
        public static List<DataField> PKFields { get { return PointInfrastructureTd._PKFields; } }
        public static List<DataField> TableFields { get { return PointInfrastructureTd.gTableFields; } }
        #endregion

        #region TableFields
        /// <summary>
        /// This order differs from the declaration order: DVM_ID comes second, before PTI_DESC, and
        /// VPT_ID comes last, after PTI_REGUSER, so code that reads columns by position follows
        /// this list. It must stay after the field initializers it references, or those entries
        /// would be null.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>(new DataField[] {
              gPTI_ID
            , gDVM_ID
            , gPTI_DESC
            , gPTI_SEQUENCE
            , gPTI_STATUS
            , gPTI_REGDATE
            , gPTI_REGUSER
            , gVPT_ID
            });
        #endregion
    }
}
