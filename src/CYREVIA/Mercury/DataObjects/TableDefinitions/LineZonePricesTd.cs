/*
 * Describes the LINEZONEPRICES table for the data layer: a table name, the alias LZP, and one
 * DataField per column. Each DataField is built once by a static initializer from a column name
 * and a DataFieldType, and is returned by a getter-only property. The 99 columns are six
 * descriptive ones, thirty section groups of three, and three audit columns, declared in that
 * order. No key list, field list or sequence name is exposed, so callers reach each column only
 * through its own property.
 */
using CYREVIA.Framework;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que mapeia os campos e propriedades da tabela LINEZONEPRICES (TARIFAS ZONTIAS DE LINHA)
    /// </summary>
    public static class LineZonePricesTd
    {
        /// <summary>
        /// Nome físico da tabela LineZonePrices
        /// </summary>
        public static string TableName
        {
            // The physical name is upper case, like the other tables of this module.
            get { return @"LINEZONEPRICES"; }
        }

        /// <summary>
        /// Alias para a tabela LineZonePrices 
        /// </summary>
        public static string TableAlias
        {
            // The alias LZP prefixes most columns, but LD_ID, ISS_ID and APP_ID carry no LZP_
            // prefix. Queries must use those names exactly as declared.
            get { return @"LZP"; }
        }
        #region Mapeamento dos campos da tabela LINEZONEPRICES

        /// <summary>
        /// LD_ID is typed as NUMBER and keeps the name it has in its own table, without this
        /// table's prefix.
        /// </summary>
        static DataField gLD_ID = new DataField("LD_ID", DataFieldType.Number);
        /// <summary>
        /// The getter reads gLD_ID, and no code in this class assigns that field after its
        /// initializer, so every call returns the same DataField object for the life of the type.
        /// </summary>
        public static DataField _LD_ID { get { return gLD_ID; } }

        /// <summary>
        /// LZP_DATE is the only DATE column among the descriptive fields. It is bound as a date,
        /// while SECTION and SEQNBR are numbers.
        /// </summary>
        static DataField gLZP_DATE = new DataField("LZP_DATE", DataFieldType.Date);
        /// <summary>
        /// LZP_DATE and LZP_REGDATE are the only two fields of the 99 created with
        /// DataFieldType.Date; a new date column must also pass Date here, since the type is fixed
        /// when the field is built.
        /// </summary>
        public static DataField _LZP_DATE { get { return gLZP_DATE; } }

        /// <summary>
        /// LZP_SECTION is a number column of its own, separate from the thirty SCTn column groups
        /// that follow.
        /// </summary>
        static DataField gLZP_SECTION = new DataField("LZP_SECTION", DataFieldType.Number);
        /// <summary>
        /// Code that picks section columns by the prefix LZP_SCT does not match this column:
        /// LZP_SECTION already differs from that prefix at the sixth character, E against C.
        /// </summary>
        public static DataField _LZP_SECTION { get { return gLZP_SECTION; } }

        /// <summary>
        /// LZP_SEQNBR is typed as NUMBER like the section. The two are declared next to each other
        /// and next to the date.
        /// </summary>
        static DataField gLZP_SEQNBR = new DataField("LZP_SEQNBR", DataFieldType.Number);
        /// <summary>
        /// Each identifier and its column literal are typed separately and nothing ties them
        /// together, so renaming a column means editing the string passed to DataField; the field
        /// and property names stay as they are unless changed by hand.
        /// </summary>
        public static DataField _LZP_SEQNBR { get { return gLZP_SEQNBR; } }

        /// <summary>
        /// ISS_ID and APP_ID are plain NUMBER columns with no table prefix, declared between the
        /// sequence number and the section groups.
        /// </summary>
        static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        /// <summary>
        /// A filter that selects this table's columns by the text LZP_ misses ISS_ID, APP_ID and
        /// LD_ID, the only three unprefixed names among the 99 fields.
        /// </summary>
        public static DataField _ISS_ID { get { return gISS_ID; } }

        /// <summary>
        /// APP_ID is the sixth and last descriptive field, so the section groups begin with the
        /// seventh field declared.
        /// </summary>
        static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        /// <summary>
        /// Every field in this class is built by the same two-argument DataField constructor, a
        /// column name literal and a DataFieldType, with no other setup after it.
        /// </summary>
        public static DataField _APP_ID { get { return gAPP_ID; } }

        /// <summary>
        /// From here on, each section n from 1 to 30 has three NUMBER columns named LZP_SCTn_IDA,
        /// LZP_SCTn_VOLTA and LZP_SCTn_EMTUID. For example, section 7 gives LZP_SCT7_IDA,
        /// LZP_SCT7_VOLTA and LZP_SCT7_EMTUID, so the groups add up to 90 columns.
        /// </summary>
        static DataField gLZP_SCT1_IDA = new DataField("LZP_SCT1_IDA", DataFieldType.Number);
        /// <summary>
        /// Section n's IDA field is declared at position 6 + 3 × (n − 1) + 1: section 1 gives 7,
        /// and section 30 gives 94, with its VOLTA and EMTUID at 95 and 96.
        /// </summary>
        public static DataField _LZP_SCT1_IDA { get { return gLZP_SCT1_IDA; } }

        /// <summary>
        /// Within each group the order is always IDA, then VOLTA, then EMTUID. A new section must
        /// keep that order and that naming.
        /// </summary>
        static DataField gLZP_SCT1_VOLTA = new DataField("LZP_SCT1_VOLTA", DataFieldType.Number);
        /// <summary>
        /// Names follow the column text by a fixed pattern: the field adds g in front and the
        /// property adds an underscore, so LZP_SCT1_VOLTA gives gLZP_SCT1_VOLTA and
        /// _LZP_SCT1_VOLTA.
        /// </summary>
        public static DataField _LZP_SCT1_VOLTA { get { return gLZP_SCT1_VOLTA; } }

        /// <summary>
        /// The EMTUID column of each group is a NUMBER like its two siblings.
        /// </summary>
        static DataField gLZP_SCT1_EMTUID = new DataField("LZP_SCT1_EMTUID", DataFieldType.Number);
        /// <summary>
        /// The three fields of a group are independent DataField objects; the class has no
        /// structure tying a section's IDA, VOLTA and EMTUID together, so callers pair them by the
        /// section number shared in their names.
        /// </summary>
        public static DataField _LZP_SCT1_EMTUID { get { return gLZP_SCT1_EMTUID; } }

        /// <summary>
        /// Section numbers are written without zero padding, so section 10 is LZP_SCT10_IDA and not
        /// LZP_SCT010_IDA.
        /// </summary>
        static DataField gLZP_SCT2_IDA = new DataField("LZP_SCT2_IDA", DataFieldType.Number);
        /// <summary>
        /// Reading the section number back out of a name means taking the digits between LZP_SCT
        /// and the next underscore, not a fixed count: LZP_SCT2_IDA yields 2 and LZP_SCT12_IDA
        /// yields 12.
        /// </summary>
        public static DataField _LZP_SCT2_IDA { get { return gLZP_SCT2_IDA; } }

        /// <summary>
        /// Sorting these names as text does not give section order: in ordinal order
        /// LZP_SCT10_VOLTA comes before LZP_SCT2_VOLTA, because the eighth characters are '1' and
        /// '2', and it even precedes LZP_SCT1_VOLTA, since '0' sorts before '_'.
        /// </summary>
        static DataField gLZP_SCT2_VOLTA = new DataField("LZP_SCT2_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT2_VOLTA { get { return gLZP_SCT2_VOLTA; } }

        static DataField gLZP_SCT2_EMTUID = new DataField("LZP_SCT2_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT2_EMTUID { get { return gLZP_SCT2_EMTUID; } }

        /// <summary>
        /// The text LZP_SCT3 starts the names of section 3 and section 30 and no others, so a match
        /// on it without the trailing underscore catches two sections.
        /// </summary>
        static DataField gLZP_SCT3_IDA = new DataField("LZP_SCT3_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT3_IDA { get { return gLZP_SCT3_IDA; } }

        static DataField gLZP_SCT3_VOLTA = new DataField("LZP_SCT3_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT3_VOLTA { get { return gLZP_SCT3_VOLTA; } }

        static DataField gLZP_SCT3_EMTUID = new DataField("LZP_SCT3_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT3_EMTUID { get { return gLZP_SCT3_EMTUID; } }

        /// <summary>
        /// Static initializers run once, no later than the first read of a static field, so every
        /// thread that reads this property gets the same object and the getter needs no lock.
        /// </summary>
        static DataField gLZP_SCT4_IDA = new DataField("LZP_SCT4_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT4_IDA { get { return gLZP_SCT4_IDA; } }

        static DataField gLZP_SCT4_VOLTA = new DataField("LZP_SCT4_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT4_VOLTA { get { return gLZP_SCT4_VOLTA; } }

        static DataField gLZP_SCT4_EMTUID = new DataField("LZP_SCT4_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT4_EMTUID { get { return gLZP_SCT4_EMTUID; } }

        static DataField gLZP_SCT5_IDA = new DataField("LZP_SCT5_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT5_IDA { get { return gLZP_SCT5_IDA; } }

        static DataField gLZP_SCT5_VOLTA = new DataField("LZP_SCT5_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT5_VOLTA { get { return gLZP_SCT5_VOLTA; } }

        static DataField gLZP_SCT5_EMTUID = new DataField("LZP_SCT5_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT5_EMTUID { get { return gLZP_SCT5_EMTUID; } }

        /// <summary>
        /// No property here has a setter, so code outside the class cannot replace a field with
        /// another DataField; the reference each property returns is fixed once the type is
        /// initialized.
        /// </summary>
        static DataField gLZP_SCT6_IDA = new DataField("LZP_SCT6_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT6_IDA { get { return gLZP_SCT6_IDA; } }

        static DataField gLZP_SCT6_VOLTA = new DataField("LZP_SCT6_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT6_VOLTA { get { return gLZP_SCT6_VOLTA; } }

        static DataField gLZP_SCT6_EMTUID = new DataField("LZP_SCT6_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT6_EMTUID { get { return gLZP_SCT6_EMTUID; } }

        static DataField gLZP_SCT7_IDA = new DataField("LZP_SCT7_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT7_IDA { get { return gLZP_SCT7_IDA; } }

        static DataField gLZP_SCT7_VOLTA = new DataField("LZP_SCT7_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT7_VOLTA { get { return gLZP_SCT7_VOLTA; } }

        static DataField gLZP_SCT7_EMTUID = new DataField("LZP_SCT7_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT7_EMTUID { get { return gLZP_SCT7_EMTUID; } }

        /// <summary>
        /// Initializers run in text order, but none of them reads another field, so moving a
        /// declaration within this class changes no value; it only changes where the field appears
        /// in the source.
        /// </summary>
        static DataField gLZP_SCT8_IDA = new DataField("LZP_SCT8_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT8_IDA { get { return gLZP_SCT8_IDA; } }

        static DataField gLZP_SCT8_VOLTA = new DataField("LZP_SCT8_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT8_VOLTA { get { return gLZP_SCT8_VOLTA; } }

        static DataField gLZP_SCT8_EMTUID = new DataField("LZP_SCT8_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT8_EMTUID { get { return gLZP_SCT8_EMTUID; } }

        static DataField gLZP_SCT9_IDA = new DataField("LZP_SCT9_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT9_IDA { get { return gLZP_SCT9_IDA; } }

        static DataField gLZP_SCT9_VOLTA = new DataField("LZP_SCT9_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT9_VOLTA { get { return gLZP_SCT9_VOLTA; } }

        static DataField gLZP_SCT9_EMTUID = new DataField("LZP_SCT9_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT9_EMTUID { get { return gLZP_SCT9_EMTUID; } }

        /// <summary>
        /// Two-digit sections begin here. Code that builds column names from a section number must
        /// print the number as is, so 10 gives "LZP_SCT10_".
        /// </summary>
        static DataField gLZP_SCT10_IDA = new DataField("LZP_SCT10_IDA", DataFieldType.Number);
        /// <summary>
        /// The text LZP_SCT1 is a prefix of the names of sections 1 and 10 through 19, so a match
        /// on LZP_SCT1 without the trailing underscore catches eleven sections instead of one.
        /// </summary>
        public static DataField _LZP_SCT10_IDA { get { return gLZP_SCT10_IDA; } }

        static DataField gLZP_SCT10_VOLTA = new DataField("LZP_SCT10_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT10_VOLTA { get { return gLZP_SCT10_VOLTA; } }

        /// <summary>
        /// LZP_SCT10_EMTUID through LZP_SCT30_EMTUID are the longest names in the class, at 16
        /// characters, one more than LZP_SCT9_EMTUID; anything that assumes a fixed name width must
        /// allow for them.
        /// </summary>
        static DataField gLZP_SCT10_EMTUID = new DataField("LZP_SCT10_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT10_EMTUID { get { return gLZP_SCT10_EMTUID; } }

        static DataField gLZP_SCT11_IDA = new DataField("LZP_SCT11_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT11_IDA { get { return gLZP_SCT11_IDA; } }

        static DataField gLZP_SCT11_VOLTA = new DataField("LZP_SCT11_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT11_VOLTA { get { return gLZP_SCT11_VOLTA; } }

        static DataField gLZP_SCT11_EMTUID = new DataField("LZP_SCT11_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT11_EMTUID { get { return gLZP_SCT11_EMTUID; } }

        static DataField gLZP_SCT12_IDA = new DataField("LZP_SCT12_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT12_IDA { get { return gLZP_SCT12_IDA; } }

        static DataField gLZP_SCT12_VOLTA = new DataField("LZP_SCT12_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT12_VOLTA { get { return gLZP_SCT12_VOLTA; } }

        static DataField gLZP_SCT12_EMTUID = new DataField("LZP_SCT12_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT12_EMTUID { get { return gLZP_SCT12_EMTUID; } }

        static DataField gLZP_SCT13_IDA = new DataField("LZP_SCT13_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT13_IDA { get { return gLZP_SCT13_IDA; } }

        static DataField gLZP_SCT13_VOLTA = new DataField("LZP_SCT13_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT13_VOLTA { get { return gLZP_SCT13_VOLTA; } }

        static DataField gLZP_SCT13_EMTUID = new DataField("LZP_SCT13_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT13_EMTUID { get { return gLZP_SCT13_EMTUID; } }

        /// <summary>
        /// Counting by type: the 90 section fields and five descriptive ones are NUMBER, giving 95,
        /// while two fields are DATE and two are STRING, for 99 in all.
        /// </summary>
        static DataField gLZP_SCT14_IDA = new DataField("LZP_SCT14_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT14_IDA { get { return gLZP_SCT14_IDA; } }

        static DataField gLZP_SCT14_VOLTA = new DataField("LZP_SCT14_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT14_VOLTA { get { return gLZP_SCT14_VOLTA; } }

        static DataField gLZP_SCT14_EMTUID = new DataField("LZP_SCT14_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT14_EMTUID { get { return gLZP_SCT14_EMTUID; } }

        /// <summary>
        /// The groups continue in steps of one with no gaps; every n from 1 to 30 has all three
        /// columns.
        /// </summary>
        static DataField gLZP_SCT15_IDA = new DataField("LZP_SCT15_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT15_IDA { get { return gLZP_SCT15_IDA; } }

        static DataField gLZP_SCT15_VOLTA = new DataField("LZP_SCT15_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT15_VOLTA { get { return gLZP_SCT15_VOLTA; } }

        static DataField gLZP_SCT15_EMTUID = new DataField("LZP_SCT15_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT15_EMTUID { get { return gLZP_SCT15_EMTUID; } }

        static DataField gLZP_SCT16_IDA = new DataField("LZP_SCT16_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT16_IDA { get { return gLZP_SCT16_IDA; } }

        static DataField gLZP_SCT16_VOLTA = new DataField("LZP_SCT16_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT16_VOLTA { get { return gLZP_SCT16_VOLTA; } }

        static DataField gLZP_SCT16_EMTUID = new DataField("LZP_SCT16_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT16_EMTUID { get { return gLZP_SCT16_EMTUID; } }

        static DataField gLZP_SCT17_IDA = new DataField("LZP_SCT17_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT17_IDA { get { return gLZP_SCT17_IDA; } }

        static DataField gLZP_SCT17_VOLTA = new DataField("LZP_SCT17_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT17_VOLTA { get { return gLZP_SCT17_VOLTA; } }

        static DataField gLZP_SCT17_EMTUID = new DataField("LZP_SCT17_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT17_EMTUID { get { return gLZP_SCT17_EMTUID; } }

        static DataField gLZP_SCT18_IDA = new DataField("LZP_SCT18_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT18_IDA { get { return gLZP_SCT18_IDA; } }

        static DataField gLZP_SCT18_VOLTA = new DataField("LZP_SCT18_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT18_VOLTA { get { return gLZP_SCT18_VOLTA; } }

        static DataField gLZP_SCT18_EMTUID = new DataField("LZP_SCT18_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT18_EMTUID { get { return gLZP_SCT18_EMTUID; } }

        /// <summary>
        /// Section 19 is the last one whose name begins with LZP_SCT1, so it closes the
        /// eleven-section run that a bare LZP_SCT1 match would catch.
        /// </summary>
        static DataField gLZP_SCT19_IDA = new DataField("LZP_SCT19_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT19_IDA { get { return gLZP_SCT19_IDA; } }

        static DataField gLZP_SCT19_VOLTA = new DataField("LZP_SCT19_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT19_VOLTA { get { return gLZP_SCT19_VOLTA; } }

        static DataField gLZP_SCT19_EMTUID = new DataField("LZP_SCT19_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT19_EMTUID { get { return gLZP_SCT19_EMTUID; } }

        /// <summary>
        /// Sections are reachable only as separate named properties, with no indexer or array, so
        /// code that walks all thirty must list them or find them by name, for example by building
        /// _LZP_SCT20_IDA from the number 20.
        /// </summary>
        static DataField gLZP_SCT20_IDA = new DataField("LZP_SCT20_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT20_IDA { get { return gLZP_SCT20_IDA; } }

        static DataField gLZP_SCT20_VOLTA = new DataField("LZP_SCT20_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT20_VOLTA { get { return gLZP_SCT20_VOLTA; } }

        static DataField gLZP_SCT20_EMTUID = new DataField("LZP_SCT20_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT20_EMTUID { get { return gLZP_SCT20_EMTUID; } }

        /// <summary>
        /// Sections 20 to 29 share the text LZP_SCT2 with section 2, another eleven-section run for
        /// any match made without the underscore.
        /// </summary>
        static DataField gLZP_SCT21_IDA = new DataField("LZP_SCT21_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT21_IDA { get { return gLZP_SCT21_IDA; } }

        static DataField gLZP_SCT21_VOLTA = new DataField("LZP_SCT21_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT21_VOLTA { get { return gLZP_SCT21_VOLTA; } }

        static DataField gLZP_SCT21_EMTUID = new DataField("LZP_SCT21_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT21_EMTUID { get { return gLZP_SCT21_EMTUID; } }

        static DataField gLZP_SCT22_IDA = new DataField("LZP_SCT22_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT22_IDA { get { return gLZP_SCT22_IDA; } }

        static DataField gLZP_SCT22_VOLTA = new DataField("LZP_SCT22_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT22_VOLTA { get { return gLZP_SCT22_VOLTA; } }

        static DataField gLZP_SCT22_EMTUID = new DataField("LZP_SCT22_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT22_EMTUID { get { return gLZP_SCT22_EMTUID; } }

        static DataField gLZP_SCT23_IDA = new DataField("LZP_SCT23_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT23_IDA { get { return gLZP_SCT23_IDA; } }

        static DataField gLZP_SCT23_VOLTA = new DataField("LZP_SCT23_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT23_VOLTA { get { return gLZP_SCT23_VOLTA; } }

        static DataField gLZP_SCT23_EMTUID = new DataField("LZP_SCT23_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT23_EMTUID { get { return gLZP_SCT23_EMTUID; } }

        /// <summary>
        /// Deleting a group from the middle would break the unbroken run from 1 to 30, and a loop
        /// that builds names for every number in that range would then find no member for that
        /// number.
        /// </summary>
        static DataField gLZP_SCT24_IDA = new DataField("LZP_SCT24_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT24_IDA { get { return gLZP_SCT24_IDA; } }

        static DataField gLZP_SCT24_VOLTA = new DataField("LZP_SCT24_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT24_VOLTA { get { return gLZP_SCT24_VOLTA; } }

        static DataField gLZP_SCT24_EMTUID = new DataField("LZP_SCT24_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT24_EMTUID { get { return gLZP_SCT24_EMTUID; } }

        static DataField gLZP_SCT25_IDA = new DataField("LZP_SCT25_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT25_IDA { get { return gLZP_SCT25_IDA; } }

        static DataField gLZP_SCT25_VOLTA = new DataField("LZP_SCT25_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT25_VOLTA { get { return gLZP_SCT25_VOLTA; } }

        static DataField gLZP_SCT25_EMTUID = new DataField("LZP_SCT25_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT25_EMTUID { get { return gLZP_SCT25_EMTUID; } }

        static DataField gLZP_SCT26_IDA = new DataField("LZP_SCT26_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT26_IDA { get { return gLZP_SCT26_IDA; } }

        static DataField gLZP_SCT26_VOLTA = new DataField("LZP_SCT26_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT26_VOLTA { get { return gLZP_SCT26_VOLTA; } }

        static DataField gLZP_SCT26_EMTUID = new DataField("LZP_SCT26_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT26_EMTUID { get { return gLZP_SCT26_EMTUID; } }

        /// <summary>
        /// Each group occupies three field and property pairs in a row, so the declarations of
        /// sections n and n + 1 are never interleaved.
        /// </summary>
        static DataField gLZP_SCT27_IDA = new DataField("LZP_SCT27_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT27_IDA { get { return gLZP_SCT27_IDA; } }

        static DataField gLZP_SCT27_VOLTA = new DataField("LZP_SCT27_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT27_VOLTA { get { return gLZP_SCT27_VOLTA; } }

        static DataField gLZP_SCT27_EMTUID = new DataField("LZP_SCT27_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT27_EMTUID { get { return gLZP_SCT27_EMTUID; } }

        static DataField gLZP_SCT28_IDA = new DataField("LZP_SCT28_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT28_IDA { get { return gLZP_SCT28_IDA; } }

        static DataField gLZP_SCT28_VOLTA = new DataField("LZP_SCT28_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT28_VOLTA { get { return gLZP_SCT28_VOLTA; } }

        static DataField gLZP_SCT28_EMTUID = new DataField("LZP_SCT28_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT28_EMTUID { get { return gLZP_SCT28_EMTUID; } }

        static DataField gLZP_SCT29_IDA = new DataField("LZP_SCT29_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT29_IDA { get { return gLZP_SCT29_IDA; } }

        static DataField gLZP_SCT29_VOLTA = new DataField("LZP_SCT29_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT29_VOLTA { get { return gLZP_SCT29_VOLTA; } }

        static DataField gLZP_SCT29_EMTUID = new DataField("LZP_SCT29_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT29_EMTUID { get { return gLZP_SCT29_EMTUID; } }

        /// <summary>
        /// Section 30 is the highest group declared. A name built from any larger number matches no
        /// field defined here.
        /// </summary>
        static DataField gLZP_SCT30_IDA = new DataField("LZP_SCT30_IDA", DataFieldType.Number);
        public static DataField _LZP_SCT30_IDA { get { return gLZP_SCT30_IDA; } }

        static DataField gLZP_SCT30_VOLTA = new DataField("LZP_SCT30_VOLTA", DataFieldType.Number);
        public static DataField _LZP_SCT30_VOLTA { get { return gLZP_SCT30_VOLTA; } }

        /// <summary>
        /// Adding section 31 takes three new field and property pairs after this one; no list in
        /// this class collects the fields, so nothing else here has to change, unlike the
        /// gTableFields lists of the other table classes.
        /// </summary>
        static DataField gLZP_SCT30_EMTUID = new DataField("LZP_SCT30_EMTUID", DataFieldType.Number);
        public static DataField _LZP_SCT30_EMTUID { get { return gLZP_SCT30_EMTUID; } }

        /// <summary>
        /// The audit columns follow the sections. Status and user are STRING, and the registration
        /// date is DATE.
        /// </summary>
        static DataField gLZP_STATUS = new DataField("LZP_STATUS", DataFieldType.String);
        /// <summary>
        /// The audit columns do not follow the LZP_SCT pattern, so a name match on LZP_SCT stops at
        /// section 30 and never reaches LZP_STATUS, LZP_REGDATE or LZP_REGUSER.
        /// </summary>
        public static DataField _LZP_STATUS { get { return gLZP_STATUS; } }

        /// <summary>
        /// LZP_REGDATE is typed as DATE, so it is bound as a date value.
        /// </summary>
        static DataField gLZP_REGDATE = new DataField("LZP_REGDATE", DataFieldType.Date);
        /// <summary>
        /// LZP_REGDATE is typed Date, whereas LOC_REGDATE in LocationsTd is typed String, so the
        /// two registration-date columns are not described the same way.
        /// </summary>
        public static DataField _LZP_REGDATE { get { return gLZP_REGDATE; } }

        /// <summary>
        /// LZP_REGUSER is the 99th and last field declared, coming after the 90 section fields and
        /// the other two audit fields.
        /// </summary>
        static DataField gLZP_REGUSER = new DataField("LZP_REGUSER", DataFieldType.String);
        /// <summary>
        /// Like every field in this class, it is reachable only through its property, since no
        /// collection here includes it.
        /// </summary>
        public static DataField _LZP_REGUSER { get { return gLZP_REGUSER; } }



        #endregion
    }
}
