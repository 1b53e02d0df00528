/*
 * Holds SQL for reading active NOSSONUMERO rows by bank, either directly or through a CEDENTE.
 * Every query keeps only NN_STATUS 'A' rows and takes the bank from >>BK_ID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region NossoNumero

    public static partial class NossoNumeroQd
    {
        public static string GetNextNN
        {
            get
            {
                // Reads only NN_SEQVALUE. If a bank has several active rows, each value comes back
                // as its own row.
                return @"
						SELECT 
							NN_SEQVALUE 
						FROM 
							NOSSONUMERO 
						WHERE 
								BK_ID	  = >>BK_ID 
							AND NN_STATUS = 'A'
						";
            }
        }

        public static string GetNNByBankID
        {
            get
            {
                return @"
						SELECT 
							* 
						FROM 
							NOSSONUMERO 
						WHERE 
								NN_STATUS =	'A' 
							AND BK_ID	  = >>BK_ID
						";
            }
        }

        /// <summary>
        /// Consulta para retornar o cedente e o nosso numero de acordo com as condições passadas
        /// </summary>
        public static string qReturnCedenteByActiveNossoNumero 
        {
            get
            {
                // NOSSONUMERO is matched on both CED_CARTEIRA and BK_ID, so a row from another
                // bank with the same CED_CARTEIRA is not returned.
                return @" 
		                    SELECT 
                                NN.*                                 
                            FROM 
                                CEDENTE CED JOIN NOSSONUMERO NN ON CED.CED_CARTEIRA = NN.CED_CARTEIRA AND CED.BK_ID = NN.BK_ID 
                            WHERE                                   
                                CED.CED_ID          = >>CED_ID 
                                AND CED.BK_ID       = >>BK_ID 
                                AND CED_STATUS      = 'A' 
                                AND NN.NN_STATUS    = 'A'";
            }
        }

        #endregion
    }
}
