/*
 * Generates EOD binary output for one or more packages and tracks the run. ControlGenerator
 * resolves each package's extraction code and version, opens and closes an executed-scheduler
 * record, and hands the company table to ControlThreads. ControlThreads runs one general generator
 * and then one per company. BuildBinStream turns a file layout plus its data rows into bytes
 * through SetValueStream, advancing the shared offset field. The g-prefixed control fields are
 * shared instance state: BuildBinStream resets them before each build, and LevelManager reads and
 * updates them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CYREVIA.Framework.DataBase;
using System.Xml.Serialization;
using CYREVIA.Mercury.VtransInterface;

namespace CYREVIA.Mercury.DataObjects.EOD.DataObjects
{
	/// <summary>
	/// Each constructor reads EOD.config first, because the status tracker is built from its
	/// settings.
	/// </summary>
	public class EODBinaryGenerator : BusinessRuleBase
	{
		/// <summary>
		/// Controle de Cabeçalho
		/// </summary>
		private bool gControlHeader;

		/// <summary>
		/// Controle de nivel de arquivo/empresa
		/// </summary>
		private int gLevel;

		/// <summary>
		/// Controle de quantidade de arquivos/empresa
		/// </summary>
		private bool gQtdeControl;

		/// <summary>
		/// Contador de quantidade de arquivos/empresa
		/// </summary>
		private int gQtdeCont;

		/// <summary>
		/// Controle de offset de quantidade de arquivos/empresa
		/// </summary>
		private int gOffSetQtde;

		/// <summary>
		/// Controle de filler de arquivo
		/// </summary>
		private string gFillerFile;

		/// <summary>
		/// Controle de filler de registro
		/// </summary>
		private string gFillerReg;

		/// <summary>
		/// Controle de chave
		/// </summary>
		private string gKey;

		/// <summary>
		/// Controle de Offset
		/// </summary>
		private int gOffSet;

		/// <summary>
		/// Lista das threads que estão rodando
		/// </summary>
		private IList<EODBinaryGeneratorThread> gEODThreads;

		/// <summary>
		/// Status do binário gerado
		/// </summary>
		private StatusBinaryFile gStatusBinaryFile;

		/// <summary>
		/// Lista das threads que estão rodando
		/// </summary>
		public IList<EODBinaryGeneratorThread> EODThreads
		{
			// Replaced by a new list on every ControlThreads call, so it holds only the generators
			// of the latest package.
			get { return gEODThreads; }
		}

		public StatusBinaryFile StatusBinaryFile
		{
			get { return gStatusBinaryFile; }
		}
		/// <summary>
		/// Set from the scheduler id text in ControlGenerator and copied into every generator that
		/// ControlThreads creates.
		/// </summary>
		private int gSchedulerId;
		public int SchedulerId
		{
			get
			{
				return gSchedulerId;
			}
			set
			{
				gSchedulerId = value;
			}
		}

		/// <summary>
		/// Configurações
		/// </summary>
		private EODConfig gConfig = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public EODBinaryGenerator(ConnectionInfo pConnInfo)
		{
			this.ConnInfo = pConnInfo;
			// This constructor leaves gStatusBinaryFile unassigned, although BuildBinStream calls
			// methods on it.
			gConfig = this.ReadConfig();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pConnInfo"></param>
		/// <param name="pSchedulerId"></param>
		public EODBinaryGenerator(ConnectionInfo pConnInfo, int pSchedulerId)
		{
			this.ConnInfo = pConnInfo;
			gConfig = this.ReadConfig();
			// A tp id of -1 is passed because this overload takes none.
			gStatusBinaryFile = new StatusBinaryFile(pSchedulerId, -1, pConnInfo, gConfig.StatusBinaryEnabled, gConfig.StatusBinaryPathDefault, gConfig.StatusBinaryFileName);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pConnInfo"></param>
		/// <param name="pLogEvent"></param>
		public EODBinaryGenerator(ConnectionInfo pConnInfo, EventLog pLogEvent, int pSchedulerId, int pTpId)
		{
			this.ConnInfo = pConnInfo;
			this.LogEvent = pLogEvent;
			gConfig = this.ReadConfig();
			gStatusBinaryFile = new StatusBinaryFile(pSchedulerId, pTpId, pConnInfo, gConfig.StatusBinaryEnabled, gConfig.StatusBinaryPathDefault, gConfig.StatusBinaryFileName);
		}

		/// <summary>
		/// Método controlador da execução
		/// </summary>
		/// <param name="pIdPackage">Id do pacote EOD</param>
		/// <param name="pEviVersion">Versão do EOD a ser gerada</param>
		public bool ControlGenerator(string pIdPackage, string pEviVersion)
		{
			// A scheduler id of "-1" skips the executed-scheduler start and end calls, and
			// "EOD_V2" is recorded as the user.
			return ControlGenerator(pIdPackage, "-1", "EOD_V2", pEviVersion);
		}

		public bool ControlGenerator(string pIdPackage, int? schedulerID)
		{
			// For a null schedulerID, Nullable.ToString gives "", which ControlGenerator turns
			// into SchedulerId -1. A version of "-1" makes each package use its last stored
			// version.
			return ControlGenerator(pIdPackage, schedulerID.ToString(), "EOD_V2", "-1");
		}

		/// <summary>
		/// Método controlador da execução - v2 
		/// </summary>
		/// <param name="pIdPackage">Id do pacote EOD</param>
		/// <param name="pSchedulerId">Id da operação. Utilizado para registro de log na tabela Executed_Scheduler</param>
		/// <param name="pRegUser">Nome do usuário do registro</param>
		/// <param name="pEviVersion">Versão do EOD a ser gerada</param>
		/// <returns></returns>
		public bool ControlGenerator(string pIdPackage, string pSchedulerId, string pRegUser, string pEviVersion)
		{
			// Stays -1 only until the first package id is parsed.
			int lEpkIid = -1;
			string lEviCode = null;
			int lEviVersion = 0;
			int lExsId = 0;

			// One result object is shared by every package in the loop. Errors added for one
			// package therefore still affect the IsValid checks for later packages.
			OperationResult lResultPackage = new OperationResult();
			OperationResult lResultExsStart = new OperationResult();

			try
			{

				// An empty scheduler id is treated as -1, the same value used when no scheduler is given.
				this.SchedulerId = pSchedulerId != string.Empty ? Convert.ToInt32(pSchedulerId) : -1;

				LogEvent.Log(EventLog.EventLogLevel.MethodStartEndAudit, "Iniciando método ControlGenerator.");

				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Executa ReturnProvider para obter um DataSet com todas empresas.");
				// The company list is loaded before the package text is checked, so it is fetched
				// even when the call then returns false.
				lResultPackage = EODBinGeneratorDo.ReturnProviders(this.ConnInfo, this.SchedulerId);

				if (pIdPackage == string.Empty)
				{
					LogEvent.Log(EventLog.EventLogLevel.Error, "É obrigatório informar o pacote.");
					return false;
				}

				// A trailing comma is dropped before splitting, so "12,15," becomes ["12", "15"].
				// Any non-numeric part makes Convert.ToInt32 throw, and the catch block then
				// returns false.
				string[] lPackages = pIdPackage.TrimEnd(',').Split(',');

				for (int i = 0; i < lPackages.Length; i++)
				{
					// From the second package on, this closes the record opened for the previous
					// package before a new one is started. Resetting lExsId keeps the record from
					// being closed twice.
					if (lExsId > 0)
					{
						OperationResult lResultExsEnd = ExecutedSchedulerDo.End(this.ConnInfo, lExsId, lResultPackage.IsValid ? ExecutedSchedulerStatus.Executed : ExecutedSchedulerStatus.Error, pRegUser);
						if (!lResultExsEnd.IsValid)
							LogEvent.Log(EventLog.EventLogLevel.Error, lResultExsEnd.GetFullErrorMessages());
						lExsId = 0;
					}

					lEpkIid = Convert.ToInt32(lPackages[i]);

					if (lResultPackage.IsValid)
					{

						LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, lResultPackage.ReturnObjectDataTable.Rows.Count + " empresas encontradas.");

						LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Executa procedure EOD_GETEODPACKAGE para buscar o EviCode do pacote " + lEpkIid + ".");
						// The first OR the value "-1" counts as a missing code. In that case
						// lEviCode and lEviVersion keep their values from the previous iteration.
						lEviCode = (string)EODBinGeneratorDo.GetEODPackage(this.ConnInfo, lEpkIid).ReturnObject;

						if (!string.IsNullOrEmpty(lEviCode) && lEviCode != "-1")
						{

							LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Executa procedure EOD_GETLASTVERSIONINFO para retornar a última versão do EviCode " + lEviCode + " encontrado.");
							// An explicit version applies to every package in the list. Otherwise
							// the last version is looked up for each code.
							if (pEviVersion != string.Empty && pEviVersion != "-1")
								lEviVersion = Convert.ToInt32(pEviVersion);
							else
								lEviVersion = Convert.ToInt32(EODBinGeneratorDo.ReturnLastVersion(this.ConnInfo, lEviCode).ReturnObject);

							LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Ultima versão encontrada para o EviCode " + lEviCode + " = " + lEviVersion + ".");

						}

						else
						{
							lResultPackage.AddErrorMessage("LAST VERSION EOD NOT FOUND");
							LogEvent.Log(EventLog.EventLogLevel.Error, "EviCode não definido para o pacote " + lEpkIid);
						}

					}

					//start registration of scheduling process

					if (pSchedulerId != string.Empty && pSchedulerId != "-1")
					{
						lResultExsStart = ExecutedSchedulerDo.Start(this.ConnInfo, Convert.ToInt32(pSchedulerId), lEviCode, lEviVersion, ExecutedSchedulerType.Binary, pRegUser);

						if (lResultExsStart.IsValid)
							lExsId = Convert.ToInt32(lResultExsStart.ReturnObject);
						else
							LogEvent.Log(EventLog.EventLogLevel.Error, lResultExsStart.GetFullErrorMessages());

					}
					if (lResultPackage.IsValid)
					{
						// Each package's thread result is attached as a child. Its validity is not
						// copied onto lResultPackage.
						lResultPackage.ChildOperationResults.Add(ControlThreads(lResultPackage.ReturnObjectDataTable,
																	   lEpkIid, lEviCode, lEviVersion, pSchedulerId));
					}

					if (lResultPackage.IsValid)
					{
						lResultPackage.ReturnObject = 1;
					}
					else
					{
						lResultPackage.ReturnObject = 0;
						LogEvent.Log(EventLog.EventLogLevel.Error, lResultPackage.GetFullErrorMessages());
					}
				}

				// Closes the record of the last package, using the status of the shared result.
				if (pSchedulerId != string.Empty && pSchedulerId != "-1")
				{
					if (lResultExsStart.IsValid)
					{
						if (lResultPackage.IsValid)
							lResultExsStart = ExecutedSchedulerDo.End(this.ConnInfo, lExsId, ExecutedSchedulerStatus.Executed, pRegUser);
						else
							lResultExsStart = ExecutedSchedulerDo.End(this.ConnInfo, lExsId, ExecutedSchedulerStatus.Error, pRegUser);

						if (!lResultExsStart.IsValid)
							LogEvent.Log(EventLog.EventLogLevel.Error, lResultExsStart.GetFullErrorMessages());
					}
				}
				LogEvent.Log(EventLog.EventLogLevel.MethodStartEndAudit, "Fim método ControlGenerator.");
				return lResultPackage.IsValid;
			}
			catch (Exception pErr)
			{
				// Closes an open record as Error, so a failed run does not leave it started.
				if (lExsId > 0)
				{
					lResultExsStart = ExecutedSchedulerDo.End(this.ConnInfo, lExsId, ExecutedSchedulerStatus.Error, pRegUser);
					if (!lResultExsStart.IsValid)
						LogEvent.Log(EventLog.EventLogLevel.Error, lResultExsStart.GetFullErrorMessages());
				}

				lResultPackage.OperationException = new SerializableException(pErr);
				lResultPackage.ReturnObject = 0;
				return false;
			}
		}

		/// <summary>
		/// metodo retorna MemoryStream de um data set
		/// </summary>
		/// <param name="pFlLittleBig">flag que indiva se a plataforma x86 (1) ou PowerPc (0)</param>
		/// <param name="pIdFile">Id do arquivo</param>
		/// <param name="pEviCode">Codigo da extração</param>
		/// <param name="pEviVersion">Numero de versão da extração</param>
		/// <returns>stream de memória</returns>
		public Stream BuildBinStream(int pFlLittleBig, int pIdFile,
			string pEviCode, int pEviVersion)
		{
			// A company id of -1 selects the general files rather than a single company's files.
			return BuildBinStream(pFlLittleBig, pIdFile, pEviCode, pEviVersion, -1);
		}

		/// <summary>
		/// metodo retorna MemoryStream de um data set
		/// </summary>
		/// <param name="pFlLittleBig">flag que indiva se a plataforma x86 (1) ou PowerPc (0)</param>
		/// <param name="pIdFile">Id do arquivo</param>
		/// <param name="pEviCode">Codigo da extração</param>
		/// <param name="pEviVersion">Numero de versão da extração</param>
		/// <param name="pIdCompany">Id da empresa</param>
		/// <returns>stream de memória</returns>
		public Stream BuildBinStream(int pFlLittleBig, int pIdFile,
			string pEviCode, int pEviVersion, int pIdCompany)
		{
			// The offset is reset here and again before writing, so each call builds a new stream
			// starting at byte 0.
			gOffSet = 0;
			DataTable lLayout, lData;
			OperationResult lResult;
			MemoryStream lStream = new MemoryStream();

			try
			{
				LogEvent.Log(EventLog.EventLogLevel.MethodStartEndAudit, "Iniciando método BuildBinStream.");

				if (pIdCompany > 0)
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Buscando dados dos arquivos para empresa ." + pIdCompany);
				else
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Buscando dados dos arquivos gerais.");

				//carrega as configurações de cada arquivo
				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Executa procedure EOD_LAYOUT para retornar o layout completo de campos do arquivo EFM_ID = " + pIdFile);
				lResult = EODBinGeneratorDo.ReturnLayout(pIdFile, this.ConnInfo);

				if (lResult.IsValid)
				{
					lLayout = lResult.ReturnObjectDataTable;
					// Fields are ordered by field order first and by level order within each
					// field. This order decides the byte layout written below.
					DataRow[] lLayoutFile = lLayout.Select("", "EFD_FIELDORDER ASC, EFL_LEVELORDER ASC");

					//Apos carregar o layout busca os dados dos arquivos para gravar o binario
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Executa procedure EOD_DATAFILES para retornar os dados do arquivo.");

					lResult = EODBinGeneratorDo.ReturnDataFiles(pIdFile, pIdCompany, pEviCode, pEviVersion, this.ConnInfo);

					if (lResult.IsValid)
					{
						lData = lResult.ReturnObjectDataTable;

						// The level object gets the sorted layout before the data. GetValues then
						// yields the records in write order and updates the shared status object
						// through its ref parameter.
						BinaryLevel lBinLevel = new BinaryLevel(1);
						lBinLevel.SetLayout(lLayoutFile);
						lBinLevel.AddData(lData);

						//gera os campos
						var lValues = lBinLevel.GetValues(ref this.gStatusBinaryFile);

						// inicializa as variáveis de controle
						gKey = string.Empty;
						gFillerFile = string.Empty;
						gFillerReg = string.Empty;
						gLevel = -1;
						gOffSet = 0;
						gOffSetQtde = -1;
						gQtdeControl = false;
						gControlHeader = false;

						// With no values the status is finished at once. Otherwise the expected
						// quantity is set before the per-record Refresh calls.
						if (lValues.Count == 0)
							this.gStatusBinaryFile.Finish(BinaryFileStep.SetStream);
						else
							this.gStatusBinaryFile.CalculateQtySync(lValues.Count);

						//grava os registros no arquivo
						int i = 0;
						foreach (BinaryRecordValue lCol in lValues)
						{
							i++;
							this.gStatusBinaryFile.Refresh(i, lValues.Count, BinaryFileStep.SetStream);
							// Each write returns the offset after the bytes it added, and that
							// offset is passed to the next write. This keeps the fields
							// contiguous.
							this.gOffSet = SetValueStream(lCol.Field.Name, lCol.Value, lCol.Field.ValueType, Convert.ToInt32(lCol.Field.Size), pFlLittleBig, lStream, this.gOffSet);
						}
					}
				}

				// A layout or data failure is only logged and marked on the status. The caller
				// still gets a stream, which is empty when nothing was written.
				if (!lResult.IsValid)
				{
					this.gStatusBinaryFile.SetError();

					LogEvent.Log(EventLog.EventLogLevel.Error, "[EFM_ID = " + pIdFile + " - Empresa - " + pIdCompany + " ] ERRO: " + lResult.GetFullErrorMessages());
				}
			}
			catch (Exception pErr)
			{
				this.gStatusBinaryFile.SetError();
				LogEvent.Log(EventLog.EventLogLevel.Error, pErr.Message);
				throw pErr;
			}
			return lStream;
		}

		/// <summary>
		/// Type.GetType returns null for a name it cannot resolve, and Type.GetTypeCode(null) then
		/// yields TypeCode.Empty.
		/// </summary>
		private TypeCode ConvertDataTypeToTypeCode(string pDataType)
		{
			// The name must be a full type name such as "System.Int32". A short name like "int"
			// does not resolve.
			return System.Type.GetTypeCode(System.Type.GetType(pDataType));
		}

		/// <summary>
		/// Writes the first layout row whose name, field order 99 and EFL_ID 1 all match. If
		/// nothing matches or the write throws, the error is logged and the incoming offset is
		/// returned unchanged.
		/// </summary>
		private int SetFiller(MemoryStream pStream, string pFillerDbFieldName, DataTable pLayout, int pOffSet, int pFlLittleBig)
		{
			DataRow lRow;
			DataRow[] lFind;
			string lValue = string.Empty;
			int lOffSet = pOffSet;

			try
			{
				// The field name is placed inside single quotes in the DataTable filter text.
				lFind = pLayout.Select("EFD_DBFIELDNAME = '" + pFillerDbFieldName + "' AND EFD_FIELDORDER = 99 AND EFL_ID = 1");
				if (lFind.Length > 0)
				{
					lRow = lFind[0];
					lOffSet = SetValueStream(lRow["["].ToString(),
					lRow["EFD_DBFIELDNAME"].ToString(),
					lRow["EFD_DATATYPE"].ToString(),
					Convert.ToInt32(lRow["EFD_FIELDSIZE"]), pFlLittleBig, pStream, pOffSet);
				}
			}
			catch (Exception pErr)
			{
				LogEvent.Log(EventLog.EventLogLevel.Error, pErr.Message);
			}

			return lOffSet;
		}

		/// <summary>
		/// Returns the offset after the written field. pOffSet is taken by value, so the caller
		/// must store the result.
		/// </summary>
		private int SetValueStream(string pFieldName, string pValue, string pDataTypeValue,
			int pFielSize, int pFlLittleBig, MemoryStream pStream, int pOffSet)
		{
			byte[] lBytes;
			int lOffSet = 0;
			string lValue = string.Empty;
            string lDataType = string.Empty;
            try
			{
                // Normalizes the type name so the enum can be parsed. For example,
                // "System.Decimal" becomes "DECIMAL", and Enum.Parse ignores case. A name with no
                // EODTypeCode member makes Enum.Parse throw ArgumentException, which is rethrown.
                lDataType = pDataTypeValue.ToUpper().Replace("SYSTEM.", "");
                // Three steps run in order: the text value is fitted to the field size, the text
                // is converted to bytes using the platform flag, and the bytes are written at the
                // offset. The last step returns the new offset.
                lValue = EODControlFile.SetChars(pValue, (EODTypeCode)Enum.Parse(typeof(EODTypeCode), lDataType, true), pFielSize);
                lBytes = EODControlFile.SwapFields(lValue, pFlLittleBig, (EODTypeCode)Enum.Parse(typeof(EODTypeCode), lDataType, true), pFielSize);
                lOffSet = EODControlFile.SetBits(ref pStream, ref pOffSet, pFielSize, lBytes, (EODTypeCode)Enum.Parse(typeof(EODTypeCode), lDataType, true), pFlLittleBig);
            }
			catch (Exception pErr)
			{
				throw pErr;
			}

			return lOffSet;
		}

		/// <summary>
		/// Returns an empty string unless the extracted text splits into exactly five
		/// comma-separated parts and a row matches.
		/// </summary>
		private string LocateField(string pNameField, DataTable pData)
		{
			string[] lValues;
			string lResult = string.Empty;

			try
			{
				// Takes the text from index 8 with length Length - 3. For names shorter than 11
				// characters, this range goes past the end and Substring throws.
				string lFieldLocate = pNameField.Substring(8, pNameField.Length - 3);
				lValues = lFieldLocate.Split(',');

				if (lValues.Length == 5)
				{
					// Parts 1 and 0 form the first comparison, and parts 3 and 4 form the second.
					// Part 2 names the column returned from the first matching row.
					DataRow[] lResults = pData.Select(lValues[1] + " = '" + lValues[0] + "'" + lValues[3] + " = '" + lValues[4] + "'");
					if (lResults.Length > 0)
						lResult = lResults[0][lValues[2]].ToString();
				}
			}
			catch (Exception pErr)
			{
				throw pErr;
			}

			return lResult;
		}

		/// <summary>
		/// Picks exactly one branch, in the order written. pReturnValue and pFieldWriteFlag tell
		/// the caller whether to write a value and which one. The method also updates the key,
		/// quantity and filler fields shared with BuildBinStream.
		/// </summary>
		private void LevelManager(int pLevel, int pOrder, int pLevelParent, string pKey, string pFieldName, DataRow pData, MemoryStream pStream, DataTable pLayoutFile, int pFlLittleBig, ref string pReturnValue, ref bool pFieldWriteFlag)
		{
			string lValueData = string.Empty;

			// Dynamic field names are returned as they are. Any other name must be a column of
			// pData, or the indexer throws.
			if (BinaryFieldValidation.IsDynamicField(pFieldName))
				lValueData = pFieldName;
			else
				lValueData = pData[pFieldName].ToString();

			pReturnValue = string.Empty;
			pFieldWriteFlag = false;

			//Tratamento de cabeçalho
			if (pLevel == 1 && pOrder == 0)
			{
				if (!gControlHeader)
				{
					pReturnValue = pFieldName;
					pFieldWriteFlag = true;
				}

				if (gControlHeader)
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Registro de cabeçalho, porém variável global já setada.");
				else
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Registro de cabeçalho. Seta variável global.");

				gControlHeader = true;
			}

			//Tratamento dos fillers de arquivo
			else if (pLevel == 1 && pOrder == 99 && !pFieldName.Contains("#LOCATE"))
			{
				gFillerFile = pFieldName;
				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Filler de arquivo identificado.");
			}

			//Tratamento dos fillers de registros
			else if (pLevel != 1 && pOrder == 99 && !pFieldName.Contains("#LOCATE"))
			{
				gFillerReg = pFieldName;
				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Filler de registro identificado.");
			}

			//Tratamento do campo de quantidade
			else if (pFieldName.Substring(0, 4) == "#QTY")
			{
				if (!gQtdeControl)
				{
					gQtdeControl = true;
					gQtdeCont = 0;
					gOffSetQtde = -1;
					pReturnValue = gQtdeCont.ToString();
					pFieldWriteFlag = true;
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Seta variável de controle de quantidade.");
				}
				else
				{
					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Quantidade já foi gerada.");
				}
			}

			//Analisa se a chave de controle deu quebra
			else if (gKey == pKey)
			{
				pReturnValue = lValueData;
				pFieldWriteFlag = true;
				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Chave atual , " + gKey + " igual chave anterior " + pKey + ".");
			}
			else if (pFieldName != gKey)
			{
				if (string.IsNullOrEmpty(pKey))
					gKey = pFieldName;
				else
					gKey = pKey;

				pReturnValue = lValueData;
				pFieldWriteFlag = true;
				gQtdeCont++;
				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Atualiza contador de quantidade. Qtde = " + gQtdeCont);
			}
			else if (lValueData != pData[gKey].ToString())
			{
				if (this.gQtdeControl)
					gOffSet = SetValueStream(pData["EFD_DBFIELDNAME"].ToString(), gQtdeCont.ToString(),
					pData["EFD_DATATYPE"].ToString(),
					Convert.ToInt32(pData["EFD_FIELDSIZE"]), pFlLittleBig, pStream, gOffSet);

				gQtdeCont = 0;
				gOffSetQtde = -1;

				if (pLevel == pLevelParent && pOrder == 99 && !pFieldName.Contains("#LOCATE"))
					gOffSet = SetFiller(pStream, gFillerReg, pLayoutFile, gOffSet, pFlLittleBig);

				if (string.IsNullOrEmpty(pKey))
					gKey = pFieldName;
				else
					gKey = pKey;

				pReturnValue = lValueData;
				pFieldWriteFlag = true;
				gQtdeCont++;
			}

			// Remembers the level of the last processed field.
			gLevel = pLevel;

			return;
		}

		/// <summary>
		/// The config is deserialized from EOD.config in the application base folder. Errors are
		/// not caught here, so they reach the constructor.
		/// </summary>
		private EODConfig ReadConfig()
		{
			//ler o arquivo de configuração
			string lFileConfig =
				Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) +
				"\\EOD.config";
			EODConfig lConfig;
			// The file is opened before the try block, so a missing file throws here. The stream
			// is closed on both the success path and the failure path.
			FileStream lStreamRD = new FileStream(lFileConfig, FileMode.Open, FileAccess.Read);

			try
			{
				//Desserializa os dados do config
				lConfig = new EODConfig();
				XmlSerializer lXmlserialier = new XmlSerializer(typeof(EODConfig));
				lConfig = (EODConfig)lXmlserialier.Deserialize(lStreamRD);
				lStreamRD.Close();
			}
			catch (Exception pErr)
			{
				lStreamRD.Close();
				throw pErr;
			}

			return lConfig;
		}

		/// <summary>
		/// Runs the general generator first and then one generator per company row. A failed
		/// generator does not stop the others, but each failure replaces the exception stored by
		/// the previous one.
		/// </summary>
		private OperationResult ControlThreads(DataTable pDtCompanies, int pEpkgId,
										string pEviCode, decimal pLastVersion, string pSchedulerId)
		{
			OperationResult lResult = new OperationResult();
			try
			{
				LogEvent.Log(EventLog.EventLogLevel.MethodStartEndAudit, "Iniciando método ControlThreads.");

				LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Lê arquivo de configuração EOD.config.");

				if (lResult.IsValid)
				{

					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Cria thread para processar aquivos gerais.");
					// The general generator takes no company id. The company generators below take
					// theirs from the first column of each row.
					this.gEODThreads = new List<EODBinaryGeneratorThread>();
					EODBinaryGeneratorThread lEODThreadGeneral = new EODBinaryGeneratorThread(pEpkgId, pEviCode, Convert.ToInt32(pLastVersion), this.gConfig,
						this.ConnInfo, EODBinaryGeneratorThread.EODThreadType.General, this.SchedulerId);
					this.gEODThreads.Add(lEODThreadGeneral);

					// The existing binary for this code and version is deleted before any
					// generator starts.
					EODControlFile.DeleteBinFile(pLastVersion, pEviCode, this.ConnInfo);

					if (!lEODThreadGeneral.StartWithoutThread())
						lResult.OperationException = new SerializableException(new Exception("Erro na geração de binário!"));


					LogEvent.Log(EventLog.EventLogLevel.MethodProcessInfo, "Cria thread para processar aquivos por empresa.");
					foreach (DataRow row in pDtCompanies.Rows)
					{
						// The decimal version is converted to int for each generator. SchedulerId
						// is passed in the constructor and then assigned again.
						EODBinaryGeneratorThread lEODThread = new EODBinaryGeneratorThread(pEpkgId, pEviCode, Convert.ToInt32(pLastVersion), Convert.ToInt32(row[0]), this.gConfig,
							this.ConnInfo, EODBinaryGeneratorThread.EODThreadType.Company, this.SchedulerId);
						lEODThread.SchedulerId = this.SchedulerId;
						this.gEODThreads.Add(lEODThread);
						if (!lEODThread.StartWithoutThread())
							lResult.OperationException = new SerializableException(new Exception("Erro na geração de binário para empresa " + Convert.ToInt32(row[0]) + "!"));
					}
				}

			}
			catch (Exception pErr)
			{
				lResult.OperationException = new SerializableException(pErr);
			}

			return lResult;
		}

	}
}
