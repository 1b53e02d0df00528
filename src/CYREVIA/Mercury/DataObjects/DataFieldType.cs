using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Column types of the table definitions, given as the byte a DataField keeps in DBType.
    /// The data objects cast DBType straight to CYREVIA.Framework.DataBase.ItemType when they
    /// build commands, so each member carries the ItemType value of its kind: numbers are
    /// ItemType.Decimal, text is ItemType.String, dates are ItemType.Date and binary data is
    /// ItemType.Blob. Members of the same kind are the names the table definitions use for it.
    /// </summary>
    public static class DataFieldType
    {
        // Numbers
        public const byte Number = (byte)ItemType.Decimal;
        public const byte Numeric = (byte)ItemType.Decimal;
        public const byte Integer = (byte)ItemType.Decimal;
        public const byte Int = (byte)ItemType.Decimal;
        public const byte DecimalValue = (byte)ItemType.Decimal;
        public const byte Currency = (byte)ItemType.Decimal;
        public const byte sftValue = (byte)ItemType.Decimal;

        // Text
        public const byte String = (byte)ItemType.String;
        public const byte Varchar = (byte)ItemType.String;
        public const byte Text = (byte)ItemType.String;
        public const byte StringValue = (byte)ItemType.String;
        public const byte Alphanumeric = (byte)ItemType.String;
        public const byte sftString = (byte)ItemType.String;

        // Dates
        public const byte Date = (byte)ItemType.Date;
        public const byte DateTime = (byte)ItemType.Date;
        public const byte DateTimeValue = (byte)ItemType.Date;
        public const byte sftDateTime = (byte)ItemType.Date;

        // Binary data
        public const byte Binary = (byte)ItemType.Blob;
        public const byte sftBlob = (byte)ItemType.Blob;
    }
}
