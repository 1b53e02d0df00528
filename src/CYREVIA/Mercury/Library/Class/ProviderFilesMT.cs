/*
 * Maps a PROVIDERFILESMT row, the header record of a provider file, and builds a formatted report
 * of that file's detail lines. Instances come from the empty constructor, from a load by PF_ID
 * passed to the inherited ReflectRow, or from explicit values through Build. Add inserts them and
 * Update rewrites all columns but PF_ID. GetSuccessDetail turns each detail row into an xml, txt
 * or csv line via GetDynamicLine, then wraps the list with ApplyDynamicHeaderTrailler. CheckSeq
 * uses a count to tell whether a provider's sequence number has no files with a status other than
 * 'E'.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.ComponentModel;
using CYREVIA.Framework.Math;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Providerfilesmt ")]
    public sealed class ProviderFilesMt : Base.Object
    {
        private const string QUERYPROVIDERFILESMT = "SELECT PF_ID,PF_SEQNBR,PRV_ID,PF_STATUS,PF_ERROR,PF_REGDATE,PF_REGUSER FROM PROVIDERFILESMT WHERE PF_ID = >>PF_ID";
        /// <summary>
        /// Joins each detail line to its header, so one query returns every line of the file with
        /// the bound PF_ID. PM.PF_SEQNBR is selected but GetDynamicLine never reads it.
        /// </summary>
        private const string QUERYPROVIDERFILESDT = "SELECT PM.PF_SEQNBR, PD.PFD_LINENUMBER, RISTF_DOCNBR, RI_ID, ISS_ID, CD_ID, CRD_SNR  FROM PROVIDERFILESDT PD JOIN PROVIDERFILESMT PM ON PM.PF_ID = PD.PF_ID WHERE PM.PF_ID = >>PF_ID";
        /// <summary>
        /// Counts a provider's files with a given sequence number whose status differs from the
        /// bound value; CheckSeq binds 'E'.
        /// </summary>
        private const string QUERYCOUNTPROVIDERFILESMT = "SELECT COUNT(1) FROM PROVIDERFILESMT WHERE PRV_ID = >>PRV_ID AND PF_SEQNBR = >>PF_SEQNBR AND PF_STATUS != >>PF_STATUS";

        #region fields

        private decimal _PF_ID;
        private decimal _PF_SEQNBR;
        private decimal _PRV_ID;
        private string _PF_STATUS;
        private string _PF_ERROR;
        private DateTime _PF_REGDATE;
        private string _PF_REGUSER;

        #endregion

        #region Constructors

        public ProviderFilesMt()
        { 
        }

        /// <summary>
        /// Monta a classe com base na PF_ID
        /// </summary>
        public ProviderFilesMt(decimal pPf_id)
        {
            SelectCommand oSelect = new SelectCommand(QUERYPROVIDERFILESMT);
            oSelect.Fields.Add("PF_ID", pPf_id);
            ReflectRow(oSelect.ReturnDataRow(DataBase.Instance.CreateDatabase()));

        }

        /// <summary>
        /// Monta a classe com base nos seus atributos
        /// </summary>
        public ProviderFilesMt(decimal pPf_id, decimal pPf_seqnbr, decimal pPrv_id, String pPf_status, object pPf_error, DateTime pPf_regdate, String pPf_reguser)
        {
          Build(pPf_id, pPf_seqnbr, pPrv_id, pPf_status, pPf_error, pPf_regdate, pPf_reguser);
        }

        #endregion

        #region Methods

        #region internal
        private static string GetDynamicLine(System.Data.DataRow pDataRow, string pFormat)
        {
            // Line, document number and RI_ID stay as text. The three card parts are converted to
            // decimal so the numeric formats below apply. A DBNull card part becomes an empty
            // string, on which Convert.ToDecimal throws.
            string linenumber = pDataRow["PFD_LINENUMBER"].ToString();
            string documentnumber = pDataRow["RISTF_DOCNBR"].ToString();
            string ridid = pDataRow["RI_ID"].ToString();
            decimal issuer = Convert.ToDecimal(pDataRow["ISS_ID"].ToString());
            decimal cardDesign = Convert.ToDecimal(pDataRow["CD_ID"].ToString());
            decimal serial = Convert.ToDecimal(pDataRow["CRD_SNR"].ToString());
            // The card code is built exactly as in ProviderFilesDt.CARDCODE. For example, issuer
            // 5, design 12 and serial 345 give '05.12.00000345-' plus the Module11.Execute result
            // over '947051200000345'.
            string card = string.Format("947{0:00}{1:00}{2:00000000}", issuer, cardDesign, serial);
            card = string.Format("{0:00}.{1:00}.{2:00000000}-", issuer, cardDesign, serial) + Module11.Execute(card);

            string output = "";
            // Format matching ignores case, and a null format throws on ToLower. Any value other
            // than xml, txt or csv leaves the line empty, and GetSuccessDetail drops it.
            switch (pFormat.ToLower())
            {
                case "xml":
                    // One self-closing line element per detail, with attributes separated by tabs
                    // and values inserted as they are.
                    output = "\t<line number=\"{0}\"" +
                                        "\tdocumentnumber=\"{1}\"" +
                                        "\tri_id=\"{2}\"" +
                                        "\tcard=\"{3}\"/>\r\n";
                    output = string.Format(output,
                        linenumber, documentnumber, ridid, card);
                    break;
                case "txt":
                    // Fixed-width text: the fields are left padded with spaces to 10, 25, 10 and
                    // 20 characters. PadLeft never truncates, so longer values widen the line.
                    output = "{0};\"{1}\";{2};\"{3}\"\r\n";
                    output = string.Format(output,
                        linenumber.PadLeft(10, ' '), documentnumber.PadLeft(25, ' '), ridid.PadLeft(10, ' '), card.PadLeft(20, ' '));
                    break;
                case "csv":
                    // Same separators and quoting as txt, but without padding.
                    output = "{0};\"{1}\";{2};\"{3}\"\r\n";
                    output = string.Format(output,
                        linenumber, documentnumber, ridid, card);
                    break;
            }
            return output;
        }

        /// <summary>
        /// Must run after all detail lines are added. The txt header's count is taken before the
        /// header is inserted, so it equals the number of detail lines; for example, 3 lines give
        /// 'Registros Importados: 3'.
        /// </summary>
        private static void ApplyDynamicHeaderTrailler(string pFormat, List<string> pFilelines)
        {
            switch (pFormat.ToLower())
            {
                case "xml":
                    string xmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\" ?> \r\n<results>\r\n";
                    string xmlTrailler = "</results>";
                    // The header goes at index 0 and the closing tag at the end, so the detail
                    // lines sit between them.
                    pFilelines.Insert(0, xmlHeader);
                    pFilelines.Add(xmlTrailler);
                    break;
                case "txt":
                    string txtHeader = string.Format("#2000#\r\nArquivo de Retorno de Importação\r\nRegistros Importados: {0}\r\n",
                        pFilelines.Count);
                    pFilelines.Insert(0, txtHeader);
                    break;
                case "csv":
                    // csv output has neither header nor trailer.
                    break;
            }
        }

        #endregion

        public static string[] GetSuccessDetail(decimal pPf_seqnbr, string pFormat)
        {
            List<string> filelines = new List<string>();
            SelectCommand oSelect = new SelectCommand(QUERYPROVIDERFILESDT);
            // The argument is bound to PF_ID, so it selects by file id, not by PF_SEQNBR.
            oSelect.Fields.Add("PF_ID", pPf_seqnbr);
            DataTable data = oSelect.ReturnData(DataBase.Instance.CreateDatabase());
            string tmpline;
            foreach (DataRow datarow in data.Rows)
            {
                tmpline = GetDynamicLine(datarow, pFormat);
                // Lines are empty only for an unrecognised format; then every row is skipped and,
                // with no header either, the result is an empty array. With no rows, xml still
                // yields header and trailer, and txt yields a header counting 0.
                if (tmpline != string.Empty)
                    filelines.Add(tmpline);
            }

            ApplyDynamicHeaderTrailler(pFormat, filelines);
            return filelines.ToArray();
        }      
      
        /// <summary>
        /// Constroi a classe com seus atributos
        /// </summary>
        public void Build(decimal pPf_id, decimal pPf_seqnbr, decimal pPrv_id, String pPf_status, object pPf_error, DateTime pPf_regdate, String pPf_reguser)
        {
            PF_ID = pPf_id;
            PF_SEQNBR = pPf_seqnbr;
            PRV_ID = pPrv_id;
            PF_STATUS = pPf_status;
            // Null or DBNull errors become an empty string on the property, but BuildRow below
            // still gets the raw pPf_error.
            PF_ERROR = (pPf_error == null || pPf_error == System.DBNull.Value) ? "" : pPf_error.ToString() ;
            PF_REGDATE = pPf_regdate;
            PF_REGUSER = pPf_reguser;
            BuildRow(Row, pPf_id, pPf_seqnbr, pPrv_id, pPf_status, pPf_error, pPf_regdate, pPf_reguser);
        }

        /// <summary>
        /// Adiciona a classe com os dados na tabela
        /// </summary>
        public void Add() {
            try
            {
                // Inserts every property including PF_ID. Failures are wrapped in a new Exception
                // that keeps the original as inner exception.
                InsertCommand oInsert = new InsertCommand("PROVIDERFILESMT");
                oInsert.Fields.Add("PF_ID", PF_ID); 
                oInsert.Fields.Add("PF_SEQNBR", PF_SEQNBR); 
                oInsert.Fields.Add("PRV_ID", PRV_ID); 
                oInsert.Fields.Add("PF_STATUS", PF_STATUS); 
                oInsert.Fields.Add("PF_ERROR", PF_ERROR); 
                oInsert.Fields.Add("PF_REGDATE", PF_REGDATE); 
                oInsert.Fields.Add("PF_REGUSER", PF_REGUSER); 
                oInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir na tabela ProviderFilesMT", ex);
            }
        }

        /// <summary>
        /// Atualiza a tabela ProviderFilesMT com os dados da classe
        /// </summary>
        public void Update()
        {
            try
            {
                // PF_ID is only matched in the condition, never set.
                UpdateCommand oUpdate = new UpdateCommand("PROVIDERFILESMT");
                oUpdate.Fields.Add("PF_SEQNBR", PF_SEQNBR); 
                oUpdate.Fields.Add("PRV_ID", PRV_ID); 
                oUpdate.Fields.Add("PF_STATUS", PF_STATUS); 
                oUpdate.Fields.Add("PF_ERROR", PF_ERROR); 
                oUpdate.Fields.Add("PF_REGDATE", PF_REGDATE); 
                oUpdate.Fields.Add("PF_REGUSER", PF_REGUSER); 
                oUpdate.Condition = " WHERE PF_ID = <<PF_ID ";
                oUpdate.Conditions.Add("PF_ID", PF_ID);
                oUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar os dados da ProviderFilesMT", ex);
            }
        }

        public static bool CheckSeq(decimal pPRV_ID, decimal pPF_SEQNBR)
        {
            SelectCommand oSelect = new SelectCommand(QUERYCOUNTPROVIDERFILESMT);
            oSelect.Fields.Add("PRV_ID", pPRV_ID);
            oSelect.Fields.Add("PF_SEQNBR", pPF_SEQNBR);
            oSelect.Fields.Add("PF_STATUS", "E");
            // The scalar is compared as text, so the result is true only when the count prints as
            // '0'. That means no file for this provider and sequence number has a status other
            // than 'E'.
            object valor = oSelect.ReturnScalar(DataBase.Instance.CreateDatabase());
            if (valor.ToString() == "0")
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Campo Id
        /// </summary>
        [Attributes.ReadOnly()]
        [Hidden(false, false, true)]
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal)]
        public decimal PF_ID
        {
            get { return _PF_ID; }
            set { _PF_ID = value; }
        }

        /// <summary>
        /// Campo PF_SEQNBR
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal PF_SEQNBR
        {
            get { return _PF_SEQNBR; }
            set { _PF_SEQNBR = value; }
        }

        /// <summary>
        /// Campo PRV_ID
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }

        /// <summary>
        /// Campo PF_STATUS
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PF_STATUS
        {
            get { return _PF_STATUS; }
            set { _PF_STATUS = value; }
        }

        /// <summary>
        /// Campo PF_ERROR
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 200)]
        public string PF_ERROR
        {
            get { return _PF_ERROR; }
            set { _PF_ERROR = value; }
        }

        /// <summary>
        /// Campo PF_REGDATE
        /// </summary>
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PF_REGDATE
        {
            get { return _PF_REGDATE; }
            set { _PF_REGDATE = value; }
        }

        /// <summary>
        /// Campo PF_REGUSER
        /// </summary>
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string PF_REGUSER
        {
            get { return _PF_REGUSER; }
            set { _PF_REGUSER = value; }
        }

        #endregion
    }
}
