using System;
using System.Data;
using System.Data.Common;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe de Card
    /// </summary>
    public partial class Card : Base.Object
    {
        /// <summary>
        /// Busca uma lista de providers a partir de um cartão
        /// </summary>
        /// <returns></returns>
        private string GetProviders()
        {
            try
            {
                // The card is identified by issuer, design and serial number together. The same
                // three values also key every update in Unblock.
                SelectCommand cmd = new SelectCommand(QUERYCARDRIID);
                cmd.Fields.Add("ISS_ID", issuer.ISS_ID);
                cmd.Fields.Add("CD_ID", design.CD_ID);
                cmd.Fields.Add("CRD_SNR", CRD_SNR);

                DataTable dt = cmd.ReturnData(DataBase.Instance.CreateDatabase());

                string providers = string.Empty;
                foreach (DataRow cardInfo in dt.Rows)
                {
                    // A null PRV_ID concatenates as nothing, which leaves an empty slot between
                    // commas in the list.
                    providers = providers + cardInfo["PRV_ID"] + ",";
                }

                // TrimEnd drops the separator left after the last id, so rows with PRV_ID 3 and 7
                // build "3,7," and return "3,7". With no rows the result is an empty string, not
                // null.
                return providers.TrimEnd(',');
            }
            catch (Exception ex)
            {
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao carregar a lista de providers a partir de um cartão", ex);
            }
        }

        /// <summary>
        /// Desbloqueia o cartão em questão
        /// </summary>
        public void Unblock()
        {
            try
            {
                // All three updates share this transaction, so the card, card-holder and hotlist
                // rows are committed together or rolled back together.
                Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());

                UpdateCommand cmd;
                // Only a card whose current status is InHotlist reaches the database. For any
                // other status the method returns without opening a command or changing anything.
                switch (status)
                {
                    case StatusType.InHotlist:
                        try
                        {
                            // The status is written to memory before the commands below, because
                            // both the CARDS and the CARDSXUSERS updates read it through the char
                            // cast.
                            status = StatusType.Enabled;
                            
                            cmd = new UpdateCommand("CARDS");
                            cmd.Fields.Add("CRD_STATUS", (char)status, ItemType.String);
                            cmd.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR ";
                            cmd.Conditions.Add("ISS_ID", issuer.ISS_ID);
                            cmd.Conditions.Add("CD_ID", design.CD_ID);
                            cmd.Conditions.Add("CRD_SNR", CRD_SNR);
                            cmd.Execute(trans);

                            cmd = new UpdateCommand("CARDSXUSERS");
                            cmd.Fields.Add("CRDUSR_STATUS", (char)status, ItemType.String);
                            cmd.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR ";
                            cmd.Conditions.Add("ISS_ID", issuer.ISS_ID);
                            cmd.Conditions.Add("CD_ID", design.CD_ID);
                            cmd.Conditions.Add("CRD_SNR", CRD_SNR);
                            cmd.Execute(trans);

                            // The hotlist row is marked 'D' and stamped with the local clock of
                            // this process, not a database time.
                            cmd = new UpdateCommand("HOTLISTSINGLE");
                            cmd.Fields.Add("HLS_STATUS", 'D', ItemType.String);
                            cmd.Fields.Add("HLS_DATE", DateTime.Now, ItemType.Date);
                            cmd.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR";
                            cmd.Conditions.Add("ISS_ID", issuer.ISS_ID);
                            cmd.Conditions.Add("CD_ID", design.CD_ID);
                            cmd.Conditions.Add("CRD_SNR", CRD_SNR);
                            cmd.Execute(trans);

                            // The commit runs only after all three updates have succeeded.
                            trans.Commit();
                        }
                        catch
                        {
                            // On failure the in-memory status is set before rolling back. The
                            // exception is not rethrown, so the caller sees a normal return.
                            status = StatusType.InHotlist;
                            trans.Rollback();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // This outer handler wraps errors that occur outside the inner block, such as
                // creating the database or the transaction.
                throw new Exception("Erro ao desbloquear um Cartão", ex);
            }
        }

        #region Physical Card Add
        /// <summary>
        /// Inseri cartões físicos
        /// </summary>
        /// <param name="pTypeCard">Tipo de cartão</param>
        /// <param name="pUSR_ID">Id do usuário</param>
        /// <param name="pREGUSER">Usuário de registro</param>
        /// <param name="pID">Id do restante das informações a ser gravado</param>
        /// <param name="pPRV_ID">Id do provedor</param>
        /// <param name="pSYSTEM">Sistema de origem</param>
        /// <param name="pTABLE_NAME">Tabela de origem</param>
        /// <param name="pTransaction">transação atual</param>
        /// <param name="pREGDATE">Utilizar esse campo apenas quando a emissão estiver sendo realizada através do MP2, uma vez que esse sistema não utiliza o SGate
        /// para gerar as datas (Informar a data para esse campo apenas se a emissão for pelo MP2</param>
        /// <returns></returns>
        public static string Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, string pSYSTEM, string pTABLE_NAME, Transaction pTransaction, DateTime pREGDATE)
        {
            // This overload passes -1 for CD_ID, CTY_ID and CTE_ID and forwards the caller's
            // transaction.
            return Add(pTypeCard, pUSR_ID, pREGUSER, pID, pPRV_ID, -1, -1, -1, pSYSTEM, pTABLE_NAME, pTransaction, pREGDATE);
        }

        /// <summary>
        /// This is the same as the overload above but without a transaction. The callee receives -1
        /// for CD_ID, CTY_ID and CTE_ID.
        /// </summary>
        public static string Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, string pSYSTEM, string pTABLE_NAME, DateTime pREGDATE)
        {
            return Add(pTypeCard, pUSR_ID, pREGUSER, pID, pPRV_ID, -1, -1, -1, pSYSTEM, pTABLE_NAME, pREGDATE);
        }

        /// <summary>
        /// Inseri cartões físicos
        /// </summary>
        /// <param name="pTypeCard">Tipo de cartão</param>
        /// <param name="pUSR_ID">Id do usuário</param>
        /// <param name="pREGUSER">Usuário de registro</param>
        /// <param name="pID">Id do restante das informações a ser gravado</param>
        /// <param name="pPRV_ID">Id do provedor</param>
        /// <param name="pCTE_ID">Id da controle externo</param>
        /// <param name="pSYSTEM">Sistema de origem</param>
        /// <param name="pTABLE_NAME">Tabela de origem</param>
        /// <param name="pTransaction">transação atual</param>
        /// <param name="pREGDATE">Utilizar esse campo apenas quando a emissão estiver sendo realizada através do MP2, uma vez que esse sistema não utiliza o SGate
        /// para gerar as datas (Informar a data para esse campo apenas se a emissão for pelo MP2</param>
        /// <returns></returns>
        public static string Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, decimal pCTE_ID, string pSYSTEM, string pTABLE_NAME, Transaction  pTransaction, DateTime pREGDATE)
        {
            // The caller supplies CTE_ID, while CD_ID and CTY_ID are passed as -1.
            return Add(pTypeCard, pUSR_ID, pREGUSER, pID, pPRV_ID, -1, -1, pCTE_ID, pSYSTEM, pTABLE_NAME, pTransaction, pREGDATE);
        }

        public static string Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, decimal pCTE_ID, string pSYSTEM, string pTABLE_NAME, DateTime pREGDATE)
        {
            // The caller supplies CTE_ID, while CD_ID and CTY_ID are passed as -1, and no
            // transaction is given.
            return Add(pTypeCard, pUSR_ID, pREGUSER, pID, pPRV_ID, -1, -1, pCTE_ID, pSYSTEM, pTABLE_NAME, pREGDATE);
        }

        /// <summary>
        /// Inseri cartões físicos
        /// </summary>
        /// <param name="pTypeCard">Tipo de cartão</param>
        /// <param name="pUSR_ID">Id do usuário</param>
        /// <param name="pREGUSER">Usuário de registro</param>
        /// <param name="pID">Id do restante das informações a ser gravado</param>
        /// <param name="pPRV_ID">Id do provedor</param>
        /// <param name="pCD_ID">Id do desenho gráfico do cartão</param>
        /// <param name="pCTY_ID">Id do emissor do cartão</param>
        /// <param name="pCTE_ID">Id da controle externo</param>
        /// <param name="pSYSTEM">Sistema de origem</param>
        /// <param name="pTABLENAME">Tabela de origem</param>
        /// <param name="pREGDATE">Utilizar esse campo apenas quando a emissão estiver sendo realizada através do MP2, uma vez que esse sistema não utiliza o SGate
        /// para gerar as datas (Informar a data para esse campo apenas se a emissão for pelo MP2</param>
        /// <returns></returns>
        public static string Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, decimal pCD_ID, decimal pCTY_ID, decimal pCTE_ID, string pSYSTEM, string pTABLENAME, DateTime pREGDATE)
        {
            // A null transaction is forwarded when the caller has none.
            return Add(pTypeCard, pUSR_ID, pREGUSER, pID, pPRV_ID, pCD_ID, pCTY_ID, pCTE_ID, pSYSTEM, pTABLENAME, (Transaction)null, pREGDATE);
        }

        public static string Add(int pTPS_ID, int pHLR_ID, InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications, Transaction pTransaction = null)
        {
            // isSecondCard and TPS_ID are static, so these assignments remain in effect for every
            // later call in the process, not only this one. They are set before delegating so the
            // callee sees them.
            isSecondCard = true;
            TPS_ID = pTPS_ID;
            // The two -1 arguments fill the remaining numeric parameters of the target overload.
            return Add(pHLR_ID, typeCard, USR_ID, REGUSER, CD_ID, CTY_ID, cardApplications, -1, pTransaction, -1);
        }
        #endregion
    }
}
