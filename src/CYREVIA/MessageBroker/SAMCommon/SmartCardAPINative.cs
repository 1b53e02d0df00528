/*
 * Wraps the Windows smart card API in winscard.dll behind the SmartCardAbstractor overrides,
 * marshalling context setup, reader listing, connect, status, transmission, disconnect and
 * release. A caller establishes a context, lists readers, connects to one to get a card handle,
 * then passes that handle to GetStatus, CardPresent and Transmit before Disconnect and
 * ReleaseContext. Reset-card results are handled by reconnecting in shared mode with a card reset,
 * and Transmit makes up to three attempts with a pause after each failure. Failures are tallied in
 * public static counters shared by every instance, and the T0 protocol control block address is
 * looked up once per instance and then cached.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;

	public class SmartCardAPINative : SmartCardAbstractor
	{

		
		public const int SCARD_S_SUCCESS = 0;
		public const int SCARD_RESET_CARD = 1;
		public const long SCARD_W_RESET_CARD = 2148532328;



		/// <summary>
		/// Card state values that CardPresent compares against the state read back by GetStatus.
		/// </summary>
		public const int SCARD_UNKNOWN = 0;
		public const int SCARD_ABSENT = 1;
		public const int SCARD_PRESENT = 2;
		public const int SCARD_SWALLOWED = 3;
		public const int SCARD_POWERED = 4;
		public const int SCARD_NEGOTIABLE = 5;
		public const int SCARD_SPECIFIC = 6;


		/// <summary>
		/// Static counters, so the tallies add up across all instances and threads.
		/// </summary>
		public static uint gCounterTransmitErrors;
		public static uint gCounterConnectErrors;
		public static uint gCounterGetStatusErrors;
		public static uint gCounterGetStatusReconnects;
		public static uint gCounterTransmitRetries;
		public static uint gCounterCardPresentErrors;



		/// <summary>
		/// Address of the g_rgSCardT0Pci export, resolved lazily by GetPciT0; zero means it has not
		/// been found yet.
		/// </summary>
		private IntPtr CachedPCIT0 = IntPtr.Zero;

		[DllImport("winscard.dll", EntryPoint = "SCardIsValidContext")]
		public static extern int SCardIsValidContext(IntPtr hContext);

		[DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
		private static extern long SCardListReaders(IntPtr hContext, byte[] mszGroups, byte[] mszReaders, ref uint pcchReaders);

		[DllImport("winscard.dll", EntryPoint = "SCardReleaseContext")]
		public static extern int SCardReleaseContext(IntPtr hContext);

		[DllImport("winscard.dll", EntryPoint = "SCardFreeMemory")]
		private static extern int SCardFreeMemory(Int32 hContext, IntPtr pvMem);

		[DllImport("WinScard.dll", EntryPoint = "SCardEstablishContext")]
		private static extern Int32 SCardEstablishContext(Int32 dwScope, IntPtr notUsed1, IntPtr notUsed2, out IntPtr phContext);

		[DllImport("winscard.dll", EntryPoint = "SCardConnect", CharSet = CharSet.Auto)]
		private static extern Int32 SCardConnect
		(
			IntPtr hContext,
			[MarshalAs(UnmanagedType.LPTStr)]string szReader,
			UInt32 dwShareMode,
			UInt32 dwPreferredProtocols,
			out IntPtr phCard,
			out UInt32 pdwActiveProtocol
		);

		[DllImport("Winscard.dll", EntryPoint = "SCardStatus", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int SCardStatus
			(
			IntPtr hCard,
			[MarshalAs(UnmanagedType.LPTStr)] string readerName,
			ref UInt32 readerLength,
			out UInt32 state,
			out UInt32 protocol,
			[Out] byte[] attribute,
			ref UInt32 attributeLength
			);

		[DllImport("winscard.dll", EntryPoint = "SCardTransmit")]
		private static extern Int32 SCardTransmit(
		IntPtr hCard,
		IntPtr pioSendPci,
		[In] byte[] pbSendBuffer,
		Int32 cbSendLength,
		[In, Out] SmartCardAPINative.SCARD_IO_REQUEST pioRecvPci,
		[In, Out] byte[] pbRecvBuffer,
		ref Int32 pcbRecvLength);

		[DllImport("winscard.dll", EntryPoint = "SCardReconnect")]
		private static extern Int32 SCardReconnect
		(
			IntPtr hCard,
			UInt32 dwShareMode,
			UInt32 dwPreferredProtocols,
			UInt32 pFlags,
			ref UInt32 AuxActiveProtocol
		);

		[DllImport("winscard.dll", EntryPoint = "SCardDisconnect")]
		private static extern Int32 SCardDisconnect(IntPtr hCard, Int32 dwDisposition);

		#region WIN32_API_Constants

		//This part is responsible for getting the right value
		//so that we can acess the memory information at the
		//right position

	


		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
		private static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
		private static extern void FreeLibrary(IntPtr handle);

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
		private static extern IntPtr GetProcAddress(
		IntPtr handle,
		string procName);

		/// <summary>
		/// Scope value passed to SCardEstablishContext; it is fixed and has no setter.
		/// </summary>
		public int DwScope { get { return 2; } }
		#endregion


		public override int EstablishContext(out IntPtr pContext)
		{
			return SCardEstablishContext(DwScope, System.IntPtr.Zero, System.IntPtr.Zero, out pContext);
		}


		private IntPtr GetPciT0()
		{
			// If GetProcAddress returns zero, the cache stays zero and the lookup is repeated on
			// the next call.
			if (CachedPCIT0 == System.IntPtr.Zero)
			{
				IntPtr library = LoadLibrary("Winscard.dll");
				CachedPCIT0 = GetProcAddress(library, "g_rgSCardT0Pci");
				FreeLibrary(library);
			}
			return CachedPCIT0;
		}

		/// <summary>
		/// The first SCardListReaders call passes no buffer and only fills cch with the size
		/// needed; the second call fills a buffer of that size. The result is a run of names each
		/// ending in a NUL, so splitting on NUL and dropping blank pieces leaves just the reader
		/// names.
		/// </summary>
		public override string[] ListReaders(IntPtr pContext)
		{
			System.DateTime dtScriptTimeStart = System.DateTime.Now;
			System.Diagnostics.Debug.WriteLine("Obtendo lista de leitoras disponiveis.");
			List<string> readers = new List<string>();
			UInt32 cch = 0;
			IntPtr hContext = pContext;

			// Retorna tamanho da struct que contem o nome das leitoras.
			SCardListReaders(hContext, null, null, ref cch);
			byte[] mszReaders = new byte[cch];

			// Obtem a struct.
			SCardListReaders(hContext, null, mszReaders, ref cch);

			// Converte a struct em uma string.
			string nomeLeitoras = System.Text.Encoding.ASCII.GetString(mszReaders);
			
			// Rateia os nomes das leitoras em um array.
			foreach (string s in nomeLeitoras.Split(new char[] { '\0' }))
				if (s.Trim().Length != 0)
					readers.Add(s);

			System.DateTime dtScriptTimeStop = System.DateTime.Now;
			// Start minus stop gives a negative span, and Math.Abs makes the logged figure
			// positive.
			System.TimeSpan tsScriptRunTime = new System.TimeSpan(dtScriptTimeStart.Ticks - dtScriptTimeStop.Ticks);
			System.Diagnostics.Debug.WriteLine(string.Format("Lista de leitoras obtida em {0} milisegundos. Leitoras detectadas: {1}.", Math.Abs(tsScriptRunTime.TotalMilliseconds), readers.Count));

			return readers.ToArray();
		}

		public override long Connect(IntPtr pContext, out IntPtr pCardHandle, string pReaderName, SmartCardShareMode pShareMode, SmartCardProtocol pProtocol)
		{
			UInt32 activeProtocol = 0;
			// Maximo de reconexoes.
			int maxReconnects = 1;
			// Protocolo "bonito" de 60 ATR.
			byte endProtocolSpecs = 0x95;
			UInt32 auxProtocol = 0x00;

			// The share mode and protocol enums are cast straight to the flag values the native
			// call expects.
			long returnError = SCardConnect(pContext, pReaderName, (uint)pShareMode, (uint)pProtocol, out pCardHandle, out activeProtocol);
			if (returnError == (long)SmartCardAbstractor.ErrorCode.SUCCESS)
			{
				// VERIFICA SE O STATUS DO CARTAO EH ACESSAVEL.
				// O MESMO TEM QUE ESTAR ACESSIVEL PARA PODER VALIDAR
				// SUA CONFIGURACAO. (CONFIGURACAO OK SE O SISTEMA RETORNAR
				// UM ARRAY DE ATR IGUAL A X).
				UInt32 readerState = 0;
				UInt32 attributeLength = 0x10;
				// The reader length is the name length plus 2, and the status call is given a
				// 16-byte buffer for the card's ATR.
				UInt32 readerLength = (uint)pReaderName.Length + 2;
				byte[] attribute = new byte[0x10];
				// Reads the ATR right after connecting; if that succeeds but byte 2 of the ATR is
				// not 0x95, the card is reset through a reconnect.
				returnError = SCardStatus(pCardHandle, pReaderName, ref readerLength, out readerState, out activeProtocol, attribute, ref attributeLength);
				// VERIFICA COMUNICACAO COM CARTAO
				if (returnError == (long)SmartCardAbstractor.ErrorCode.SUCCESS && attribute[2] != endProtocolSpecs)
				{
					// RESOLVE O ERRO DA CARD READER ATRAVES DE
					// TENTATIVAS DE RECONEXAO.
					for (int i = 0; i < maxReconnects; i++)
					{
						// With maxReconnects at 1 this runs once, and a failed reconnect ends the
						// loop with its error code as the result.
						returnError = SCardReconnect(pCardHandle, (uint)pShareMode, (uint)pProtocol, (uint)SCARD_RESET_CARD, ref auxProtocol);
						if (returnError != (long)SmartCardAbstractor.ErrorCode.SUCCESS)
							break;
					}
				}
			}
			else if (returnError == (long)SmartCardAbstractor.ErrorCode.SCARD_W_RESET_CARD)
			{
				// When connect reports that the card was reset, one reset reconnect is made and
				// its code is returned.
				returnError = SCardReconnect(pCardHandle, (uint)pShareMode, (uint)pProtocol, (uint)SCARD_RESET_CARD, ref auxProtocol);
			}
			else
			{
				// Only failures other than the reset-card warning are counted here.
				gCounterConnectErrors++;
			}
			return returnError;
		}

		public override long GetStatus(IntPtr pCardHandle, string pReaderName, out uint pState, out uint Protocol, out byte[] Atr, out uint pAtrLen)
		{
			long returncode = 0;
			// Up to three status reads; each attempt resets the out values so a failed read leaves
			// no stale data from the previous one.
			int maxReconnectRetriesGetStatus = 3;
			pState = 0;
			Protocol = 0;
			pAtrLen = 0x10;
			Atr = new byte[0x10];
			for (int i = 0; i < maxReconnectRetriesGetStatus; i++)
			{

				pState = 0;
				Protocol = 0;
				pAtrLen = 0x10;
				Atr = new byte[0x10];
				UInt32 readerLength = (uint)pReaderName.Length + 2;
				UInt32 aux = 0;
				returncode = SCardStatus(pCardHandle, pReaderName, ref readerLength, out pState, out Protocol, Atr, ref pAtrLen);
				// SCardStatus returns an int, so a code with the high bit set comes back negative;
				// casting to uint recovers the unsigned value, for example -2146434968 becomes
				// 2148532328, and it then matches the constant.
				if ((uint)returncode == SCARD_W_RESET_CARD)
				{
					gCounterGetStatusErrors++;
					// Reconnects with the T0 protocol, as Transmit uses the T0 control block, in
					// shared mode.
					returncode = SCardReconnect(pCardHandle, (uint)SmartCardShareMode.SCARD_SHARE_SHARED, 1, (uint)SCARD_RESET_CARD, ref aux);
					gCounterGetStatusReconnects++;
				}
				else if (returncode == (long)SmartCardAbstractor.ErrorCode.SUCCESS) { break; }
			}

			return returncode;
		}

		public override long Disconnect(IntPtr pCardHandle)
		{
			return SCardDisconnect(pCardHandle, 0);
		}
		public int TRANSMIT_RETRY { get { return _TRANSMIT_RETRY;} set { _TRANSMIT_RETRY = value; } }

		private int _TRANSMIT_RETRY = 3;

		public override long Transmit(IntPtr pCardHandle, string pCardReaderName, int pIOSendPCI, byte[] pSendbuffer, uint pSendbufferLenght, int pIOReceivePCI, out byte[] pReceiveBuffer, out uint pReceiveLenght)
		{
			// The send PCI is the cached T0 control block, so this path assumes the card handle
			// uses T0.
			IntPtr pioSendPci = GetPciT0();
			pReceiveLenght = 0;
			pReceiveBuffer = null;
			int retryTimes = TRANSMIT_RETRY;
			int result = 0;
			SCARD_IO_REQUEST scardioPci = new SCARD_IO_REQUEST();
			// The receive buffer holds 512 bytes; receivedBufferLength tells the native call its
			// capacity, and the call updates it to the number of bytes actually received.
			byte[] szRecvBuffer = new byte[0x200];
			int receivedBufferLength = szRecvBuffer.Length;
			
			scardioPci.cbPciLength = 0xff;

			// Three attempts with a 100 ms sleep after each failure; the last result code is
			// returned either way.
			for (int i = 0; i < 3; i++)
			{
				result = SCardTransmit(pCardHandle, pioSendPci, pSendbuffer, pSendbuffer.Length, scardioPci, szRecvBuffer, ref receivedBufferLength);
				System.Diagnostics.Debug.WriteLine("TRANSMIT| THREAD " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | " + DateTime.Now.ToString("HH:mm:ss.ffff") + " CARDHANDLE = " + pCardHandle.ToString() + " RAIZ TRANSMIT result =  " + result.ToString() + "  " + HexConverter2.HexString(pSendbuffer));


				if (result == SCARD_S_SUCCESS)
				{
					// Pega srrux de buffer recebido.
					pReceiveBuffer = new byte[receivedBufferLength];
					pReceiveLenght = (uint)receivedBufferLength;
					Buffer.BlockCopy(szRecvBuffer, 0, pReceiveBuffer, 0, receivedBufferLength);
					System.Diagnostics.Debug.WriteLine("RECEIVE| | THREAD " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | " + DateTime.Now.ToString("HH:mm:ss.ffff") + " CARDHANDLE = " + pCardHandle.ToString() + " RAIZ RECEIVED " + HexConverter2.HexString(pReceiveBuffer));

					break;
				}
				else
				{
					System.Diagnostics.Debug.WriteLine("TRANSMIT| " + DateTime.Now.ToString("HH:mm:ss.ffff") + " FAILED TRANSMIT DO >>> CARDHANDLE = " + pCardHandle.ToString() + " RAIZ TRANSMIT result =  " + result.ToString() + "  " + HexConverter2.HexString(pSendbuffer));
					System.Threading.Thread.Sleep(100);
					pReceiveBuffer = null;
					gCounterTransmitRetries++;
				}
			}

			// On failure pReceiveBuffer is null and pReceiveLenght is 0.
			return result;
		}

		public override bool CardPresent(IntPtr pCardHandle, string pReaderName, out string pAtr)
		{
			System.Diagnostics.Debug.WriteLine("CARDPRESENT " + System.Threading.Thread.CurrentThread.ManagedThreadId);
			UInt32 pState = 0x00000000;
			byte[] Atr = new byte[0x10];
			UInt32 lpAtr = 0x10;
			UInt32 SCARD_PROTOCOL_T0 = 0x1;



			// The protocol local starts at 1 but is overwritten by GetStatus's out value.
			long returncode = GetStatus(pCardHandle, pReaderName, out pState, out SCARD_PROTOCOL_T0, out Atr, out lpAtr);
			pAtr = string.Empty;

			// The card counts as present when the status read succeeds and the state is present or
			// specific.
			if (returncode == (long)SmartCardAbstractor.ErrorCode.SUCCESS && (pState == SCARD_PRESENT || pState == SCARD_SPECIFIC))
			{
				// All 16 ATR buffer bytes are formatted whatever the returned ATR length, giving
				// 32 hex digits, with padding making each byte two digits.
				foreach (byte b in Atr)
					pAtr += String.Format("{0:X}", b).PadLeft(2, '0');
				return true;
			}
			else if (returncode == (long)SmartCardAbstractor.ErrorCode.SCARD_W_RESET_CARD)
			{
				uint rreturn = 0;
				// Returns true only if this reconnect succeeds and the state read before it was
				// present or specific.
				returncode = SCardReconnect(pCardHandle, (uint)SmartCardShareMode.SCARD_SHARE_SHARED, 1, (uint)SCARD_RESET_CARD, ref rreturn);

				if (returncode == (long)SmartCardAbstractor.ErrorCode.SUCCESS && (pState == SCARD_PRESENT || pState == SCARD_SPECIFIC))
				{
					foreach (byte b in Atr)
						pAtr += String.Format("{0:X}", b).PadLeft(2, '0');
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Failures other than the reset-card warning are counted.
				gCounterCardPresentErrors++;
				return false;
			}

		}


		public override long ReleaseContext(IntPtr pContext)
		{
			return SCardReleaseContext(pContext);
		}

		/// <summary>
		/// Declared as a class so it is passed by reference to SCardTransmit as the receive PCI,
		/// with sequential layout matching the native struct field order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SCARD_IO_REQUEST
		{
			public uint dwProtocol;
			public int cbPciLength;

			public SCARD_IO_REQUEST()
			{
				dwProtocol = 0;
			}
		}
	}
}
