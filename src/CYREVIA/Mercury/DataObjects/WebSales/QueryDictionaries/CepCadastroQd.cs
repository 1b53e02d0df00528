/*
 * Looks up address data for a zip code by combining four SELECTs with UNION. The sources are
 * CEPCADASTRO, LOGRADOUROS with BAIRROS and MUNICIPIOS, CEPESPECIAL with LOGRADOUROS and
 * MUNICIPIOS, and MUNICIPIOS alone. The result columns take their names from the first branch:
 * ZIP_CODE, CC_ENDERECO, CC_BAIRRO, CC_LOCALIDADE and CC_UF.
 */
namespace CYREVIA.Mercury.DataObjects.WebSales.QueryDictionaries
{
    public static class CepCadastroQd
    {
        /// <summary>
        /// Each branch casts its code column to CHAR(10) and compares it with the same
        /// &gt;&gt;CC_CEP value, so one parameter drives all four searches. Branches that lack a
        /// street or district fill it with '', which Oracle treats as null. UNION removes identical
        /// rows, so the same address found in two sources appears once. Rows that differ only in an
        /// empty district or street stay separate. No ORDER BY is given, so row order is not fixed.
        /// </summary>
        public static string qListByZipCode
        {
            get
            {
                string sql;

                return sql = @"SELECT
                            CAST(CC_CEP AS CHAR(10)) AS ZIP_CODE,
                            CC_ENDERECO,
                            CC_BAIRRO,
                            CC_LOCALIDADE,
                            CC_UF
                        FROM
                            CEPCADASTRO
                        WHERE
                                CAST(CC_CEP AS CHAR(10)) = >>CC_CEP
                                                                        
                        UNION

                        SELECT 
                            CAST(LGR.LOG_CEP AS CHAR(10)),
                            LGR.LOG_LOGRADOURO,
                            BRO.BRO_BAIRRO AS CC_BAIRO,
                            MNP.MNP_LOCALIDADE,
                            MNP_UF        
                        FROM
                                          LOGRADOUROS LGR
                            INNER JOIN	  BAIRROS	 BRO    ON	  LGR.LOG_BAIRROS_FINAL_ID = BRO.BRO_ID
                            INNER JOIN    MUNICIPIOS MNP    ON    LGR.LOG_LOCALIDADES_ID = MNP.MNP_LOCALIDADES_ID                                                    
                        WHERE
                                CAST(LGR.LOG_CEP AS CHAR(10))    = >>CC_CEP

                        UNION

                        SELECT 
                            CAST(CEPE.CEA_CEP AS CHAR(10)),
                            LGR.LOG_LOGRADOURO,
                            '' AS CC_BAIRRO,
                            MNP.MNP_LOCALIDADE,
                            MNP.MNP_UF
                        FROM
                                            CEPESPECIAL CEPE
                            INNER JOIN      LOGRADOUROS    LGR          ON CEPE.CEA_LOGRADOUROS_ID    = LGR.LOG_ID
                            INNER JOIN      MUNICIPIOS    MNP           ON CEPE.CEA_LOCALIDADES_ID    = MNP.MNP_LOCALIDADES_ID
                        WHERE 
                                CAST(CEPE.CEA_CEP AS CHAR(10))   = >>CC_CEP

                        UNION

                        SELECT 
                            CAST(MNP.MNP_CEP AS CHAR(10)),
                            '' AS CC_ENDERECO,
                            '' AS CC_BAIRRO,
                            MNP.MNP_LOCALIDADE,
                            MNP.MNP_UF

                        FROM 
                            MUNICIPIOS MNP

                        WHERE
                                CAST(MNP.MNP_CEP AS CHAR(10))   = >>CC_CEP";
            }
        }
    }
}
