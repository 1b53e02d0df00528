/*
 * Loads a bank deposit return file into two tables: DEPOSITRETURNFILESMT gets one header row per
 * file, and DEPOSITRETURNFILESDT gets one row per deposit line. The class can also rebuild itself
 * from a stored header row. Add parses the file with CNAB240File and checks, by file name without
 * its folder, that the file was not loaded before. It then writes the header and every line in one
 * transaction, which is committed only when the trailer count equals the parsed line count. The
 * full constructor and Build take stored values, set the properties and pass the same values to
 * BuildRow in column order.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe de arquivo de retorno dos depósitos.
    /// </summary>
    [Serializable]
    public sealed class DepositReturnFile : CYREVIA.Mercury.Library.Base.Object
    {
        #region Private Constants
        /// <summary>
        /// Lists every loaded file with its upload and process dates, status and user, newest
        /// upload first.
        /// </summary>
        public const string CONST_Deposit_Grid = 
                                        @"SELECT DRF_ID, DRF_FILENAME, DRF_UPLOADDATE,
                                               DRF_PROCESSDATE,DRF_STATUS,DRF_REGUSER
                                        FROM DEPOSITRETURNFILESMT ORDER BY DRF_UPLOADDATE DESC";

        private const string QUERY_Deposit_Grid =   @"SELECT DRF_ID, DRF_FILENAME, DRF_UPLOADDATE,
                                               DRF_PROCESSDATE,DRF_STATUS,DRF_REGUSER
                                        FROM DEPOSITRETURNFILESMT ORDER BY DRF_UPLOADDATE DESC";

        /// <summary>
        /// The &gt;&gt;DRF_FILENAME marker carries the same name as the field that Add adds to the
        /// command before it runs the count.
        /// </summary>
        private const string SELECT_COUNT_DEPOSITRETURNFILESMT = @"SELECT COUNT(*)FROM DEPOSITRETURNFILESMT WHERE DRF_FILENAME = >>DRF_FILENAME";
        #endregion
        #region Atributos
        private decimal _DRF_ID;
        private string _DRF_FILENAME;
        private DateTime _DRF_UPLOADDATE;
        private DateTime _DRF_BANKDATE;
        private DateTime _DRF_PROCESSDATE;
        private decimal _DRF_RECORDS;
        private string _DRF_MESSAGE;
        private string _DRF_STATUS;
        private string _DRF_REGUSER;
        /// <summary>
        /// Set only by the two-argument constructor; Add parses with CNAB240File whatever this
        /// holds.
        /// </summary>
        private FileLayout _FILELAYOUT;
        /// <summary>
        /// Parsed file kept from the last call to Add; its header, trailer and lines supply the
        /// values written there.
        /// </summary>
        private CNAB240File _cnab240;
        /// <summary>
        /// Backing field for ITEM, created on first read when nothing has been assigned.
        /// </summary>
        private DepositReturnFileItem _Item;

        #endregion

        #region Enumeradores
        /// <summary>
        /// Enum para retorno do status do arquivo.
        /// </summary>
        [Flags]
        public enum EnumFileStatus
        {
            /// <summary>
            /// U
            /// </summary>
            [Description("Aguardando processamento")]
            Waiting = 'U',
            /// <summary>
            /// A
            /// </summary>
            [Description("Arquivo processado")]
            Active = 'A',
            /// <summary>
            /// E
            /// </summary>
            [Description("Erro")]
            Error = 'E'
        }

        public enum FileLayout
        {
            /// <summary>
            /// The only layout value, matching the CNAB240File parser that Add uses.
            /// </summary>
            CNAB240
        }
        #endregion
        #region Construtor
        /// <summary>
        /// Contrutor básico da classe
        /// </summary>
        public DepositReturnFile() { }

        /// <summary>
        /// Prepares an upload: FILENAME may include a folder, because Add keeps only the name part
        /// when it checks for duplicates and stores the row.
        /// </summary>
        public DepositReturnFile(string pFileName, FileLayout pFilelayout)
        {
            FILENAME = pFileName;
            _FILELAYOUT = pFilelayout;
            UPLOADDATE = DateTime.Now;
        }

        /// <summary>
        /// Construtor da classe para retorno por data da carga.
        /// </summary>
        /// <param name="DRF_ID">ID.</param>
        /// <param name="DRF_FILENAME">Nome do arquivo.</param>
        /// <param name="DRF_UPLOADDATE">Data da carga.</param>
        /// <param name="DRF_BANKDATE">Data do banco.</param>
        /// <param name="DRF_PROCESSDATE">Data de processamento.</param>
        /// <param name="DRF_RECORDS">Registros.</param>
        /// <param name="DRF_MESSAGE">Mensagem.</param>
        /// <param name="DRF_STATUS">Status.</param>
        /// <param name="DRF_REGDATE">Data de registro</param>
        /// <param name="DRF_REGUSER">Usuario</param>
        public DepositReturnFile(decimal DRF_ID,
                        string DRF_FILENAME,
                        DateTime DRF_UPLOADDATE,
                        DateTime DRF_BANKDATE,
                        object DRF_PROCESSDATE,
                        decimal DRF_RECORDS,
                        object DRF_MESSAGE,
                        string DRF_STATUS,
                        DateTime DRF_REGDATE,
                        string DRF_REGUSER)
        {

            // A DBNull process date becomes null so that Build's null test skips its first
            // conversion.
            if (DRF_PROCESSDATE == System.DBNull.Value)
                DRF_PROCESSDATE = null;

            // DRF_MESSAGE is passed as text; a DBNull message becomes an empty string through
            // DBNull.ToString.
            Build(
                    DRF_ID,
                    DRF_FILENAME,
                    DRF_UPLOADDATE,
                    DRF_BANKDATE,
                    DRF_PROCESSDATE,
                    DRF_RECORDS,
                    DRF_MESSAGE.ToString(),
                    DRF_STATUS,
                    DRF_REGDATE,
                    DRF_REGUSER);
        }

        #endregion Construtor
        #region Propriedades
        /// <summary>
        /// ID do registro na tabela DEPOSITRETURNFILESMT.
        /// </summary>
        public decimal ID
        {
            get { return _DRF_ID; }
            set { _DRF_ID = value; }
        }

        /// <summary>
        /// Nome do arquivo.
        /// </summary>
        public string FILENAME
        {
            get { return _DRF_FILENAME; }
            set { _DRF_FILENAME = value; }
        }

        /// <summary>
        /// Data da carga.
        /// </summary>
        public DateTime UPLOADDATE
        {
            get { return _DRF_UPLOADDATE; }
            set { _DRF_UPLOADDATE = value; }
        }

        /// <summary>
        /// Filled by Add from the parsed file header, not from any argument.
        /// </summary>
        public DateTime BANKDATE
        {
            get { return _DRF_BANKDATE; }
            set { _DRF_BANKDATE = value; }
        }

        /// <summary>
        /// Data conclusão..
        /// </summary>
        public DateTime PROCESSDATE
        {
            get { return _DRF_PROCESSDATE; }
            set { _DRF_PROCESSDATE = value; }
        }

        /// <summary>
        /// Quantidade de registros do arquivo.
        /// </summary>
        public decimal RECORDS
        {
            get { return _DRF_RECORDS; }
            set { _DRF_RECORDS = value; }
        }

        /// <summary>
        /// Mensagem recebida por DEPOSITRETURNFILESMT.
        /// </summary>
        public string MESSAGE
        {
            get { return _DRF_MESSAGE; }
            set { _DRF_MESSAGE = value; }
        }

        /// <summary>
        /// Status como tupla de DEPOSITRETURNFILESMT.
        /// </summary>
        public string STATUS
        {
            get { return _DRF_STATUS; }
            set { _DRF_STATUS = value; }
        }

        public string REGUSER
        {
            get { return _DRF_REGUSER; }
            set { _DRF_REGUSER = value; }
        }

        /// <summary>
        /// ITEM is created lazily.
        /// </summary>
        public DepositReturnFileItem ITEM
        {
            get
            {
                if (_Item == null) {
                    // The item is built from FILENAME as it stands at the first read; changing
                    // FILENAME later does not replace an item already created.
                    _Item = new DepositReturnFileItem(FILENAME);
                }
                return _Item; 
            }
            set { _Item = value; }
        }
        #endregion
        #region Métodos Públicos
        public void Add()
        {
            ArrayList _Errors = new ArrayList();
            // Upload and registration dates are both reset to the current time, overriding any
            // value set by a constructor.
            UPLOADDATE = DateTime.Now;
            REGDATE = DateTime.Now;
            // Casting the enum to char gives its status letter, so a new file is stored as "U"
            // (waiting).
            STATUS = Convert.ToString((char)EnumFileStatus.Waiting);

            // Every query in Add runs inside this one transaction, so a failure at any step undoes
            // the header and all detail rows together.
            Transaction Transaction = new Transaction(DataBase.Instance.CreateDatabase());
            // The file is parsed before the try block, so the header bank date and trailer deposit
            // count are already set when the duplicate check starts.
            _cnab240 = new CNAB240File(FILENAME, CYREVIA.Mercury.Library.CNAB240File.GetTemplateName());
            BANKDATE = _cnab240.Header.DataBanco;
            RECORDS = (decimal)_cnab240.Trailer.QuantidadeDepositos;
            try
            {
                //Busca o nome do arquivo para teste se ja existe previamente na tabela DEPOSITRETURNFILESMT
                SelectCommand QuerySelect = new SelectCommand(SELECT_COUNT_DEPOSITRETURNFILESMT);
                QuerySelect.Fields.Add("DRF_FILENAME", FileNameStamp(FILENAME));
                // The duplicate check compares only the name part; for example, "in\ret001.txt"
                // and "old\ret001.txt" both count as "ret001.txt", so the second upload fails with
                // FILELOADED.
                int Records = Convert.ToInt32(QuerySelect.ReturnScalar(Transaction));

                if (Records == 0)
                {
                    // The header key comes from Max.NextValue for DRF_ID, read inside the same
                    // transaction; the detail rows reuse it as their link to this header.
                    ID = Max.NextValue("DEPOSITRETURNFILESMT", "DRF_ID", Transaction);

                    //Instancia o objeto para gravacao no banco de dados.
                    InsertCommand QueryInsert = new InsertCommand("DEPOSITRETURNFILESMT");
                    QueryInsert.Fields.Add("DRF_ID", ID);
                    QueryInsert.Fields.Add("DRF_FILENAME", FileNameStamp(FILENAME));
                    QueryInsert.Fields.Add("DRF_UPLOADDATE", UPLOADDATE);
                    QueryInsert.Fields.Add("DRF_BANKDATE", BANKDATE);
                    // The process date column starts out as an empty string.
                    QueryInsert.Fields.Add("DRF_PROCESSDATE", string.Empty);//Trabalho que é preenchido quando finalizado.
                    QueryInsert.Fields.Add("DRF_RECORDS", RECORDS);
                    QueryInsert.Fields.Add("DRF_MESSAGE", MESSAGE);
                    QueryInsert.Fields.Add("DRF_STATUS", STATUS);
                    QueryInsert.Fields.Add("DRF_REGDATE", REGDATE);
                    QueryInsert.Fields.Add("DRF_REGUSER", REGUSER);
                    QueryInsert.Execute(Transaction);

                    // The trailer's deposit count must equal the number of parsed lines. For
                    // example, a trailer of 10 with 9 lines throws "ODDLINECOUNT:10|9", and the
                    // header insert above is rolled back.
                    if (RECORDS == _cnab240.Lines.Count)
                    {
                        foreach (CNAB240File.CNAB240Line cnab240Line in _cnab240.Lines)
                        {
                            // Each line gets its own key from DEPOSITRETURNFILESDT, and that key
                            // is also written back onto the parsed line object.
                            cnab240Line.ID = Max.NextValue("DEPOSITRETURNFILESDT", "DFD_ID"
                                ,Transaction);

                            QueryInsert = new InsertCommand("DEPOSITRETURNFILESDT");
                            QueryInsert.Fields.Add("DRF_ID", ID);
                            QueryInsert.Fields.Add("DFD_ID", cnab240Line.ID);
                            // Detail rows start with the same waiting letter "U" as the header.
                            QueryInsert.Fields.Add("DFD_STATUS", "U");
                            QueryInsert.Fields.Add("DFD_REGDATE", DateTime.Now);
                            QueryInsert.Fields.Add("DFD_BANKAGENCY", cnab240Line.AgenciaCobradora);
                            QueryInsert.Fields.Add("DFD_IDENTIFIER", cnab240Line.Identificacao);
                            QueryInsert.Fields.Add("DFD_CASHVALUE", cnab240Line.ValorDinheiro);
                            QueryInsert.Fields.Add("DFD_PYODERVALUE", cnab240Line.ValorCheque);
                            QueryInsert.Fields.Add("DFD_TOTALVALUE", cnab240Line.ValorTotal);
                            // The unparsed text of the line is stored alongside the extracted
                            // agency, identifier and cash, cheque and total values.
                            QueryInsert.Fields.Add("DFD_SOURCE", cnab240Line.RawLine);
                            QueryInsert.Fields.Add("PRV_ID", cnab240Line.Provider);
                            QueryInsert.Execute(Transaction);
                        }

                        // Commit happens only after every detail row has been inserted.
                        Transaction.Commit();
                    }
                    else
                    {
                        throw new Exception(string.Format("ODDLINECOUNT:{0}|{1}", RECORDS, _cnab240.Lines.Count));
                    }

                }else
                {
                    throw new Exception("FILELOADED");
                }
            }
            catch (Exception ex)
            {
                // Rollback covers both the FILELOADED and the ODDLINECOUNT cases as well as any
                // database error.
                Transaction.Rollback();

                // Callers receive a new plain Exception that carries only the message text, such
                // as FILELOADED, so they must read the message to tell the cases apart.
                throw new Exception(ex.Message); ;
            }
        }

        private string FileNameStamp(string pFileName)
        {
            // FileInfo.Name returns the last path segment; for example, "C:\in\ret001.txt" gives
            // "ret001.txt".
            FileInfo FichClass = new FileInfo(pFileName);
            return FichClass.Name;
        }

        /// <summary>
        /// Build sets the properties from a stored row, including REGDATE, which is not declared in
        /// this class.
        /// </summary>
        public void Build(decimal DRF_ID,
                       string DRF_FILENAME, 
                       DateTime DRF_UPLOADDATE, 
                       DateTime DRF_BANKDATE,
                       object DRF_PROCESSDATE,
                       decimal DRF_RECORDS, 
                       string DRF_MESSAGE, 
                       string DRF_STATUS, 
                       DateTime DRF_REGDATE,
                       string DRF_REGUSER)
           
        {
            FILENAME = DRF_FILENAME;
            UPLOADDATE = DRF_UPLOADDATE;
            // A null process date skips this conversion.
            if (DRF_PROCESSDATE != null)
            {
                PROCESSDATE = Convert.ToDateTime(DRF_PROCESSDATE);
            }

            ID = DRF_ID;
            BANKDATE = DRF_BANKDATE;
            // This runs whether or not a date was given, and Convert.ToDateTime(null) yields
            // DateTime.MinValue, so a missing process date ends up as DateTime.MinValue.
            PROCESSDATE = Convert.ToDateTime(DRF_PROCESSDATE);
            RECORDS = DRF_RECORDS;
            MESSAGE = DRF_MESSAGE;

            STATUS = DRF_STATUS;
            REGDATE = DRF_REGDATE;
            REGUSER = DRF_REGUSER;

            // BuildRow receives the raw arguments in table column order, so a null process date
            // reaches Row as null rather than as the DateTime.MinValue held by PROCESSDATE.
            BuildRow(Row, new object[]{
                DRF_ID,
                DRF_FILENAME,
                DRF_UPLOADDATE,
                DRF_BANKDATE,
                DRF_PROCESSDATE,
                DRF_RECORDS,
                DRF_MESSAGE,
                DRF_STATUS,
                DRF_REGDATE, 
                DRF_REGUSER
            });




        }
        #endregion
        #region SelectType
        /// <summary>
        /// Identificadores das consultas de <c>DepositReturnFile</c>.
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// QUERY_Deposit_Grid
            /// </summary>
            Deposit_Grid
        }
        #endregion
    }
}
