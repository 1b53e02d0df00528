/*
 * Turns an uploaded fixed-width text file into typed timetable or itinerary records. The
 * constructor reads every line through FileReader and builds a chained SHA-256 hash over them. It
 * takes the file type from the first (header) line, then passes each non-blank, non-"#" line to
 * ImportLine, which chooses a record class by file type and, for timetables, by the first
 * character. Each record class cuts its fields at fixed widths with ProgressiveToken and throws
 * ParsingException naming the field it was reading; the file collects these in Errors and keeps
 * going, while any other exception ends the load. Parsing a timetable "M" line also queries
 * VEHICLES and may insert a vehicle row, so loading a timetable file writes to the database.
 */
using System;
using System.Security.Cryptography;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using Object = System.Object;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class TimeTableImportFile
    {
        /// <summary>
        /// Counts VEHICLES rows for one vehicle and provider pair; the &gt;&gt;VEH_ID and
        /// &gt;&gt;TP_ID markers match the parameter names set in TimeTableLine.
        /// </summary>
        private const string SELECTQUERYVEHICLES = "SELECT COUNT(1) FROM VEHICLES WHERE VEH_ID = >>VEH_ID AND TP_ID = >>TP_ID";

        #region EXCEPTION
        /// <summary>
        /// Per-line parse failure; the file constructor catches this type and stores it in Errors
        /// instead of stopping, so a bad line only drops that line.
        /// </summary>
        [Serializable]
        public class ParsingException : Exception
        {
            public ParsingException()
                : base() { }

            public ParsingException(string pMessage)
                : base(pMessage) { }

            public ParsingException(string pMessage, Exception pInner)
                : base(pMessage, pInner) { }

            /// <summary>
            /// Serialization constructor required for a [Serializable] exception.
            /// </summary>
            protected ParsingException(
                SerializationInfo info, StreamingContext context)
                : base(info, context) { }
        }
        #endregion EXCEPTION

		#region DATA STRUCTURES
		public sealed class ImportLine
		{
			#region BASELINE
			public abstract class BaseLine
			{
				/// <summary>
				/// Returns null for blank or non-numeric text instead of throwing, so optional
				/// numeric fields can be left as spaces.
				/// </summary>
				protected int? ParseInt(string pValue)
				{
					if (pValue.Trim().Length != 0)
					{
						int temp;
						if (int.TryParse(pValue, out temp)) return Convert.ToInt32(pValue);
					}
					return null;
				}
				/// <summary>
				/// Accepts only text that also parses as an int, so a digit-only field such as
				/// "00012500" gives 12500 while text with a decimal point gives null.
				/// </summary>
				protected decimal? ParseDecimal(string pValue)
				{
					if (pValue.Trim().Length != 0)
					{
						int temp;
						if (int.TryParse(pValue, out temp)) return Convert.ToDecimal(pValue);
					}
					return null;
				}
			}
			#endregion BASELINE

			#region TIMETABLELINE
			/// <summary>
			/// Timetable header record ("M" lines): after the type character, eleven fields of
			/// widths 10,5,5,5,8,10,10,3,50,2,4 fill exactly 112 characters.
			/// </summary>
			public sealed class TimeTableLine:BaseLine
			{
				//Campos obrigatórios ver a definição no arquivo de importação.
				public int LineNumber;
				public int ExternalCode;
				public int TransporProviderID;
				public int? VehicleType;
				public int? Vehicle;
				public DateTime? Date = null;
				public string DriverID;
				public string FareCollectorID;
				public int? DayPattern;
				public string Desc;
				public int? PeriodType;
				public int DetailCount;

				/// <summary>
				/// Counts the leading "M", so the field data is one character shorter.
				/// </summary>
				public const int ExpectedLenght = 113;

                public TimeTableLine( string rawline, int linenumber )
				{
					LineNumber = linenumber;
					string cleanString = rawline.Remove(0, 1); //Apaga o primeiro caractere
					
					if (rawline.Length != ExpectedLenght) throw new ParsingException("Tamanho da linha inválido na Linha " + LineNumber.ToString());
					
					ProgressiveToken splittedLine = new ProgressiveToken(cleanString);

					// Updated before each field so the catch below can say which field failed.
					string currentMarker = string.Empty; //Marca o último ponto de verificação para análise de exceções

                    try
                    {
                        currentMarker = "ERRO ao interpretar o Codigo Externo na Linha " + LineNumber.ToString();
                        ExternalCode = Convert.ToInt32(splittedLine.Next(10));

                        currentMarker = "ERRO ao interpretar o Codigo da Empresa na Linha " + LineNumber.ToString();
                        TransporProviderID = Convert.ToInt32(splittedLine.Next(5));

						currentMarker = "ERRO ao interpretar o tipo de veiculo na Linha " + LineNumber.ToString();
						VehicleType = ParseInt(splittedLine.Next(5));

						currentMarker = "ERRO ao interpretar o  veiculo " + LineNumber.ToString();
						Vehicle = ParseInt(splittedLine.Next(5));

						// The count query runs for every header line, but a row is inserted only
						// when a vehicle number was given and no row exists for that provider.
						SqlQuery cQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTQUERYVEHICLES);
						IDataParameter vehID = cQuery.DataBase.CreateParameter();
						IDataParameter tpID = cQuery.DataBase.CreateParameter();

						vehID.DbType = DbType.Decimal;
						vehID.ParameterName = "VEH_ID";
						vehID.Value = Vehicle;
						tpID.DbType = DbType.Decimal;
						tpID.ParameterName = "TP_ID";
						tpID.Value = TransporProviderID;

						cQuery.Parameters.Add(vehID);
						cQuery.Parameters.Add(tpID);

						cQuery.ParseQuery();
						if (Vehicle != null && Convert.ToDecimal(cQuery.ExecuteScalar()) == 0)
						{
						    // The new vehicle uses its number as both description and plate,
						    // status "A", registered now by "ADM".
						    InsertCommand cVehicleInsertCmd = new InsertCommand("VEHICLES");
						    cVehicleInsertCmd.Fields.Add("VEH_ID", Vehicle, ItemType.Decimal);
						    cVehicleInsertCmd.Fields.Add("TP_ID", TransporProviderID, ItemType.Decimal);
						    cVehicleInsertCmd.Fields.Add("VEH_DESC", Vehicle.ToString(), ItemType.Text);
						    cVehicleInsertCmd.Fields.Add("VEH_PLATE", Vehicle.ToString(), ItemType.Text);
						    cVehicleInsertCmd.Fields.Add("VEH_STATUS", "A", ItemType.Text);
						    cVehicleInsertCmd.Fields.Add("VEH_REGDATE", DateTime.Now, ItemType.Date);
						    cVehicleInsertCmd.Fields.Add("VEH_REGUSER", "ADM", ItemType.Text);
						    cVehicleInsertCmd.Execute(DataBase.Instance.CreateDatabase());
						}

						// Blank dates leave Date null; otherwise the text is DDMMYYYY, so
						// characters 4-7 are the year, 2-3 the month and 0-1 the day, and an
						// impossible date lands in the catch.
						currentMarker = "ERRO ao interpretar a data na Linha " + LineNumber.ToString();
						string theDate = splittedLine.Next(8);
						if (theDate.Trim().Length != 0)
						{
							//DDMMAAAA
							Date = new DateTime(Convert.ToInt32(theDate.Substring(4, 4)), Convert.ToInt32(theDate.Substring(2, 2)), Convert.ToInt32(theDate.Substring(0, 2)));
						}

						currentMarker = "ERRO ao interpretar o Codigo do motorista na Linha " + LineNumber.ToString();
                        // Going through int drops leading zeros, so "0000001234" becomes "1234",
                        // and a blank or non-numeric field is a parse error.
                        DriverID = Convert.ToInt32(splittedLine.Next(10)).ToString().Trim();

						currentMarker = "ERRO ao interpretar o Codigo do cobrador na Linha " + LineNumber.ToString();
						FareCollectorID = splittedLine.Next(10).ToString().Trim();

						currentMarker = "ERRO ao interpretar o tipo de dias na Linha " + LineNumber.ToString();
						DayPattern = ParseInt(splittedLine.Next(3));

						currentMarker = "ERRO ao interpretar a descricao na Linha " + LineNumber.ToString();
						Desc = splittedLine.Next(50).Trim();

						currentMarker = "ERRO ao interpretar o tipo de periodo da escala na Linha " + LineNumber.ToString();
						// Unlike the optional fields, period type and detail count must be
						// numeric; blanks throw.
						PeriodType = Convert.ToInt32(splittedLine.Next(2));

						currentMarker = "ERRO ao interpretar o numero de itinerarios da escala na Linha " + LineNumber.ToString();
						DetailCount = Convert.ToInt32(splittedLine.Next(4));
					}
					catch
					{
						// Every failure in the block, including database errors from the vehicle
						// lookup, is reported only by the marker of the field last started.
						throw new ParsingException(currentMarker);
					}
					
					// Zero counts as missing for numeric required fields.
					if (ExternalCode == 0 ||
						TransporProviderID == 0 ||
						DriverID.Length == 0)
						throw new ParsingException("Campos obrigatórios estavam em branco: " + "Linha " + LineNumber.ToString());
                }
			}
			#endregion TIMETABLELINE

			#region TIMETABLEITINERARLINE
			/// <summary>
			/// Timetable detail record ("D" lines): after the type character, fields of widths
			/// 4,4,10,1,1,1,1,10,3,3,3 fill exactly 41 characters.
			/// </summary>
			public sealed class TimeTableItineraryLine:BaseLine
			{
				//Campos obrigatórios ver a definição no arquivo de importação.
				public int? LineNumber;
				public string Time;
				public string ExpectedTime;
				public string ItineraryID;
				public int? StartValidatorStatus;
				public int? StartLineDirection;
				public int? EndValidadorStatus;
				public int? EndLineDirection;
				public int? Tolerance;
				public int? PreTolerance;
				public int Condition;

				public const int ExpectedLenght = 42;

                public TimeTableItineraryLine(string rawline, int linenumber)
				{
					LineNumber = linenumber;
					string cleanString = rawline.Remove(0, 1); //Apaga o primeiro caractere
					if (rawline.Length != ExpectedLenght) throw new ParsingException("Tamanho da linha inválido na Linha " + LineNumber.ToString());
					ProgressiveToken splittedLine = new ProgressiveToken(cleanString);
					string currentMarker = string.Empty; //Marca o último ponto de verificação para análise de exceções
					
					try
					{
                        // Times are HHMM; "1430" passes, while "2400" or "0860" throws with a
                        // reason appended to the marker.
                        currentMarker = "ERRO ao interpretar o horário " + linenumber.ToString();
                        Time = splittedLine.Next(4);
                        int hora = Convert.ToInt32(Time.Substring(0, 2));
                        if (hora > 23) throw new Exception("Hora invalida > 23");
                        int minuto = Convert.ToInt32(Time.Substring(2, 2));
                        if (minuto > 59) throw new Exception("Hora/minutos invalidos > 59");

						currentMarker = "ERRO ao interpretar o horário previsto " + linenumber.ToString();
						ExpectedTime = splittedLine.Next(4).ToString();
						hora = Convert.ToInt32(ExpectedTime.Substring(0, 2));
						if (hora > 23) throw new Exception("Hora invalida > 23");
						minuto = Convert.ToInt32(ExpectedTime.Substring(2, 2));
						if (minuto > 59) throw new Exception("Hora/minutos invalidos > 59");

						currentMarker = "ERRO ao interpretar o Codigo Externo do itinerario " + linenumber.ToString();
						ItineraryID = splittedLine.Next(10).Trim();

						currentMarker = "ERRO ao interpretar o status inicial do validador " + linenumber.ToString();
						StartValidatorStatus = ParseInt(splittedLine.Next(1));

						currentMarker = "ERRO ao interpretar a direção inicial da linha " + linenumber.ToString();
						StartLineDirection = ParseInt(splittedLine.Next(1));

						currentMarker = "ERRO ao interpretar o status final do validador " + linenumber.ToString();
						EndValidadorStatus = ParseInt(splittedLine.Next(1));

						currentMarker = "ERRO ao interpretar a direção final da linha " + linenumber.ToString();
						EndLineDirection = ParseInt(splittedLine.Next(1));

						currentMarker = "ERRO ao interpretar o código da linha " + linenumber.ToString();
						// LineNumber receives the ten-character line code here, replacing the file
						// line number set at the start; later messages use the linenumber
						// parameter.
						LineNumber = ParseInt(splittedLine.Next(10));

						currentMarker = "ERRO ao interpretar o código de condições " + linenumber.ToString();
						// Condition is required: blank or non-numeric text throws.
						Condition = Convert.ToInt32(splittedLine.Next(3));

						currentMarker = "ERRO ao interpretar o tempo de tolerância " + linenumber.ToString();
						Tolerance = ParseInt(splittedLine.Next(3));

						currentMarker = "ERRO ao interpretar o tempo de pré-tolerância " + linenumber.ToString();
						PreTolerance = ParseInt(splittedLine.Next(3));
					}
					catch (Exception cException)
					{
						// The inner message is appended directly to the marker with no separator.
						throw new ParsingException(currentMarker + cException.Message);
					}
					
					if (Time.Length == 0 ||
						ItineraryID.Length == 0)
						throw new ParsingException("Campos obrigatórios estavam em branco: " + "Linha " + linenumber.ToString());
				}
			}
			#endregion TIMETABLEITINERARLINE

			#region ITINERARYLINE
			/// <summary>
			/// Itinerary record: no type character is stripped, so the whole line is data, with
			/// widths 10,5,50,20,8,2 totalling 95.
			/// </summary>
			public sealed class ItineraryLine:BaseLine
			{
				//Campos obrigatórios ver a definição no arquivo de importação.
				public int LineNumber;
				public string ExternalCode;
				public int TransporProviderID;
				public string Desc;
				public string DescShort;
				public decimal? KM;
				public int LineCode;
				public int Conditions;
				public decimal? ItineraryType;

				public const int ExpectedLenght = 95;

                public ItineraryLine(string rawdata, int linenumber)
				{
					LineNumber = linenumber;
					string cleanString = rawdata;
					string currentMarker = string.Empty; //Marca o último ponto de verificação para análise de exceções
					if (cleanString.Length != ExpectedLenght) throw new ParsingException("Tamanho da linha inválido na Linha " + LineNumber.ToString());
					//Destacando dados
					ProgressiveToken splittedLine = new ProgressiveToken(cleanString);

					try
					{
						currentMarker = "ERRO ao interpretar o Codigo Externo na Linha " + LineNumber.ToString();
						ExternalCode = splittedLine.Next(10).Trim();

						currentMarker = "ERRO ao interpretar o Codigo da Empresa Linha " + LineNumber.ToString();
						TransporProviderID = Convert.ToInt32(splittedLine.Next(5));

						currentMarker = "ERRO ao interpretar a descricao na Linha " + LineNumber.ToString();
						Desc = splittedLine.Next(50).Trim();

						currentMarker = "ERRO ao interpretar a descricao curta na Linha " + LineNumber.ToString();
						DescShort = splittedLine.Next(20).Trim();

						currentMarker = "ERRO ao interpretar a quilometragem na Linha " + LineNumber.ToString();
						// The field holds thousandths, so "00012500" becomes 12.5.
						KM = ParseDecimal(splittedLine.Next(8));
						if (KM != null)
							KM = KM / 1000;

						currentMarker = "ERRO ao interpretar o Tipo de Itinerário " + LineNumber.ToString();
						ItineraryType = ParseDecimal(splittedLine.Next(2).Trim());
					}
					catch (Exception e2)
					{
						throw new ParsingException(currentMarker + "  " + e2.Message);
					}
					
					// A blank or missing description, short description or external code, or a
					// zero provider code, rejects the line.
					if (Desc.Length == 0 ||
						DescShort.Length == 0 ||
						ExternalCode.Length == 0 ||
						TransporProviderID == 0)
						throw new ParsingException("Campos obrigatórios estavam em branco: " + "Linha " + LineNumber.ToString());
				}
			}
			#endregion ITINERARYLINE

			public enum ImportLineType
			{
				TimeTable,
				TimeTableItinerary,
				Itinerary
			}

			public Object Data;
			public ImportLineType LineType;
			
			/// <summary>
			/// Picks the record class for one data line; construction failures from the record
			/// classes propagate to the file constructor.
			/// </summary>
			public ImportLine(string rawline, FileType filetype, int linenumber)
			{
				// Single quotes are swapped for backticks before any field is cut, so no parsed
				// text keeps an apostrophe.
				string cleanrawline = rawline.Replace("'", "`");
				//Parse da linha
				if (filetype == FileType.TimeTables)
				{
					// Timetable files mix "M" header lines and "D" detail lines; any other first
					// character is a parse error.
					if (cleanrawline.Substring(0, 1) == "M")
					{
						LineType = ImportLineType.TimeTable;
						Data = new TimeTableLine(cleanrawline, linenumber);
					}
					else if (cleanrawline.Substring(0, 1) == "D")
					{
						LineType = ImportLineType.TimeTableItinerary;
						Data = new TimeTableItineraryLine(cleanrawline, linenumber);
					}
					else
						throw new ParsingException("Linha com tipo indeterminavel na Linha " + linenumber.ToString());
				}
				else if (filetype == FileType.Itinerary)
				{
					// For an Undetermined file neither branch runs, so Data stays null and
					// LineType keeps its default, TimeTable.
					LineType = ImportLineType.Itinerary;
					Data = new ItineraryLine(cleanrawline, linenumber);
				}
			}

		}
		#endregion DATA STRUCTURES

		#region MAIN CLASS
		public enum FileType
		{
			Itinerary,
			TimeTables,
			Undetermined
		}

		/// <summary>
		/// Upper-cased first line of the file; its TYPE= tag decides Type.
		/// </summary>
		public string Header;
		public List<ImportLine> Lines = new List<ImportLine>();
		public List<Exception> Errors = new List<Exception>();
		public FileType Type = FileType.Undetermined;
		
		/// <summary>
		/// Seed for the chained hash; each line rehashes the previous value plus the line, so the
		/// result depends on line order and content.
		/// </summary>
		public string Hash = "Empty File";
		public long Size = 0;

		public TimeTableImportFile(Stream pStream)
		{
			// Byte length of the stream.
			Size = pStream.Length;
			FileReader cFile = new FileReader(pStream);

			foreach (string cLine in cFile.Lines) Hash = Base.Hashing.Sha256(Hash + cLine);
			
			// An empty file is rejected here, after hashing, so Hash never stays at its seed on a
			// constructed object.
			if (cFile.Lines.Count == 0) throw new Exception("Arquivo sem conteudo não pode ser instanciado como TimeTableImportFile");
			Header = cFile.Lines[0].ToString().ToUpper();
			// Matching is done on the upper-cased header, so the tag is case-insensitive; a header
			// with neither tag leaves Type Undetermined.
			if (Header.IndexOf("TYPE=TIMETABLE") != -1) Type = FileType.TimeTables;
			else if (Header.IndexOf("TYPE=ITINERARY") != -1) Type = FileType.Itinerary;
			
			//Lê arquivo 
			for (int i = 1; i < cFile.Lines.Count; i++)
			{
				// The index passed as the line number counts the header as 0, so the first data
				// line is 1.
				if (cFile.Lines[i].ToString().Trim().Length != 0) //Ignora Linhas em branco
				{
					// Only a "#" in the first column marks a comment; indented "#" lines are
					// parsed as data.
					if (cFile.Lines[i].ToString().Substring(0, 1) != "#")
					{
						try
						{
							Lines.Add(new ImportLine(cFile.Lines[i].ToString(), this.Type, i));
						}
						catch (ParsingException ex)
						{
							Errors.Add(ex);
						}
						catch (Exception eb)
						{
							// Any non-parsing exception, such as a database failure outside the
							// record classes, stops the whole load.
							throw eb;
						}
					}
					else
						System.Diagnostics.Trace.WriteLine("Ignorando linha " + i.ToString() + ". Comentário ");
				}
				else
					System.Diagnostics.Trace.WriteLine("Ignorando linha " + i.ToString() + ". Em branco");
            }
		}
		#endregion MAIN CLASS
	}
}
