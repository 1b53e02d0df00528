using System; 
using System.Collections.Generic; 
using CYREVIA.Framework.DataBase; 
using CYREVIA.Mercury.DataObjects.TableDefinitions; 
using CYREVIA.Mercury.DataObjects.QueryDictionaries; 
using System.Linq;

namespace CYREVIA.Mercury.DataObjects 
{ 
	/// <summary>
	/// Maintains the links that decide which transport operators an external user may see; the
	/// writes run inside the caller's transaction and never commit or roll back here.
	/// </summary>
	public static class ExternalUserXTransportProvider 
	{ 
		/// <summary>
		/// Required fields are checked only after type conversion succeeds, so a single call
		/// reports either conversion errors or missing fields, not both.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult) 
		{ 
			GenericDataObject.ValidateConversion(pValues, pResult); 

			if(pResult.IsValid) 
			{ 
				GenericDataObject.ValidateRequired(ExternalUsersxTransportProvidersTd._EUSR_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ExternalUsersxTransportProvidersTd._TP_ID, pValues, pResult);
			} 
		} 
 
		private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult) 
		{ 
			GenericDataObject.ValidateConversion(pValues, pResult); 

			if(pResult.IsValid) 
			{ 
				GenericDataObject.ValidateRequired(ExternalUsersxTransportProvidersTd._EUSR_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ExternalUsersxTransportProvidersTd._TP_ID, pValues, pResult);
                
            } 
		} 

		/// <summary>
		/// The caller's collection is bound directly as the query parameters, so its keys have to
		/// match the parameter names used by the active-links query.
		/// </summary>
		public static OperationResult ListByEusrId(ConnectionInfo pConnInfo, DataFieldCollection pExtUsrXTransProv) 
		{ 
			DataBase database;
			SqlQuery SqlListByEusrId; 
			OperationResult result = new OperationResult(); 

			try 
			{ 
				database = Instance.CreateDatabase(pConnInfo); 

				// montar um SqlQuery contendo o comando sql e montando o filtro de acordo 
                // com os parametros passados como argumentos 
                SqlListByEusrId = new SqlQuery(database, ExternalUserXTransportProviderQd.qExternalUserXTransportProviderActive);
				SqlListByEusrId.AddParameter(pExtUsrXTransProv); 

				//executa o query 
				result.ReturnObject = SqlListByEusrId.ExecuteDataTable(); 
			} 
			catch (Exception exc) 
			{ 
				result.OperationException = new SerializableException(exc); 
			} 

			return result; 
		}

        /// <summary>
        /// Adds one active link between an external user and an operator; the sequence number is
        /// assigned per user-and-operator pair.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pExtUsrXTransProv) 
        { 
            OperationResult result = new OperationResult();
            decimal dEusrTpSeqNbr;

            List<DBItem> lstExtUserTransportPrvDBItem = new List<DBItem>();

            try 
            { 
                ValidateInsert(pExtUsrXTransProv, result);
                // Nothing is written when validation fails; the caller's transaction is left to
                // decide.
                if(!result.IsValid) return result;

                lstExtUserTransportPrvDBItem.Add(new DBItem(ExternalUsersxTransportProvidersTd._EUSR_ID.Name, Extensions.DBToDecimal(pExtUsrXTransProv[ExternalUsersxTransportProvidersTd._EUSR_ID])));
                lstExtUserTransportPrvDBItem.Add(new DBItem(ExternalUsersxTransportProvidersTd._TP_ID.Name, Extensions.DBToDecimal(pExtUsrXTransProv[ExternalUsersxTransportProvidersTd._TP_ID])));
                // Obtem a sequencia de EXT USER X TRANSP PROV 
                dEusrTpSeqNbr = DataBaseSequence.GetNext(ExternalUsersxTransportProvidersTd.TableName, ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR.Name, pConnInfo, lstExtUserTransportPrvDBItem, ExternalUsersxTransportProvidersTd.SequencePrefix);                
                // This modifies the caller's collection: sequence number and status are added to
                // it, so calling again with the same collection would add those keys a second
                // time.
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR, dEusrTpSeqNbr);
                
                // Registro EXT USER X TRANSP PROV sempre inclui com STATUS "A" - ativo
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_STATUS, "A"); 

                // The insert result is kept as a child result; the caller has to inspect the
                // children to find out whether the write failed.
                result.ChildOperationResults.Add(ExternalUsersxTransportProvidersDo.Insert(pTransaction, pExtUsrXTransProv));
            } 
            catch (Exception exc) 
            { 
                result.OperationException = new SerializableException(exc); 
            } 
            return result; 
        }

        /// <summary>
        /// Atualiza de todos os transportProviders de um externlUser.
        /// Esse metodo apenas inativa os registros na tabela de EXT_USRS_X_TRANSP_PRV (que faz o relacionamento de todos os registros de transportProvider copm externalUser) 
        /// e depois ativa os registros que foram selecionados pelo usuario no wmmc.
        /// Caso o registro que for ser ativado ainda nao exista, e incluido um novo registro com status ativo.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pExternalUserValues, List<DataFieldCollection> pExtUsrXTransProvValues)
        {
            // First marks every link for the user inactive, then, for each selected operator,
            // either reactivates its link or inserts a new active one.
            decimal dEusrTpSeqNbr;
            bool bInsert = false;
            OperationResult result = new OperationResult();
            DataFieldCollection pExtUsrXTransProv = new DataFieldCollection();

            try 
            {
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, Extensions.DBToDecimal(pExternalUserValues[ExternalUserTd._EUSR_ID]));
                // The first update carries no TP_ID, so it changes the status of all of this
                // user's links at once.
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_STATUS, "I");
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_REGUSER, pExternalUserValues[ExternalUserTd._EUSR_REGUSER].ToString());
                pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_REGDATE, pExternalUserValues[ExternalUserTd._EUSR_REGDATE].ToString());

                //Altera o Status do Registro da tabela ExternalUsersxTransportProivders para inativoapenas o campo EUSRTP_STATUS
                result.ChildOperationResults.Add(ExternalUsersxTransportProvidersDo.Update(pTransaction, pExtUsrXTransProv));

                // The same collection is reused for each selected operator, so every later write
                // sets status "A".
                pExtUsrXTransProv[ExternalUsersxTransportProvidersTd._EUSRTP_STATUS] = "A";

                foreach (DataFieldCollection item in pExtUsrXTransProvValues)
                {
                    // TP_ID is replaced on each pass so that only the current operator is written.
                    if (pExtUsrXTransProv.Keys.Contains(ExternalUsersxTransportProvidersTd._TP_ID)) pExtUsrXTransProv.Remove(ExternalUsersxTransportProvidersTd._TP_ID);
                    pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._TP_ID, Extensions.DBToDecimal(item[ExternalUsersxTransportProvidersTd._TP_ID]));
                    List<DBItem> lstExtUserXTransportPrvDBItem = new List<DBItem>();
                    lstExtUserXTransportPrvDBItem.Add(new DBItem(ExternalUsersxTransportProvidersTd._EUSR_ID.Name, Extensions.DBToDecimal(pExternalUserValues[ExternalUserTd._EUSR_ID])));
                    lstExtUserXTransportPrvDBItem.Add(new DBItem(ExternalUsersxTransportProvidersTd._TP_ID.Name, Extensions.DBToDecimal(item[ExternalUsersxTransportProvidersTd._TP_ID])));
                    dEusrTpSeqNbr = DataBaseSequence.GetNext(ExternalUsersxTransportProvidersTd.TableName, ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR.Name, pConnInfo, lstExtUserXTransportPrvDBItem, ExternalUsersxTransportProvidersTd.SequencePrefix);
                    // A sequence number of 1 is taken to mean that no link existed for this pair,
                    // so an insert is needed. bInsert is set afresh on each pass, so each operator
                    // is decided on its own.
                    bInsert = (dEusrTpSeqNbr == 1); //se o SEQNBR retornar 1 significa que o registro anterior que deveria ser atualizado não existia e portanto deve ser inserido um novo.

                    if (bInsert)
                    {
                        // The stale sequence number from an earlier pass is removed before the new
                        // one is added, because the collection is shared across passes.
                        if (pExtUsrXTransProv.Keys.Contains(ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR)) pExtUsrXTransProv.Remove(ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR);
                        pExtUsrXTransProv.Add(ExternalUsersxTransportProvidersTd._EUSRTP_SEQNBR, dEusrTpSeqNbr);
                    }
                    ValidateUpdate(pExtUsrXTransProv, result);
                    // Returning here leaves the earlier writes in the caller's transaction;
                    // rolling back is the caller's job.
                    if (!result.IsValid) return result;

                    if (bInsert)
                        result.ChildOperationResults.Add(ExternalUsersxTransportProvidersDo.Insert(pTransaction, pExtUsrXTransProv));
                    else
                        result.ChildOperationResults.Add(ExternalUsersxTransportProvidersDo.Update(pTransaction, pExtUsrXTransProv));

                }                
            } 
            catch (Exception exc) 
            { 
                result.OperationException = new SerializableException(exc); 
            } 

            return result;
        }        
    } 
}
