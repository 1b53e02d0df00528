/*
 * Loads bank return files into a master table (RETURNFILESMT) and one detail row per parsed line
 * (RETURNFILESDT). Later, it settles the scheduled payments and orders those lines refer to. Add
 * reads the first line's length to pick the layout, template and bank id, then hands off to
 * LoadFileCNAB240 or LoadFileCNAB400. Each of those rejects a file name already stored, then
 * writes the master and every detail with status 'W' inside one transaction. ProcessReturnFile
 * walks every master not yet 'A' and every pending detail, re-parsing each stored line with
 * CNAB400File and posting account and order changes in one transaction. The instance fields
 * FILENAME and SEQNBR are shared by all these steps and are overwritten by the loaders and by
 * ProcessReturnFile.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Configuration;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.IO;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One return file header row. REGDATE, Row, ReflectRow and BuildRow are not declared here and
    /// come from the base Object class. The same instance is reused by ProcessReturnFile as a
    /// cursor over every pending file.
    /// </summary>
    [Serializable()]
    public sealed class ReturnFileBank : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constants
        /// <summary>
        /// Callers format {0} with extra filter text. The WHERE 1=1 lets every appended clause
        /// start with AND, and an empty string returns all rows. Besides the header columns it also
        /// returns the success, error and inconsistency amounts and quantities. Rows come newest
        /// upload first.
        /// </summary>
        public const String CONST_Get_Info = @"SELECT RFM_FILENAME, 
                                                      RFM_SEQNBR,
                                                      RFM_UPLOADDATE, 
                                                      RFM_PROCESSDATE,
                                                      RFM_STATUSFILE,
                                                      RFM_STATUS, 
                                                      RFM_REGDATE, 
                                                      RFM_REGUSER,
                                                      BK_ID,
                                                      RFM_SUCCESSAMNT, 
                                                      RFM_ERRORAMNT,       
                                                      RFM_SUCCESSQTY,  
                                                      RFM_ERRORQTY,    
                                                      RFM_INCONSISTAMNT,
                                                      RFM_INCONSISTQTY
                                                 FROM RETURNFILESMT 
                                                WHERE 1=1
                                                      {0}
                                                ORDER BY RFM_UPLOADDATE DESC";

        /// <summary>
        /// Same header columns as CONST_Get_Info, without the amount and quantity totals and
        /// without a filter slot, newest upload first.
        /// </summary>
        private const String QUERY_Get_Info = @"SELECT RFM_FILENAME, RFM_SEQNBR, RFM_UPLOADDATE, 
				                                        RFM_PROCESSDATE, RFM_STATUSFILE, RFM_STATUS, 
					                                    RFM_REGDATE, RFM_REGUSER, BK_ID
					                            FROM RETURNFILESMT 
                                                ORDER BY RFM_UPLOADDATE DESC";

        /// <summary>
        /// Key lookup used by the (filename, sequence) constructor. The &gt;&gt;RFM_FILENAME and
        /// &gt;&gt;RFM_SEQNBR placeholders take the values added to LCommand.Fields under the same
        /// names.
        /// </summary>
        private const String QUERYCONSTRUCTOR = @"SELECT RFM_FILENAME, RFM_SEQNBR, RFM_UPLOADDATE,
				                                    RFM_PROCESSDATE, RFM_STATUSFILE, RFM_STATUS,
					                                RFM_REGDATE, RFM_REGUSER, BK_ID
                                                    FROM RETURNFILESMT WHERE RFM_FILENAME = >>RFM_FILENAME AND RFM_SEQNBR = >>RFM_SEQNBR";

        /// <summary>
        /// Counts headers by file name only, across all sequence numbers. The loaders treat any
        /// count above zero as "already loaded".
        /// </summary>
        private const String QUERYRETURNFILEBANKACCOUNT = @"SELECT COUNT(*)FROM RETURNFILESMT WHERE RFM_FILENAME = >>RFM_FILENAME";

        /// <summary>
        /// Every header whose file status is not 'A' is returned, so 'W', 'E' and the other
        /// statuses are all picked up for processing.
        /// </summary>
        private const String QUERYPROCESSRETURNFILE = @"SELECT RFM_FILENAME, RFM_SEQNBR, RFM_STATUSFILE, BK_ID FROM RETURNFILESMT WHERE RFM_STATUSFILE <> 'A'";

        /// <summary>
        /// Detail lines of one header that are not yet 'A'; lines previously marked 'E' match as
        /// well.
        /// </summary>
        private const String QUERYPROCESSRETURNFILEITEM = @"SELECT RFD_ID, RFD_NN, RFD_LINE FROM RETURNFILESDT WHERE RFM_FILENAME = >>RFM_FILENAME AND RFM_SEQNBR = >>RFM_SEQNBR AND RFD_STATUS <> 'A'";


        /// <summary>
        /// Matches a return line to its scheduled payment by "nosso número" and bank. SP_TYPE in
        /// the result chooses the branch taken in ProcessReturnFile.
        /// </summary>
        private const String QUERYSP = @"SELECT PRV_ID, SP_ROMTRANID, SP_VALORBOLETO,SP_TYPE,COM_ID FROM SCHEDULEDPAYMENTS WHERE SP_NN = >>SP_NN AND BK_ID = >>BK_ID";

        /// <summary>
        /// Scalar value of the active ('A') scheduled payment for a provider and transaction. It is
        /// added into the expected total before comparing with the paid amount.
        /// </summary>
        private const String QUERYVALUE = @"SELECT SP_VALORBOLETO FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_STATUS = 'A'"; 
        

        /// <summary>
        /// Same query text as QUERYVALUE.
        /// </summary>
        private const String QUERYVALUE2 = @"SELECT SP_VALORBOLETO FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_STATUS = 'A'"; 

        #endregion

        #region Fields

        /// <summary>
        /// As passed to Add this is a path that FileReader opens. The database only stores its
        /// bare, upper-cased name (see FileNameStamp), and ProcessReturnFile overwrites it with
        /// that stored name.
        /// </summary>
        private string _FILENAME;
        /// <summary>
        /// Filled from the RFM_ID sequence by the loaders, through Convert.ToInt32, so only whole
        /// numbers are ever assigned there.
        /// </summary>
        private decimal _SEQNBR;
        private DateTime _UPLOADDATE;
        private DateTime _PROCESSDATE;
        /// <summary>
        /// Mirrors RFM_STATUSFILE. The loaders write the literal 'W' to the database instead of
        /// reading this field.
        /// </summary>
        private EnumFileStatus _STATUSFILE;
        private string _STATUS;
        private string _REGUSER;
        /// <summary>
        /// Null is allowed through Build. When the stored column is null, ProcessReturnFile falls
        /// back to the BANCOBOLETOS setting.
        /// </summary>
        private decimal? _BK_ID;
        /// <summary>
        /// Set by the (name, layout) constructor and by Add for 150-character files only. Add picks
        /// the loader from the line length, not from this value.
        /// </summary>
        private FileLayout _FILELAYOUT;

        /// <summary>
        /// The parsers are kept on the instance after loading; only the matching one is assigned by
        /// a given load.
        /// </summary>
        private CNAB400File _cnab400;
        private CNAB240ReturnFile _cnab240;


        #region Composicao (Nao Construtor)
		/// <summary>
		/// Cached detail composition, created on first read of ITEM.
		/// </summary>
		private ReturnFileBankItem _Item;
        #endregion
        
        #endregion

        public enum SelectType { Get_Info };
        /// <summary>
        /// Each member's value is the character code stored in RFM_STATUSFILE. Build converts the
        /// one-character column with Convert.ToChar and casts it to this enum, and Add casts 'W'
        /// directly.
        /// </summary>
        [FlagsAttribute]
        public enum EnumFileStatus
        {
            [Description("Aguardando processamento")]
            Waiting = 'W',
            [Description("Arquivo processado")]
            Active = 'A',
            [Description("Processado com erro")]
            Error = 'E',
            [Description("Processado com inconsistência")]
            ProcessedWithSomeErrors = 'P',
            [Description("Rejeitado pelo banco")]
            Rejected = 'T',
            [Description("Confimação de recebimento do banco")]
            Received = 'R',
            [Description("Cancelado pelo banco")]
            Canceled = 'C'
        }

        /// <summary>
        /// Numeric values are fixed at 0, 1 and 3.
        /// </summary>
        public enum FileLayout
        {
            CNAB400 = 0,
            CNAB240 = 1,
            ARRECADACAO = 3
        }

        #region Builder

        public ReturnFileBank()
        {

        }

        /// <summary>
        /// Reads one header by its key on a fresh database connection. ReflectRow then copies the
        /// row's columns onto this instance.
        /// </summary>
        public ReturnFileBank(String pRFM_FILENAME, decimal pRFM_SEQNBR)
        {
            SelectCommand LCommand = new SelectCommand(QUERYCONSTRUCTOR);
            LCommand.Fields.Add("RFM_FILENAME", pRFM_FILENAME);
            LCommand.Fields.Add("RFM_SEQNBR", pRFM_SEQNBR);

            DataRow LRow = LCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(LRow);
        }

        /// <summary>
        /// Prepares a new upload for Add; the upload time set here is replaced again when Add runs.
        /// </summary>
        public ReturnFileBank(String pFileName, FileLayout pFilelayout)
        {
            _FILENAME = pFileName;
            _FILELAYOUT = pFilelayout;
            _UPLOADDATE = DateTime.Now;
        }
        /// <summary>
        /// All column values are routed through Build so that the properties and the base Row are
        /// filled the same way.
        /// </summary>
        public ReturnFileBank(String pRFM_FILENAME, decimal pRFM_SEQNBR, DateTime pRFM_UPLOADDATE, object pRFM_PROCESSDATE, String pRFM_STATUSFILE, String pRFM_STATUS, DateTime pRFM_REGDATE, String pRFM_REGUSER, decimal? pBK_ID)
        {
            this.Build(pRFM_FILENAME, pRFM_SEQNBR, pRFM_UPLOADDATE, pRFM_PROCESSDATE, pRFM_STATUSFILE, pRFM_STATUS, pRFM_REGDATE, pRFM_REGUSER, pBK_ID);
        }
        #endregion

        #region Properties

        public string FILENAME
        {
            get { return this._FILENAME; }
            set { this._FILENAME = value; }
        }

        public decimal SEQNBR
        {
            get { return this._SEQNBR; }
            set { this._SEQNBR = value; }
        }

        public DateTime UPLOADDATE
        {
            get { return this._UPLOADDATE; }
            set { this._UPLOADDATE = value; }
        }

        public DateTime PROCESSDATE
        {
            get { return this._PROCESSDATE; }
            set { this._PROCESSDATE = value; }
        }

        public EnumFileStatus STATUSFILE
        {
            get { return this._STATUSFILE; }
            set { this._STATUSFILE = value; }
        }

        public string STATUS
        {
            get { return this._STATUS; }
            set { this._STATUS = value; }
        }

        public string REGUSER
        {
            get { return this._REGUSER; }
            set { this._REGUSER = value; }
        }

        public FileLayout FILELAYOUT
        {
            get { return this._FILELAYOUT; }
            set { this._FILELAYOUT = value; }
        }
        
        public decimal? BK_ID
        {
            get { return this._BK_ID; }
            set { this._BK_ID = value; }
        }
        
        #endregion

        #region Compositions

        /// <summary>
        /// On first read the items are loaded for the current FILENAME and SEQNBR. Later changes to
        /// those two properties do not refresh the cached object unless the setter replaces it.
        /// </summary>
        public ReturnFileBankItem ITEM
        {
            get
            {
                if (_Item == null)
                {
                    _Item = new ReturnFileBankItem(FILENAME, SEQNBR);
                }

                return _Item;
            }
            set
            {
                _Item = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the fixed registering user "VTWEB" and lets the parsers use their default layout
        /// location.
        /// </summary>
        public void Add()
        {
            Add("VTWEB", null);
        }

        /// <summary>
        /// The first line's length picks the branch. 240 characters means CNAB240 with the bank id
        /// in the first three characters and template "&lt;bank&gt;.xml". 150 characters means the
        /// collection layout, read by CNAB400File with the bank id at index 42 and template
        /// "&lt;bank&gt;_Arrecadacao.xml". Any other length means CNAB400 with the bank id at index
        /// 76. Example: a 240-character first line starting "123" gives BK_ID 123 and template
        /// "123.xml".
        /// </summary>
        public void Add(string pReguser, string pPathLayout)
        {
            try
            {
                string lBk_id;
                FileReader LFile;
                ArrayList LReturnFiles = new ArrayList();

                // The audit fields are set before loading because the insert in the loader reads
                // them from this instance.
                _UPLOADDATE = DateTime.Now;
                REGDATE = DateTime.Now;
                // Casting the char 'W' yields EnumFileStatus.Waiting.
                STATUSFILE = (EnumFileStatus)'W';
                STATUS = "A";
                REGUSER = pReguser;

                // The file must have at least one line, since Lines[0] is read right away.
                LFile = new FileReader(FILENAME);

                string line = LFile.Lines[0].ToString();

                if (line.Length == 240)
                {
                    // Convert.ToInt32 throws a FormatException when the three characters are not
                    // digits, so the load stops before any database work.
                    lBk_id = LFile.Lines[0].ToString().Substring(0, 3);
                    BK_ID = Convert.ToInt32(lBk_id);

                    if (String.IsNullOrEmpty(pPathLayout))
                    {
                        LoadFileCNAB240(FILENAME, lBk_id + ".xml");
                    }
                    else
                    {
                        LoadFileCNAB240(FILENAME, lBk_id + ".xml", pPathLayout);
                    }

                }
                else if (line.Length == 150)
                {
                    lBk_id = LFile.Lines[0].ToString().Substring(42, 3);
                    BK_ID = Convert.ToInt32(lBk_id);
                    // This is the only branch that records a layout; the other two leave
                    // FILELAYOUT at whatever it held.
                    FILELAYOUT = FileLayout.ARRECADACAO;

                    if (String.IsNullOrEmpty(pPathLayout))
                    {
                        LoadFileCNAB400(FILENAME, lBk_id + "_Arrecadacao.xml");
                    }
                    else
                    {
                        LoadFileCNAB400(FILENAME, lBk_id + "_Arrecadacao.xml", pPathLayout);
                    }
                }
                else
                {
                    // Starts empty so that the interchange branch can leave it unset.
                    lBk_id = string.Empty;

                    // In interchange mode the bank id is not read from the file. Only a first
                    // '|'-separated part of CHANGEBANKCOD equal to "600" sets it to 237. For any
                    // other value lBk_id stays empty, BK_ID keeps its previous value, and the
                    // template name becomes ".xml".
                    if(SystemParameters.BILLORDERFILEFORMAT == "INTERCHANGE" && !string.IsNullOrEmpty(SystemParameters.CHANGEBANKCOD))
                    {
                        string configChangeBankCod = SystemParameters.CHANGEBANKCOD; 
                        string[] changeBankCodSplit = configChangeBankCod.Split('|');
                        string newBankCod = string.Empty;

                        newBankCod = changeBankCodSplit[0];

                        if(newBankCod == "600")
                        {
                            lBk_id = "237";
                            BK_ID = Convert.ToInt32(lBk_id);
                        }
                    }
                    else
                    { 
                        // Characters at indexes 76 to 78 of the first line hold the bank id in
                        // this layout.
                        lBk_id = LFile.Lines[0].ToString().Substring(76, 3);
                        BK_ID = Convert.ToInt32(lBk_id);
                    }
                    
                    if (String.IsNullOrEmpty(pPathLayout))
                    {
                        LoadFileCNAB400(FILENAME, lBk_id + ".xml");
                    }
                    else
                    {
                        LoadFileCNAB400(FILENAME, lBk_id + ".xml", pPathLayout);
                    }
                }

            }

            catch (ProcessReturnFileException)
            {
                // The exception is rethrown with its original stack, so the loader's line-position
                // exception reaches the caller unchanged.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
         


        /// <summary>
        /// A null layout path makes the three-argument overload use the parser constructor without
        /// a path.
        /// </summary>
        public void LoadFileCNAB240(String pFileName, String pTemplate)
        {
            this.LoadFileCNAB240(pFileName, pTemplate, null);
        }
        /// <summary>
        /// The parser is built before the try block, so errors while reading the file skip the
        /// rollback handlers below. Inside the try, the header and all details are written on
        /// LTransaction and committed only after the last line. Any failure rolls the whole file
        /// back.
        /// </summary>
        public void LoadFileCNAB240(String pFileName, String pTemplate, string pPathLayout)
        {
            Transaction LTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            if (String.IsNullOrEmpty(pPathLayout))
            {
                _cnab240 = new CNAB240ReturnFile(pFileName, pTemplate);
            }
            else
            {
                _cnab240 = new CNAB240ReturnFile(pFileName, pTemplate, pPathLayout);
            }
            try
            {
                // A new sequence value is taken before the duplicate check, so a rejected
                // duplicate still consumes one value.
                this._SEQNBR = Convert.ToInt32(DataBase.Sequence.NextValue("RFM_ID"));

                SelectCommand LCommand = new SelectCommand(QUERYRETURNFILEBANKACCOUNT);

                // The duplicate key is the bare upper-cased file name. For example
                // "C:\in\ret01.txt" and "D:\old\RET01.TXT" both become "RET01.TXT" and count as
                // the same file.
                LCommand.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);

                // The count runs on its own connection, not on LTransaction.
                int LCount = Convert.ToInt32(LCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (LCount == 0)
                {
                    InsertCommand LInsertCommand = new InsertCommand("RETURNFILESMT");

                    LInsertCommand.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);
                    LInsertCommand.Fields.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                    LInsertCommand.Fields.Add("RFM_UPLOADDATE", UPLOADDATE, ItemType.Date);
                    // Every newly loaded header starts waiting for ProcessReturnFile, which
                    // selects all headers not yet 'A'.
                    LInsertCommand.Fields.Add("RFM_STATUSFILE", 'W', ItemType.String);
                    LInsertCommand.Fields.Add("RFM_STATUS", STATUS, ItemType.String);
                    LInsertCommand.Fields.Add("RFM_REGDATE", REGDATE, ItemType.Date);
                    LInsertCommand.Fields.Add("RFM_REGUSER", REGUSER, ItemType.String);
                    // BK_ID is the value Add parsed from the first line, added without an explicit
                    // item type.
                    LInsertCommand.Fields.Add("BK_ID", BK_ID);

                    LInsertCommand.Execute(LTransaction);

                    // The counter starts at 1 and is incremented before each line, so the first
                    // parsed line reports 2. Example: a failure on the third parsed line reports
                    // 4. It only labels the exception; RFD_ID comes from the parser.
                    int lsequencial = 1;

                    foreach (CNAB240ReturnFile.CNAB240Line lLines in _cnab240.Lines)
                    {
                        lsequencial++;

                        try
                        {
                            InsertCommand LInsertCommandItem = new InsertCommand("RETURNFILESDT");

                            LInsertCommandItem.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);
                            LInsertCommandItem.Fields.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                            // The detail key is the parser's own Sequencial, not lsequencial.
                            LInsertCommandItem.Fields.Add("RFD_ID", Convert.ToDecimal(lLines.Sequencial), ItemType.Number);
                            LInsertCommandItem.Fields.Add("RFD_NN", lLines.NossoNumero, ItemType.String);
                            LInsertCommandItem.Fields.Add("RFD_LINE", lLines.RawLine, ItemType.String);
                            // Stores the SHA-1 hex of the raw line next to the line itself.
                            LInsertCommandItem.Fields.Add("RFD_LINEHASH", GenerateHash(lLines.RawLine), ItemType.String);
                            LInsertCommandItem.Fields.Add("RFD_STATUS", 'W', ItemType.String);

                            LInsertCommandItem.Execute(LTransaction);
                        }

                        catch (Exception ex)
                        {
                            // Wraps any insert error with the line counter, so the catch below
                            // rolls back and the caller learns which line failed.
                            throw new ProcessReturnFileException(ex, lsequencial);

                        }
                    }
                    // Reached only when every detail insert succeeded, so a header is never
                    // committed without its lines.
                    LTransaction.Commit();
                }
                else
                {
                    // Rollback is attempted only while the connection exists and is neither broken
                    // nor closed. The "FILELOADED" message is what the caller sees for a
                    // duplicate.
                    if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                    {
                        LTransaction.Rollback();
                    }

                    throw new Exception("FILELOADED");
                }
            }
            catch (ProcessReturnFileException ex)
            {
                // Same connection guard as in the duplicate branch, so a dead connection does not
                // raise a second error from Rollback.
                if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                {
                    LTransaction.Rollback();
                }

                throw ex;
            }
            catch (Exception ex)
            {
                // Any other error, including "FILELOADED" thrown above, lands here and is rolled
                // back under the same guard.
                if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                {
                    LTransaction.Rollback();
                }

                throw ex;
            }
        }

        /// <summary>
        /// A null layout path makes the three-argument overload use the parser constructor without
        /// a path.
        /// </summary>
        public void LoadFileCNAB400(String pFileName, String pTemplate)
        {
            this.LoadFileCNAB400(pFileName, pTemplate, null);
        }

        /// <summary>
        /// Same flow as the CNAB240 loader, with CNAB400File as the parser. Add uses it for both
        /// 400-style and 150-character collection files. The parser is built before the try, and
        /// the header plus all details are written on one transaction that is committed only after
        /// the last detail.
        /// </summary>
        public void LoadFileCNAB400(String pFileName, String pTemplate, string pPathLayout)
        {
            Transaction LTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            if (String.IsNullOrEmpty(pPathLayout))
            {
                _cnab400 = new CNAB400File(pFileName, pTemplate);
            }
            else
            {
                _cnab400 = new CNAB400File(pFileName, pTemplate, pPathLayout);
            }
            try
            {
                // The sequence value is taken before the duplicate check, as in the CNAB240
                // loader.
                this._SEQNBR = Convert.ToInt32(DataBase.Sequence.NextValue("RFM_ID"));

                SelectCommand LCommand = new SelectCommand(QUERYRETURNFILEBANKACCOUNT);

                // Duplicate detection compares only the bare upper-cased file name, ignoring
                // directory and case.
                LCommand.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);

                int LCount = Convert.ToInt32(LCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (LCount == 0)
                {
                    InsertCommand LInsertCommand = new InsertCommand("RETURNFILESMT");

                    LInsertCommand.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);
                    LInsertCommand.Fields.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                    LInsertCommand.Fields.Add("RFM_UPLOADDATE", UPLOADDATE, ItemType.Date);
                    LInsertCommand.Fields.Add("RFM_STATUSFILE", 'W', ItemType.String);
                    LInsertCommand.Fields.Add("RFM_STATUS", STATUS, ItemType.String);
                    LInsertCommand.Fields.Add("RFM_REGDATE", REGDATE, ItemType.Date);
                    LInsertCommand.Fields.Add("RFM_REGUSER", REGUSER, ItemType.String);
                    LInsertCommand.Fields.Add("BK_ID", BK_ID);

                    LInsertCommand.Execute(LTransaction);

                    // Counts from 2 for the first line and is used only in the wrapped exception.
                    int lsequencial = 1;

                    foreach (CNAB400File.CNAB400Line lLines in _cnab400.Lines)
                    {
                        lsequencial++;

                        try
                        {
                            InsertCommand LInsertCommandItem = new InsertCommand("RETURNFILESDT");

                            LInsertCommandItem.Fields.Add("RFM_FILENAME", FileNameStamp(FILENAME).ToUpper(), ItemType.String);
                            LInsertCommandItem.Fields.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                            LInsertCommandItem.Fields.Add("RFD_ID", Convert.ToDecimal(lLines.Sequencial), ItemType.Number);
                            LInsertCommandItem.Fields.Add("RFD_NN", lLines.NossoNumero, ItemType.String);
                            LInsertCommandItem.Fields.Add("RFD_LINE", lLines.RawLine, ItemType.String);
                            LInsertCommandItem.Fields.Add("RFD_LINEHASH", GenerateHash(lLines.RawLine), ItemType.String);
                            LInsertCommandItem.Fields.Add("RFD_STATUS", 'W', ItemType.String);

                            LInsertCommandItem.Execute(LTransaction);
                        }

                        catch (Exception ex)
                        {
                            // The wrapped exception carries the counter and is rolled back by the
                            // handler below.
                            throw new ProcessReturnFileException(ex, lsequencial);

                        }
                    }
                    // Commits header and details together after the last line.
                    LTransaction.Commit();
                }
                else
                {
                    if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                    {
                        LTransaction.Rollback();
                    }

                    // Callers receive this message when the file name is already stored.
                    throw new Exception("FILELOADED");
                }
            }
            catch (ProcessReturnFileException ex)
            {
                if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                {
                    LTransaction.Rollback();
                }

                throw ex;
            }
            catch (Exception ex)
            {
                if (LTransaction.InternalTransaction.Connection != null && LTransaction.InternalTransaction.Connection.State != ConnectionState.Broken && LTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                {
                    LTransaction.Rollback();
                }

                throw ex;
            }
        }

        /// <summary>
        /// Converts the text to ASCII bytes, where each non-ASCII character becomes '?', then
        /// hashes them with SHA-1. BitConverter's "AA-BB-..." form with dashes removed gives 40
        /// uppercase hex characters. Example: "abc" gives A9993E364706816ABA3E25717850C26C9CD0D89D.
        /// A null value makes GetBytes throw.
        /// </summary>
        public static string GenerateHash(String pValue)
        {
            byte[] bytes = new byte[400];
            bytes = System.Text.Encoding.ASCII.GetBytes(pValue);

            byte[] array_db_hashbytes;
            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            array_db_hashbytes = sha1.ComputeHash(bytes);
            return BitConverter.ToString(array_db_hashbytes).Replace("-", "");
        }

        /// <summary>
        /// FileInfo.Name drops the directory part. Example: "C:\in\ret01.txt" gives "ret01.txt",
        /// which callers then upper-case.
        /// </summary>
        private String FileNameStamp(String pFileName)
        {
            FileInfo Lfn = new FileInfo(pFileName);

            return Lfn.Name;
        }

        /// <summary>
        /// PROCESSDATE is assigned only when the column is not DBNull; otherwise it keeps
        /// DateTime's default value. The status string must be exactly one character for
        /// Convert.ToChar. The eight values passed to BuildRow do not include BK_ID.
        /// </summary>
        public void Build(String pRFM_FILENAME, decimal pRFM_SEQNBR, DateTime pRFM_UPLOADDATE, object pRFM_PROCESSDATE, String pRFM_STATUSFILE, String pRFM_STATUS, DateTime pRFM_REGDATE, String pRFM_REGUSER, decimal? pBK_ID)
        {
            this.FILENAME = pRFM_FILENAME;
            this.SEQNBR = pRFM_SEQNBR;
            this.UPLOADDATE = pRFM_UPLOADDATE;
            this.BK_ID = pBK_ID;
            
            if (!(pRFM_PROCESSDATE == System.DBNull.Value))
            {
                this.PROCESSDATE = Convert.ToDateTime(pRFM_PROCESSDATE);
            }

            this.STATUSFILE = (EnumFileStatus)Convert.ToChar(pRFM_STATUSFILE);
            this.STATUS = pRFM_STATUS;
            this.REGDATE = pRFM_REGDATE;
            this.REGUSER = pRFM_REGUSER;

            this.BuildRow(this.Row, new object[] { pRFM_FILENAME, pRFM_SEQNBR, pRFM_UPLOADDATE, pRFM_PROCESSDATE, pRFM_STATUSFILE, pRFM_STATUS, pRFM_REGDATE, pRFM_REGUSER });
        }

        
        /// <summary>
        /// Processes every pending header and each of its pending lines in one transaction. Each
        /// pending line is parsed with CNAB400File, matched to SCHEDULEDPAYMENTS, and then handled
        /// by SP_TYPE: card orders for 1, recharge orders for 2, and recharge orders with a status
        /// guard for the rest. The header is then marked 'A'. One commit covers everything, and any
        /// error rolls back all headers processed in the run. After the commit, an optional release
        /// pass creates users and sets orders to PayRelease.
        /// </summary>
        public void ProcessReturnFile()
        {
            CultureInfo cinfo = CultureInfo.CreateSpecificCulture("pt-BR");

            Transaction LTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            List<Order> ListOrderProcessBilletRelease = new List<Order>();

            // Stays "0" when the setting cannot be read, which turns off both the collection of
            // orders and the release pass.
            string processBilletRelease = "0";
            try
            {
                processBilletRelease = Settings.ReturnSPValue("BILLETRELEASESORDER");
            }
            catch{ }


            try
            {
                // Only the instance value; each header row gets its own DateTime.Now below.
                PROCESSDATE = System.DateTime.Now;

                SelectCommand LCommand = new SelectCommand(QUERYPROCESSRETURNFILE);

                // The header list is read on its own connection, outside LTransaction.
                DataTable LProcessReturnFileDT = LCommand.ReturnData(DataBase.Instance.CreateDatabase());

                for (int i = 0; i <= LProcessReturnFileDT.Rows.Count - 1; i++)
                {
                    DataRow LRFMDR = LProcessReturnFileDT.Rows[i];

                    // The stored name is the bare upper-cased file name, and it becomes FILENAME
                    // for the CNAB400File built below.
                    this.FILENAME = LRFMDR[0].ToString();
                    this.SEQNBR = Convert.ToInt32(LRFMDR["RFM_SEQNBR"]);

                    SelectCommand LCommandItem = new SelectCommand(QUERYPROCESSRETURNFILEITEM);
                    LCommandItem.Fields.Add("RFM_FILENAME", FILENAME, ItemType.String);
                    LCommandItem.Fields.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);

                    DataTable LProcessReturnItemFileDT = LCommandItem.ReturnData(DataBase.Instance.CreateDatabase());

                    for (int l = 0; l <= LProcessReturnItemFileDT.Rows.Count - 1; l++)
                    {
                        DataRow LRFDDR = LProcessReturnItemFileDT.Rows[l];

                        // Convert.ToDecimal throws when the stored "nosso número" is not numeric,
                        // which aborts and rolls back the whole run.
                        int ID = Convert.ToInt32(LRFDDR["RFD_ID"]);
                        decimal NN = Convert.ToDecimal(LRFDDR["RFD_NN"]);
                        string LINE = LRFDDR["RFD_LINE"].ToString();

                        CNAB400File lfile;
                        // This local hides the BK_ID property within the loop body.
                        Decimal BK_ID;

                        // With a stored bank id, the template is "<bank>.xml". Without one, the
                        // parser's default template name is used, and the bank id comes from the
                        // BANCOBOLETOS setting for "VTWEB".
                        if (LRFMDR["BK_ID"] != null && LRFMDR["BK_ID"] != System.DBNull.Value)
                        {
                            lfile = new CNAB400File(FILENAME, Convert.ToString(LRFMDR["BK_ID"]) + ".xml");
                            BK_ID = System.Convert.ToDecimal(LRFMDR["BK_ID"]);
                        }
                        else
                        {
                            lfile = new CNAB400File(FILENAME, CNAB400File.GetTemplateName());
                            BK_ID = System.Convert.ToDecimal(Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB"));
                        }

                        // Re-parses the single stored raw line with the template chosen above.
                        CNAB400File.CNAB400Line lFile = new CNAB400File.CNAB400Line(LINE, lfile);

                        // Lines whose occurrence code is not in the template's valid list are left
                        // untouched, so they keep their non-'A' status.
                        if (lfile.ValidOccurrences.Contains(lFile.CodigoOcorrencia))
                        {
                            SelectCommand LCMDSP = new SelectCommand(QUERYSP);
                            LCMDSP.Fields.Add("SP_NN", lFile.NossoNumero, ItemType.String);
                            LCMDSP.Fields.Add("BK_ID", BK_ID, ItemType.Number);
                             

                            // A "nosso número" with no scheduled payment for this bank leaves no
                            // row to read; the line is then marked 'E' and skipped.
                            DataRow LDR_SP = LCMDSP.ReturnDataRow(LTransaction);

                            // Otherwise the line is marked 'A' before the payment type is known.
                            // Later branches may overwrite this with 'A' or 'E'.
                            UpdateCommand LUpdateCommand = new UpdateCommand("RETURNFILESDT");
                            LUpdateCommand.Fields.Add("RFD_STATUS", LDR_SP == null ? "E" : "A", ItemType.String);
                            LUpdateCommand.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                            LUpdateCommand.Conditions.Add("RFM_FILENAME", FILENAME, ItemType.String);
                            LUpdateCommand.Conditions.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                            LUpdateCommand.Conditions.Add("RFD_ID", ID, ItemType.Number);
                            LUpdateCommand.Execute(LTransaction);

                            if (LDR_SP == null)
                                continue;

                            // Card order payment: marks the card order paid, then credits and
                            // debits the provider account with the paid amount times 100. Example:
                            // ValorPago 12.34 posts 1234.
                            if (LDR_SP["SP_TYPE"].ToString() == "1")
                            {
                                decimal LPRVID = Convert.ToDecimal(LDR_SP["PRV_ID"]);
                                decimal LCOM_ID = Convert.ToDecimal(LDR_SP["COM_ID"]);
                                decimal LVLBOLETO = Convert.ToDecimal(LDR_SP["SP_VALORBOLETO"]);

                                // The card order is loaded and paid by its own call, without
                                // LTransaction being passed in.
                                CardOrdermt lcardOrderMT = new CardOrdermt(LCOM_ID);
                                lcardOrderMT.Pay();

                                RechargeProviderAccountMt lAccount = new RechargeProviderAccountMt(LPRVID, LTransaction);
                                lAccount.Credit(LTransaction, lFile.ValorPago * 100, "FILE_BANK", 4, 2, "RETORNO BANCÁRIO-REF PED.CARTÃO " + LCOM_ID, 0);
                                lAccount.Debit(LTransaction, lFile.ValorPago * 100, "FILE_BANK", 4, 2, lFile.NossoNumero.ToString(), LCOM_ID, false, null);


                            }
                            else if (LDR_SP["SP_TYPE"].ToString() == "2")
                            {
                                // Recharge order payment: the order is loaded with the next
                                // sequence number for this provider and transaction.
                                decimal LPRVID = Convert.ToDecimal(LDR_SP["PRV_ID"]);
                                decimal LTRANID = Convert.ToDecimal(LDR_SP["SP_ROMTRANID"]);
                                decimal LCOM_ID = Convert.ToDecimal(LDR_SP["COM_ID"]);
                                decimal LVLBOLETO = Convert.ToDecimal(LDR_SP["SP_VALORBOLETO"]);

                                CardOrdermt lcardOrderMT = new CardOrdermt(LCOM_ID);

                                List<DBItem> lfields = new List<DBItem>();
                                lfields.Add(new DBItem("PRV_ID", LPRVID, ItemType.Number));
                                lfields.Add(new DBItem("ROM_TRANID", LTRANID, ItemType.Number));

                                // Computed from RECHARGEORDERMT.ROM_SEQNBR, filtered by PRV_ID and
                                // ROM_TRANID, within LTransaction.
                                decimal SEQID = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", LTransaction, lfields);


                                Order lOrder = new Order(LTransaction, LPRVID, LTRANID, SEQID); 
                                // Ties the order's own updates to LTransaction so they commit or
                                // roll back with the run.
                                lOrder.SetOuterTransaction(LTransaction);

                                RechargeProviderAccountMt lAccount = new RechargeProviderAccountMt(LPRVID, LTransaction);
                                // The credit is posted only while the order is New, before the
                                // amounts are compared, so it is booked even when they do not match.
                                if (lOrder.Status == OrderStatusType.New)
                                    lAccount.Credit(LTransaction, lFile.ValorPago * 100, "FILE_BANK", 4, 2,
                                        "RETORNO BANCÁRIO-REF. PEDIDO " + lOrder.ROM_RECEIPTNBR, LTRANID);

                                // The order's provider and transaction ids select the active
                                // scheduled payment value; DBNull leaves it at 0.
                                SelectCommand LCMVBR = new SelectCommand(QUERYVALUE);
                                LCMVBR.Fields.Add("PRV_ID", lOrder.ProviderID, ItemType.Number);
                                LCMVBR.Fields.Add("SP_ROMTRANID", lOrder.TransactionID, ItemType.Number);

                                decimal vlrConfirmedBillet = 0;

                                object vlrConfirmedBilletTest = LCMVBR.ReturnScalar(LTransaction);

                                if (vlrConfirmedBilletTest != System.DBNull.Value)
                                    vlrConfirmedBillet = Convert.ToDecimal(vlrConfirmedBilletTest);

                                // Expected total before the card value: active-order balance plus
                                // admin tax plus the confirmed billet value. Example: 50 + 2 + 100
                                // = 152.
                                decimal parcil = lOrder.ReturnBalanceActiveOrders(LTransaction) + lOrder.ROM_ADMINTAX + vlrConfirmedBillet;

                                //Atualização da data do credito ou pagamento
                                UpdateCommand LUpdateCommandSP = new UpdateCommand("SCHEDULEDPAYMENTS");
                                // Payment and credit dates are written whatever the order status
                                // is.
                                LUpdateCommandSP.Fields.Add("SP_DTPAYMENT", lFile.DataPagamento, ItemType.Date);
                                LUpdateCommandSP.Fields.Add("SP_DTCREDIT", lFile.DataCredito, ItemType.Date);
                                LUpdateCommandSP.Condition = " WHERE SP_NN = <<SP_NN and BK_ID = <<BK_ID";
                                LUpdateCommandSP.Conditions.Add("SP_NN", lFile.NossoNumero, ItemType.String);
                                LUpdateCommandSP.Conditions.Add("BK_ID", BK_ID, ItemType.Number);
                                LUpdateCommandSP.Execute(LTransaction);

                                // Caso o pedido esteja em aberto trata o status do pedido
                                if (lOrder.Status == OrderStatusType.New)
                                {
                                    // The card order value is added to the expected total.
                                    // Example: COM_VALUE 10 with parcil 152 gives 162, which must
                                    // equal ValorPago exactly, or the order becomes Inconsistent.
                                    decimal val = lcardOrderMT.COM_VALUE + parcil;
                                    if (val != lFile.ValorPago)
                                    {
                                        Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.Inconsistent);
                                    }
                                    else
                                    {
                                        // On an exact match the card order is released, the
                                        // account is debited, and the admin tax is posted before
                                        // the order status is set.
                                        lcardOrderMT.Release();



                                        lAccount.Debit(LTransaction, lFile.ValorPago, "FILE_BANK", 4, 2, lFile.NossoNumero.ToString(), LTRANID, false, null);
                                        Pos_TranMtAdminTax ltax = new Pos_TranMtAdminTax();
                                        ltax.AddToAccount("FILE_BANK", lOrder.ROM_ADMINTAX, lOrder, LTransaction);

                                        // Checa se existe boletos em aberto
                                        //verifica se é o último boleto deste pedido
                                        // atualiza o status do pedido
                                        if (Order.HaveOtherBilletNoPay(LTransaction, LPRVID, LTRANID))
                                            Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.PayPartial);
                                        else
                                            Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.Pay);

                                        // The order is kept for the release pass that runs after
                                        // the commit.
                                        if (processBilletRelease == "1")
                                            ListOrderProcessBilletRelease.Add(lOrder);
                                    }
                                }

                            }
                            else
                            {
                                // Any SP_TYPE other than "1" or "2" takes this branch. Only New
                                // orders are credited and checked; otherwise the line is marked
                                // 'E'.
                                decimal LPRVID = Convert.ToDecimal(LDR_SP["PRV_ID"]);
                                decimal LTRANID = Convert.ToDecimal(LDR_SP["SP_ROMTRANID"]);
                                decimal LVLBOLETO = Convert.ToDecimal(LDR_SP["SP_VALORBOLETO"]);

                                List<DBItem> lfields = new List<DBItem>();
                                lfields.Add(new DBItem("PRV_ID", LPRVID, ItemType.Number));
                                lfields.Add(new DBItem("ROM_TRANID", LTRANID, ItemType.Number));

                                decimal SEQID = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", LTransaction, lfields);

                                Order lOrder = new Order(LTransaction, LPRVID, LTRANID, SEQID);
                                lOrder.SetOuterTransaction(LTransaction);

                                RechargeProviderAccountMt lAccount = new RechargeProviderAccountMt(LPRVID, LTransaction);
                                if (lOrder.Status == OrderStatusType.New)
                                {
                                    lAccount.Credit(LTransaction, lFile.ValorPago * 100, "FILE_BANK", 4, 2,
                                        "RETORNO BANCÁRIO-REF. PEDIDO " + lOrder.ROM_RECEIPTNBR, LTRANID);


                                    SelectCommand LCMVBR = new SelectCommand(QUERYVALUE); 
                                    LCMVBR.Fields.Add("PRV_ID", lOrder.ProviderID, ItemType.Number);
                                    LCMVBR.Fields.Add("SP_ROMTRANID", lOrder.TransactionID, ItemType.Number);

                                    decimal vlrConfirmedBillet = 0;

                                    object vlrConfirmedBilletTest = LCMVBR.ReturnScalar(LTransaction);

                                    if (vlrConfirmedBilletTest != System.DBNull.Value)
                                        vlrConfirmedBillet = Convert.ToDecimal(vlrConfirmedBilletTest);

                                    // Same expected total as for type 2, but the comparison below
                                    // uses it alone, with no card order value added.
                                    decimal parcil = lOrder.ReturnBalanceActiveOrders(LTransaction) + lOrder.ROM_ADMINTAX + vlrConfirmedBillet;

                                    //Atualização da data do credito ou pagamento
                                    UpdateCommand LUpdateCommandSP = new UpdateCommand("SCHEDULEDPAYMENTS");
                                    LUpdateCommandSP.Fields.Add("SP_DTPAYMENT", lFile.DataPagamento, ItemType.Date);
                                    LUpdateCommandSP.Fields.Add("SP_DTCREDIT", lFile.DataCredito, ItemType.Date);
                                    LUpdateCommandSP.Condition = " WHERE SP_NN = <<SP_NN and BK_ID = <<BK_ID";
                                    LUpdateCommandSP.Conditions.Add("SP_NN", lFile.NossoNumero, ItemType.String);
                                    LUpdateCommandSP.Conditions.Add("BK_ID", BK_ID, ItemType.Number);
                                    LUpdateCommandSP.Execute(LTransaction);

                                    // Example: with parcil 152, a ValorPago of 152.00 pays the
                                    // order, and any other amount marks it Inconsistent.
                                    if (parcil != lFile.ValorPago)
                                    {
                                        Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.Inconsistent);
                                    }
                                    else
                                    {
                                        // On a match the account is debited, the admin tax is
                                        // posted, and the order becomes PayPartial while other
                                        // billets remain unpaid, or Pay otherwise.
                                        lAccount.Debit(LTransaction, lFile.ValorPago, "FILE_BANK", 4, 2, lFile.NossoNumero.ToString(), LTRANID, false);
                                        Pos_TranMtAdminTax ltax = new Pos_TranMtAdminTax();
                                        ltax.AddToAccount("FILE_BANK", lOrder.ROM_ADMINTAX, lOrder, LTransaction);

                                        //verifica se é o último boleto deste pedido
                                        if (Order.HaveOtherBilletNoPay(LTransaction, LPRVID, LTRANID))
                                            Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.PayPartial);
                                        else
                                            Order.Update(LTransaction, lOrder, "FILE_BANK", OrderStatusType.Pay);

                                        if (processBilletRelease == "1")
                                            ListOrderProcessBilletRelease.Add(lOrder);
                                    }

                                    // The line is marked 'A' whether the order ended Inconsistent
                                    // or paid.
                                    UpdateCommand LUpdateCommandRFD = new UpdateCommand("RETURNFILESDT");
                                    LUpdateCommandRFD.Fields.Add("RFD_STATUS", "A", ItemType.String);
                                    LUpdateCommandRFD.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                                    LUpdateCommandRFD.Conditions.Add("RFM_FILENAME", FILENAME, ItemType.String);
                                    LUpdateCommandRFD.Conditions.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                                    LUpdateCommandRFD.Conditions.Add("RFD_ID", ID, ItemType.Number);
                                    LUpdateCommandRFD.Execute(LTransaction);
                                }
                                else
                                {

                                    // A non-New order leaves no account changes, and the line is
                                    // marked 'E'.
                                    UpdateCommand LUpdateCommandRFD = new UpdateCommand("RETURNFILESDT");
                                    LUpdateCommandRFD.Fields.Add("RFD_STATUS", "E", ItemType.String);
                                    LUpdateCommandRFD.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                                    LUpdateCommandRFD.Conditions.Add("RFM_FILENAME", FILENAME, ItemType.String);
                                    LUpdateCommandRFD.Conditions.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                                    LUpdateCommandRFD.Conditions.Add("RFD_ID", ID, ItemType.Number);
                                    LUpdateCommandRFD.Execute(LTransaction);

                                }
                            }

                        }

                    }

                    // The header is marked 'A' after all its lines, whatever their individual
                    // outcomes, so QUERYPROCESSRETURNFILE will not return it again.
                    UpdateCommand LUpdateCommandRFM = new UpdateCommand("RETURNFILESMT");
                    LUpdateCommandRFM.Fields.Add("RFM_STATUSFILE", "A", ItemType.String);
                    LUpdateCommandRFM.Fields.Add("RFM_PROCESSDATE", DateTime.Now, ItemType.Date);
                    LUpdateCommandRFM.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR";
                    LUpdateCommandRFM.Conditions.Add("RFM_FILENAME", FILENAME, ItemType.String);
                    LUpdateCommandRFM.Conditions.Add("RFM_SEQNBR", SEQNBR, ItemType.Number);
                    LUpdateCommandRFM.Execute(LTransaction);
                }

                // The single commit covers every header and line handled above.
                LTransaction.Commit();
                // This pass runs after the commit and outside LTransaction.
                if (processBilletRelease == "1")
                {
                    try
                    {
                        // Each RechargeInfo is processed in turn, with the running total passed
                        // into and returned from ProcessRegs.
                        IObject[] LRecharge = RechargeInfo.ListofRechargeInfoToUsers();

                        decimal LVLTOTAL = 0;

                        foreach (var LItem in LRecharge)
                        {
                            RechargeInfo LOrder = (RechargeInfo)LItem;

                            try
                            {
                                LVLTOTAL = RechargeInfo.ProcessRegs(LOrder, LVLTOTAL);

                            }
                            catch (Exception lexidb)
                            {
                                // The message gets a prefix and the inner message text, and the
                                // outer handler turns it into the final exception.
                                throw new Exception(String.Format("Erro ao inserir um usuário a partir de um rechargeinfo {0}", lexidb.Message));
                            }
                        }

                        foreach (var order in ListOrderProcessBilletRelease)
                        {
                            var ped = order;
                            // Reloads each collected order at the sequence after the one used
                            // during processing, without a transaction.
                            Order lOrder = new Order(ped.ProviderID, ped.TransactionID, ped.SequenceID + 1);
                            // Checa se existe boletos em aberto
                            //verifica se é o último boleto deste pedido
                            if (Order.HaveOtherBilletNoPay(ped.ProviderID, ped.TransactionID))
                                Order.Update(lOrder, "FILE_BANK", OrderStatusType.PayPartial);
                            else
                                Order.Update(lOrder, "FILE_BANK", OrderStatusType.PayRelease);
                        }

                    }
                    catch (Exception exupdate)
                    {
                        // The error is rethrown with a prefix and reaches the outer handler.
                        throw new Exception("Erro ao criar cartões do pedido para atualizar status de pago e liberado: " + exupdate.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the original message.
                LTransaction.Rollback();
                throw new Exception(ex.Message);
            }
        }

        #endregion



    }
}
