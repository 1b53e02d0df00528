/*
 * Reads a fixed-width text file by splitting it into one header record, one trailer record and the
 * data records between them, then reads each record's fields by position using a layout loaded
 * from an XML template. The constructor first loads the template into FieldData, a table that maps
 * each field id to its start, length and type, and then reads the file's lines. Each record keeps
 * its raw text and a reference back to the owning file object. Its properties call Process with a
 * field id; Process looks up the layout in FieldData, cuts the substring with SafeParse and
 * converts it to a string, decimal, date or integer. Loading the file parses nothing, so format
 * errors only appear when a property is read. BankName stands apart as a lookup from a numeric
 * bank code to a display name.
 */
using System;
using System.Web;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library
{
	/// <summary>
	/// Owns the field layout and the parsed records of one file. Records hold a reference to this
	/// object and read FieldData through it, so the layout is consulted again on every property
	/// access rather than copied into each record.
	/// </summary>
	public class CNAB240File
	{

        /// <summary>
        /// Shared base for header, trailer and data records. It stores the unparsed line and
        /// converts fields on demand, so every property read slices and converts the raw text again
        /// instead of caching a value.
        /// </summary>
        public abstract class _base240Line
        {
            //Incoming Transaction Line as it was originaly in the file
            public string RawLine;

            /// <summary>
            /// This is where the special properties are processed based on their definition in the Template XML file
            /// </summary>
            /// <param name="pKey"></param>
            /// <returns></returns>
            protected object Process(string pKey)
            {
                // Hashtable returns null for an absent key, so this check turns a field id missing
                // from the template into an explicit exception instead of a failed unboxing cast
                // on the next line.
                if (ParentFile.FieldData[pKey] == null)
                    throw new Exception("Chave do valor não encontrada na coleção: Processando arquivo CNAB240");
                // FieldInformation is a struct, so the cast unboxes a copy; changing _field here
                // would not alter the entry stored in FieldData.
                FieldInformation _field = (FieldInformation)ParentFile.FieldData[pKey];
                // Type was lowercased when the template was read, so these comparisons match
                // lowercase names only. A type not named in any branch falls through to the final
                // null, which each property then converts in its own way.
                if (_field.Type == "string")
                {
                    // String fields come back exactly as cut, with any padding spaces or zeros
                    // kept. A line too short to reach the whole field gives an empty string rather
                    // than the part that exists.
                    return SafeParse(_field.Start, _field.Length);
                }
                else if (_field.Type == "decimal")
                {
                    //Throw more meaningfull message
                    if (SafeParse(_field.Start,_field.Length) == String.Empty)
                        return ((decimal)0);
                    // Only a truly empty slice was turned into zero just above. A slice made only
                    // of spaces is not empty, so it reaches this conversion and fails instead of
                    // yielding zero.
                    try
                    {
                        // Conversion follows the current culture's number rules, and any text that
                        // is not a number lands in the catch, which replaces the original error
                        // with a generic message.
                        decimal _conver = Convert.ToDecimal(SafeParse(_field.Start, _field.Length));
                        // The digits carry two implied decimal places. A slice of 0000012345
                        // converts to 12345 and is divided by 100 to give 123.45, and a slice of
                        // 0000000001 gives 0.01.
                        return _conver / (decimal)100;
                    }
                    catch { throw new Exception("Não foi possivel converter valor em numérico"); }
                }
                else if (_field.Type == "date")
                {
                    try
                    {
                        string _datestr = SafeParse(_field.Start, _field.Length);
                        // The slice is read as day in characters 0-1, month in 2-3 and year in
                        // 4-7, so a date field needs at least eight characters. A shorter slice
                        // makes Substring throw, non-digits make Convert.ToInt32 throw, and an
                        // impossible day or month makes the DateTime constructor throw; the catch
                        // reports all of these as the same format error.
                        return new DateTime(Convert.ToInt32(_datestr.Substring(4, 4)), Convert.ToInt32(_datestr.Substring(2, 2)), Convert.ToInt32(_datestr.Substring(0, 2)));
                    }
                    catch { throw new Exception("Erro no formato da data"); }

                }
                else if (_field.Type == "int")
                {
                    try
                    {
                        // Unlike decimals, there is no empty-slice guard here. Convert.ToInt32
                        // throws on an empty string, so a blank or out-of-range integer field is
                        // an error rather than zero.
                        return Convert.ToInt32(SafeParse(_field.Start, _field.Length));
                    }
                    catch { throw new Exception("Erro no formato de inteiro "); }
                }
                else
                    return null;
            }

            /// <summary>
            /// Extracts a substring from the raw string. If falied to find, empty string is returned.
            /// </summary>
            /// <param name="pStart"></param>
            /// <param name="pLenght"></param>
            /// <returns></returns>
            protected string SafeParse(int pStart, int pLenght)
            {
                try
                {
                    // Substring throws when start plus length runs past the end of the line. On a
                    // 10-character line, start 8 with length 5 asks for more than exists and ends
                    // in the catch. A null RawLine throws here as well.
                    return RawLine.Substring(pStart, pLenght);
                }
                catch
                {
                    // Every Substring failure collapses to an empty string, so callers cannot tell
                    // a truncated line from a field that was never reached. Process relies on this
                    // to turn empty decimals into zero.
                    return string.Empty;
                }
            }

            //Backwards reference for parent element so it can query the template file
            protected CNAB240File ParentFile = null;
        }

        /// <summary>
        /// Represents a block line inside the file
        /// </summary>
        public class CNAB240Line : _base240Line
        {
            /// <summary>
            /// Plain stored value that is not read from the raw line. It stays zero until a caller
            /// assigns ID.
            /// </summary>
            private decimal _ID;

            #region Constructor

            /// <summary>
            /// Only stores the text and the owner and validates nothing. A malformed line is
            /// therefore accepted here and only fails later, when a property that covers the bad
            /// field is read.
            /// </summary>
            public CNAB240Line(string pRawline, CNAB240File pParentFile)
            {
                this.RawLine = pRawline;
                this.ParentFile = pParentFile;
            }

            #endregion

            public decimal ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            public DateTime DataPagamento
            {
                // Convert.ToDateTime passes a DateTime from a date-typed field straight through.
                // If DATA is typed as string, the text is parsed by the current culture instead. A
                // null from an unknown type becomes DateTime.MinValue.
                get { return Convert.ToDateTime(Process("DATA")); }
            }
            
            public string AgenciaCobradora
            {
                // Unlike the other getters, this calls ToString on the result directly. It
                // therefore depends on AGENCIA having a type that Process recognises, because a
                // null result throws here.
                get { return Process("AGENCIA").ToString(); }
            }

            public string Identificacao
            {
                // Convert.ToString maps a null result to an empty string, so an unrecognised type
                // for this field yields empty text rather than an exception.
                get { return Convert.ToString(Process("IDENTIFICACAO")); }
            }

            public decimal ValorDinheiro
            {
                // With a decimal-typed field, the two implied decimal places have already been
                // applied by Process. Convert.ToDecimal turns a null result into zero. The cheque
                // and total amounts below behave the same way.
                get { return Convert.ToDecimal(Process("VALOR_DIN")); }
            }

            public decimal ValorCheque
            {
                get { return Convert.ToDecimal(Process("VALOR_CHEQ")); }
            }

            public decimal ValorTotal
            {
                get { return Convert.ToDecimal(Process("VALOR_TOTAL")); }
            }

            public decimal Provider
            {
                // The field is converted to int and then widened to decimal for the property type.
                // If the field is decimal-typed, Convert.ToInt32 rounds it to the nearest whole
                // number, with halves going to the even neighbour, before widening.
                get { return Convert.ToInt32(Process("PRV_ID")); }
            }

        }
	    /// <summary>
	    /// Header record, built from the first non-blank line of the file.
	    /// </summary>
	    public class CNAB240Header : _base240Line
        {
            #region Constructor

            public CNAB240Header(string pRawline, CNAB240File pParentFile)
            {
                this.RawLine = pRawline;
                this.ParentFile = pParentFile;
            }

            #endregion

            public DateTime DataBanco
            {
                // A date-typed DATA_BANCO field follows the day-month-year character layout that
                // Process expects.
                get { return Convert.ToDateTime(Process("DATA_BANCO")); }
            }


        }

        /// <summary>
        /// Trailer record, built from the last non-blank line of the file when the file has at
        /// least two non-blank lines.
        /// </summary>
        public class CNAB240Trailer : _base240Line
        {
            #region Constructor

            public CNAB240Trailer(string pRawline, CNAB240File pParentFile)
            {
                this.RawLine = pRawline;
                this.ParentFile = pParentFile;
            }

            #endregion

            public int QuantidadeDepositos
            {
                // An int-typed field arrives already converted. A null from an unrecognised type
                // becomes zero, and a decimal-typed field is rounded to a whole count.
                get { return Convert.ToInt32(Process("QUANT_DEPOSITOS")); }
            }

        }


		/// <summary>
		/// Header stays null when no data file was given or when the file has no non-blank lines.
		/// </summary>
		public CNAB240Header	Header;
		/// <summary>
		/// Trailer stays null when no data file was given or when the file has fewer than two
		/// non-blank lines, since a single line is taken as the header.
		/// </summary>
		public CNAB240Trailer	Trailer;
		/// <summary>
		/// Data records between the header and trailer, in file order. Blank lines are skipped and
		/// never appear here.
		/// </summary>
		public List<CNAB240Line>	Lines	= new List<CNAB240Line>();
	
		#region	Constructor
        /// <summary>
        /// Loads the layout before the data, so a bad template fails before the file is opened. A
        /// null template name falls back to the settings-based name. A null file name leaves an
        /// object with only the layout loaded, where Header and Trailer are null and Lines is
        /// empty.
        /// </summary>
        public CNAB240File(string pFilename, string pTemplatefile)
        {
            if (pTemplatefile == null)
                pTemplatefile = GetTemplateName();

            LoadFieldDefinitions(pTemplatefile);

            if (pFilename != null)
                LoadFileLines(pFilename);
		}
		#endregion

        /// <summary>
        /// Maps a numeric bank code to a fixed display name. Each listed code returns a non-empty
        /// literal and any other code returns its own decimal text, so the result is never empty.
        /// </summary>
        public string BankName(int pBankCod)
        {

            // This starting value is always overwritten, because every case and the default branch
            // assign to it before the switch ends.
            string _appValue = "";

            // Case labels must stay distinct; the compiler rejects a repeated code, so each code
            // maps to exactly one name.
            switch (pBankCod)
            {
                case 1:
                    {
                        _appValue = "BCO DO BRASIL SA";
                        break;
                    }
                case 3:
                    {
                        _appValue = "BCO DA AMAZONIA S/A";
                        break;
                    }
                case 4:
                    {
                        _appValue = "BCO DO NORDESTE DO BRASIL S/A.";
                        break;
                    }
                case 7:
                    {
                        _appValue = "BCO NACIONAL DESC.ECON.E SOCIAL";
                        break;
                    }
                case 8:
                    {
                        _appValue = "SANTANDER  MERIDIONAL S/A.";
                        break;
                    }
                case 21:
                    {
                        _appValue = "BCO DO ESTADO DE ESPIRITO SANTO S/A";
                        break;
                    }
                case 24:
                    {
                        _appValue = "BCO DE PERNAMBUCO S/A";
                        break;
                    }
                case 25:
                    {
                        _appValue = "BCO ALFA S.A.";
                        break;
                    }
                case 27:
                    {
                        _appValue = "BCO DO ESTADO DE STA.CATARINA S/A.";
                        break;
                    }
                case 30:
                    {
                        _appValue = "BCO ESTADO PARAIBA S/A";
                        break;
                    }
                case 33:
                    {
                        _appValue = "BCO DO ESTADO DE SAO PAULO S/A";
                        break;
                    }
                case 35:
                    {
                        _appValue = "BCO DO ESTADO DE CEARA S/A.";
                        break;
                    }
                case 36:
                    {
                        _appValue = "BCO DO ESTADO DO MARANHAO S/A.";
                        break;
                    }
                case 37:
                    {
                        _appValue = "BCO DO ESTADO DO PARA S/A.";
                        break;
                    }
                case 39:
                    {
                        _appValue = "BCO DO ESTADO DO PIAUI S.A.";
                        break;
                    }
                case 40:
                    {
                        _appValue = "BCO CARGILL S.A.";
                        break;
                    }
                case 41:
                    {
                        _appValue = "BCO DO ESTADO DO R.G. DO SUL S/A";
                        break;
                    }
                case 44:
                    {
                        _appValue = "BCO BVA S.A.";
                        break;
                    }
                case 45:
                    {
                        _appValue = "BCO OPPORTUNITY S.A.";
                        break;
                    }
                case 47:
                    {
                        _appValue = "BCO DO ESTADO DE SERGIPE S/A.";
                        break;
                    }
                case 48:
                    {
                        _appValue = "BCO DO ESTADO DE MINAS GERAIS S/A.";
                        break;
                    }
                case 61:
                    {
                        _appValue = "BCO ABB S.A.";
                        break;
                    }
                case 62:
                    {
                        _appValue = "BANCO1.NET S.A.";
                        break;
                    }
                case 63:
                    {
                        _appValue = "IBIBANKS/A";
                        break;
                    }
                case 65:
                    {
                        _appValue = "BCO PATAGON";
                        break;
                    }
                case 69:
                    {
                        _appValue = "BCO BNP S.A.";
                        break;
                    }
                case 70:
                    {
                        _appValue = "BCO REGIONAL DE BRASILIA S/A";
                        break;
                    }
                case 72:
                    {
                        _appValue = "BCO RURAL MAIS S.A.";
                        break;
                    }
                case 73:
                    {
                        _appValue = "BCO POPULAR";
                        break;
                    }
                case 74:
                    {
                        _appValue = "J SAFRA";
                        break;
                    }
                case 75:
                    {
                        _appValue = "BCO CR2 S.A.";
                        break;
                    }
                case 96:
                    {
                        _appValue = "BMF SA";
                        break;
                    }
                case 104:
                    {
                        _appValue = "CX.ECONOMICA FEDERAL";
                        break;
                    }
                case 106:
                    {
                        _appValue = "ITABANCO S/A";
                        break;
                    }
                case 107:
                    {
                        _appValue = "BCO BBM S.A.";
                        break;
                    }
                case 109:
                    {
                        _appValue = "CREDIBANCO S.A.";
                        break;
                    }
                case 116:
                    {
                        _appValue = "BNL DO BRASIL S.A.";
                        break;
                    }
                case 148:
                    {
                        _appValue = "MULTIBANCO S/A";
                        break;
                    }
                case 151:
                    {
                        _appValue = "NOSSA CAIXA NOSSO BANCO S.A.";
                        break;
                    }
                case 175:
                    {
                        _appValue = "CONTINENTAL BANCO S.A.";
                        break;
                    }
                case 184:
                    {
                        _appValue = "BBA CREDITANSTALT S.A.";
                        break;
                    }
                case 199:
                    {
                        _appValue = "FINANCIAL PORTUGUES";
                        break;
                    }
                case 200:
                    {
                        _appValue = "FICRISA AXELRUD S.A.";
                        break;
                    }
                case 204:
                    {
                        _appValue = "MANTRUST S.R.L. S.A.";
                        break;
                    }
                case 208:
                    {
                        _appValue = "PACTUAL S.A.";
                        break;
                    }
                case 210:
                    {
                        _appValue = "DEUTSCH SUDAMERIKANISCHE BANK";
                        break;
                    }
                case 211:
                    {
                        _appValue = "SISTEMA S.A.";
                        break;
                    }
                case 212:
                    {
                        _appValue = "MATONE S.A.";
                        break;
                    }
                case 213:
                    {
                        _appValue = "ARBI S.A.";
                        break;
                    }
                case 214:
                    {
                        _appValue = "DIBENS S.A.";
                        break;
                    }
                case 215:
                    {
                        _appValue = "BCO AMERICA DO SUL S/A";
                        break;
                    }
                case 216:
                    {
                        _appValue = "REGIONAL MALCON S.A.";
                        break;
                    }
                case 217:
                    {
                        _appValue = "BCO JOHN DEERE S.A.";
                        break;
                    }
                case 218:
                    {
                        _appValue = "BCO BONSUCESSO S/A";
                        break;
                    }
                case 219:
                    {
                        _appValue = "BCO ZOGBI";
                        break;
                    }
                case 222:
                    {
                        _appValue = "BCO AGF BRASEG S.A.";
                        break;
                    }
                case 224:
                    {
                        _appValue = "FIBRA S.A.";
                        break;
                    }
                case 225:
                    {
                        _appValue = "BCO BRASCAN S.A.";
                        break;
                    }
                case 229:
                    {
                        _appValue = "BCO CRUZEIRO DO SUL S.A.";
                        break;
                    }
                case 230:
                    {
                        _appValue = "BCO BANDEIRANTES S/A";
                        break;
                    }
                case 231:
                    {
                        _appValue = "BCO BOAVISTA S/A";
                        break;
                    }
                case 233:
                    {
                        _appValue = "BCO GE CAPITAL S.A.";
                        break;
                    }
                case 235:
                    {
                        _appValue = "LIBERAL S.A.";
                        break;
                    }
                case 237:
                    {
                        _appValue = "BCO BRADESCO S/A";
                        break;
                    }
                case 240:
                    {
                        _appValue = "BCO DE CREDITO REAL DE MINAS GERAI";
                        break;
                    }
                case 241:
                    {
                        _appValue = "CLASSICO S.A.";
                        break;
                    }
                case 243:
                    {
                        _appValue = "STOCK MAXIMA S.A.";
                        break;
                    }
                case 244:
                    {
                        _appValue = "BCO DA CIDADE DE SAO PAULO S/A";
                        break;
                    }
                case 246:
                    {
                        _appValue = "BCO ABC-BRASIL S.A.";
                        break;
                    }
                case 247:
                    {
                        _appValue = "UBS WARBURG S.A";
                        break;
                    }
                case 249:
                    {
                        _appValue = "INVESTCRED S.A.";
                        break;
                    }
            
                case 250:
                    {
                        _appValue = "BCO SCHAHIN";
                        break;
                    }
                case 252:
                    {
                        _appValue = "FININVEST S.A.";
                        break;
                    }
                case 254:
                    {
                        _appValue = "PARANA BANCO S.A.";
                        break;
                    }
                case 258:
                    {
                        _appValue = "BCO INDUSCRED S/A.";
                        break;
                    }
                case 263:
                    {
                        _appValue = "CACIQUES.A.";
                        break;
                    }
                case 265:
                    {
                        _appValue = "FATOR S.A.";
                        break;
                    }
                case 266:
                    {
                        _appValue = "CEDULA S.A.";
                        break;
                    }
                case 291:
                    {
                        _appValue = "BCO DE CREDITO NACIONAL S/A";
                        break;
                    }
            
                case 294:
                    {
                        _appValue = "BCR/EM ABSORCAO";
                        break;
                    }
                case 300:
                    {
                        _appValue = "BCO DE LA NACION ARGENTINA";
                        break;
                    }
            
                case 318:
                    {
                        _appValue = "BCO B.M.G  S/A";
                        break;
                    }
            
                case 320:
                    {
                        _appValue = "BCO INDUSTRIAL E COMERCIAL S/A";
                        break;
                    }
            
                case 341:
                    {
                        _appValue = "BCO ITAU S/A";
                        break;
                    }
                case 347:
                    {
                        _appValue = "BCO SUDAMERIS DO BRASIL S/A";
                        break;
                    }
                case 351:
                    {
                        _appValue = "BCO BOZZANO SIMONSEN S/A";
                        break;
                    }
                case 353:
                    {
                        _appValue = "SANTANDER BRASIL S/A";
                        break;
                    }
                case 366:
                    {
                        _appValue = "BCO SOGERAL S/A";
                        break;
                    }
                case 370:
                    {
                        _appValue = "BCO EUROPEU P/ A AMERICA LATINA S/A.";
                        break;
                    }
                case 376:
                    {
                        _appValue = "BCO CHASE MANHATTAN S.A.";
                        break;
                    }
                case 389:
                    {
                        _appValue = "BCO MERCANTIL DO BRASIL S/A";
                        break;
                    }
                case 394:
                    {
                        _appValue = "BCO MERCANTIL DE CREDITO S/A";
                        break;
                    }
                case 399:
                    {
                        _appValue = "HSBC BANK S.A.-BANCO MULTIPLO";
                        break;
                    }
                case 409:
                    {
                        _appValue = "UNIAO DE BANCOS BRASILEIROS S/A";
                        break;
                    }
            
                case 412:
                    {
                        _appValue = "BCO CAPITAL S.A.";
                        break;
                    }
           
                case 415:
                    {
                        _appValue = "BCO NACIONAL S/A.";
                        break;
                    }
            
                case 422:
                    {
                        _appValue = "BCO SAFRA S/A";
                        break;
                    }
            
                case 453:
                    {
                        _appValue = "BCO RURAL DE MINAS GERAIS S/A";
                        break;
                    }
                case 456:
                    {
                        _appValue = "BCO DE TOKYO MITSUBISHI BRASIL S.A.";
                        break;
                    }
                case 464:
                    {
                        _appValue = "BCO SUMITOMO BRASILEIRO S/A";
                        break;
                    }
                case 472:
                    {
                        _appValue = "LLOYDS BANK PLC";
                        break;
                    }
                case 473:
                    {
                        _appValue = "FINANCIAL PORTUGUES-EM ABSORCAO";
                        break;
                    }
                case 477:
                    {
                        _appValue = "BCO CITIBANK N.A.";
                        break;
                    }
                case 479:
                    {
                        _appValue = "BANKBOSTON BANCO MULTIPLO S.A.";
                        break;
                    }
                case 480:
                    {
                        _appValue = "BCO WACHOVIA S.A";
                        break;
                    }
                case 487:
                    {
                        _appValue = "DEUTSCHE BANK S.A.-BANCO ALEMAO";
                        break;
                    }
                case 488:
                    {
                        _appValue = "MORGAN GUARANTY TRUST COMPANY OF NEW";
                        break;
                    }
                case 492:
                    {
                        _appValue = "ING BANK N.V.";
                        break;
                    }
                case 493:
                    {
                        _appValue = "BCO UNION - BRASIL S.A.";
                        break;
                    }
                case 494:
                    {
                        _appValue = "BCO REPUBLICA ORIENTAL DEL URUGUAY";
                        break;
                    }
                case 495:
                    {
                        _appValue = "BCO.DE LA PROVINCIA DE BUENOS AIRES";
                        break;
                    }
                case 496:
                    {
                        _appValue = "BCO EXTERIOR DE ESPANA";
                        break;
                    }
                case 505:
                    {
                        _appValue = "BCO CREDIT SUISSE";
                        break;
                    }
                case 600:
                    {
                        _appValue = "BCO LUSO BRASILEIRO S.A.";
                        break;
                    }
                case 604:
                    {
                        _appValue = "BCO INDUSTRIAL DO BRASIL S.A.";
                        break;
                    }
                case 610:
                    {
                        _appValue = "BCO VR S/A";
                        break;
                    }
                case 611:
                    {
                        _appValue = "BCO PAULISTA S.A.";
                        break;
                    }
                case 612:
                    {
                        _appValue = "BCO GUANABARA S/A";
                        break;
                    }
                case 613:
                    {
                        _appValue = "BCO PECUNIA S/A";
                        break;
                    }
                case 623:
                    {
                        _appValue = "BCO PANAMERICANO S.A.";
                        break;
                    }
                case 626:
                    {
                        _appValue = "BCO FICSA S/A";
                        break;
                    }
                case 630:
                    {
                        _appValue = "BCO INTERCAPS.A.";
                        break;
                    }
            
                case 633:
                    {
                        _appValue = "BCO RENDIMENTO S.A.";
                        break;
                    }
                case 634:
                    {
                        _appValue = "BCO TRIANGULO S.A.";
                        break;
                    }
                case 637:
                    {
                        _appValue = "BCO SOFISA S/A";
                        break;
                    }
                case 638:
                    {
                        _appValue = "BCO PROSPER S/A";
                        break;
                    }
                case 643:
                    {
                        _appValue = "BCO PINE S.A.";
                        break;
                    }
            
                case 650:
                    _appValue = "BCO PEBB S/A";
                    break;
                case 652:
                    _appValue = "FRANCES E BRASILEIRO S.A.";
                    break;
                case 653:
                    _appValue = "BCO INDUSVAL S.A.";
                    break;
                case 654:
                    _appValue = "BCO A.J. RENNER S/A";
                    break;
                case 655:
                    _appValue = "BCO VOTORANTIM S.A.";
                    break;
                case 705:
                    _appValue = "INVESTCORP  SA";
                    break;
                case 707:
                    _appValue = "BCO DAYCOVAL S.A.";
                    break;
                case 719:
                    _appValue = "BCO BANIF PRIMUS S.A.";
                    break;
                case 721:
                    _appValue = "BCO CREDIBEL S.A.";
                    break;
                case 733:
                    _appValue = "BCO DAS NACOES S.A.";
                    break;
                case 734:
                    _appValue = "BCO GERDAU S.A.";
                    break;
                case 735:
                    _appValue = "BCO POTTENCIAL S.A.";
                    break;
                case 738:
                    _appValue = "MORADA S/A";
                    break;
                case 739:
                    _appValue = "BCO BGN S.A.";
                    break;
                case 740:
                    _appValue = "BARCLAYS E GALICIA S.A.";
                    break;
                case 741:
                    _appValue = "BCO RIBEIRAO PRETO S.A.";
                    break;
                case 743:
                    _appValue = "BCO EMBLEMA S/A";
                    break;
                case 744:
                    _appValue = "BANKBOSTON N.A";
                    break;
                case 745:
                    _appValue = "BCO CITIBANK S.A.";
                    break;
                case 746:
                    _appValue = "BCO MODAL S/A";
                    break;
                case 747:
                    _appValue = "RAIBOBANK DO BRASIL S/A";
                    break;
                case 748:
                    _appValue = "BCO COOPERATIVO SICREDI S.A";
                    break;
                case 749:
                    _appValue = "BR BANCO MERCANTIL S.A";
                    break;
                case 751:
                    _appValue = "DRESDNER BANK BRASIL S.A";
                    break;
                case 752:
                    _appValue = "BANQUE NATIONALE DE PARIS BRASIL S.A";
                    break;
                case 753:
                    _appValue = "BCO COMERCIAL URUGUAI S.A.";
                    break;
                case 755:
                    _appValue = "BCO MERRILL LYNCH S.A.";
                    break;
                case 756:
                    _appValue = "BCO COOPERATIVO DO BRASIL S/A";
                    break;
                case 757:
                    _appValue = "KEB DO BRASILS.A.";
                    break;
                // Codes with no case end up here instead of raising an error, so callers get some
                // printable text for any input.
                default:
                    // For example, a code of 999 has no case and returns "999", and a negative
                    // code returns its text with a minus sign.
                    _appValue = pBankCod.ToString();
                    break;
            }
            return _appValue;
        }

		#region	Private Helper Methods
		/// <summary>
		/// Makes two passes over the reader's lines. The first pass finds where the trailer sits,
		/// and the second classifies each non-blank line as header, data or trailer.
		/// </summary>
		private void LoadFileLines(string pFilename)
        {
            // Any failure, including one from opening the file or from a record constructor, is
            // caught below and rethrown with the original message appended.
            try
            {
                FileReader _reader = new FileReader(pFilename);

                //Helper variable to identify each line
                int _currentline = 0;

                //Position of the last non-blank line, which holds the trailer
                int _lastline = -1;
                // _lastline starts at -1 and counts only non-blank lines, so it ends as the
                // zero-based position of the last non-blank line among the non-blank lines. With
                // five non-blank lines and blanks anywhere between them, it ends at 4.
                foreach (string _line in _reader.Lines)
                {
                    if (_line.Trim().Length != 0)
                        _lastline++;
                }

                //Go over each line in the file's Lines collection
                foreach (string _rawline in _reader.Lines)
                {
                    //Ignore empty lines
                    if (_rawline.Trim().Length != 0)
                    {
                        // _currentline also counts only non-blank lines, so it lines up with
                        // _lastline. With one non-blank line both are 0 and that line becomes the
                        // Header, leaving Trailer null. With two lines there is a header and a
                        // trailer and no data records.
                        if (_currentline == 0)
                        {
                            //Create Header Record
                            Header = new CNAB240Header(_rawline, this);
                        }
                        else if (_currentline == _lastline)
                        {
                            //Create Trailer Record
                            Trailer = new CNAB240Trailer(_rawline, this);
                        }
                        else
                        {
                            // Each data record gets the same owner reference, so all records share
                            // one FieldData table.
                            this.Lines.Add(new CNAB240Line(_rawline, this));
                        }
                        // Incremented only inside the non-blank branch. Counting blank lines here
                        // would break the match with _lastline and misplace the trailer.
                        _currentline++;
                    }
                }
            }
            catch (Exception _ex)
            {
                // The new exception keeps only the original message text, not its type or inner
                // exception. Header and any records added before the failure remain assigned on
                // this object, but the exception also ends the constructor.
                throw new Exception("Falha ao carregar as linhas do arquivo. " + _ex.Message);
            }
        }

        #region	Fied Definitions
        /// <summary>
        /// Position of one field: Start is a zero-based offset into the raw line, as passed to
        /// Substring, Length is its character count, and Type is the lowercased conversion name
        /// that Process matches.
        /// </summary>
        public struct FieldInformation
        {
            public int Start;
            public int Length;
            public string Type;
        }

        /// <summary>
        /// Reads the field placement from the XML Template file.
        /// It is used later on by the Process method.
        /// </summary>
        /// <param name="pTemplatefile"></param>
        private void LoadFieldDefinitions(string pTemplatefile)
        {
            //Try loading the XML template file
            try
            {
                //Load the XML Template declaration file
                XmlDocument _reader = new XmlDocument();
                // The template is read through LibraryAssembly.GetFile rather than opened by path
                // here, and any load or parse failure is reported by the catch below.
                _reader.Load(LibraryAssembly.GetFile(pTemplatefile));

                //Create the HashTable Collection
                this.FieldData = new Hashtable();

                //Scan file for fields
                foreach (XmlNode _fieldnode in _reader.SelectNodes("//format/field"))
                {
                    // Only field elements whose parent is a format element, at any depth in the
                    // document, are read; field elements under any other parent are ignored.
                    FieldInformation _tempfield = new FieldInformation();
                    // Each field element needs start, length, type and id attributes. A missing
                    // one makes the attribute indexer return null and the Value access throw, and
                    // a non-numeric start or length fails Convert.ToInt32.
                    _tempfield.Start = Convert.ToInt32(_fieldnode.Attributes["start"].Value);
                    _tempfield.Length = Convert.ToInt32(_fieldnode.Attributes["length"].Value);
                    // Lowercasing here is what lets a template write Decimal or DATE and still
                    // match the lowercase names Process compares against.
                    _tempfield.Type = _fieldnode.Attributes["type"].Value.ToLower();
                    // Hashtable.Add throws on a repeated id, so each field id may appear only
                    // once. Keys keep their case, so the id must match the exact casing used by
                    // the record properties, such as VALOR_TOTAL.
                    this.FieldData.Add(_fieldnode.Attributes["id"].Value, _tempfield);
                }
            }
            catch (Exception _ex)
            {
                // Wraps any load, attribute or duplicate-key error. FieldData was replaced before
                // the loop, so after a failure it may hold the fields read up to that point.
                throw new Exception("Xml de template ou não encontrado: " + _ex.Message);
            }

            return;
        }
        /// <summary>
        /// Keyed by template id, with boxed FieldInformation values. It is public and replaced as a
        /// whole by LoadFieldDefinitions, and records read it through their owner at the moment of
        /// each property access.
        /// </summary>
        public Hashtable FieldData = new Hashtable();
        #endregion
        #endregion
        #region	Helper Methods
        /// <summary>
        /// Gives the template name the constructor uses when it is passed a null template name.
        /// </summary>
        internal static string GetTemplateName()
        {
            // Builds the name by appending d.xml to the value the settings lookup returns for its
            // two arguments. The result is then resolved by LibraryAssembly.GetFile in
            // LoadFieldDefinitions.
            return Settings.ReturnSPValue("BANCODEPOSITO", "VTWEB") + "d.xml";

        }
        #endregion

    }
}
