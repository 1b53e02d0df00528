/*
 * Holds two SELECT texts over LINEZONEPRICES. Each reads LD_ID, LZP_SECTION, LZP_SEQNBR and thirty
 * numbered section column pairs, from LZP_SCT1_IDA/LZP_SCT1_VOLTA up to
 * LZP_SCT30_IDA/LZP_SCT30_VOLTA. The first returns the stored rows as they are; the second folds
 * them into one aggregated value per column. Both end in WHERE 1 = 1, which matches every row, so
 * each text runs as it stands and any condition placed after it must begin with AND. The two
 * column lists are written out separately, so a new section pair must be added to each.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineZonePricesQd
    {
        /// <summary>
        /// Lineas tarifarias aplicadas a los devices POS
        /// filtrando por 
        /// </summary>
        public static string qAllZonePrices
        {
            get 
            { 
                // Returns one row per LINEZONEPRICES record with no grouping. A line detail with
                // several stored rows therefore yields several result rows, each with its own
                // LZP_SECTION and LZP_SEQNBR.
                return @"
                        SELECT 
                               LD_ID, LZP_SECTION, LZP_SEQNBR, 
                               LZP_SCT1_IDA, LZP_SCT1_VOLTA,
                               LZP_SCT2_IDA, LZP_SCT2_VOLTA,
                               LZP_SCT3_IDA, LZP_SCT3_VOLTA,
                               LZP_SCT4_IDA, LZP_SCT4_VOLTA,
                               LZP_SCT5_IDA, LZP_SCT5_VOLTA,
                               LZP_SCT6_IDA, LZP_SCT6_VOLTA,
                               LZP_SCT7_IDA, LZP_SCT7_VOLTA,
                               LZP_SCT8_IDA, LZP_SCT8_VOLTA,
                               LZP_SCT9_IDA, LZP_SCT9_VOLTA,
                               LZP_SCT10_IDA, LZP_SCT10_VOLTA,
                               LZP_SCT11_IDA, LZP_SCT11_VOLTA,
                               LZP_SCT12_IDA, LZP_SCT12_VOLTA,
                               LZP_SCT13_IDA, LZP_SCT13_VOLTA,
                               LZP_SCT14_IDA, LZP_SCT14_VOLTA,
                               LZP_SCT15_IDA, LZP_SCT15_VOLTA,
                               LZP_SCT16_IDA, LZP_SCT16_VOLTA,
                               LZP_SCT17_IDA, LZP_SCT17_VOLTA,
                               LZP_SCT18_IDA, LZP_SCT18_VOLTA,
                               LZP_SCT19_IDA, LZP_SCT19_VOLTA,
                               LZP_SCT20_IDA, LZP_SCT20_VOLTA,
                               LZP_SCT21_IDA, LZP_SCT21_VOLTA,
                               LZP_SCT22_IDA, LZP_SCT22_VOLTA,
                               LZP_SCT23_IDA, LZP_SCT23_VOLTA,
                               LZP_SCT24_IDA, LZP_SCT24_VOLTA,
                               LZP_SCT25_IDA, LZP_SCT25_VOLTA,
                               LZP_SCT26_IDA, LZP_SCT26_VOLTA,
                               LZP_SCT27_IDA, LZP_SCT27_VOLTA,
                               LZP_SCT28_IDA, LZP_SCT28_VOLTA,
                               LZP_SCT29_IDA, LZP_SCT29_VOLTA,
                               LZP_SCT30_IDA, LZP_SCT30_VOLTA
                        FROM LINEZONEPRICES
                        WHERE
                             1 = 1

                        ";
            }
        }

        /// <summary>
        /// Query para devolver las lineas tarifarias aplicadas a un device
        /// </summary>
        public static string qDeviceZonePrices
        {
            get
            {
                // LD_ID is the only column outside an aggregate, so the text is valid SQL only
                // once a GROUP BY LD_ID follows any added filters. Each MAX then collapses all
                // rows of one LD_ID independently per column. For rows with LZP_SCT1_IDA 3 and 5
                // and LZP_SCT1_VOLTA 7 and 2, the result holds 5 and 7, which come from different
                // source rows. MAX skips NULLs, so a column that is NULL in every row of the group
                // stays NULL. Each aggregate keeps its column name as alias, so readers see the
                // same names as in qAllZonePrices.
                return @"
                        SELECT LD_ID, MAX(LZP_SECTION) LZP_SECTION, MAX(LZP_SEQNBR) LZP_SEQNBR, 
                               MAX(LZP_SCT1_IDA) LZP_SCT1_IDA, MAX(LZP_SCT1_VOLTA) LZP_SCT1_VOLTA,
                               MAX(LZP_SCT2_IDA) LZP_SCT2_IDA, MAX(LZP_SCT2_VOLTA) LZP_SCT2_VOLTA,
                               MAX(LZP_SCT3_IDA) LZP_SCT3_IDA, MAX(LZP_SCT3_VOLTA) LZP_SCT3_VOLTA,
                               MAX(LZP_SCT4_IDA) LZP_SCT4_IDA, MAX(LZP_SCT4_VOLTA) LZP_SCT4_VOLTA,
                               MAX(LZP_SCT5_IDA) LZP_SCT5_IDA, MAX(LZP_SCT5_VOLTA) LZP_SCT5_VOLTA,
                               MAX(LZP_SCT6_IDA) LZP_SCT6_IDA, MAX(LZP_SCT6_VOLTA) LZP_SCT6_VOLTA,
                               MAX(LZP_SCT7_IDA) LZP_SCT7_IDA, MAX(LZP_SCT7_VOLTA) LZP_SCT7_VOLTA,
                               MAX(LZP_SCT8_IDA) LZP_SCT8_IDA, MAX(LZP_SCT8_VOLTA) LZP_SCT8_VOLTA,
                               MAX(LZP_SCT9_IDA) LZP_SCT9_IDA, MAX(LZP_SCT9_VOLTA) LZP_SCT9_VOLTA,
                               MAX(LZP_SCT10_IDA) LZP_SCT10_IDA, MAX(LZP_SCT10_VOLTA) LZP_SCT10_VOLTA,
                               MAX(LZP_SCT11_IDA) LZP_SCT11_IDA, MAX(LZP_SCT11_VOLTA) LZP_SCT11_VOLTA,
                               MAX(LZP_SCT12_IDA) LZP_SCT12_IDA, MAX(LZP_SCT12_VOLTA) LZP_SCT12_VOLTA,
                               MAX(LZP_SCT13_IDA) LZP_SCT13_IDA, MAX(LZP_SCT13_VOLTA) LZP_SCT13_VOLTA,
                               MAX(LZP_SCT14_IDA) LZP_SCT14_IDA, MAX(LZP_SCT14_VOLTA) LZP_SCT14_VOLTA,
                               MAX(LZP_SCT15_IDA) LZP_SCT15_IDA, MAX(LZP_SCT15_VOLTA) LZP_SCT15_VOLTA,
                               MAX(LZP_SCT16_IDA) LZP_SCT16_IDA, MAX(LZP_SCT16_VOLTA) LZP_SCT16_VOLTA,
                               MAX(LZP_SCT17_IDA) LZP_SCT17_IDA, MAX(LZP_SCT17_VOLTA) LZP_SCT17_VOLTA,
                               MAX(LZP_SCT18_IDA) LZP_SCT18_IDA, MAX(LZP_SCT18_VOLTA) LZP_SCT18_VOLTA,
                               MAX(LZP_SCT19_IDA) LZP_SCT19_IDA, MAX(LZP_SCT19_VOLTA) LZP_SCT19_VOLTA,
                               MAX(LZP_SCT20_IDA) LZP_SCT20_IDA, MAX(LZP_SCT20_VOLTA) LZP_SCT20_VOLTA,
                               MAX(LZP_SCT21_IDA) LZP_SCT21_IDA, MAX(LZP_SCT21_VOLTA) LZP_SCT21_VOLTA,
                               MAX(LZP_SCT22_IDA) LZP_SCT22_IDA, MAX(LZP_SCT22_VOLTA) LZP_SCT22_VOLTA,
                               MAX(LZP_SCT23_IDA) LZP_SCT23_IDA, MAX(LZP_SCT23_VOLTA) LZP_SCT23_VOLTA,
                               MAX(LZP_SCT24_IDA) LZP_SCT24_IDA, MAX(LZP_SCT24_VOLTA) LZP_SCT24_VOLTA,
                               MAX(LZP_SCT25_IDA) LZP_SCT25_IDA, MAX(LZP_SCT25_VOLTA) LZP_SCT25_VOLTA,
                               MAX(LZP_SCT26_IDA) LZP_SCT26_IDA, MAX(LZP_SCT26_VOLTA) LZP_SCT26_VOLTA,
                               MAX(LZP_SCT27_IDA) LZP_SCT27_IDA, MAX(LZP_SCT27_VOLTA) LZP_SCT27_VOLTA,
                               MAX(LZP_SCT28_IDA) LZP_SCT28_IDA, MAX(LZP_SCT28_VOLTA) LZP_SCT28_VOLTA,
                               MAX(LZP_SCT29_IDA) LZP_SCT29_IDA, MAX(LZP_SCT29_VOLTA) LZP_SCT29_VOLTA,
                               MAX(LZP_SCT30_IDA) LZP_SCT30_IDA, MAX(LZP_SCT30_VOLTA) LZP_SCT30_VOLTA
                          FROM LINEZONEPRICES
                         WHERE 1 = 1 

                        ";
            }
        }
    }
}
