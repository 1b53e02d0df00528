/*
 * Builds SQL texts that find the user links of a card from its CRD_INTSNR value by joining CARDS
 * to CARDSXUSERS on ISS_ID, CD_ID and CRD_SNR. qUserId returns the full link key with USR_ID,
 * while qCardsXUsers returns only USR_ID.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class UserFingerPrintsQd
    {
        public static string qUserId(string pSerialNumber)
        {
            // The serial number is written into the SQL literal rather than bound. Null becomes
            // empty text and each single quote is doubled, so AB'1 ends up as 'AB''1' and stays
            // inside the literal.
            string lQuery = @"
                    SELECT 
                        CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRDUSR.CI_ID, CRDUSR.USR_ID 
                    FROM 
                        CARDS CRD
                        INNER JOIN  CARDSXUSERS CRDUSR      ON      CRD.ISS_ID      = CRDUSR.ISS_ID
                                                                    AND CRD.CD_ID       = CRDUSR.CD_ID
                                                                    AND CRD.CRD_SNR     = CRDUSR.CRD_SNR
                    WHERE
                        CRD.CRD_INTSNR = '"+(pSerialNumber ?? String.Empty).Replace("'", "''")+"'";

            return lQuery;
        }

        public static string qCardsXUsers(string pSerialNumber)
        {
            string lQuery = @"
                    SELECT 
                        CRDUSR.USR_ID  
                    FROM 
                        CARDS CRD
                        INNER JOIN  CARDSXUSERS CRDUSR      ON      CRD.ISS_ID      = CRDUSR.ISS_ID
                                                                    AND CRD.CD_ID       = CRDUSR.CD_ID
                                                                    AND CRD.CRD_SNR     = CRDUSR.CRD_SNR
                    WHERE
                        CRD.CRD_INTSNR = '" + (pSerialNumber ?? String.Empty).Replace("'", "''") + "'";
            
            return lQuery;
        }

    }
}
