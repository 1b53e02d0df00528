/*
 * Names the DocumentTypes table and its two columns, with fixed id values in the DocumentType
 * enum.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class DocumentTypesTd
    {
        public static string TableName
        {
            get { return "DocumentTypes"; }
        }

        public static DataField _DT_ID { get { return gDT_ID; } }
        private static DataField gDT_ID = new DataField("DT_ID", DataFieldType.Int);

        public static DataField _DT_DESC { get { return gDT_DESC; } }
        private static DataField gDT_DESC = new DataField("DT_DESC", DataFieldType.String);

        /// <summary>
        /// Values are explicit and not consecutive; an id such as 2 still casts to DocumentType but
        /// matches no named member.
        /// </summary>
        public enum DocumentType
        {
            Rg = 1,
            Cpf = 6,
            Cnpj = 8,
            KeyCript = 88
        }
    }
}
