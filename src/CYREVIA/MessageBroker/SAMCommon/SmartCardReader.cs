#region Using Directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;
#endregion


namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Informações de um leitor de Smartcard que saiba se comunicar com os SAMs.
    /// O Padrão a ser seguido é o Leitor Omnikey
    /// </summary>    
    [Serializable]
    public sealed class SmartCardReader
    {
        #region Fields
        /// <summary>
        /// Reached through the IntPtr property CardHandle. nint and IntPtr are the same type.
        /// </summary>
        private nint _CardHandle;    // Handle do cartão que é aberto a partir do driver do leitor 
        /// <summary>
        /// Static and not readonly, so one value is shared by every reader, and an assignment
        /// anywhere changes it for all of them.
        /// </summary>
        public static byte FILE_SERIEINFO = 9;		// Arquivo de Número de Série Físico do SAM

        private Byte _SelectedDF;									// SFI do último DF que foi selecionado
        private IPEndPoint _Reference;								// Guarda o IPEndPoint se for um Leitor Remoto
        private String _SamType;									// Tipo do SAM que está no Leitor
        private Boolean _Ejected = false;							// Seta o leitor para locked ou não
        private Int32 _LastCTC;										// Último CTC utilizado nas operações criptográficas
        private Int32 _FailedCardTransmits = 0;						// Quantidade de falhas de comunicação com o cartão
        private Int64 _CriptogramsGenereated = 0;					// Quantidade de criptogramas gerados pelo SAM
        private Int64 _CriptogramValueGenerated = 0;				// Somatório dos débitos nos quais foram gerados criptogramas
        private Int32 _PhysicalBalance = int.MinValue;				// Saldo físico dentro do SAM (última leitura)
        private Int32 _LogicalBalance;								// Saldo lógico
        private Hashtable _IssuerFiles;								// Cache dos arquivos lidos no Emissor
        private UInt32 _CardType;									// Tipo de cartão (ver CYREVIA.MessageBroker.Common.PhysicalCardType)
        private Byte[] _CardSerial;									// Número Físico do Cartão
        private DateTime _CardDetectedTimestamp;					// Data do último acesso ao cartão
        private Boolean _Authenticated = false;						// Informa se o cartão foi autenticado
        private String _Name;										// Nome do leitor especificado no DAT
        private Int32 _LTC;											// Último CTC lido do SAM
        private Int32 _CTC;											// Último CTC gerado dentro do SAM
        private String _ATR;                                        // ATR do cartão utilizado
        private Int32 _SFIPurseBalance = 0;                         // Saldo do cartão
        private Int32 _IssuerID = 0;                                // ID do emissor deste cartão, caso exista
        private String _ExternalNumber;                             // Número serial impresso externamente do cartão
        private String _Serial;                                     // Número serial físico do cartão em formato string
        private Int64 _Operations = 0;                              // Quantidade de operações realizadas neste cartão
        private Boolean _Locked = false;                            // Se o cartão está atualmente travado por alguém
        private DateTime _LastLocked;                               // Data da última vez que o leitor foi travado
        private Int64 _LockCount = 0;                               // Quantidade de vezes que o Leitor foi travado
        private Boolean _InTransfer = false;                        // Informa que o cartão está sendo utilizado em sistema informatizado
        private Object _physicalSerieInfo = null;                   // Contêm informações do número de serie físico lido no SAM

        private Boolean _IsEthernet;                                // Indica se a conexão foi feita via ethernet
        #endregion

        /// <summary>
        /// Defaults come from ResetInformation rather than the field initialisers. Name, SamType,
        /// Reference, IsEthernet, SelectedDF, IssuerID, LastCTC, LockCount and LastLocked keep
        /// their type defaults.
        /// </summary>
        public SmartCardReader()
        {
            ResetInformation();
        }

        #region Properties
        /// <summary>
        /// Read-write property. The length of the byte Array is 7 or 4 (MCD) bytes.
        /// </summary>
        public Byte[] SerialBytes
        {
            // Returns the stored array itself, so a caller that changes its bytes changes this
            // reader's serial.
            get
            {
                return _CardSerial;
            }
            set
            {
                _CardSerial = value;
            }
        }
        /// <summary>
        /// Read-write property. Returns the current SFI of DF
        /// </summary>
        public Byte SelectedDF
        {
            get { return _SelectedDF; }
            set { _SelectedDF = value; }
        }
        /// <summary>
        /// Read-write property. Returns the IPEndPoint of the remote reader. This information is useful
        /// to identify remote machine in connectivity events.
        /// </summary>
        public IPEndPoint Reference
        {
            get { return _Reference; }
            set { _Reference = value; }
        }
        /// <summary>
        /// Read-write property. Returns the Sam Type name from the Reader.
        /// </summary>
        public string SamType
        {
            get { return _SamType; }
            set { _SamType = value; }
        }
        /// <summary>
        /// Read-write property. It turns the SamType unavailable during the re-read proccess.
        /// </summary>
        public Boolean Ejected
        {
            get { return _Ejected; }
            set { _Ejected = value; }
        }
        /// <summary>
        /// Read-write property. 
        /// Hold the LastCTC used to generate the last criptogram for this SAM. CTC Letter in Portuguese.
        /// </summary>
        public Int32 LastCTC
        {
            get { return _LastCTC; }
            set { _LastCTC = value; }
        }
        /// <summary>
        /// Read-write property.
        /// Hold the count off communication failures that occurs with the card.
        /// </summary>
        public Int32 FailedCardTransmits
        {
            get { return _FailedCardTransmits; }
            set { _FailedCardTransmits = value; }
        }
        /// <summary>
        /// Read-write property. This property maintain the count of cryptograms that occurs with this
        /// SAM. Zero influence with a failed reset. This will help to evaluate load distribuition.
        /// </summary>
        public Int64 CriptogramsGenereated
        {
            get { return _CriptogramsGenereated; }
            set { _CriptogramsGenereated = value; }
        }
        /// <summary>
        /// Read-write property. This property maintain the sumation of all cryptograms amount that occurs with this
        /// SAM. Zero influence with a failed reset. This will help to evaluate load distribuition. If one
        /// SAM is reset more than other this value will give this chance to predict the better distribuition
        /// with a more intelligent algoritm.
        /// </summary>
        public Int64 CriptogramValueGenerated
        {
            get { return _CriptogramValueGenerated; }
            set { _CriptogramValueGenerated = value; }
        }
        /// <summary>
        /// Read-write property. Represents the physical balance in SAM.
        /// This property only should be changed after some I/O with the SAM
        /// without any error.
        /// Default is int.MinValue. If setting value this will also reset logicalbalance to the same value.
        /// </summary>
        public Int32 PhysicalBalance
        {
            get { return _PhysicalBalance; }
            // Every assignment here also overwrites LogicalBalance, so set PhysicalBalance first
            // and adjust LogicalBalance after it.
            set { _PhysicalBalance = value; LogicalBalance = value; }
        }
        /// <summary>
        /// Read-write property. Represent a logical balance in the SAM that
        /// can be calculated or changed to predict the right SAM to use when
        /// peoples are utilizing the cards. This should reduce communication
        /// failures and unsuccessful openings.
        /// </summary>
        public Int32 LogicalBalance
        {
            get { return _LogicalBalance; }
            set { _LogicalBalance = value; }
        }
        /// <summary>
        /// Read-write property. Hasttable to store issuer binary files to
        /// reduce execution time increasing the server performance
        /// </summary>
        public Hashtable IssuerFileCache
        {
            get { return _IssuerFiles; }
            set { _IssuerFiles = value; }
        }
        /// <summary>
        /// Read-write property. Represents the maximum card type available at this reader.
        /// The value is based on the enum PhysicalCardType.
        /// </summary>
        public UInt32 CardType
        {
            get { return _CardType; }
            set { _CardType = value; }
        }
        /// <summary>
        /// Read-write property. This property will help to understand if the card is just being readed.
        /// To avoid cards entering more than one time this property will be accessed and validated
        /// </summary>
        public DateTime CardDetectedTimestamp
        {
            get { return _CardDetectedTimestamp; }
            set { _CardDetectedTimestamp = value; }
        }
        /// <summary>
        /// Read-write property. Just to inform fothers threads is the reader was authenticated
        /// or not. If not so the reader should be re-authenticated
        /// </summary>
        public Boolean Authenticated
        {
            get { return _Authenticated; }
            set { _Authenticated = value; }
        }
        /// <summary>
        /// Read-write property. Identification of this Smartcard Reader for log purpose.
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Read-write property. Represent the last CTC information of the card. The only way
        /// to see this information is to verify it at this variable if some read-binary or
        /// command has been executed in this sucessfully.
        /// </summary>
        public Int32 LTC
        {
            get { return _LTC; }
            set { _LTC = value; }
        }
        /// <summary>
        /// Read-write property. Represents the last CTC used to generate the last criptogram.
        /// Used to evaluate possible hacking attempts. If the CTC went down or the client
        /// wants to use the same CTC with another value one important information woult no
        /// more be valid. Some If the CTC goes up but the client wants to use a lower CTC
        /// used.
        /// </summary>
        public Int32 CTC
        {
            get { return _CTC; }
            set { _CTC = value; }
        }
        /// <summary>
        /// Read-write property. The last answer to reset. This is important to validate
        /// the card ATR provided by the client x the default SAM ATR.
        /// </summary>
        public String ATR
        {
            get { return _ATR; }
            set { _ATR = value; }
        }
        /// <summary>
        /// Read-write property. Last read value of the SFI of the purse. This is used to
        /// fisically evaluate the balance of the card and store on PhysicalBalance.
        /// </summary>
        public Int32 SFIPurseBalance
        {
            get { return _SFIPurseBalance; }
            set { _SFIPurseBalance = value; }
        }
        /// <summary>
        /// Read-write property. If there's an issuer on the card, this property holds the data.
        /// </summary>
        public Int32 IssuerID
        {
            get { return _IssuerID; }
            set { _IssuerID = value; }
        }
        /// <summary>
        /// Read-write property. This is the external number, if there's any. It's special for
        /// the public transportation domain.
        /// </summary>
        public String ExternalNumber
        {
            get { return _ExternalNumber; }
            set { _ExternalNumber = value; }
        }
        /// <summary>
        /// Read-write. Setting IntPtr.Zero resets the reader information.
        /// </summary>
        public IntPtr CardHandle
        {
            get { return _CardHandle; }
            set
            {
                // Card state is cleared before the handle is stored. ResetInformation never
                // touches _CardHandle, so the order does not lose the new value. Clearing also
                // sets Locked to false, which releases the reader.
                if (value == System.IntPtr.Zero)
                    ResetInformation();
                _CardHandle = value;
            }
        }
        /// <summary>
        /// Read-write. The property Returns the Identification of the card.
        /// </summary>
        public String Serial
        {
            get { return _Serial; }
            set { _Serial = value; }
        }
        /// <summary>
        /// Read-write. The property Returns the total number of Operations made by this Reader since its readed on the server.
        /// </summary>
        public Int64 Operations
        {
            get { return _Operations; }
            set { _Operations = value; }
        }
        /// <summary>
        /// Read-write. The property Returns True if its being used in some Operation.
        /// </summary>
        public Boolean Locked
        {
            get { return _Locked; }
            set
            {
                // A plain assignment with no synchronisation. Any check-then-lock across threads
                // has to be guarded by the caller.
                _Locked = value;
            }
        }
        /// <summary>
        /// Read-write. The moment of the last Lock.
        /// </summary>
        public DateTime LastLocked
        {
            get { return _LastLocked; }
            set { _LastLocked = value; }
        }
        /// <summary>
        /// Read-write. This property comes incremented every Lock.
        /// </summary>
        public Int64 LockCount
        {
            get { return _LockCount; }
            set { _LockCount = value; }
        }
        /// <summary>
        /// Write Independent. This property comes on true when a transference event is made, this is triuggered by 
        /// an external process.
        /// </summary>
        public Boolean InTransfer
        {
            get { return _InTransfer; }
            set { _InTransfer = value; }
        }
        /// <summary>
        /// Read-write. Physical serial information read from the SAM.
        /// </summary>
        public Object PhysicalSerieInfo
        {
            get { return _physicalSerieInfo; }
            set
            {
                _physicalSerieInfo = value;
            }
        }
        /// <summary>
        /// Read-write Property. Indica se este SmartCardReader foi identificado remotamente.
        /// </summary>
        public bool IsEthernet
        {
            get { return _IsEthernet; }
            set { _IsEthernet = value; }
        }
        #region "Enumerations"
        /// <summary>
        /// Success is 0 here. In SAMDebitResult, success is the non-zero Sucess code instead.
        /// </summary>
        public enum LockResult : int
        {
            NoSuitableReaderFound = 98,
            ReaderBusyTimeout = 656,
            Success = 0
        };


        /// <summary>
        /// The high byte groups the codes. 0x0F holds card, SAM and general results. 0x0D holds
        /// ReadCardTransaction card failures plus SamTypeBusyTimeout. 0x0A holds host failures in
        /// ReadCardTransaction. Success is 0x0F05, not zero, so a zero test does not detect
        /// success.
        /// </summary>
        public enum SAMDebitResult : int
        {
            /*CARD x SAM Errors*/
            CardRemoved = 0x0F01,  // Atendedor deve reiniciar a operação.
            WrongSerial = 0x0F02, // Contactar o CPD.
            SAMCommandFailure = 0x0F03, // Liberar a catraca e registar o evento.

            /*OPERATION FAILURE*/
            NotEnoughBalance = 0x0F04, // Informar que o cliente deve utilizar outro meio ou passar outro cartão.

            /*SAM x HOST Errors*/

            Sucess = 0x0F05, // Débito realizado com Sucesso.

            /*General Errors*/

            NoSamType = 0x0F06, // Não há SAM disponível deste Tipo.
            SAMTypeBusy = 0x0F07, // Dedicar outro leitor deste tipo ou esperar a conclusão da tentativa.
            SerialChanged = 0x0F08, // Permitir entrada sem débito. Indicar contactar o CPD.
            Unknown = 0x0F09, // não identificado.
            /// <summary>
            /// Listed with the general errors but numbered in the 0x0D range.
            /// </summary>
            SamTypeBusyTimeout = 0x0D01,    // Pega outro leitor deste tipo ou informar para ler novamente.

            /* Card x SAM Errors in the ReadCardTransaction*/
            ReadIssuerIndex1Failed = 0x0D02, // Falhou a leitura do ArquivoEmissor 1
            ReadIssuerIndex2Failed = 0x0D03, // Falhou a leitura do ArquivoEmissor 2
            DFForIssuerNotFound = 0x0D04, // Arquivo Emissor por DF não encontrado
            SelectDFFailed = 0x0D05, // Selecionar DF Falhou. Possível falta de SAM para acessar o cartão
            ReadPurseFailed = 0x0D06, // Leitura da Bolsa Falhou. Possível falta de SAM para acessar o cartão.

            /* SAM x HOST Errors in the ReadCardTransaction*/
            MakeDebitFailed = 0x0A01, // Débito do S0 Falhou. Possível falta de SAM.
            NoBalanceOnRetry = 0x0A02 // Não há saldo suficiente na bolsa.

        }
        #endregion
        #endregion
        #region Static Methods

        /// <summary>
        /// The negated compare gives descending order, so the highest logical balance comes first.
        /// Balances 100, 50 and 300 sort to 300, 100, 50.
        /// </summary>
        public static int SortByBalanceReverse(SmartCardReader a, SmartCardReader b)
        {
            return -a.LogicalBalance.CompareTo(b.LogicalBalance);
        }

        /// <summary>
        /// Ascending order, so the reader with the fewest cryptograms comes first.
        /// </summary>
        public static int SortByCriptograms(SmartCardReader a, SmartCardReader b)
        {
            return a.CriptogramsGenereated.CompareTo(b.CriptogramsGenereated);
        }

        /// <summary>
        /// Descending order, so the reader with the largest total debited value comes first.
        /// </summary>
        public static int SortByValueGeneratedReverse(SmartCardReader a, SmartCardReader b)
        {
            return -a.CriptogramValueGenerated.CompareTo(b.CriptogramValueGenerated);
        }

        /// <summary>
        /// Each byte becomes two upper-case hex digits, and the bytes are joined by ':'. For
        /// example, {0x04, 0xA1, 0x3F} gives "04:A1:3F", and an empty array gives "".
        /// </summary>
        public static string SerialNumberFormat(byte[] pSerialBytes)
        {
            StringBuilder lBuilder = new StringBuilder();
            foreach (byte lBy in pSerialBytes)
                lBuilder.Append(string.Format("{0:X2}:", lBy));
            // Every byte appends a trailing ':', so the last one is trimmed.
            return lBuilder.ToString().TrimEnd(':');
        }

        #endregion 
        #region Methods


        /// <summary>
        /// Sets the flag without checking whether it is already set and without waiting. Exclusion
        /// between threads has to come from the caller. Each call also stamps LastLocked and counts
        /// one more lock.
        /// </summary>
        public void Lock()
        {
            Locked = true;
            LastLocked = DateTime.Now;
            LockCount++;
            // Debug.WriteLine is conditional on DEBUG, so this trace is absent from release
            // builds.
            Debug.WriteLine("LOCK  | THREAD " + Thread.CurrentThread.ManagedThreadId + " | " + DateTime.Now.ToString("HH:mm:ss.ffff") + " CARDHANDLE = " + CardHandle.ToString());
        }

        /// <summary>
        /// Only the flag is cleared. LastLocked and LockCount keep the values from the last Lock.
        /// </summary>
        public void Unlock()
        {
            Locked = false;
        }

        public void Test()
        {

        }

        /// <summary>
        /// A null on either side gives false rather than an exception.
        /// </summary>
        public bool MatchSerial(byte[] lCardResult)
        {
            if (lCardResult == null || SerialBytes == null)
                return false;

            // Only the first eight bytes are compared, so any bytes after the eighth do not affect
            // the match.
            if (Math.Min(lCardResult.Length, 8) != Math.Min(SerialBytes.Length, 8))
                return false;
            for (int i = 0; i < Math.Min(SerialBytes.Length, 8); i++)
                if (lCardResult[i] != SerialBytes[i])
                    return false;
            return true;
        }

        public void Disable()
        {
            // Goes through the CardHandle setter, so all card data is cleared and the reader is
            // unlocked as well.
            CardHandle = System.IntPtr.Zero;
        }

        /// <summary>
        /// Clears only the state tied to the card currently in the reader. Identity and
        /// configuration (Name, SamType, Reference, IsEthernet, SelectedDF, IssuerID) and the lock
        /// history (LockCount, LastLocked) survive.
        /// </summary>
        public void ResetInformation()
        {
            CardDetectedTimestamp = DateTime.MinValue;
            Authenticated = false;
            Serial = string.Empty;
            SerialBytes = null;
            Operations = 0;
            Locked = false;
            CardType = uint.MaxValue;
            // A new table is created rather than clearing the old one. A reference to the previous
            // table held elsewhere keeps its entries, and this reader never sees them again.
            IssuerFileCache = new Hashtable();
            FailedCardTransmits = 0;
            ATR = string.Empty;
            SFIPurseBalance = 0;
            LogicalBalance = int.MaxValue;
            // Must stay after the LogicalBalance line. This setter copies into LogicalBalance, so
            // after a reset both are int.MinValue. Swapping the two lines would leave
            // LogicalBalance at int.MaxValue.
            PhysicalBalance = int.MinValue;
            CriptogramsGenereated = 0;
            CriptogramValueGenerated = 0;
            LTC = int.MinValue;
            ExternalNumber = string.Empty;
            CTC = int.MinValue;
            Ejected = false;
            InTransfer = false;
            PhysicalSerieInfo = null;
        }

        #endregion
        #region ISerializable Members

        /// <summary>
        /// Builds Name=value pairs separated by ';', for example "SamType=...;Ejected=False;...".
        /// Values are not escaped, and null strings print as empty. Both timestamps use dd/MM/yyyy
        /// HH:mm:ss.fff. Reference, IsEthernet and SerialBytes are not included.
        /// </summary>
        public string ToJason()
        {
            try
            {
                return string.Format(
                        "SamType={0};" +
                        "Ejected={1};" +
                        "LastCTC={2};" +
                        "FailedCardTransmits={3};" +
                        "CriptogramsGenereated={4};" +
                        "CriptogramValueGenerated={5};" +
                        "PhysicalBalance={6};" +
                        "LogicalBalance={7};" +
                        "CardType={8};" +
                        "CardDetectedTimestamp={9};" +
                        "Authenticated={10};" +
                        "Name={11};" +
                        "LTC={12};" +
                        "CTC={13};" +
                        "ATR={14};" +
                        "SFIPurseBalance={15};" +
                        "IssuerID={16};" +
                        "ExternalNumber={17};" +
                        "Serial={18};" +
                        "Operations={19};" +
                        "Locked={20};" +
                        "LockCount={21};" +
                        "LastLocked={22}",
                        SamType,
                        Ejected,
                        LastCTC,
                        FailedCardTransmits,
                        CriptogramsGenereated,
                        CriptogramValueGenerated,
                        PhysicalBalance,
                        LogicalBalance,
                        CardType,
                        CardDetectedTimestamp.ToString("dd/MM/yyyy HH:mm:ss.fff"),
                        Authenticated,
                        Name,
                        LTC,
                        CTC,
                        ATR,
                        SFIPurseBalance,
                        IssuerID,
                        ExternalNumber,
                        Serial,
                        Operations,
                        Locked,
                        LockCount,
                        LastLocked.ToString("dd/MM/yyyy HH:mm:ss.fff")
                    );

            }
            catch (Exception) { }
            // Reached only when formatting throws. The exception is discarded and the caller gets
            // an empty string.
            return string.Empty;

        }

        #endregion
    }
}
