/*
 * Loads active recharge orders from RECHARGEORDERMT into a collection of Order objects, handing
 * the element type and SQL text to the base collection constructor. The query keeps rows whose
 * ROM_RECSTAT is 'A' and drops any order linked through ORDERDETAIL with ODT_ID 1 for the same
 * provider. It appends the caller's filter and sorts by receipt number descending. getPage then
 * slices the loaded list in memory.
 */
using System;
using System.Collections;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda")]
    public sealed class OrderCollection : CollectionBase
    {
        /// <summary>
        /// Narrows the query to one provider by placing its PRV_ID ahead of the caller's filter.
        /// pFilter is appended as raw SQL right after that value, so it must be empty or start with
        /// a connector such as " AND ".
        /// </summary>
        public OrderCollection(CYREVIA.Mercury.Library.Class.Provider pProvider, string pFilter, int pNumberOfRegs, int pPage)
            : this(" AND A.PRV_ID = " + pProvider.PRV_ID + pFilter, pNumberOfRegs, pPage)
        { }

        /// <summary>
        /// pNumberOfRegs and pPage go straight to the base constructor along with the query. The
        /// two settings are read each time this runs. If either CALCULATECANCELEDORDERDT or
        /// SHOWCANCELODDTVALUE under VTWEB returns "1", BALANCE sums every detail row; otherwise
        /// details with ROD_STATUS '7' are left out of the sum. NVL in the ORDER BY puts orders
        /// without a receipt number among those numbered 0, so they sort last.
        /// </summary>
        public OrderCollection(string pFilter, int pNumberOfRegs, int pPage)
            : base(typeof(CYREVIA.Mercury.Library.Class.Order),
				pNumberOfRegs, 
				pPage, 
				"SELECT A.PRV_ID ," +
                     @"A.ROM_TRANID, 
                     A.ROM_SEQNBR, 
                     A.ROM_REMOTEORDERDATE, 
                     A.ROM_MEMODATE, 
                     A.ROM_EXPDATE, 
                     A.ROM_STATUS, 
                     (SELECT SUM (ROD_AMOUNT) 
                        FROM RECHARGEORDERDT B 
                       WHERE A.ROM_TRANID = B.ROM_TRANID 
                         AND A.PRV_ID = B.PRV_ID 
	                     AND A.ROM_SEQNBR = B.ROM_SEQNBR" + (CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("CALCULATECANCELEDORDERDT", "VTWEB") == "1" || CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("SHOWCANCELODDTVALUE", "VTWEB") == "1" ? ") BALANCE," : " AND B.ROD_STATUS NOT IN('7')) BALANCE,") +
                     @"(SELECT SUM(SP.SP_SERVICEFEE) 
                        FROM SCHEDULEDPAYMENTS SP
                       WHERE SP.PRV_ID = A.PRV_ID 
                         AND SP.SP_ROMTRANID = A.ROM_TRANID
                         AND SP.SP_STATUS = 'A') SERVICEFEE,
                     A.PRV_ID_SRV ,
                     A.ROM_ADMINTAX, 
                     A.ROM_RECEIPTNBR, 
                     A.COM_ID, 
                     A.COM_SEQNBR,
                     A.ROPT_ID
                FROM RECHARGEORDERMT A
               WHERE A.ROM_RECSTAT = 'A'
                 AND NOT EXISTS (SELECT 1 
                                   FROM ORDERDETAIL ODDT
                                  INNER JOIN ORDERMT OD
                                     ON OD.OD_ID = ODDT.OD_ID
                                  WHERE ODDT.ODDT_ORDER_ID = A.ROM_TRANID 
                                    AND ODDT.ODT_ID = 1
                                    AND OD.PRV_ID = A.PRV_ID) " + pFilter + " ORDER BY NVL(A.ROM_RECEIPTNBR, 0) DESC")
        { }

        /// <summary>
        /// Builds the same query and balance rule as the paged constructor, but passes no record
        /// count or page number to the base.
        /// </summary>
        public OrderCollection(string pFilter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Order),
                "SELECT A.PRV_ID ," +
                     @"A.ROM_TRANID, 
                     A.ROM_SEQNBR, 
                     A.ROM_REMOTEORDERDATE, 
                     A.ROM_MEMODATE, 
                     A.ROM_EXPDATE, 
                     A.ROM_STATUS, 
                     (SELECT SUM (ROD_AMOUNT) 
                        FROM RECHARGEORDERDT B 
                       WHERE A.ROM_TRANID = B.ROM_TRANID 
                         AND A.PRV_ID = B.PRV_ID 
	                     AND A.ROM_SEQNBR = B.ROM_SEQNBR" + (CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("CALCULATECANCELEDORDERDT", "VTWEB") == "1" || CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("SHOWCANCELODDTVALUE", "VTWEB") == "1" ? ") BALANCE," : " AND B.ROD_STATUS NOT IN('7')) BALANCE,") +
                     @"(SELECT SUM(SP.SP_SERVICEFEE) 
                        FROM SCHEDULEDPAYMENTS SP
                       WHERE SP.PRV_ID = A.PRV_ID 
                         AND SP.SP_ROMTRANID = A.ROM_TRANID
                         AND SP.SP_STATUS = 'A') SERVICEFEE,
                     A.PRV_ID_SRV ,
                     A.ROM_ADMINTAX, 
                     A.ROM_RECEIPTNBR, 
                     A.COM_ID, 
                     A.COM_SEQNBR,
                     A.ROPT_ID
                FROM RECHARGEORDERMT A
               WHERE A.ROM_RECSTAT = 'A'
                 AND NOT EXISTS (SELECT 1 
                                   FROM ORDERDETAIL ODDT
                                  INNER JOIN ORDERMT OD
                                     ON OD.OD_ID = ODDT.OD_ID
                                  WHERE ODDT.ODDT_ORDER_ID = A.ROM_TRANID 
                                    AND ODDT.ODT_ID = 1
                                    AND OD.PRV_ID = A.PRV_ID) " + pFilter + " ORDER BY NVL(A.ROM_RECEIPTNBR, 0) DESC")
        { }

        /// <summary>
        /// Returns one 1-based page of the already loaded orders without querying again.
        /// pRegistrosPorPagina must be non-zero, or the division below throws. pPagina must be at
        /// least 1, because a lower value yields a negative index.
        /// </summary>
        public ArrayList getPage(int pRegistrosPorPagina, int pPagina)
        {
            ArrayList aux = new ArrayList();									// lista com os resultados
            int listaTamanho = this.InnerList.Capacity;							// capacidade da lista interna
            int paginas = listaTamanho / pRegistrosPorPagina;					// quantidade de paginas da consulta

            int modulo = listaTamanho % pRegistrosPorPagina;			//modulo de divisao do numero de registros/quantidade por pagina
            if (modulo != 0)											// caso o modulo seja diferente de zero, existe mais uma pagina
            {
                paginas++;
            }

            // Works on a shallow copy of the inner list, so the slice is taken from a snapshot of
            // the collection's order.
            ArrayList lista = (ArrayList)(this.InnerList.Clone());			// cria um vetor com os dados da lista de registros

            if (lista.Count > 0)										// caso existam registros existentes no vetor criado
            {
                // Index range of the requested page. For 10 per page and page 3, j runs from 20 to
                // 29.
                for (int j = (pPagina * pRegistrosPorPagina - pRegistrosPorPagina);
                    j <= (pPagina * pRegistrosPorPagina - 1);			//faz o loop para pegar os registros conforme a quantidade por pagina
                    j++)
                {
                    // Skips indices past the end, so the last page may come back short. A page
                    // beyond the data returns an empty list.
                    if (lista.Count > j)								// caso o registro exista em memoria, adiciona-o
                    {
                        // The cast throws if an element is not an Order.
                        aux.Add((CYREVIA.Mercury.Library.Class.Order)lista[j]);
                    }
                }
            }

            return aux;
        }
    }
}
