/*
 * Reads and writes provider upload records in the PROVIDERUPLOAD table, and the line-level errors
 * for them in PROVIDERUPLOADLINEERROR. An instance carries one upload's column values. It is
 * filled either by the id constructor, which loads the row, or by Build or the property setters.
 * PUP_ID must be set, for example by NextValue, before Add, ChangeStatus or ChangeError, because
 * all of them key on it. Add writes the master row, and can also write one PROVIDERUPLOADLINE row
 * per data line of a pipe-delimited file, all inside one transaction. The static logging methods
 * mark an upload with status E and an error text, then either record a failing line or move a
 * failed file to an error directory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Resources;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ProviderFileUpload : Library.Base.Object
    {
        #region Consts
        /// <summary>
        /// Selects every upload of one provider and one PUP_TP, newest registration first. The
        /// &gt;&gt;PRV_ID and &gt;&gt;PUP_TP placeholders are filled by name from the command's
        /// fields, the same way the id constructor binds &gt;&gt;PUP_ID.
        /// </summary>
        public const String CONST_Get_Info =@"SELECT PUP_ID, PUP_STATUS, PUP_REGUSER, 
                                                    PUP_REGDATE,PUP_FILENAME, PUP_TP, PRV_ID,PUP_ERROR
                                                FROM PROVIDERUPLOAD 
                                                WHERE PRV_ID = >>PRV_ID
                                                    AND PUP_TP = >>PUP_TP
                                                ORDER BY PUP_REGDATE DESC";
        
        #endregion

        #region Query modificadas
        private const String QUERY_Get_Info = @"SELECT PUP_ID, 
                                                       PUP_STATUS, 
                                                       PUP_REGUSER, 
                                                       PUP_REGDATE,
                                                       PUP_FILENAME, 
                                                       PUP_TP, 
                                                       PRV_ID,
                                                       PUP_ERROR
                                                  FROM PROVIDERUPLOAD 
                                                 WHERE PRV_ID = >>PRV_ID
                                                   AND PUP_TP = >>PUP_TP
                                                 ORDER BY PUP_REGDATE DESC";


        /// <summary>
        /// Loads a single upload by id. Unlike the other selects it also returns PAG_ID, which the
        /// id constructor reads.
        /// </summary>
        private const String gQueryGetRow = @"SELECT PUP_ID, 
                                                     PUP_STATUS, 
                                                     PUP_REGUSER, 
                                                     PUP_REGDATE,
                                                     PUP_FILENAME, 
                                                     PUP_TP, 
                                                     PRV_ID,
                                                     PUP_ERROR,
                                                     PAG_ID
                                                FROM PROVIDERUPLOAD 
                                               WHERE PUP_ID = >>PUP_ID                                                 
                                               ORDER BY PUP_REGDATE DESC";

        /// <summary>
        /// Selects the uploads whose status is 'R', newest first; GetFilesProcessing runs it.
        /// </summary>
        private const String gQueryGetRowProcessing = @"SELECT PUP_ID, 
                                                               PUP_STATUS, 
                                                               PUP_REGUSER, 
                                                               PUP_REGDATE,
                                                               PUP_FILENAME, 
                                                               PUP_TP, 
                                                               PRV_ID,
                                                               PUP_ERROR
                                                          FROM PROVIDERUPLOAD 
                                                         WHERE PUP_STATUS = 'R'                                                
                                                         ORDER BY PUP_REGDATE DESC";
        #endregion

        #region Atributos

        private decimal _PUP_ID;
        private string _PUP_STATUS;
        private string _PUP_REGUSER;
        private DateTime _PUP_REGDATE;
        private string _PUP_FILENAME;
        private string _PUP_TP;
        private decimal _PRV_ID;
        private string _PUP_ERROR;
        /// <summary>
        /// Content is only ever written, as a blob, by Add. No select here reads it back, so after
        /// the id constructor it stays null.
        /// </summary>
        private string _PUP_CONTENT;
        /// <summary>
        /// Zero means no PAG_ID. The id constructor leaves it at zero when the column is empty, and
        /// both Add overloads leave the column out of the insert in that case.
        /// </summary>
        private decimal _PAG_ID;
        #endregion
                
        #region Construtores
        /// <summary>
        /// Empty instance for callers that set only what they need, as the static logging methods
        /// do with PUP_ID alone.
        /// </summary>
        public ProviderFileUpload()
        {
        }

        public ProviderFileUpload(decimal pPUP_ID,
                                 string pPUP_STATUS,
                                 string pPUP_REGUSER,
                                 DateTime pPUP_REGDATE,
                                 string pPUP_FILENAME,
                                 String pPUP_TP,
                                 decimal pPRV_ID,
                                 object pPUP_ERROR)
        {
            // Delegates to Build, so the properties and the base Row are filled in one place. Any
            // failure reaches the caller wrapped by Build.
            Build(pPUP_ID,
                 pPUP_STATUS,
                 pPUP_REGUSER,
                 pPUP_REGDATE,
                 pPUP_FILENAME,
                 pPUP_TP,
                 pPRV_ID,
                 pPUP_ERROR);


        }

        public ProviderFileUpload(decimal pPUP_ID)
        {
            try
            {
                                
                DataRow dr;
                // Binds the PUP_ID field to the >>PUP_ID placeholder of gQueryGetRow and reads at
                // most one row.
                var vSelectCommand = new SelectCommand(gQueryGetRow);
                vSelectCommand.Fields.Add("PUP_ID", pPUP_ID);
                dr = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
                // A missing row raises the not-found exception inside the try. Callers therefore
                // receive it as the inner exception of the constructor's wrapper, not directly.
                if (dr != null)
                {


                    PUP_ID = Convert.ToDecimal(dr["PUP_ID"]);
                    PUP_STATUS = dr["PUP_STATUS"].ToString();
                    PUP_REGUSER = dr["PUP_REGUSER"].ToString();
                    PUP_REGDATE = Convert.ToDateTime(dr["PUP_REGDATE"]);
                    PUP_FILENAME = dr["PUP_FILENAME"].ToString();
                    PUP_TP = dr["PUP_TP"].ToString();
                    PRV_ID = Convert.ToDecimal(dr["PRV_ID"]);
                    // ToString turns a DBNull error column into an empty string rather than null.
                    PUP_ERROR = dr["PUP_ERROR"].ToString();
                    // DBNull also stringifies to empty, so a null PAG_ID leaves the property at
                    // zero. Otherwise the text is parsed as an Int32 and widened to decimal.
                    if (!string.IsNullOrEmpty(dr["PAG_ID"].ToString()))
                        PAG_ID = Convert.ToInt32(dr["PAG_ID"].ToString());
                }
                else
                {
                    throw new Exception("ProviderFileUpload não encontrado.");
                }
            }
            catch (Exception ex)
            {
                // Every failure here, including not-found and conversion errors, is rethrown with
                // this message and the original as InnerException.
                throw new Exception("Erro no contructor ProviderFileUpload.", ex);
            }


        }
        #endregion
        
        #region Enumerador para (Métodos de pesquisa)
        public enum SelectType
        {
            Get_Info,

        }

        #endregion

        #region Propriedades

        public decimal PUP_ID
        {
            get { return _PUP_ID; }
            set { _PUP_ID = value; }
        }

        public String PUP_STATUS
        {
            get { return _PUP_STATUS; }
            set { _PUP_STATUS = value; }
        }

        public String PUP_REGUSER
        {
            get { return _PUP_REGUSER; }
            set { _PUP_REGUSER = value; }
        }

        public DateTime PUP_REGDATE
        {
            get { return _PUP_REGDATE; }
            set { _PUP_REGDATE = value; }
        }

        public String PUP_FILENAME
        {
            get { return _PUP_FILENAME; }
            set { _PUP_FILENAME = value; }
        }

        public String PUP_TP
        {
            get { return _PUP_TP; }
            set { _PUP_TP = value; }
        }


        public String PUP_ERROR
        {
            get { return _PUP_ERROR; }
            set { _PUP_ERROR = value; }
        }

        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }

        /// <summary>
        /// Raw file content, sent to the insert as a Blob item.
        /// </summary>
        public String PUP_CONTENT
        {
            get { return _PUP_CONTENT; }
            set { _PUP_CONTENT = value; }
        }

        public decimal PAG_ID
        {
            get { return _PAG_ID; }
            set { _PAG_ID = value; }
        }

        #endregion
        
        #region Métodos
        /// <summary>
        /// Records one failing file line. pSetFileError decides whether the upload itself is first
        /// marked with status E and the standard upload error message. ChangeStatus and ChangeError
        /// each commit in their own transaction, and the line insert runs on a plain database
        /// without one. So if the insert fails, the upload stays marked.
        /// </summary>
        public static void LogUploadDetailError(int pSequence, int pLinenumber, string pLine, decimal pPup_id, string pError, bool pSetFileError)
        {
            //Atualiza o status do Master para E
            if (pSetFileError)
            {
                var vProviderFileUpload = new ProviderFileUpload {PUP_ID = pPup_id};
                vProviderFileUpload.ChangeStatus("E");
                vProviderFileUpload.ChangeError(Messages.ProviderFileUpload_ErrorUpload);
            }

            var vInsertCommand = new InsertCommand("PROVIDERUPLOADLINEERROR");
            vInsertCommand.Fields.Add("PUP_ID", pPup_id);
            vInsertCommand.Fields.Add("PUPL_SEQNBR", pSequence);
            vInsertCommand.Fields.Add("PUPL_LINE", pLine);
            vInsertCommand.Fields.Add("PUPL_LINENUMBER", pLinenumber);
            vInsertCommand.Fields.Add("PUPL_REGDATE", DateTime.Now);
            // Line errors are always registered under user SERVICO with status 'A', passed as a
            // char rather than a string.
            vInsertCommand.Fields.Add("PUPL_REGUSER", "SERVICO");
            vInsertCommand.Fields.Add("PUPL_STATUS", 'A');
            vInsertCommand.Fields.Add("PUPL_LINEERROR", pError);
            vInsertCommand.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Variant that chooses the sequence number itself. It asks DataBase.Max.NextValue for
        /// PUPL_SEQNBR of PROVIDERUPLOADLINEERROR, restricted by a PUP_ID item, converts the
        /// decimal result to int, and delegates to the five-argument overload, which always marks
        /// the upload as E.
        /// </summary>
        public static void LogUploadDetailError(int pLinenumber, string pLine, decimal pPup_id, string pError)
        {
            var vDBItems = new List<DBItem>();
            vDBItems.Add(new DBItem("PUP_ID", pPup_id));
            var vSequenceDecimal = DataBase.Max.NextValue("PROVIDERUPLOADLINEERROR", "PUPL_SEQNBR", vDBItems);
            LogUploadDetailError(Convert.ToInt32(vSequenceDecimal), pLinenumber, pLine, pPup_id, pError);
        }

        /// <summary>
        /// Behaves like the six-argument overload called with pSetFileError true: the upload is
        /// marked E with the standard message before the line error row is inserted.
        /// </summary>
        public static void LogUploadDetailError(int pSequence,
                                                int pLinenumber,
                                                string pLine,
                                                decimal pPup_id,
                                                string pError)
        {
            //Atualiza o status do Master para E
            var vProviderFileUpload = new ProviderFileUpload();
            vProviderFileUpload.PUP_ID = pPup_id;
            vProviderFileUpload.ChangeStatus("E");
            vProviderFileUpload.ChangeError(Messages.ProviderFileUpload_ErrorUpload);

            var vInsertCommand = new InsertCommand("PROVIDERUPLOADLINEERROR");
            vInsertCommand.Fields.Add("PUP_ID", pPup_id);
            vInsertCommand.Fields.Add("PUPL_SEQNBR", pSequence);
            vInsertCommand.Fields.Add("PUPL_LINE", pLine);
            vInsertCommand.Fields.Add("PUPL_LINENUMBER", pLinenumber);
            vInsertCommand.Fields.Add("PUPL_REGDATE", DateTime.Now);
            vInsertCommand.Fields.Add("PUPL_REGUSER", "SERVICO");
            vInsertCommand.Fields.Add("PUPL_STATUS", 'A');
            vInsertCommand.Fields.Add("PUPL_LINEERROR", pError);
            vInsertCommand.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Handles the failure of a whole file. It moves the file to the error directory, then
        /// marks the upload E with pError as its message. Failures in either step are swallowed, so
        /// the caller gets no signal about whether the move or the update took place.
        /// </summary>
        public static void LogUploadMasterError(string pError, decimal pPup_id, string pFileName)
        {
            try
            {
                // The move comes first and its own failure is ignored, so a missing or already
                // moved file still lets the upload be marked. Each path is the configured
                // directory, "/", then the file name. With Diretorio set to C:/in and a file
                // a.txt, the source is C:/in/a.txt.
                try
                {
                    //Move o arquivo para o diretorio de erro
                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                }
                catch
                {
                    //Se der erro ao mover o arquivo, segue em frente.
                }

                //Atualiza o status do Master para E
                var vProviderFileUpload = new ProviderFileUpload();
                vProviderFileUpload.PUP_ID = pPup_id;
                vProviderFileUpload.ChangeStatus("E");
                vProviderFileUpload.ChangeError(pError);
            }
            catch
            {
                //Se der erro ao atualizar o status, segue em frente.
            }
        }
        /// <summary>
        /// Adiciona um arquivo ao Upload
        /// </summary>
        public void Add()
        {
            // The transaction is created before the try, so a failure while opening the database
            // is neither wrapped nor rolled back here.
            var vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            var vInsertCommand = new InsertCommand("PROVIDERUPLOAD");
            vInsertCommand.Fields.Add("PUP_ID", PUP_ID);
            vInsertCommand.Fields.Add("PUP_STATUS", PUP_STATUS);
            vInsertCommand.Fields.Add("PUP_REGUSER", PUP_REGUSER);
            vInsertCommand.Fields.Add("PUP_REGDATE", PUP_REGDATE);
            vInsertCommand.Fields.Add("PUP_FILENAME", PUP_FILENAME);
            vInsertCommand.Fields.Add("PUP_TP", PUP_TP);
            vInsertCommand.Fields.Add("PRV_ID", PRV_ID);
            vInsertCommand.Fields.Add("PUP_CONTENT", PUP_CONTENT, ItemType.Blob);
            // PAG_ID is sent only when non-zero. PUP_ERROR is never part of this insert.
            if(PAG_ID != 0)
                vInsertCommand.Fields.Add("PAG_ID", PAG_ID);
            try
            {
                vInsertCommand.Execute(vTransaction);
                vTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes the insert before the error is rethrown with the original as
                // InnerException.
                vTransaction.Rollback();
                throw new Exception("Erro ao inserir um arquivo para upload", ex);
            }

        }
        /// <summary>
        /// Adiciona um arquivo ao Upload
        /// </summary>
        public void Add(string pFileName)
        {
            // Inserts the master row and then one PROVIDERUPLOADLINE row per data line of the file
            // at pFileName. Everything shares one transaction, so a failure on any line also
            // discards the master row.
            var vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            int contador = 0;
            try
            {

                var vInsertCommand = new InsertCommand("PROVIDERUPLOAD");
                vInsertCommand.Fields.Add("PUP_ID", PUP_ID);
                vInsertCommand.Fields.Add("PUP_STATUS", PUP_STATUS);
                vInsertCommand.Fields.Add("PUP_REGUSER", PUP_REGUSER);
                vInsertCommand.Fields.Add("PUP_REGDATE", PUP_REGDATE);
                vInsertCommand.Fields.Add("PUP_FILENAME", PUP_FILENAME);
                vInsertCommand.Fields.Add("PUP_TP", PUP_TP);
                vInsertCommand.Fields.Add("PRV_ID", PRV_ID);
                vInsertCommand.Fields.Add("PUP_CONTENT", PUP_CONTENT, ItemType.Blob);
                if (PAG_ID != 0)
                    vInsertCommand.Fields.Add("PAG_ID", PAG_ID);
                vInsertCommand.Execute(vTransaction);

                using (var rd = new StreamReader(pFileName))
                {
                    using (var sr = new StreamReader(pFileName))
                    {
                        // The first line of the file is treated as a header and never stored.
                        sr.ReadLine(); // Ignora o Header.
                        String vLine;
                        while ((vLine = sr.ReadLine()) != null)
                        {
                            // Each line is split on '|', and the first six fields map in order to
                            // CPF, days, daily value, user name, CDID and APPID; extra fields are
                            // ignored. For example, "a|b|c|d|e|f" stores a as PUPL_CPF and f as
                            // PUPL_APPID. A line with fewer than six fields, including an empty
                            // one, throws IndexOutOfRangeException and rolls back the whole file.
                            String[] vseparado = vLine.Split(Char.Parse("|"));
                            
                            vInsertCommand = new InsertCommand("PROVIDERUPLOADLINE");
                            vInsertCommand.Fields.Add("PUP_ID", PUP_ID);
                            // Only the CPF is typed explicitly as String; the other fields are
                            // passed as raw text with the default item type.
                            vInsertCommand.Fields.Add("PUPL_CPF", vseparado[0], ItemType.String);
                            vInsertCommand.Fields.Add("PUPL_DAYS", vseparado[1]);
                            vInsertCommand.Fields.Add("PUPL_DAILYVALUE", vseparado[2]);
                            vInsertCommand.Fields.Add("PUPL_USERNAME", vseparado[3]);
                            vInsertCommand.Fields.Add("PUPL_CDID", vseparado[4]);
                            vInsertCommand.Fields.Add("PUPL_APPID", vseparado[5]);
                            // Every inserted line starts with status P.
                            vInsertCommand.Fields.Add("PUPL_STATUS", "P");
                            vInsertCommand.Execute(vTransaction);
                            contador++;
                        }
                        sr.Close();

                    }
                }
                // The commit runs only after the master row and every line have executed without
                // error.
                vTransaction.Commit();
            }
            catch (Exception ex)
            {
                vTransaction.Rollback();
                throw new Exception("Erro ao inserir um arquivo para upload", ex);
            }

        }


        /// <summary>
        /// Takes the next value of the "PUP_ID" sequence and stores it in PUP_ID as well as
        /// returning it. A later Add or ChangeStatus then targets that id.
        /// </summary>
        public decimal NextValue()
        {
            PUP_ID = Sequence.NextValue("PUP_ID");
            return PUP_ID;
        }

        /// <summary>
        /// Atualiza o status do Arquivo de upload
        /// </summary>
        public void ChangeStatus(string pSTATUS)
        {
            // Updates only PUP_STATUS of the row matching this instance's PUP_ID, in a transaction
            // it opens and commits itself. An unset PUP_ID is zero and is used as such.
            var vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            var vUpdateCommand = new UpdateCommand("PROVIDERUPLOAD");
            vUpdateCommand.Fields.Add("PUP_STATUS", pSTATUS);
            // The <<PUP_ID in the condition is bound from the Conditions entry of the same name,
            // separately from the updated Fields.
            vUpdateCommand.Condition = @"WHERE PUP_ID = <<PUP_ID";
            vUpdateCommand.Conditions.Add("PUP_ID", PUP_ID);
            try
            {
                vUpdateCommand.Execute(vTransaction);
                vTransaction.Commit();
            }
            catch (Exception ex)
            {
                vTransaction.Rollback();
                throw new Exception("Erro ao atualizar um arquivo de upload", ex);
            }
        }

        /// <summary>
        /// Atualiza o status do Arquivo de upload
        /// </summary>
        public void ChangeStatus(string pSTATUS, Transaction pTransaction)
        {
            // Overload for callers that already hold a transaction. With one, the update joins it
            // and no commit or rollback happens here, leaving both to the caller. With null, a
            // private transaction is created and committed.
            bool vHaveTransaction = true;

            if (pTransaction == null)
            {
                vHaveTransaction = false;
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            }

            var vUpdateCommand = new UpdateCommand("PROVIDERUPLOAD");
            vUpdateCommand.Fields.Add("PUP_STATUS", pSTATUS);
            vUpdateCommand.Condition = @"WHERE PUP_ID = <<PUP_ID";
            vUpdateCommand.Conditions.Add("PUP_ID", PUP_ID);
            try
            {
                vUpdateCommand.Execute(pTransaction);

                if (!vHaveTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A rollback is attempted only for the private transaction, and only while its
                // connection is neither Broken nor Closed. The wrapped error is rethrown either
                // way.
                if (!vHaveTransaction && pTransaction.InternalTransaction.Connection.State != ConnectionState.Broken &&
                    pTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                    pTransaction.Rollback();
                throw new Exception("Erro ao atualizar um arquivo de upload", ex);
            }
        }

        /// <summary>
        /// Atualiza o erro de um arquivo de upload
        /// </summary>
        public void ChangeError(string pERROR)
        {
            // Writes only PUP_ERROR for this PUP_ID, in its own transaction. A status set just
            // before through ChangeStatus is therefore committed independently of this update.
            var vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            var vUpdateCommand = new UpdateCommand("PROVIDERUPLOAD");
            vUpdateCommand.Fields.Add("PUP_ERROR", pERROR);
            vUpdateCommand.Condition = @"WHERE PUP_ID = <<PUP_ID";
            vUpdateCommand.Conditions.Add("PUP_ID", PUP_ID);

            try
            {
                vUpdateCommand.Execute(vTransaction);
                vTransaction.Commit();
            }
            catch (Exception ex)
            {
                vTransaction.Rollback();
                throw new Exception("Erro ao atualizar o erro arquivo de upload", ex);
            }

        }

        #region Métodos auxiliares

        /// <summary>
        /// Constroi a classe através de variáveis pré definidas
        /// </summary>
        public void Build(decimal pPUP_ID,
                                 string pPUP_STATUS,
                                 string pPUP_REGUSER,
                                 DateTime pPUP_REGDATE,
                                 string pPUP_FILENAME,
                                 String pPUP_TP,
                                 decimal pPRV_ID,
                                 object pPUP_ERROR)
        {
            try
            {
                // Sets the properties, then passes the original arguments along with the base Row
                // to BuildRow.
                PUP_ID = pPUP_ID;
                PUP_STATUS = pPUP_STATUS;
                PUP_REGUSER = pPUP_REGUSER;
                PUP_REGDATE = pPUP_REGDATE;
                PUP_FILENAME = pPUP_FILENAME;
                PUP_TP = pPUP_TP;
                PRV_ID = pPRV_ID;
                // DBNull becomes an empty string, and any other value is stored through ToString.
                // A null argument throws NullReferenceException, which is wrapped below. BuildRow
                // receives the raw pPUP_ERROR, not this normalized text.
                PUP_ERROR = pPUP_ERROR == DBNull.Value ? "" : pPUP_ERROR.ToString();
                BuildRow(Row, pPUP_ID, pPUP_STATUS, pPUP_REGUSER, pPUP_REGDATE, pPUP_FILENAME, pPUP_TP, pPRV_ID, pPUP_ERROR);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir um arquivo de upload", ex);
            }

        }

        /// <summary>
        /// Returns every upload with status 'R', newest first, as a DataTable. It reads no instance
        /// state, so any instance can call it.
        /// </summary>
        public DataTable GetFilesProcessing()
        {
            try
            {
                var query = new SelectCommand(gQueryGetRowProcessing);
                return query.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Query or connection failures are rethrown with this message and the original as
                // InnerException.
                throw new Exception("Erro consultar arquivos em processamento.", ex);
            }
        }
         #endregion

        #endregion
    }
}
