using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>The table definitions: names, columns and keys that the data objects build their SQL from.</summary>
    public class TableDefinitionTests
    {
        [Fact]
        public void RechargeOrderTablesKeepTheirKeysAndColumnTypes()
        {
            Assert.Equal("RECHARGEORDERDT", RechargeOrderDtTd.TableName.ToUpper());
            Assert.Equal(new List<DataField> { RechargeOrderDtTd._ROM_TRANID, RechargeOrderDtTd._PRV_ID, RechargeOrderDtTd._ROM_SEQNBR, RechargeOrderDtTd._ROD_SEQNBR },
                RechargeOrderDtTd.PKFields);
            Assert.Equal(new List<DataField> { RechargeOrderMtTd._ROM_TRANID, RechargeOrderMtTd._PRV_ID, RechargeOrderMtTd._ROM_SEQNBR },
                RechargeOrderMtTd.PKFields);
            Assert.Equal("ROD_SEQNBR", RechargeOrderDtTd._ROD_SEQNBR.Name);

            // The data objects bind each value with the ItemType cast from the field's DBType.
            Assert.Equal(ItemType.Decimal, (ItemType)RechargeOrderMtTd._ROM_TRANID.DBType);
            Assert.Equal(ItemType.String, (ItemType)RechargeOrderMtTd._ROM_STATUS.DBType);
            Assert.Equal(ItemType.Date, (ItemType)RechargeOrderMtTd._ROM_REGDATE.DBType);
            Assert.Equal(ItemType.Blob, (ItemType)UserPhotoTd._USRPH_PHOTO.DBType);
        }
    }
}
