/*
 * Reads and replaces a user's password in USERPASSWORD, where a user may have several rows
 * numbered by usrpw_seqnbr and the status 'A' row is the one read. The constructor loads that row
 * into the public fields. UpdatePassword marks the user's rows inactive and then inserts a new
 * active row with the next sequence number. Both steps run on the caller's transaction.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using CYREVIA.Framework.IO;
using CYREVIA.Mercury.Library.Base;
using System.Web.Security;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public class UserPassword
    {
        private const string QUERYUSERPASSWORD = @"SELECT * FROM USERPASSWORD WHERE USR_ID = >>USR_ID AND USRPW_STATUS = 'A'";

        public decimal USR_ID;
        public string USRPW_PASSWORD;

        /// <summary>
        /// Throws when the user has no active password row. A DBNull password column becomes an
        /// empty string through ToString.
        /// </summary>
        public UserPassword(decimal pUSR_ID)
        {
            SelectCommand lSelectCommand;
            DataRow       lDataRow;

            lSelectCommand = new SelectCommand(QUERYUSERPASSWORD);
            // ItemType resolves to the Framework.DataBase alias from the usings, not to
            // Base.ItemType.
            lSelectCommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            lDataRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            if (lDataRow == null)
                throw new Exception("Erro. Não existe um passord cadastrado no banco de dados para esse usuário");

            this.USR_ID = pUSR_ID;
            // DataRow column lookup falls back to a case-insensitive match, so the lowercase name
            // finds an upper-case column.
            this.USRPW_PASSWORD = lDataRow["usrpw_password"].ToString();
        }
        /// <summary>
        /// Estrutura do método que atualiza o password para o usuário
        /// </summary>
        /// <param name="pUSR_ID">ID do usuário</param>
        /// <param name="pPASSWORD">Novo Passord sem criptografia</param>
        /// <param name="pREGUSER">Tem que mandar o Capturesystemuser()</param>
        /// <param name="pTransaction">A transação que será utilizada pelo procedimento de atualizar o password</param>
        public static void UpdatePassword(decimal pUSR_ID, string pPASSWORD, string pREGUSER, Transaction pTransaction)
        {
            //Atualiza o registro que está ativo antes inativando o e,
            UpdateCommand lUpdateCommand = new UpdateCommand("USERPASSWORD");       
            
            // The condition is on USR_ID alone, so every row of the user, inactive ones included,
            // gets status 'I' and a new registration stamp. This leaves the row inserted below as
            // the only 'A' row.
            lUpdateCommand.Fields.Add("USRPW_STATUS", "I", ItemType.String); 
            lUpdateCommand.Fields.Add("USRPW_REGDATE", System.DateTime.Now, ItemType.Date);
            lUpdateCommand.Fields.Add("USRPW_REGUSER", pREGUSER, ItemType.String);
            lUpdateCommand.Condition = "WHERE USR_ID = <<USR_ID";
            lUpdateCommand.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            lUpdateCommand.Execute(pTransaction);

            //Recupera o #sequencial
            List<DBItem> lItens = new List<DBItem>();
            // The sequence is computed inside pTransaction and scoped to this user through this
            // single item, so it runs after the update on the same transaction.
            lItens.Add(new DBItem("USR_ID", pUSR_ID));
            

             //Sequencial da chave no usuário
            decimal lSeq = DataBase.Max.NextValue("userpassword", "usrpw_seqnbr", pTransaction, lItens);

            //Efetua o insert do Usuário

            // Cria o SQL para log
            MakeInsert lInsertComm = new MakeInsert("userpassword");
            lInsertComm.AddItemInsert(new ItemInsert("usr_id", pUSR_ID, Base.ItemType.Decimal));
            lInsertComm.AddItemInsert(new ItemInsert("usrpw_seqnbr", lSeq, Base.ItemType.Decimal));
            lInsertComm.AddItemInsert(new ItemInsert("usrpw_status", "A", Base.ItemType.String));
            lInsertComm.AddItemInsert(new ItemInsert("usrpw_regdate", DateTime.Now, Base.ItemType.Date));
            lInsertComm.AddItemInsert(new ItemInsert("usrpw_reguser", pREGUSER, Base.ItemType.String));
            lInsertComm.AddItemInsert(new ItemInsert("usrpw_password", pPASSWORD, Base.ItemType.String));

            // Adiciona o comando para execução
            InsertCommand lobjInsertCommand = new InsertCommand("USERPASSWORD");
            // The registration time is read again here, so it may differ slightly from the stamp
            // written by the update.
            lobjInsertCommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            lobjInsertCommand.Fields.Add("USRPW_SEQNBR", lSeq, ItemType.Decimal);
            lobjInsertCommand.Fields.Add("USRPW_STATUS", "A", ItemType.String);
            lobjInsertCommand.Fields.Add("USRPW_REGDATE", System.DateTime.Now, ItemType.Date);
            lobjInsertCommand.Fields.Add("USRPW_REGUSER", pREGUSER, ItemType.String);
            lobjInsertCommand.Fields.Add("USRPW_PASSWORD", pPASSWORD, ItemType.String);

            // Runs on the same transaction as the update, so a rollback by the caller undoes both
            // together.
            lobjInsertCommand.Execute(pTransaction);
        }
    }
}
