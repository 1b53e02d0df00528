/*
 * Builds the 44-digit barcode of a collection bill and renders it two ways: as a row of bar and
 * space images in interleaved 2 of 5, and as a typed line of four 11-digit blocks, each followed
 * by its own check digit. The setters enforce the field widths that make the chain 44 digits long:
 * three one-digit identifiers, an 11-digit value, an 8-character CNPJ and a 21-digit free field.
 * The value and the free field are left-padded with zeros. GetBarCodeHTML_CaixaEconomicaFederal
 * assembles the chain, CalcTypeModulo11_CaixaEconomicaFederal supplies every check digit, and
 * GenerateImageBarCodeHTML turns the chain into img tags.
 */
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public class CollectionBilletGeneratorBarCode
    {
        //Propriedade
        string _PathImage;
        long gProductId = 0;
        long gSegmentId = 0;
        long gValueRealId = 0;
        string gCNPJ = String.Empty;

        /// <summary>
        /// Starts as 11 zeros; the Value setter keeps the leading part of this string as padding,
        /// so the field stays 11 characters whenever the input is at most 11 long.
        /// </summary>
        string gValue = "00000000000";
        /// <summary>
        /// Starts as 21 zeros; the FreeFieldUtilizationCompany setter pads with it in the same way.
        /// </summary>
        string gFreeFieldUtilizationCompany = "000000000000000000000";

        //Configurações da CaixaEconomicaFederal

        public string PathImage { get { return _PathImage; } set { this._PathImage = value; } }
        public long ProductId
        {
            get
            {
                return gProductId;
            }
            set
            {
                // The decimal text must be 1 character long, so only 0–9 pass; a negative value
                // fails because of its minus sign. SegmentId and ValueRealId apply the same rule.
                if (value.ToString().Length != 1)
                {
                    throw new Exception("Tamanho da propriedade ProductId inválida. Propriedade deve ter 1 caractér.");
                }

                gProductId = value;
            }
        }
        public long SegmentId
        {
            get
            {
                return gSegmentId;
            }
            set
            {
                if (value.ToString().Length != 1)
                {
                    throw new Exception("Tamanho da propriedade SegmentId inválida. Propriedade deve ter 1 caractér.");
                }

                gSegmentId = value;
            }
        }
        public long ValueRealId
        {
            get
            {
                return gValueRealId;
            }
            set
            {
                if (value.ToString().Length != 1)
                {
                    throw new Exception("Tamanho da propriedade ValueRealId inválida. Propriedade deve ter 1 caractér.");
                }

                gValueRealId = value;
            }
        }
        public string Value
        {
            get
            {
                return gValue;
            }
            set
            {
                try
                {
                    // Pads on the left with the leading characters of the current gValue; on a
                    // fresh instance, setting "1500" gives "00000001500". Input longer than 11
                    // makes the Substring length negative and throws ArgumentOutOfRangeException,
                    // which is rethrown; digits are not checked here.
                    gValue = gValue.Substring(0, gValue.Length - value.Length) + value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        public string CNPJ
        {
            get
            {
                return gCNPJ;
            }
            set
            {
                // If CNPJ is never set it stays empty, the chain below is only 36 digits long, and
                // Substring(33, 11) throws.
                if (value.ToString().Length != 8)
                {
                    throw new Exception("Tamanho da propriedade CNPJ inválida. Propriedade deve ter 8 caractér.");
                }

                gCNPJ = value;
            }
        }
        public string FreeFieldUtilizationCompany
        {
            get
            {
                return gFreeFieldUtilizationCompany;
            }
            set
            {
                try
                {
                    // Same left padding as Value, to 21 characters; longer input throws.
                    gFreeFieldUtilizationCompany = gFreeFieldUtilizationCompany.Substring(0, gFreeFieldUtilizationCompany.Length - value.Length) + value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public string[] GetBarCodeHTML_CaixaEconomicaFederal
        {
            get
            {
                //Gera código de barras para boleto da caixa econômica

                String ret = String.Empty;
                string chainBarCode = String.Empty; //Variável utilizada para guardar os números que corresponderão ao código de barras
                String[] insertCode = new String[2]{ String.Empty, String.Empty};
                //Concatena os dados
                chainBarCode += ProductId;
                chainBarCode += SegmentId;
                chainBarCode += ValueRealId;


                // The general check digit is computed over the other 43 digits in field order
                // (identifiers, value, CNPJ, free field) and inserted as the fourth digit,
                // bringing the chain to 44.
                chainBarCode += CalcTypeModulo11_CaixaEconomicaFederal(gProductId.ToString() +
                                                                       gSegmentId.ToString() +
                                                                       gValueRealId.ToString() +
                                                                       gValue.ToString() +
                                                                       gCNPJ.ToString() +
                                                                       gFreeFieldUtilizationCompany.ToString());

                chainBarCode += Value;
                chainBarCode += CNPJ;
                chainBarCode += FreeFieldUtilizationCompany;

                // Typed line: the 44 digits are split into four blocks of 11, and each block is
                // followed by its own mod-11 digit, giving 48 digits separated by spaces.
                ret = ret + chainBarCode.Substring(0, 11) + " " + CalcTypeModulo11_CaixaEconomicaFederal(chainBarCode.Substring(0, 11)) + " ";
                ret = ret + chainBarCode.Substring(11, 11) + " " + CalcTypeModulo11_CaixaEconomicaFederal(chainBarCode.Substring(11, 11)) + " ";
                ret = ret + chainBarCode.Substring(22, 11) + " " + CalcTypeModulo11_CaixaEconomicaFederal(chainBarCode.Substring(22, 11)) + " ";
                ret = ret + chainBarCode.Substring(33, 11) + " " + CalcTypeModulo11_CaixaEconomicaFederal(chainBarCode.Substring(33, 11));


                // retHTML and insertCode refer to the same array, so index 0 gets the image markup
                // and index 1 the typed line.
                String[] retHTML = insertCode;
                insertCode[0] += "<div>" + GenerateImageBarCodeHTML(chainBarCode) + "</div>";
                retHTML[1] = "<div>" + ret.ToString() + "</div>";

                //Retorno
                return retHTML;
            }
        }

        /// <summary>
        /// Encodes digit pairs: the first digit's pattern sets five bar widths and the second
        /// digit's pattern sets the five spaces between them. So "01" (NNWWN, WNNNW) becomes
        /// NWNNWNWNNW. The body is framed by the start NNNN and the stop WNN, so a 44-digit chain
        /// gives 4 + 220 + 3 = 227 elements.
        /// </summary>
        private String GenerateImageBarCodeHTML(String pNumberBarCode)
        {
            string initImplicitChar = "NNNN"; //Caractér implícito inicial - código de barras do boleto da caixa econômica
            string finalImplicitChar = "WNN"; //Caractér implícito final - código de barras do boleto da caixa econômica
            string binaryFormat = String.Empty;
            string barCodeImplicit = String.Empty;
            string barCode = String.Empty;
            string barCodeHTML = String.Empty;
            bool inv = true;

            String[] Codigo_objBarras = new string[10] {
                                                        "NNWWN", // 0
                                                        "WNNNW", // 1
                                                        "NWNNW", // 2
                                                        "WWNNN", // 3
                                                        "NNWNW", // 4
                                                        "WNWNN", // 5
                                                        "NWWNN", // 6
                                                        "NNNWW", // 7
                                                        "WNNWN", // 8
                                                        "NWNWN"};// 9

            //Valida tamanho do número do código de barras
            if (pNumberBarCode.Length % 2 != 0)
            {
                // Digits are encoded in pairs, so an odd-length number cannot be drawn.
                throw new Exception("Número do código de barras (" + pNumberBarCode.ToString() + ") inválido para gerar imagem.");
            }


            for(int c = 0; c < pNumberBarCode.Length; c+=2)
            {
                barCodeImplicit = String.Empty;
                Int32 i;

                // Subtracting 48, the character code of '0', maps a digit to its pattern; any
                // other character falls outside 0–9 and throws IndexOutOfRangeException.
                string te = Codigo_objBarras[Convert.ToInt32(char.Parse(pNumberBarCode.Substring(c, 1))) - 48];
                string ta = Codigo_objBarras[Convert.ToInt32(char.Parse(pNumberBarCode.Substring(c + 1, 1))) - 48];
                for (i = 0; i < 5; i++)
                {
                    barCodeImplicit = barCodeImplicit + te.Substring(i, 1) + ta.Substring(i, 1);
                }

                barCode += barCodeImplicit;
            }

            //Concatena
            binaryFormat = initImplicitChar + barCode + finalImplicitChar;


            //Gera imagem HTML do código de barras
            for (int i = 0; i < binaryFormat.Length; i++)
            {
                String s = String.Empty;
                // Elements alternate bar and space, starting with a bar, so a 227-element code
                // also ends on a bar. Each file name is the width letter plus B or S, for example
                // NB.GIF or WS.GIF, taken from PathImage + "Images/".
                if (inv)
                    s = binaryFormat.Substring(i, 1) + "B.GIF";
                else
                    s = binaryFormat.Substring(i, 1) + "S.GIF";

                barCodeHTML = barCodeHTML + "<img alt='barcode' src='" + PathImage + "Images/" + s + "'>";
                inv = !inv;
            }

            return barCodeHTML;
        }

        //Função de cálculo
        private Int64 CalcTypeModulo11_CaixaEconomicaFederal(String pNumber)
        {
            // Weights 2 to 9 repeat from the rightmost digit; the 48 entries set the maximum input
            // length checked below.
            Int64[] lMultiplicador = new Int64[] {2, 3, 4, 5, 6, 7, 8, 9,  2, 3, 4, 5, 6, 7, 8, 9,
                                                  2, 3, 4, 5, 6, 7, 8, 9,  2, 3, 4, 5, 6, 7, 8, 9,
                                                  2, 3, 4, 5, 6, 7, 8, 9,  2, 3, 4, 5, 6, 7, 8, 9};
            Int64 lTotal = 0;
            int k = 0;

            //Valida tamanho máximo da string programada - não suportado pela função
            if (pNumber.Length > 48)
            {
                throw new Exception("Número não suportado pela função!");
            }


            // Walks right to left so the last digit gets weight 2; for example, "12" gives 2*2 +
            // 1*3 = 7. A non-digit makes Int64.Parse throw FormatException.
            for (int i = pNumber.Length - 1; i >= 0; i--)
            {
                lTotal = lTotal + (Int64.Parse(pNumber[i].ToString()) * lMultiplicador[k]);
                k++;
            }


            // For "12": remainder 7, so the digit is 11 - 7 = 4. Remainders 0 and 1 would give 11
            // or 10 and are mapped to 0, so the result is always one digit from 0 to 9; an empty
            // string yields 0.
            Int64 Resto = lTotal % 11;
            Int64 Dv = 11 - Resto;

            //Atribuições por cálculo módulo 11 com INTERVALO DE 2 A 9
            if (Resto == 0 || Resto == 1)
            {
                Dv = 0;
            }
            else if (Resto == 10)
            {
                Dv = 1;
            }

            //Retorna o Dv
            return Dv;
        }
    }
}
