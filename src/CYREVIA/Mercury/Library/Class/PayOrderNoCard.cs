/*
 * Runs one UPDATE that copies iss_id, cd_id and crd_snr from cardsxusers onto recharge order lines
 * that have no crd_snr.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class PayOrderNoCard
    {
        public PayOrderNoCard() 
        {
        }

        public static void ProcessPayOrderNoCard()
        {
            // Each scalar subquery finds the line's rechargeinfo user with status T or A, then
            // that user's cardsxusers row whose cd_id is in the settings list. The list is spliced
            // in as text, so it must form a valid IN list. More than one matching row makes the
            // statement fail. Only lines whose rechargeordermt header has rom_status 'P' are
            // updated.
            string Select = @"update rechargeorderdt set 
iss_id = 

(select iss_id  
from cardsxusers where 
usr_id = 
(select usr_id from rechargeinfo where rechargeorderdt.ri_id = rechargeinfo.ri_id and crdusr_status in ('T', 'A')
) and cd_id in (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + @")) 
,


cd_id = 
(select cd_id  
from cardsxusers where 
usr_id = 
(select usr_id from rechargeinfo where rechargeorderdt.ri_id = rechargeinfo.ri_id and crdusr_status in ('T', 'A')
)and cd_id in (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + @")) 
,

crd_snr = 
(select crd_snr  
from cardsxusers where 
usr_id = 
(select usr_id from rechargeinfo where rechargeorderdt.ri_id = rechargeinfo.ri_id and crdusr_status in ('T', 'A')
)and cd_id in (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + @")) 


where crd_snr is null and (select rom_status from rechargeordermt where rom_tranid = rechargeorderdt.rom_tranid 
and prv_id = rechargeorderdt.prv_id 
and rom_seqnbr = rechargeorderdt.rom_seqnbr) = 'P'";

            SqlQuery cu = new SqlQuery(DataBase.Instance.CreateDatabase(), Select);
		    cu.ExecuteNonQuery();						
        }
    }
}
