/*
 * Reads a CNAB240 bank return file into fixed-position records, using an XML template to say where
 * each field sits. The constructors first load the template and then read the data file. Loading
 * the template fills FieldData with each field id's offset, length and type, and also sets
 * ValidPaymentModes and ValidOccurrences. Reading the data file joins non-blank lines two at a
 * time into CNAB240Line records and drops the first and last records. Each CNAB240Line keeps a
 * reference to this file. On every property read it looks its field up in the shared FieldData,
 * cuts that slice from its raw text and converts it by the declared type. BankName is a separate
 * lookup from a numeric bank code to a bank name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    public class CNAB240ReturnFile
    {

        #region Properties
        /// <summary>
        /// Records of the data file, each built from two consecutive non-blank text lines;
        /// LoadFileLines fills it and then removes the first and last records.
        /// </summary>
        public System.Collections.Generic.List<CNAB240ReturnFile.CNAB240Line> Lines = new List<CNAB240Line>();
        /// <summary>
        /// Maps a template field id to its boxed FieldInformation. Every line reads it through its
        /// ParentFile reference, and each template load replaces it with a new table.
        /// </summary>
        public Hashtable FieldData = new Hashtable();
        /// <summary>
        /// Occurrence codes read from the template's validoccurrences elements, or only
        /// gDefaultValidOccurrence when there are none; template loading appends to this list and
        /// never clears it.
        /// </summary>
        public List<int> ValidOccurrences = new List<int>();

        /// <summary>
        /// Raw value attribute of the template's first validpaymentmodes element; it stays empty
        /// when the template has no such element.
        /// </summary>
        string _ValidPaymentModes = string.Empty;
        #endregion
        #region Constructors

        /// <summary>
        /// A null template name falls back to GetTemplateName. A null data file name skips file
        /// reading and leaves Lines empty, so the object holds only the template definitions.
        /// </summary>
        public CNAB240ReturnFile(string pFilename, string pTemplatefile)
        {
            if (pTemplatefile == null) pTemplatefile = GetTemplateName();

            // Capitura os nomes de campos e posições
            LoadFieldDefinitions(pTemplatefile);

            // Captura as linhas do arquivo
            if (pFilename != null) LoadFileLines(pFilename);

        }

        /// <summary>
        /// Works like the two-argument constructor, but the template is read from pPathLayout
        /// joined directly to the template name; a null or empty pPathLayout uses the default
        /// template folder.
        /// </summary>
        public CNAB240ReturnFile(string pFilename, string pTemplatefile, string pPathLayout)
        {
            if (pTemplatefile == null) pTemplatefile = GetTemplateName();
            
            // Capitura os nomes de campos e posições
            LoadFieldDefinitions(pTemplatefile, pPathLayout);

            // Captura as linhas do arquivo
            if (pFilename != null) LoadFileLines(pFilename);

        }
        #endregion

        public string ValidPaymentModes
        {
            get
            {
                return _ValidPaymentModes;
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds the default template file name from a setting read with the two fixed keys, then
        /// appends the .xml extension.
        /// </summary>
        internal static string GetTemplateName()
        {
            return CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB") + ".xml";  
        }
        /// <summary>
        /// Retorna o nome do banco de acordo com o código.
        /// </summary>
        /// <param name="pBankCod">Código do Banco</param>
        /// <returns>Nome do Banco, ou o próprio código quando não conhecido.</returns>
        public string BankName(int pBankCod)
        {
            string bankname = "";

            // Any code without a case falls to the default branch, which returns the code itself
            // as text, so 999 gives "999" and the result is never empty.
            switch (pBankCod)
            {
                case 1: bankname = "BCO DO BRASIL SA"; break;
                case 3: bankname = "BCO DA AMAZONIA S/A"; break;
                case 4: bankname = "BCO DO NORDESTE DO BRASIL S/A."; break;
                case 7: bankname = "BCO NACIONAL DESC.ECON.E SOCIAL"; break;
                case 8: bankname = "SANTANDER  MERIDIONAL S/A."; break;
                case 21: bankname = "BCO DO ESTADO DE ESPIRITO SANTO S/A"; break;
                case 24: bankname = "BCO DE PERNAMBUCO S/A"; break;
                case 25: bankname = "BCO ALFA S.A."; break;
                case 27: bankname = "BCO DO ESTADO DE STA.CATARINA S/A."; break;
                case 30: bankname = "BCO ESTADO PARAIBA S/A"; break;
                case 33: bankname = "BCO DO ESTADO DE SAO PAULO S/A"; break;
                case 35: bankname = "BCO DO ESTADO DE CEARA S/A."; break;
                case 36: bankname = "BCO DO ESTADO DO MARANHAO S/A."; break;
                case 37: bankname = "BCO DO ESTADO DO PARA S/A."; break;
                case 39: bankname = "BCO DO ESTADO DO PIAUI S.A."; break;
                case 40: bankname = "BCO CARGILL S.A."; break;
                case 41: bankname = "BCO DO ESTADO DO R.G. DO SUL S/A"; break;
                case 44: bankname = "BCO BVA S.A."; break;
                case 45: bankname = "BCO OPPORTUNITY S.A."; break;
                case 47: bankname = "BCO DO ESTADO DE SERGIPE S/A."; break;
                case 48: bankname = "BCO DO ESTADO DE MINAS GERAIS S/A."; break;
                case 61: bankname = "BCO ABB S.A."; break;
                case 62: bankname = "BANCO1.NET S.A."; break;
                case 63: bankname = "IBIBANKS/A"; break;
                case 65: bankname = "BCO PATAGON"; break;
                case 69: bankname = "BCO BNP S.A."; break;
                case 70: bankname = "BCO REGIONAL DE BRASILIA S/A"; break;
                case 72: bankname = "BCO RURAL MAIS S.A."; break;
                case 73: bankname = "BCO POPULAR"; break;
                case 74: bankname = "J SAFRA"; break;
                case 75: bankname = "BCO CR2 S.A."; break;
                case 96: bankname = "BMF SA"; break;
                case 104: bankname = "CX.ECONOMICA FEDERAL"; break;
                case 106: bankname = "ITABANCO S/A"; break;
                case 107: bankname = "BCO BBM S.A."; break;
                case 109: bankname = "CREDIBANCO S.A."; break;
                case 116: bankname = "BNL DO BRASIL S.A."; break;
                case 148: bankname = "MULTIBANCO S/A"; break;
                case 151: bankname = "NOSSA CAIXA NOSSO BANCO S.A."; break;
                case 175: bankname = "CONTINENTAL BANCO S.A."; break;
                case 184: bankname = "BBA CREDITANSTALT S.A."; break;
                case 199: bankname = "FINANCIAL PORTUGUES"; break;
                case 200: bankname = "FICRISA AXELRUD S.A."; break;
                case 204: bankname = "MANTRUST S.R.L. S.A."; break;
                case 208: bankname = "PACTUAL S.A."; break;
                case 210: bankname = "DEUTSCH SUDAMERIKANISCHE BANK"; break;
                case 211: bankname = "SISTEMA S.A."; break;
                case 212: bankname = "MATONE S.A."; break;
                case 213: bankname = "ARBI S.A."; break;
                case 214: bankname = "DIBENS S.A."; break;
                case 215: bankname = "BCO AMERICA DO SUL S/A"; break;
                case 216: bankname = "REGIONAL MALCON S.A."; break;
                case 217: bankname = "BCO JOHN DEERE S.A."; break;
                case 218: bankname = "BCO BONSUCESSO S/A"; break;
                case 219: bankname = "BCO ZOGBI"; break;
                case 222: bankname = "BCO AGF BRASEG S.A."; break;
                case 224: bankname = "FIBRA S.A."; break;
                case 225: bankname = "BCO BRASCAN S.A."; break;
                case 229: bankname = "BCO CRUZEIRO DO SUL S.A."; break;
                case 230: bankname = "BCO BANDEIRANTES S/A"; break;
                case 231: bankname = "BCO BOAVISTA S/A"; break;
                case 233: bankname = "BCO GE CAPITAL S.A."; break;
                case 235: bankname = "LIBERAL S.A."; break;
                case 237: bankname = "BCO BRADESCO S/A"; break;
                case 240: bankname = "BCO DE CREDITO REAL DE MINAS GERAI"; break;
                case 241: bankname = "CLASSICO S.A."; break;
                case 243: bankname = "STOCK MAXIMA S.A."; break;
                case 244: bankname = "BCO DA CIDADE DE SAO PAULO S/A"; break;
                case 246: bankname = "BCO ABC-BRASIL S.A."; break;
                case 247: bankname = "UBS WARBURG S.A"; break;
                case 249: bankname = "INVESTCRED S.A."; break;
                case 250: bankname = "BCO SCHAHIN"; break;
                case 252: bankname = "FININVEST S.A."; break;
                case 254: bankname = "PARANA BANCO S.A."; break;
                case 258: bankname = "BCO INDUSCRED S/A."; break;
                case 263: bankname = "CACIQUES.A."; break;
                case 265: bankname = "FATOR S.A."; break;
                case 266: bankname = "CEDULA S.A."; break;
                case 291: bankname = "BCO DE CREDITO NACIONAL S/A"; break;
                case 294: bankname = "BCR/EM ABSORCAO"; break;
                case 300: bankname = "BCO DE LA NACION ARGENTINA"; break;
                case 318: bankname = "BCO B.M.G  S/A"; break;
                case 320: bankname = "BCO INDUSTRIAL E COMERCIAL S/A"; break;
                case 341: bankname = "BCO ITAU S/A"; break;
                case 347: bankname = "BCO SUDAMERIS DO BRASIL S/A"; break;
                case 351: bankname = "BCO BOZZANO SIMONSEN S/A"; break;
                case 353: bankname = "SANTANDER BRASIL S/A"; break;
                case 366: bankname = "BCO SOGERAL S/A"; break;
                case 370: bankname = "BCO EUROPEU P/ A AMERICA LATINA S/A."; break;
                case 376: bankname = "BCO CHASE MANHATTAN S.A."; break;
                case 389: bankname = "BCO MERCANTIL DO BRASIL S/A"; break;
                case 394: bankname = "BCO MERCANTIL DE CREDITO S/A"; break;
                case 399: bankname = "HSBC BANK S.A.-BANCO MULTIPLO"; break;
                case 409: bankname = "UNIAO DE BANCOS BRASILEIROS S/A"; break;
                case 412: bankname = "BCO CAPITAL S.A."; break;
                case 415: bankname = "BCO NACIONAL S/A."; break;
                case 422: bankname = "BCO SAFRA S/A"; break;
                case 453: bankname = "BCO RURAL DE MINAS GERAIS S/A"; break;
                case 456: bankname = "BCO DE TOKYO MITSUBISHI BRASIL S.A."; break;
                case 464: bankname = "BCO SUMITOMO BRASILEIRO S/A"; break;
                case 472: bankname = "LLOYDS BANK PLC"; break;
                case 473: bankname = "FINANCIAL PORTUGUES-EM ABSORCAO"; break;
                case 477: bankname = "BCO CITIBANK N.A."; break;
                case 479: bankname = "BANKBOSTON BANCO MULTIPLO S.A."; break;
                case 480: bankname = "BCO WACHOVIA S.A"; break;
                case 487: bankname = "DEUTSCHE BANK S.A.-BANCO ALEMAO"; break;
                case 488: bankname = "MORGAN GUARANTY TRUST COMPANY OF NEW"; break;
                case 492: bankname = "ING BANK N.V."; break;
                case 493: bankname = "BCO UNION - BRASIL S.A."; break;
                case 494: bankname = "BCO REPUBLICA ORIENTAL DEL URUGUAY"; break;
                case 495: bankname = "BCO.DE LA PROVINCIA DE BUENOS AIRES"; break;
                case 496: bankname = "BCO EXTERIOR DE ESPANA"; break;
                case 505: bankname = "BCO CREDIT SUISSE"; break;
                case 600: bankname = "BCO LUSO BRASILEIRO S.A."; break;
                case 604: bankname = "BCO INDUSTRIAL DO BRASIL S.A."; break;
                case 610: bankname = "BCO VR S/A"; break;
                case 611: bankname = "BCO PAULISTA S.A."; break;
                case 612: bankname = "BCO GUANABARA S/A"; break;
                case 613: bankname = "BCO PECUNIA S/A"; break;
                case 623: bankname = "BCO PANAMERICANO S.A."; break;
                case 626: bankname = "BCO FICSA S/A"; break;
                case 630: bankname = "BCO INTERCAPS.A."; break;
                case 633: bankname = "BCO RENDIMENTO S.A."; break;
                case 634: bankname = "BCO TRIANGULO S.A."; break;
                case 637: bankname = "BCO SOFISA S/A"; break;
                case 638: bankname = "BCO PROSPER S/A"; break;
                case 643: bankname = "BCO PINE S.A."; break;
                case 650: bankname = "BCO PEBB S/A"; break;
                case 652: bankname = "FRANCES E BRASILEIRO S.A."; break;
                case 653: bankname = "BCO INDUSVAL S.A."; break;
                case 654: bankname = "BCO A.J. RENNER S/A"; break;
                case 655: bankname = "BCO VOTORANTIM S.A."; break;
                case 705: bankname = "INVESTCORP  SA"; break;
                case 707: bankname = "BCO DAYCOVAL S.A."; break;
                case 719: bankname = "BCO BANIF PRIMUS S.A."; break;
                case 721: bankname = "BCO CREDIBEL S.A."; break;
                case 733: bankname = "BCO DAS NACOES S.A."; break;
                case 734: bankname = "BCO GERDAU S.A."; break;
                case 735: bankname = "BCO POTTENCIAL S.A."; break;
                case 738: bankname = "MORADA S/A"; break;
                case 739: bankname = "BCO BGN S.A."; break;
                case 740: bankname = "BARCLAYS E GALICIA S.A."; break;
                case 741: bankname = "BCO RIBEIRAO PRETO S.A."; break;
                case 743: bankname = "BCO EMBLEMA S/A"; break;
                case 744: bankname = "BANKBOSTON N.A"; break;
                case 745: bankname = "BCO CITIBANK S.A."; break;
                case 746: bankname = "BCO MODAL S/A"; break;
                case 747: bankname = "RAIBOBANK DO BRASIL S/A"; break;
                case 748: bankname = "BCO COOPERATIVO SICREDI S.A"; break;
                case 749: bankname = "BR BANCO MERCANTIL S.A"; break;
                case 751: bankname = "DRESDNER BANK BRASIL S.A"; break;
                case 752: bankname = "BANQUE NATIONALE DE PARIS BRASIL S.A"; break;
                case 753: bankname = "BCO COMERCIAL URUGUAI S.A."; break;
                case 755: bankname = "BCO MERRILL LYNCH S.A."; break;
                case 756: bankname = "BCO COOPERATIVO DO BRASIL S/A"; break;
                case 757: bankname = "KEB DO BRASILS.A."; break;
                default: bankname = pBankCod.ToString(); break;
            }
            return bankname;
        }

        /// <summary>
        /// Carrega as linhas do arquivo de retorno no FieldData
        /// </summary>
        private void LoadFileLines(string pFilename)
        {
            try
            {
                FileReader _FileReader = new FileReader(pFilename);
                // Counts only non-blank lines, starting at 1, so the 2nd, 4th and 6th non-blank
                // lines each close a record; blank lines neither break nor shift a pair.
                int DataLine = 1;
                string DataLineText = string.Empty;

                foreach (string StringLine in _FileReader.Lines)
                {
                    if (StringLine.Trim().Length > 0)
                    {
                        // Joins the two text lines with nothing in between, so field offsets run
                        // across both: if the first line has 240 characters, offset 240 onward
                        // comes from the second line.
                        DataLineText = DataLineText + StringLine;
                        // An even count completes a pair. With 7 non-blank lines, 3 records are
                        // added and the 7th line stays in DataLineText without becoming a record.
                        if (DataLine % 2 == 0)
                        {
                            Lines.Add(new CNAB240Line(DataLineText, this));
                            DataLineText = string.Empty;
                        }
                        DataLine++;
                    }
                }

                // A primeira e a última linhas (cabeçalho e trailer) são removidas
                if (Lines.Count > 0) 
                {
                    // Drops the first and last records: 6 non-blank lines give 3 records, of which
                    // 1 is kept.
                    Lines.RemoveAt(0);
                    Lines.RemoveAt(Lines.Count - 1);
                }  
            }
            catch (Exception ex)
            {
                // Rethrows any failure, including one from FileReader, as a plain Exception whose
                // message is the prefix followed by the original message.
                throw new Exception("Falha ao carregar as linhas do arquivo. " + ex.Message);
            }
        }

        /// <summary>
        /// Carrega as mascaras de posicionamento de cada campo
        /// </summary>
        private void LoadFieldDefinitions(string pTemplatefile)
        {
            // chama o método com path null
            LoadFieldDefinitions(pTemplatefile, null);
        }

        /// <summary>
        /// Carrega as mascaras de posicionamento de cada campo
        /// </summary>
        private void LoadFieldDefinitions(string pTemplatefile, string pPathLayout)
        {
            try
            {
                // Carrega o arquivo de templates
                XmlDocument _xFile = new XmlDocument();

                //Verifica se o caminho não está nulo ou vazio
                if (string.IsNullOrEmpty(pPathLayout)) 
                {
                    // With no layout path, the template is read from Config\BankTemplate\ under
                    // the application base directory.
                    _xFile.Load(AppDomain.CurrentDomain.BaseDirectory + "Config\\BankTemplate\\" + pTemplatefile);
                }
                else
                {
                    // pPathLayout is used as given and placed directly before the file name, so it
                    // must end with a path separator.
                    _xFile.Load(pPathLayout + pTemplatefile);
                }

                // Identifica os campos do arquivo de template
                FieldData = new Hashtable();
                // Each field element needs start, length, type and id attributes. A missing
                // attribute throws a NullReferenceException and a repeated id makes Hashtable.Add
                // throw. The catch below wraps either error, so the constructor fails.
                foreach (XmlNode _xNode in _xFile.SelectNodes("//format/field"))
                {
                    FieldInformation _FieldInformation = new FieldInformation();
                    // Used directly as a zero-based Substring offset in SafeParse.
                    _FieldInformation.Start = Convert.ToInt32(_xNode.Attributes["start"].Value);
                    _FieldInformation.Length = Convert.ToInt32(_xNode.Attributes["length"].Value);
                    // Lower-cased so Process can compare it with its lower-case type names.
                    _FieldInformation.Type = _xNode.Attributes["type"].Value.ToLower();
                    FieldData.Add(_xNode.Attributes["id"].Value, _FieldInformation);
                }
                if (_xFile.SelectNodes("//format/validpaymentmodes").Count > 0)
                {
                    // Only the first validpaymentmodes element is read, even if more exist.
                    XmlNode _xValidPayment = _xFile.SelectSingleNode("//format/validpaymentmodes");
                    _ValidPaymentModes = _xValidPayment.Attributes["value"].Value;
                }
                if (_xFile.SelectNodes("//format/validoccurrences").Count > 0)
                {
                    foreach (XmlNode _xNode in _xFile.SelectNodes("//format/validoccurrences"))
                    {
                        // Each validoccurrences element adds one code, so several elements give
                        // several codes, including repeats.
                        ValidOccurrences.Add(Convert.ToInt32(_xNode.Attributes["value"].Value));
                    }
                }
                else
                {
                    // With no validoccurrences element the list holds only the default code.
                    ValidOccurrences.Add(gDefaultValidOccurrence);
                }

            }
            catch (Exception ex)
            {
                // Rethrows a missing file, malformed XML, a missing attribute or a non-numeric
                // start or length as one plain Exception with this prefix.
                throw new Exception("Xml de template ou não encontrado: " + ex.Message);
            }
        }
        #endregion Private Methods

        #region Nested type: FieldInformation

        /// <summary>
        /// Position and conversion rule of one field: Start is the zero-based offset into the
        /// joined record text, Length the number of characters, and Type one of the lower-case
        /// names Process handles.
        /// </summary>
        public struct FieldInformation
        {
            public int Start;
            public int Length;
            public string Type;
        }

        #endregion Structs

        #region CNAB240Line

        #region Nested type: _base240Line

        /// <summary>
        /// Base for one record: holds the joined raw text and the owning file, and converts a named
        /// field on demand, reparsing the text on every call.
        /// </summary>
        public abstract class _base240Line
        {
            #region Properties

            public string RawLine = string.Empty;            
            /// <summary>
            /// The subclass constructor must set this, because Process reads FieldData through it.
            /// </summary>
            protected CNAB240ReturnFile ParentFile = null;
            #endregion //Properties

            #region Constructors
            protected _base240Line() { }
            #endregion //Constructors

            #region Private Methods
            /// <summary>
            /// Identificar como processar a informação
            /// </summary>
            /// <param name="pKey">Informação a ser processada</param>
            /// <returns></returns>
            protected object Process(string pKey)
            {
                try
                {
                    // An id missing from the template throws here, and the outer catch turns that
                    // into null, so an undefined field reads as null instead of failing.
                    if (ParentFile.FieldData[pKey] == null) throw new Exception("Chave do valor não encontrada na coleção: Processando arquivo CNAB240");

                    // captura a informação do campo
                    CNAB240ReturnFile.FieldInformation _FieldInformation = (CNAB240ReturnFile.FieldInformation)(ParentFile.FieldData[pKey]);

                    // Picks the conversion from the template type: string, decimal, date,
                    // date_ddmmyyyy or int.
                    if (_FieldInformation.Type == "string")
                    {
                        // Returns the slice untrimmed, padding included, or an empty string when
                        // it lies beyond the line.
                        return SafeParse(_FieldInformation.Start, _FieldInformation.Length);
                    }
                    else if (_FieldInformation.Type == "decimal")
                    {
                        // A slice beyond the end of the line comes back empty from SafeParse and
                        // counts as zero.
                        if (SafeParse(_FieldInformation.Start, _FieldInformation.Length) == string.Empty)
                            return 0M;

                        try
                        {
                            string intParse = SafeParse(_FieldInformation.Start, _FieldInformation.Length);
                            // The text holds the amount in hundredths: "0000012345" parses to
                            // 12345, and dividing by 100 gives 123.45.
                            decimal DecParse = Convert.ToDecimal(SafeParse(_FieldInformation.Start, _FieldInformation.Length));
                            return DecParse/100;
                        }
                        catch
                        {
                            throw new Exception("Não foi possivel converter valor em numérico");
                        }
                    }
                    else if (_FieldInformation.Type == "date")
                    {
                        try
                        {
                            string strData = SafeParse(_FieldInformation.Start, _FieldInformation.Length);
                            // Reads the slice as ddMMyy: characters 0–1 are the day, 2–3 the month
                            // and 4–5 the year, with "20" put in front, so the year always falls
                            // in 2000–2099.
                            return new DateTime(Convert.ToInt32("20" + strData.Substring(4, 2)),
                                                Convert.ToInt32(strData.Substring(2, 2)),
                                                Convert.ToInt32(strData.Substring(0, 2)));
                            
                        }
                        catch
                        {
                            // Reached by a short slice, non-digits or an impossible day or month;
                            // the outer catch turns it into null.
                            throw new Exception("Erro no formato da data");
                        }
                    }
                   
                    else if (_FieldInformation.Type == "date_ddmmyyyy")
                    {
                        try
                        {  
                            string strData = SafeParse(_FieldInformation.Start, _FieldInformation.Length);
                            // Same day and month positions as the date type, but with a four-digit
                            // year at characters 4–7.
                            return new DateTime(Convert.ToInt32(strData.Substring(4, 4)),
                                                Convert.ToInt32(strData.Substring(2, 2)),
                                                Convert.ToInt32(strData.Substring(0, 2)));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato da data");
                        }
                    }
                    else if (_FieldInformation.Type == "int")
                    {
                        try
                        {
                            // An empty or non-numeric slice makes Convert.ToInt32 throw, which
                            // ends as null.
                            return Convert.ToInt32(SafeParse(_FieldInformation.Start, _FieldInformation.Length));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato de inteiro ");
                        }
                    }

                    // A template type not handled above also yields null.
                    return null;
                }
                catch (Exception) //ignora as exceptions e traz o valor nulo
                {
                    // Swallows every error inside, including the messages thrown above, so callers
                    // get either a converted value or null.
                    return null;
                }
            }

            /// <summary>
            /// Returns an empty string instead of throwing when the start or length is negative or
            /// runs past the end of RawLine.
            /// </summary>
            protected string SafeParse(int pStart, int pLenght)
            {
                try
                {
                    return RawLine.Substring(pStart, pLenght);
                }
                catch
                {
                    return string.Empty;
                }
            }
            #endregion
        }

        #endregion

        #region Nested type: CNAB240Line

        /// <summary>
        /// Typed accessors over the template's named fields; each property read calls Process again
        /// on the stored text.
        /// </summary>
        public class CNAB240Line : _base240Line
        {
            public CNAB240Line(string pRawline, CNAB240ReturnFile pParentFile)
            {
                RawLine = pRawline;
                ParentFile = pParentFile;
            }
            /// <summary>
            /// Convert.ToDecimal, ToDateTime and ToInt32 turn a null from Process into 0 or
            /// DateTime.MinValue, so a missing or unreadable field reads as zero or the minimum
            /// date.
            /// </summary>
            public decimal ValorPago { get { return Convert.ToDecimal(Process("VALOR_PAGO")); } }
            public DateTime DataPagamento { get { return Convert.ToDateTime(Process("DATA_PAGAMENTO")); } }
            public DateTime DataVencimento { get { return Convert.ToDateTime(Process("DATA_VENCIMENTO")); } }
            public DateTime DataCredito { get { return Convert.ToDateTime(Process("DATA_CREDITO")); } }
            /// <summary>
            /// ToString is called on whatever Process returns: for a string-typed field that is the
            /// untrimmed slice.
            /// </summary>
            public string NossoNumero { get { return Process("NOSSO_NUMERO").ToString(); } }
            public int Sequencial { get { return Convert.ToInt32(Process("SEQUENCIAL")); } }
            public int CodigoOcorrencia { get { return Convert.ToInt32(Process("CODIGO_OCORRENCIA")); } }
            public int BancoCobrador { get { return Convert.ToInt32(Process("BANCO")); } }
            public string AgenciaCobradora { get { return Process("AGENCIA").ToString(); } }
            public string MotivoRejeicao { get { return Process("REJEICAO").ToString(); } }
            /// <summary>
            /// Yields null for zero, for a missing field and for a value that cannot become a
            /// decimal, so null is the only "no payment type" result.
            /// </summary>
            public decimal? TipoPagamento
            {
                get
                {
                    decimal? wRetorno;
                    wRetorno = null;
                    try
                    {
                        wRetorno = Convert.ToDecimal(Process("TIPO_PAGAMENTO"));
                        if (wRetorno.Value == 0)
                            wRetorno = null;
                    }
                    catch
                    { }

                    return wRetorno;
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// The occurrence code used when the template lists no validoccurrences element.
        /// </summary>
        private const int gDefaultValidOccurrence = 17;
    }
}
