/*
 * Produces the HTML of a collection bill. It reads a template file, replaces each {Key}
 * placeholder with the matching BilletData value, then fills {BarCode} and {NumberCode} from a
 * CollectionBilletGeneratorBarCode built from this object's properties. All properties must be set
 * before GetTemplateHTML is read, because the getter copies them into a new generator on every
 * read. LoadTemplate opens the shared reader and the getter closes it, so each read reopens the
 * file; if the file cannot be opened the result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace CYREVIA.Mercury.DataObjects
{
    public class CollectionBillet
    {
        //Propriedades
        private StreamReader gTemplate = null;
        private string _TemplateName;
        private string _ServerPath;
        private Dictionary<string, string> _BilletData;
        private Int64 _ProductId;
        private Int64 _SegmentId;
        private Int64 _ValueRealId;
        private Int64 _Value;
        private string _CNPJ;
        private string _FreeFieldUtilizationCompany;

        public string TemplateName { get { return _TemplateName; } set { this._TemplateName = value; } }
        public string ServerPath { get { return _ServerPath; } set { this._ServerPath = value; } }
        public Dictionary<string, string> BilletData { get { return _BilletData; } set { this._BilletData = value; } }
        public Int64 ProductId { get { return _ProductId; } set { this._ProductId = value; } }
        public Int64 SegmentId { get { return _SegmentId; } set { this._SegmentId = value; } }
        public Int64 ValueRealId { get { return _ValueRealId; } set { this._ValueRealId = value; } }
        public Int64 Value { get { return _Value; } set { this._Value = value; } }
        public string CNPJ { get { return _CNPJ; } set { this._CNPJ = value; } }
        public string FreeFieldUtilizationCompany { get { return _FreeFieldUtilizationCompany; } set { this._FreeFieldUtilizationCompany = value; } }

        /// <summary>
        /// Each read repeats the whole fill. BilletData placeholders are replaced before {BarCode}
        /// and {NumberCode}, so a BilletData entry keyed BarCode or NumberCode takes those
        /// placeholders first.
        /// </summary>
        public string GetTemplateHTML
        {
            get
            {
                String ret = String.Empty;
                String[] BarCode;
                FileInfo gFileTemplate = new FileInfo(TemplateName);
                CollectionBilletGeneratorBarCode gGenerateBarCode = new CollectionBilletGeneratorBarCode();

                //Se conseguiu carregar o template procede o preenchimento dos dados
                if (LoadTemplate())
                {
                    //Lê o template
                    ret = gTemplate.ReadToEnd();

                    // The generator's setters check their input: ProductId, SegmentId and
                    // ValueRealId must be single digits 0–9, CNPJ exactly 8 characters, and Value
                    // at most 11 characters. Otherwise they throw, and the exception leaves this
                    // getter.
                    gGenerateBarCode.PathImage = ServerPath;
                    gGenerateBarCode.CNPJ = CNPJ;
                    gGenerateBarCode.FreeFieldUtilizationCompany =  FreeFieldUtilizationCompany;
                    gGenerateBarCode.ProductId = ProductId;
                    gGenerateBarCode.ValueRealId = ValueRealId;
                    gGenerateBarCode.SegmentId = SegmentId;
                    gGenerateBarCode.Value = Value.ToString();

                    // Element 0 holds the bar image markup and element 1 the typed number line.
                    BarCode = gGenerateBarCode.GetBarCodeHTML_CaixaEconomicaFederal;
                    // BilletData must not be null, and a null value inside it throws at ToString.
                    foreach (KeyValuePair<String, string> pair in BilletData)
                    {
                        //Preenche os dados do template
                        ret = ret.Replace("{" + pair.Key.ToString() + "}", pair.Value.ToString());
                    }

                    ret = ret.Replace("{BarCode}", BarCode[0]);
                    ret = ret.Replace("{NumberCode}", BarCode[1]);
                }

                if (gTemplate != null)
                    gTemplate.Close();

                //Retorn o template carregado mais os dados
                return ret.ToString();
            }
        }



        //Carrega o template da memória
        private Boolean LoadTemplate()
        {
            // False when TemplateName is empty or the StreamReader cannot be opened, for example
            // for a missing file; that exception is swallowed. A null TemplateName throws before
            // the try.
            Boolean ret = false;

            //Se tiver nome do template
            if (TemplateName.ToString() != String.Empty)
            {
                try
                {
                    //Carrega o template
                    gTemplate = new StreamReader(TemplateName.ToString());
                    ret = true;
                }
                catch (Exception e)
                {
                    //Se não leu o template
                }
            }

            //Retorno indicando se foi carregado
            return ret;
        }


    }
}
