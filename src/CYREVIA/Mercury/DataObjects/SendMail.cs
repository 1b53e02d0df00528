/*
 * Stores an outgoing mail record inside its own transaction, and looks up a stored mail by
 * recipient and subject. Insert builds a DataBase and a Transaction from the connection info and
 * passes both to SendMailsDo.Insert. It then commits or rolls back depending on the result. Get
 * runs a single scalar query with no transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public class SendMail
    {
        public static OperationResult Insert(DataFieldCollection pFieldCollection, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult();

            /*-- toda operacao em BANCO DE DADOS deve ser transacional --*/
            //  criar instância de Database
            DataBase database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
            //  criar instância de Transaction
            Transaction newTransaction = new Transaction(database);

            // chamar o(s) metodo(s) que realiza(m) a operacao passando o parametro Transaction
            try {
                // The callee's result replaces the local one, so its validity decides whether the
                // commit or the rollback below runs.
                result = SendMailsDo.Insert(pFieldCollection, pConnInfo, newTransaction);
            }catch (Exception exc) {
                // Exceptions are stored on the result instead of being rethrown, so the
                // commit-or-rollback step below still runs and the transaction is ended either
                // way.
                result.OperationException = new SerializableException(exc);
            }

            // incluir tratamento para COMMIT e ROLLBACK
            if (result.IsValid)
            {
                result.Trace("SendMail: Insert finalizado, executando commit");
                newTransaction.Commit();
            }
            else
            {
                result.Trace("SendMail: Insert com erros, executando rollback");
                newTransaction.Rollback();
            }

            // retornar o resultado da operacao
            return result;
        }

        public static OperationResult Get(ConnectionInfo pConnInfo, string pSMA_TO, string pSMA_SUBJECT) {
            SqlQuery sqlSendMails;
            
            OperationResult result = new OperationResult();

            try {
                sqlSendMails = new SqlQuery(Instance.CreateDatabase(pConnInfo), SendMailsQd.qGetSendMails);
                sqlSendMails.AddParameter(SendMailsTd._SMA_TO.Name, pSMA_TO);
                sqlSendMails.AddParameter(SendMailsTd._SMA_SUBJECT.Name, pSMA_SUBJECT);
                // ReturnObject holds whatever ExecuteScalar yields for this recipient and subject
                // filter; unlike Insert, no transaction is opened here.
                result.ReturnObject = sqlSendMails.ExecuteScalar();
            }
            catch (Exception exc) {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }
    }
}
