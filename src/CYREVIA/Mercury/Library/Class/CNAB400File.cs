/*
 * Reads a fixed-width bank return file whose layout comes from an XML template that maps field ids
 * to a start position, a length and a type. The constructors load the template first, because it
 * fills FieldData, the occurrence code lists and the ignored-record settings that LoadFileLines
 * then uses to filter lines. Each kept line becomes a CNAB400Line holding its raw text and a
 * reference back to this object. Its properties parse values on demand through Process, using the
 * parent's FieldData. BankName is a separate lookup from a numeric bank code to a display name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
	public class CNAB400File
	{

		#region Construtores

		/// <summary>
		/// A null pTemplatefile is replaced by the name from GetTemplateName, and the template is
		/// read from the application's Config\BankTemplate folder. A null pFilename skips reading
		/// any data file, so the instance has its template settings but an empty Lines list. The
		/// template must load before the lines, because line filtering reads gIgnoredRecordInfo and
		/// IgnoredRecords.
		/// </summary>
		public CNAB400File(string pFilename, string pTemplatefile)
		{
			if (pTemplatefile == null) pTemplatefile = GetTemplateName();
			LoadFieldDefinitions(pTemplatefile);
			if (pFilename != null) LoadFileLines(pFilename);
		}

		/// <summary>
		/// Same as the two-argument constructor, except that the template is read from pPathLayout.
		/// A null or empty pPathLayout falls back to the default Config\BankTemplate folder.
		/// </summary>
		public CNAB400File(string pFilename, string pTemplatefile, string pPathLayout)
		{
			if (pTemplatefile == null) pTemplatefile = GetTemplateName();
            LoadFieldDefinitions(pTemplatefile, pPathLayout);
            if (pFilename != null) LoadFileLines(pFilename);
        }

		#endregion

		#region Propriedades e campos privados

		/// <summary>
		/// Holds the parsed lines in file order, without the first and last lines that survived
		/// filtering, which LoadFileLines removes.
		/// </summary>
		public List<CNAB400Line> Lines = new List<CNAB400Line>();
		/// <summary>
		/// Maps each template field id to a FieldInformation. Process looks fields up here by id
		/// and casts them back, so a key that is missing from the template makes every property
		/// that reads it fail.
		/// </summary>
		public Hashtable FieldData = new Hashtable();
		/// <summary>
		/// Filled from validoccurrences nodes. When the template has none, it holds only
		/// gDefaultValidOccurrence.
		/// </summary>
		public List<int> ValidOccurrences = new List<int>();
		/// <summary>
		/// Raw value attribute of the first validpaymentmodes node. It stays empty when the
		/// template lacks that node, and it is not split or parsed here.
		/// </summary>
		private string _ValidPaymentModes = string.Empty;
		private string _ReleaseOrderPaymentModes = string.Empty;
		public string ValidPaymentModes { get { return _ValidPaymentModes; } }
		public string ReleaseOrderPaymentModes { get { return _ReleaseOrderPaymentModes; } }
		/// <summary>
		/// Used only when the template declares no validoccurrences entries.
		/// </summary>
		private const int gDefaultValidOccurrence = 6;
		public List<int> IgnoredOccurrences = new List<int>();
		public List<int> RegisteredOccurrences = new List<int>();
		public List<int> RejectedOccurrences = new List<int>();
		public List<int> LowOccurrences = new List<int>();
		/// <summary>
		/// When this is null, no line is skipped by record type, even if IgnoredRecords has
		/// entries. When it is set, Start and Length pick the slice of each raw line that is
		/// compared against IgnoredRecords.
		/// </summary>
		public IgnoredRecordInfo gIgnoredRecordInfo = null;
		public List<string> IgnoredRecords = new List<string>();

		#endregion

		#region Métodos Públicos

		/// <summary>
		/// Maps a numeric bank code to a fixed display name through a switch. Any code not listed
		/// returns the number as text, so 999 gives "999". Codes 33 and 353 return the same name.
		/// </summary>
		public string BankName(int pBankCod)
		{
			string cReturn = "";

			switch (pBankCod)
			{
				case 213:
					cReturn = "ARBI S.A.";
					break;
				case 62:
					cReturn = "BANCO1.NET S.A.";
					break;
				case 479:
					cReturn = "BANKBOSTON BANCO MULTIPLO S.A.";
					break;
				case 184:
					cReturn = "BBA CREDITANSTALT S.A.";
					break;
				case 61:
					cReturn = "BCO ABB S.A.";
					break;
				case 246:
					cReturn = "BCO ABC-BRASIL S.A.";
					break;
				case 222:
					cReturn = "BCO AGF BRASEG S.A.";
					break;
				case 25:
					cReturn = "BCO ALFA S.A.";
					break;
				case 215:
					cReturn = "BCO AMERICA DO SUL S/A";
					break;
				case 318:
					cReturn = "BCO B.M.G  S/A";
					break;
				case 230:
					cReturn = "BCO BANDEIRANTES S/A";
					break;
				case 107:
					cReturn = "BCO BBM S.A.";
					break;
				case 69:
					cReturn = "BCO BNP S.A.";
					break;
				case 231:
					cReturn = "BCO BOAVISTA S/A";
					break;
				case 218:
					cReturn = "BCO BONSUCESSO S/A";
					break;
				case 351:
					cReturn = "BCO BOZZANO SIMONSEN S/A";
					break;
				case 237:
					cReturn = "BCO BRADESCO S/A";
					break;
				case 225:
					cReturn = "BCO BRASCAN S.A.";
					break;
				case 44:
					cReturn = "BCO BVA S.A.";
					break;
				case 412:
					cReturn = "BCO CAPITAL S.A.";
					break;
				case 40:
					cReturn = "BCO CARGILL S.A.";
					break;
				case 376:
					cReturn = "BCO CHASE MANHATTAN S.A.";
					break;
				case 477:
					cReturn = "BCO CITIBANK N.A.";
					break;
				case 505:
					cReturn = "BCO CREDIT SUISSE";
					break;
				case 229:
					cReturn = "BCO CRUZEIRO DO SUL S.A.";
					break;
				case 75:
					cReturn = "BCO CR2 S.A.";
					break;
				case 3:
					cReturn = "BCO DA AMAZONIA S/A";
					break;
				case 244:
					cReturn = "BCO DA CIDADE DE SAO PAULO S/A";
					break;
				case 291:
					cReturn = "BCO DE CREDITO NACIONAL S/A";
					break;
				case 240:
					cReturn = "BCO DE CREDITO REAL DE MINAS GERAI";
					break;
				case 300:
					cReturn = "BCO DE LA NACION ARGENTINA";
					break;
				case 24:
					cReturn = "BCO DE PERNAMBUCO S/A";
					break;
				case 456:
					cReturn = "BCO DE TOKYO MITSUBISHI BRASIL S.A.";
					break;
				case 1:
					cReturn = "BCO DO BRASIL SA";
					break;
				case 35:
					cReturn = "BCO DO ESTADO DE CEARA S/A.";
					break;
				case 21:
					cReturn = "BCO DO ESTADO DE ESPIRITO SANTO S/A";
					break;
				case 48:
					cReturn = "BCO DO ESTADO DE MINAS GERAIS S/A.";
					break;
				case 33:
					cReturn = "SANTANDER BRASIL S/A";
					break;
				case 47:
					cReturn = "BCO DO ESTADO DE SERGIPE S/A.";
					break;
				case 27:
					cReturn = "BCO DO ESTADO DE STA.CATARINA S/A.";
					break;
				case 36:
					cReturn = "BCO DO ESTADO DO MARANHAO S/A.";
					break;
				case 37:
					cReturn = "BCO DO ESTADO DO PARA S/A.";
					break;
				case 39:
					cReturn = "BCO DO ESTADO DO PIAUI S.A.";
					break;
				case 41:
					cReturn = "BCO DO ESTADO DO R.G. DO SUL S/A";
					break;
				case 4:
					cReturn = "BCO DO NORDESTE DO BRASIL S/A.";
					break;
				case 30:
					cReturn = "BCO ESTADO PARAIBA S/A";
					break;
				case 370:
					cReturn = "BCO EUROPEU P/ A AMERICA LATINA S/A.";
					break;
				case 496:
					cReturn = "BCO EXTERIOR DE ESPANA";
					break;
				case 626:
					cReturn = "BCO FICSA S/A";
					break;
				case 233:
					cReturn = "BCO GE CAPITAL S.A.";
					break;
				case 612:
					cReturn = "BCO GUANABARA S/A";
					break;
				case 258:
					cReturn = "BCO INDUSCRED S/A.";
					break;
				case 604:
					cReturn = "BCO INDUSTRIAL DO BRASIL S.A.";
					break;
				case 320:
					cReturn = "BCO INDUSTRIAL E COMERCIAL S/A";
					break;
				case 630:
					cReturn = "BCO INTERCAPS.A.";
					break;
				case 341:
					cReturn = "BCO ITAU S/A";
					break;
				case 217:
					cReturn = "BCO JOHN DEERE S.A.";
					break;
				case 600:
					cReturn = "BCO LUSO BRASILEIRO S.A.";
					break;
				case 394:
					cReturn = "BCO MERCANTIL DE CREDITO S/A";
					break;
				case 389:
					cReturn = "BCO MERCANTIL DO BRASIL S/A";
					break;
				case 7:
					cReturn = "BCO NACIONAL DESC.ECON.E SOCIAL";
					break;
				case 415:
					cReturn = "BCO NACIONAL S/A.";
					break;
				case 45:
					cReturn = "BCO OPPORTUNITY S.A.";
					break;
				case 623:
					cReturn = "BCO PANAMERICANO S.A.";
					break;
				case 65:
					cReturn = "BCO PATAGON";
					break;
				case 611:
					cReturn = "BCO PAULISTA S.A.";
					break;
				case 613:
					cReturn = "BCO PECUNIA S/A";
					break;
				case 643:
					cReturn = "BCO PINE S.A.";
					break;
				case 73:
					cReturn = "BCO POPULAR";
					break;
				case 638:
					cReturn = "BCO PROSPER S/A";
					break;
				case 70:
					cReturn = "BCO REGIONAL DE BRASILIA S/A";
					break;
				case 633:
					cReturn = "BCO RENDIMENTO S.A.";
					break;
				case 494:
					cReturn = "BCO REPUBLICA ORIENTAL DEL URUGUAY";
					break;
				case 453:
					cReturn = "BCO RURAL DE MINAS GERAIS S/A";
					break;
				case 72:
					cReturn = "BCO RURAL MAIS S.A.";
					break;
				case 422:
					cReturn = "BCO SAFRA S/A";
					break;
				case 250:
					cReturn = "BCO SCHAHIN";
					break;
				case 637:
					cReturn = "BCO SOFISA S/A";
					break;
				case 366:
					cReturn = "BCO SOGERAL S/A";
					break;
				case 347:
					cReturn = "BCO SUDAMERIS DO BRASIL S/A";
					break;
				case 464:
					cReturn = "BCO SUMITOMO BRASILEIRO S/A";
					break;
				case 634:
					cReturn = "BCO TRIANGULO S.A.";
					break;
				case 493:
					cReturn = "BCO UNION - BRASIL S.A.";
					break;
				case 610:
					cReturn = "BCO VR S/A";
					break;
				case 480:
					cReturn = "BCO WACHOVIA S.A";
					break;
				case 219:
					cReturn = "BCO ZOGBI";
					break;
				case 495:
					cReturn = "BCO.DE LA PROVINCIA DE BUENOS AIRES";
					break;
				case 294:
					cReturn = "BCR/EM ABSORCAO";
					break;
				case 96:
					cReturn = "BMF SA";
					break;
				case 116:
					cReturn = "BNL DO BRASIL S.A.";
					break;
				case 263:
					cReturn = "CACIQUES.A.";
					break;
				case 266:
					cReturn = "CEDULA S.A.";
					break;
				case 241:
					cReturn = "CLASSICO S.A.";
					break;
				case 175:
					cReturn = "CONTINENTAL BANCO S.A.";
					break;
				case 109:
					cReturn = "CREDIBANCO S.A.";
					break;
				case 104:
					cReturn = "CX.ECONOMICA FEDERAL";
					break;
				case 210:
					cReturn = "DEUTSCH SUDAMERIKANISCHE BANK";
					break;
				case 487:
					cReturn = "DEUTSCHE BANK S.A.-BANCO ALEMAO";
					break;
				case 214:
					cReturn = "DIBENS S.A.";
					break;
				case 265:
					cReturn = "FATOR S.A.";
					break;
				case 224:
					cReturn = "FIBRA S.A.";
					break;
				case 200:
					cReturn = "FICRISA AXELRUD S.A.";
					break;
				case 199:
					cReturn = "FINANCIAL PORTUGUES";
					break;
				case 473:
					cReturn = "FINANCIAL PORTUGUES-EM ABSORCAO";
					break;
				case 252:
					cReturn = "FININVEST S.A.";
					break;
				case 399:
					cReturn = "HSBC BANK S.A.-BANCO MULTIPLO";
					break;
				case 63:
					cReturn = "IBIBANKS/A";
					break;
				case 492:
					cReturn = "ING BANK N.V.";
					break;
				case 249:
					cReturn = "INVESTCRED S.A.";
					break;
				case 106:
					cReturn = "ITABANCO S/A";
					break;
				case 74:
					cReturn = "J SAFRA";
					break;
				case 235:
					cReturn = "LIBERAL S.A.";
					break;
				case 472:
					cReturn = "LLOYDS BANK PLC";
					break;
				case 204:
					cReturn = "MANTRUST S.R.L. S.A.";
					break;
				case 212:
					cReturn = "MATONE S.A.";
					break;
				case 488:
					cReturn = "MORGAN GUARANTY TRUST COMPANY OF NEW";
					break;
				case 148:
					cReturn = "MULTIBANCO S/A";
					break;
				case 151:
					cReturn = "NOSSA CAIXA NOSSO BANCO S.A.";
					break;
				case 208:
					cReturn = "PACTUAL S.A.";
					break;
				case 254:
					cReturn = "PARANA BANCO S.A.";
					break;
				case 216:
					cReturn = "REGIONAL MALCON S.A.";
					break;
				case 8:
					cReturn = "SANTANDER  MERIDIONAL S/A.";
					break;
				case 353:
					cReturn = "SANTANDER BRASIL S/A";
					break;
				case 211:
					cReturn = "SISTEMA S.A.";
					break;
				case 243:
					cReturn = "STOCK MAXIMA S.A.";
					break;
				case 247:
					cReturn = "UBS WARBURG S.A";
					break;
				case 409:
					cReturn = "UNIAO DE BANCOS BRASILEIROS S/A";
					break;
				case 744:
					cReturn = "BANKBOSTON N.A";
					break;
				case 752:
					cReturn = "BANQUE NATIONALE DE PARIS BRASIL S.A";
					break;
				case 740:
					cReturn = "BARCLAYS E GALICIA S.A.";
					break;
				case 654:
					cReturn = "BCO A.J. RENNER S/A";
					break;
				case 719:
					cReturn = "BCO BANIF PRIMUS S.A.";
					break;
				case 739:
					cReturn = "BCO BGN S.A.";
					break;
				case 745:
					cReturn = "BCO CITIBANK S.A.";
					break;
				case 753:
					cReturn = "BCO COMERCIAL URUGUAI S.A.";
					break;
				case 756:
					cReturn = "BCO COOPERATIVO DO BRASIL S/A";
					break;
				case 748:
					cReturn = "BCO COOPERATIVO SICREDI S.A";
					break;
				case 721:
					cReturn = "BCO CREDIBEL S.A.";
					break;
				case 733:
					cReturn = "BCO DAS NACOES S.A.";
					break;
				case 707:
					cReturn = "BCO DAYCOVAL S.A.";
					break;
				case 743:
					cReturn = "BCO EMBLEMA S/A";
					break;
				case 734:
					cReturn = "BCO GERDAU S.A.";
					break;
				case 653:
					cReturn = "BCO INDUSVAL S.A.";
					break;
				case 755:
					cReturn = "BCO MERRILL LYNCH S.A.";
					break;
				case 746:
					cReturn = "BCO MODAL S/A";
					break;
				case 650:
					cReturn = "BCO PEBB S/A";
					break;
				case 735:
					cReturn = "BCO POTTENCIAL S.A.";
					break;
				case 741:
					cReturn = "BCO RIBEIRAO PRETO S.A.";
					break;
				case 655:
					cReturn = "BCO VOTORANTIM S.A.";
					break;
				case 749:
					cReturn = "BR BANCO MERCANTIL S.A";
					break;
				case 751:
					cReturn = "DRESDNER BANK BRASIL S.A";
					break;
				case 652:
					cReturn = "FRANCES E BRASILEIRO S.A.";
					break;
				case 705:
					cReturn = "INVESTCORP  SA";
					break;
				case 757:
					cReturn = "KEB DO BRASILS.A.";
					break;
				case 738:
					cReturn = "MORADA S/A";
					break;
				case 747:
					cReturn = "RAIBOBANK DO BRASIL S/A";
					break;
				default:
					cReturn = pBankCod.ToString();
					break;
			}

			return cReturn;
		}

		#endregion

		#region Métodos Privados

		/// <summary>
		/// Reads every line, drops blank ones and, when gIgnoredRecordInfo is set, drops lines
		/// whose slice matches an IgnoredRecords entry exactly. Each remaining line is wrapped in a
		/// CNAB400Line that points back to this file.
		/// </summary>
		private void LoadFileLines(string pFilename)
		{
			try
			{
				FileReader reader = new FileReader(pFilename);
				foreach (string sLine in reader.Lines)
					if (sLine.Trim().Length > 0)
						if ((gIgnoredRecordInfo == null) || !IgnoredRecords.Contains(sLine.Substring(gIgnoredRecordInfo.Start, gIgnoredRecordInfo.Length)))
							Lines.Add(new CNAB400Line(sLine, this));
				// The two removals count only lines that passed the filters above. With exactly
				// one kept line, the first RemoveAt empties the list and the second gets index -1,
				// which throws and is wrapped below.
				if (Lines.Count > 0)
				{
					Lines.RemoveAt(0);
					Lines.RemoveAt(Lines.Count - 1);
				}
			}
			catch (Exception ex)
			{
				// Any failure, from reading, slicing or removing, is rethrown as a plain Exception
				// carrying only the inner message, so the original exception type and stack are
				// not kept.
				throw new Exception("Falha ao carregar as linhas do arquivo. " + ex.Message);
			}
		}

		/// <summary>
		/// Carrega o template no arquivo Config\BankTemplate\pTemplatefile
		/// </summary>
		private void LoadFieldDefinitions(string pTemplatefile)
		{
			LoadFieldDefinitions(pTemplatefile, null);
		}

		/// <summary>
		/// Carrega o template no caminho recebido em parampetro
		/// </summary>
		private void LoadFieldDefinitions(string pTemplatefile, string pPathLayout)
		{
			// Each failure inside this block, such as a missing file, malformed XML, an absent
			// attribute, a non-numeric start or length, or a duplicate field id, is rethrown as
			// one generic Exception with the inner message appended.
			try
			{
                XmlDocument doc = new XmlDocument();
                
                if (string.IsNullOrEmpty(pPathLayout))
                {
                    doc.Load(AppDomain.CurrentDomain.BaseDirectory + @"Config\BankTemplate\" + pTemplatefile);
                }
                else
                {	
                    // pPathLayout is joined to the file name without a separator, so it must end
                    // with one. For example "C:\layouts\" plus "x.xml" gives "C:\layouts\x.xml".
                    doc.Load(pPathLayout + pTemplatefile);
                }
                

				// FieldData is replaced, but the occurrence lists and IgnoredRecords below are
				// appended to. These lists start empty only because this runs once per instance,
				// from the constructor.
				FieldData = new Hashtable();
				foreach (XmlNode node in doc.SelectNodes("//format/field"))
				{
					FieldInformation info = new FieldInformation();
					// Start is used directly as a Substring index, so template positions are
					// zero-based.
					info.Start = Convert.ToInt32(node.Attributes["start"].Value);
					info.Length = Convert.ToInt32(node.Attributes["length"].Value);
					// The type is lowercased here so that the comparisons in Process can use
					// lowercase literals, whatever the case in the XML.
					info.Type = node.Attributes["type"].Value.ToLower();
					// Hashtable.Add throws on a repeated id, so each field id may appear once per
					// template.
					FieldData.Add(node.Attributes["id"].Value, info);
				}

                if(doc.SelectNodes("//format/validpaymentmodes").Count > 0)
                {
                    // If several validpaymentmodes nodes exist, SelectSingleNode keeps only the
                    // first. The releaseorderpaymentmode block below behaves the same way.
                    XmlNode nodeValidPay = doc.SelectSingleNode("//format/validpaymentmodes");
                    _ValidPaymentModes = nodeValidPay.Attributes["value"].Value;
                }

                if (doc.SelectNodes("//format/releaseorderpaymentmode").Count > 0)
                {
                    XmlNode nodeReleasePay = doc.SelectSingleNode("//format/releaseorderpaymentmode");
                    _ReleaseOrderPaymentModes = nodeReleasePay.Attributes["value"].Value;
                }

				// Each validoccurrences node adds one integer, so several codes need several
				// nodes. The ignored, registered, rejected and low lists below follow the same
				// pattern, but they have no default and stay empty when absent.
				if (doc.SelectNodes("//format/validoccurrences").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/validoccurrences"))
					{
						ValidOccurrences.Add(Convert.ToInt32(node.Attributes["value"].Value));
					}
				}
				else
				{
					ValidOccurrences.Add(gDefaultValidOccurrence);
				}
				if (doc.SelectNodes("//format/ignoredoccurrences").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/ignoredoccurrences"))
					{
						IgnoredOccurrences.Add(Convert.ToInt32(node.Attributes["value"].Value));
					}
				}
				if (doc.SelectNodes("//format/registeredoccurrences").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/registeredoccurrences"))
					{
						RegisteredOccurrences.Add(Convert.ToInt32(node.Attributes["value"].Value));
					}
				}
				if (doc.SelectNodes("//format/rejectedoccurrences").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/rejectedoccurrences"))
					{
						RejectedOccurrences.Add(Convert.ToInt32(node.Attributes["value"].Value));
					}
				}
				if (doc.SelectNodes("//format/lowoccurrences").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/lowoccurrences"))
					{
						LowOccurrences.Add(Convert.ToInt32(node.Attributes["value"].Value));
					}
				}
				if (doc.SelectNodes("//format/ignoredrecords").Count > 0)
				{
					foreach (XmlNode node in doc.SelectNodes("//format/ignoredrecords"))
					{
						// Values are stored as raw text and compared exactly against the slice cut
						// in LoadFileLines, so they must match in length, spaces included.
						IgnoredRecords.Add(node.Attributes["value"].Value);
					}
				}
				if (doc.SelectNodes("//format/ignoredrecordinfo").Count > 0)
				{
					// Each ignoredrecordinfo node replaces the previous object, so when several
					// are present only the last one takes effect.
					foreach (XmlNode node in doc.SelectNodes("//format/ignoredrecordinfo"))
					{
						gIgnoredRecordInfo = new IgnoredRecordInfo();
						gIgnoredRecordInfo.Start = Convert.ToInt32(node.Attributes["start"].Value);
						gIgnoredRecordInfo.Length = Convert.ToInt32(node.Attributes["length"].Value);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Xml de template ou não encontrado: " + ex.Message);
			}
		}

		internal static string GetTemplateName()
		{
			// The template file name is a stored settings value with ".xml" appended. For example,
			// a stored value of "abc" gives "abc.xml".
			return Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB") + ".xml";
		}

        #endregion

        #region Classes Filhas

        /// <summary>
        /// Shared parsing for template-driven lines. Subclasses set RawLine and ParentFile, then
        /// call Process with a field id to get a typed value.
        /// </summary>
        public abstract class _base400Line
		{
			/// <summary>
			/// Looks up the field id in the parent's FieldData, slices RawLine with SafeParse and
			/// converts the slice according to the lowercase type. It returns a string, a decimal,
			/// a DateTime or an int, and returns null for a type not listed here. A conversion
			/// failure becomes a generic Exception with a fixed message, and the rethrow in the
			/// outer catch lets the missing-key exception pass to the caller unchanged.
			/// </summary>
			protected object Process(string pKey)
			{
				try
				{
					if (ParentFile.FieldData[pKey] == null) throw new Exception("Chave do valor não encontrada na coleção: Processando arquivo CNAB400");
					FieldInformation info = (FieldInformation)ParentFile.FieldData[pKey];
					if (info.Type == "string")
					{
						return SafeParse(info.Start, info.Length);
					}
					else if (info.Type == "decimal")
					{
						// An empty slice, meaning a line too short for the field, yields 0 instead
						// of a conversion error.
						if (SafeParse(info.Start, info.Length) == string.Empty) return 0m;
						try
						{
							string temp = this.SafeParse(info.Start, info.Length);
							// The text is read as an integer count of hundredths, with two implied
							// decimal places. For example, "0000012345" becomes 12345 and then
							// 123.45.
							decimal ddd = Convert.ToDecimal(this.SafeParse(info.Start, info.Length));
							return ddd / 100;
						}
						catch
						{
							throw new Exception("Não foi possivel converter valor em numérico");
						}
					}
					else if (info.Type == "date")
					{
						try
						{
							string sSafeData = SafeParse(info.Start, info.Length);
							// Reads ddmmyy: characters 0-1 are the day, 2-3 the month and 4-5 the
							// year, which is prefixed with "20", so only years 2000-2099 are
							// produced. An empty or too-short slice makes Substring throw, which
							// is reported as a date format error.
							return new DateTime(Convert.ToInt32("20" + sSafeData.Substring(4, 2)), Convert.ToInt32(sSafeData.Substring(2, 2)), Convert.ToInt32(sSafeData.Substring(0, 2)));
						}
						catch
						{
							throw new Exception("Erro no formato da data");
						}
					}
					else if (info.Type == "date_ddmmyyyy")
					{
						try
						{
							string sSafeData = SafeParse(info.Start, info.Length);
							// Reads ddmmyyyy, using a four-digit year from characters 4-7.
							return new DateTime(Convert.ToInt32(sSafeData.Substring(4, 4)), Convert.ToInt32(sSafeData.Substring(2, 2)), Convert.ToInt32(sSafeData.Substring(0, 2)));
						}
						catch
						{
							throw new Exception("Erro no formato da data");
						}
					}
					else if (info.Type == "date_yymmdd")
					{
						try
						{
							string sSafeData = SafeParse(info.Start, info.Length);
							// Reads yymmdd: the year comes first and is prefixed with "20", then
							// the month, then the day from characters 4-5.
							return new DateTime(Convert.ToInt32("20" + sSafeData.Substring(0, 2)), Convert.ToInt32(sSafeData.Substring(2, 2)), Convert.ToInt32(sSafeData.Substring(4, 2)));
						}
						catch
						{
							throw new Exception("Erro no formato da data");
						}
					}
					else if (info.Type == "date_yyyymmdd")
					{
						try
						{
							string sSafeData = SafeParse(info.Start, info.Length);
							// Reads yyyymmdd, with the four-digit year in characters 0-3.
							return new DateTime(Convert.ToInt32(sSafeData.Substring(0, 4)), Convert.ToInt32(sSafeData.Substring(4, 2)), Convert.ToInt32(sSafeData.Substring(6, 2)));
						}
						catch
						{
							throw new Exception("Erro no formato da data");
						}
					}
					else if (info.Type == "int")
					{
						try
						{
							// Convert.ToInt32 rejects an empty slice, so a line too short for an
							// int field raises the integer format error here and does not give 0
							// the way a decimal field does.
							return Convert.ToInt32(SafeParse(info.Start, info.Length));
						}
						catch
						{
							throw new Exception("Erro no formato de inteiro ");
						}
					}
					else
						return null;
				}
				catch (Exception) { throw; };
				return null;
			}

			/// <summary>
			/// Substring throws when the range runs past the end of RawLine, even partly. In that
			/// case this returns an empty string, so a field that overlaps the line end by one
			/// character yields empty, not the shorter text.
			/// </summary>
			protected string SafeParse(int pStart, int pLenght)
			{
				try
				{
					return this.RawLine.Substring(pStart, pLenght);
				}
				catch
				{
					return string.Empty;
				}
			}
			public string RawLine = string.Empty;
			/// <summary>
			/// Gives Process access to FieldData. It is set only by the CNAB400Line constructor.
			/// </summary>
			protected CNAB400File ParentFile = null;
		}

		public class CNAB400Line : _base400Line
		{
			#region Construtores

			public CNAB400Line(string pRawline, CNAB400File pParentFile)
			{
				this.RawLine = pRawline;
				this.ParentFile = pParentFile;
			}

			#endregion

			#region Métodos

			/// <summary>
			/// When SystemParameters.SUMBANKBILLETTAX is "1", the collection fee is added to the
			/// paid amount. For example, a paid value of 100.00 plus a fee of 2.50 returns 102.50.
			/// Because TarifaCobranca returns 0 on any failure, a template without TARIFA_COBRANCA
			/// still works in that mode.
			/// </summary>
			public decimal ValorPago
			{
				get
				{
                    if(SystemParameters.SUMBANKBILLETTAX == "1")
					{
						decimal teste = Convert.ToDecimal(this.Process("VALOR_PAGO"));
						teste =teste + this.TarifaCobranca;

						return teste;
					}
					else 
					return Convert.ToDecimal(this.Process("VALOR_PAGO"));

				}
			}

			public DateTime DataPagamento
			{
				get
				{
					// A null from Process, returned for an unknown field type, makes
					// Convert.ToDateTime return DateTime.MinValue.
					return Convert.ToDateTime(this.Process("DATA_PAGAMENTO"));
				}
			}

			public DateTime DataVencimento
			{
				get
				{
					// A missing DATA_VENCIMENTO key in the template throws from Process, because
					// this getter has no catch. The same applies to DataPagamento and DataCredito.
					return Convert.ToDateTime(this.Process("DATA_VENCIMENTO"));
				}
			}

			public DateTime DataCredito
			{
				get
				{
					return Convert.ToDateTime(this.Process("DATA_CREDITO"));
				}
			}

			public string NossoNumero
			{
				get
				{
					// Process returns null for an unknown field type, so this ToString throws a
					// NullReferenceException in that case.
					return this.Process("NOSSO_NUMERO").ToString();
				}
			}

			public int Sequencial
			{
				get
				{
					// A null from Process, returned for an unknown field type, is converted to 0.
					return Convert.ToInt32(this.Process("SEQUENCIAL"));
				}
			}

			public int CodigoOcorrencia
			{
				get
				{
					// Any field type that yields digits works here, because Convert.ToInt32 also
					// parses a string-typed value such as "06". A decimal-typed field would
					// already have been divided by 100 before conversion.
					return Convert.ToInt32(this.Process("CODIGO_OCORRENCIA"));
				}
			}

			public int BancoCobrador
			{
				get
				{
					return Convert.ToInt32(this.Process("BANCO"));
				}
			}

			public string AgenciaCobradora
			{
				get
				{
					// A string-typed AGENCIA is returned as the raw slice with its padding. An
					// empty string is returned when the line is too short.
					return this.Process("AGENCIA").ToString();
				}
			}

			public string MotivoRejeicao
			{
				get
				{
					return this.Process("REJEICAO").ToString();
				}
			}

			/// <summary>
			/// Returns null when the field is missing, fails to parse, or is exactly "0" or empty.
			/// A value such as "00" does not equal "0" and is returned as is.
			/// </summary>
			public string CodigoLiquidacao
			{
				get
				{
					string cReturn = null;
					try
					{
						cReturn = this.Process("CODIGO_LIQUIDACAO").ToString();
						if (cReturn.ToString() == "0" || String.IsNullOrEmpty(cReturn.ToString()))
							cReturn = null;
					}
					catch { /* no-op */ }
					return cReturn;
				}
			}

			/// <summary>
			/// Returns null for zero or for any failure, so "00" in a string-typed field converts
			/// to 0 and becomes null. If the template types this field as decimal, the implied
			/// division by 100 applies, so "05" becomes 0.05.
			/// </summary>
			public decimal? TipoPagamento
			{
				get
				{
					decimal? nReturn = null;
					try
					{
						nReturn = Convert.ToDecimal(this.Process("TIPO_PAGAMENTO"));
						if (nReturn == 0) nReturn = null;
					}
					catch { /* no-op */ }
					return nReturn;
				}
			}

			/// <summary>
			/// Every exception, including a field id missing from the template, is swallowed and
			/// reported as 0. Multa and Juros below behave the same way.
			/// </summary>
			public decimal TarifaCobranca
			{
				get
				{
					try
					{
						return Convert.ToDecimal(this.Process("TARIFA_COBRANCA"));
					}
					catch { return 0; }
				}
			}

			public decimal Multa
			{
				get
				{
					try
					{
						return Convert.ToDecimal(this.Process("MULTA"));
					}
					catch { return 0; }
				}
			}

			public decimal Juros
			{
				get
				{
					try
					{
						return Convert.ToDecimal(this.Process("JUROS"));
					}
					catch { return 0; }
				}
			}

			#endregion
		}

		/// <summary>
		/// Start is a zero-based index into the raw line, and Type is stored lowercase by
		/// LoadFieldDefinitions to match the type names that Process checks.
		/// </summary>
		public struct FieldInformation
		{
			public int Start;
			public int Length;
			public string Type;
		}

		/// <summary>
		/// Zero-based slice of each raw line, compared against IgnoredRecords when LoadFileLines
		/// decides which lines to skip.
		/// </summary>
		public class IgnoredRecordInfo
		{
			public int Start;
			public int Length;
		}

		#endregion
	}
}
