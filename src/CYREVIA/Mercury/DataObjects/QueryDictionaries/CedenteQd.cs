/*
 * Holds SQL text for reading CEDENTE rows, either alone or joined with BANKS, NOSSONUMERO,
 * SCHEDULEDPAYMENTS, PROVIDERS and PROVIDERADDRESSES. Each property returns a fixed string, and
 * values enter through placeholders marked with >> such as >>PARAM01, >>CED_ID and >>BK_ID. Some
 * queries keep a row only when both the CEDENTE and its bank have status 'A'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region Cedente

    public static class CedenteQd
    {
        public static string GetBasicActivePayeeInfo
        {
            get
            {
                // A CEDENTE with status 'A' is still left out when its BANKS row is not 'A'.
                return @"SELECT CED.BK_ID, 
                                CED.CED_ID, 
                                CED.CED_DESCSHORT, 
                                BK.BK_DESCSHORT
                           FROM CEDENTE CED 
                          INNER JOIN BANKS BK 
                             ON CED.BK_ID = BK.BK_ID
                          WHERE BK.BK_STATUS = 'A'
                            AND CED.CED_STATUS = 'A'";
            }
        }


        public static string GetPayeeInfo
        {
            get
            {
                // Three SELECT statements sit in one string, so three result sets come back in
                // order: the CEDENTE row, the active SCHEDULEDPAYMENTS rows, and the provider's
                // active addresses sorted by PA.AT_ID descending. The second and third statements
                // share >>PRV_ID.
                return @"
					SELECT 
						  BK_ID
						, CED_ID
						, CED_DESC
						, CED_DESCSHORT
						, CED_AGENCY
						, CED_CODCEDENTE
						, CED_ESPECIE
						, CED_OBS01
						, CED_OBS02
						, CED_OBS03
						, CED_OBS04
						, CED_OBS05
						, CED_LOCALPGTO
						, CED_ACEITE
						, CED_USOBANCO
						, CED_CARTEIRA
						, CED_QTDE
						, CED_INSTRUCT1
						, CED_INSTRUCT2
						, CED_STATUS
						, CED_REGDATE
						, CED_REGUSER
						, CED_CC
						, CED_FIMNOSSONUMERO
						, CED_ARQUIVOLICENCA
						, CED_REGEXNOSSONUMERO
						, CED_VALORBOLETO 
					FROM 
						CEDENTE 
					WHERE 
						CED_ID = >>PARAM01

					-- table 01

					SELECT 
						* 
					FROM 
						SCHEDULEDPAYMENTS 
					WHERE 
							PRV_ID	  = >>PRV_ID 
						AND OD_ID	  = >>PARAM02 
						AND SP_STATUS = 'A'

					-- table 02

					SELECT 
						  PR.PRV_DESC
						, PA.*
					FROM 
									PROVIDERS			PR
						Inner Join	PROVIDERADDRESSES	PA
								on	PR.PRV_ID = PA.PRV_ID
					WHERE 
							PR.PRV_ID		 = >>PRV_ID
						AND PA.PRVADD_STATUS = 'A'

					ORDER BY
						PA.AT_ID DESC 
							";
            }
        }


        public static string GetPayeeAndNNInfo
        {
            get
            {
                // The join uses CED_CARTEIRA only, with no status filter. For example, two
                // NOSSONUMERO rows with a matching value give two rows that repeat the CD columns
                // and differ in NN_ID.
                return @"
						SELECT 
							  CD.* 
							, NN.NN_ID
							, NN.NN_SEQVALUE
						FROM 
										CEDENTE		CD
							Inner Join	NOSSONUMERO	NN
									ON	CD.CED_CARTEIRA = NN.CED_CARTEIRA
						WHERE 
							CD.CED_ID = >>PARAM01
						";
            }
        }

        /// <summary>
        /// Consulta para retornar o cedente de acordo com as condições passadas
        /// </summary>
        public static string qReturnCedente 
        {
            get
            {
                // Returns a row only when >>CED_ID and >>BK_ID both match and both records are
                // active.
                return @" 
		                    SELECT 
                                CED.*
                            FROM 
                                CEDENTE CED JOIN BANKS BK ON CED.BK_ID = BK.BK_ID 
                            WHERE            
                                CED.CED_ID = >>CED_ID
                                AND BK.BK_ID = >>BK_ID                                                       
                                AND CED.CED_STATUS    = 'A'                                 
                                AND BK.BK_STATUS = 'A'";
            }
        }

        #endregion
    }
}
