/*
 * Holds a phone number as area code, number, complement, type and an optional mask. It can build
 * one from free text and write it back out through a token format. Parse splits the input on
 * spaces, hyphens and underscores, then decides which piece is the area code from the piece count
 * and the input length. ToString() passes a fixed pattern to ToString(string), which maps {A}, {N}
 * and {C} onto composite-format indices. Every failure in these three methods is rethrown as a
 * plain Exception that wraps the original one.
 */
#region USINGs

using System;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Serializable marks all four fields and the mask for runtime serialization.
    /// </summary>
    [Serializable]
    public class Telephone
    {
        #region PROPERTIES

        private int areaCode;
        private string number;
        private string complement;
        private TelephoneType type;

        /// <summary>
        /// Leaves _phoneMask null; Parse always builds through this constructor.
        /// </summary>
        public Telephone(TelephoneType pType, int pAreaCode, string pNumber, string pComplement)
        {
            type = pType;
            areaCode = pAreaCode;
            number = pNumber;
            complement = pComplement;
        }

        /// <summary>
        /// Set only by the five-argument constructor or by the PhoneMask setter.
        /// </summary>
        private string _phoneMask;

        /// <summary>
        /// Inicialização da classe telefone
        /// </summary>
        public Telephone(TelephoneType pType, int pAreaCode, string pNumber, string pComplement, string pMask)
        {
            type = pType;
            areaCode = pAreaCode;
            number = pNumber;
            complement = pComplement;
            _phoneMask = pMask;
        }

        /// <summary>
        /// Area Code Property
        /// </summary>
        public int AreaCode
        {
            get { return areaCode; }
            set { areaCode = value; }
        }

        /// <summary>
        /// Number Property
        /// </summary>
        public string Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Complement Property
        /// </summary>
        public string Complement
        {
            get { return complement; }
            set { complement = value; }
        }

        /// <summary>
        /// Type Property
        /// </summary>
        public TelephoneType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Mascará utilizada para formatação do telefone
        /// </summary>
        public string PhoneMask
        {
            get
            {
                return _phoneMask;
            }

            set
            {
                _phoneMask = value;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Monta um Telephone a partir de uma string
        /// </summary>
        /// <param name="pItem">telefone string</param>
        /// <returns>Telephone object</returns>
        public static Telephone Parse(string pItem)
        {
            try
            {
                Telephone oTelephone;

                // Null or empty input skips splitting and yields area 0 with that same null or
                // empty number.
                if (pItem != null && pItem.Length > 0)
                {
                    string[] sTel;
                    char[] cSep = new char[] { ' ', '-', '_' };
                    if (pItem.LastIndexOfAny(cSep) > -1)
                    {
                        // Adjacent separators leave empty pieces, which count toward the length
                        // switched on below; for example "11  9876" gives three pieces.
                        sTel = pItem.Split(cSep);

                        switch (sTel.Length)
                        {
                            case 2:
                                // The length of the whole input decides whether the first piece is
                                // an area code. "11 98765432" (11 chars) gives area 11 and number
                                // "98765432", while "9876-5432" (9 chars) gives area 0 and number
                                // "98765432".
                                if (pItem.Length > 9)
                                {
                                    oTelephone = new Telephone(TelephoneType.Unknown, Convert.ToInt32(sTel[0]), sTel[1], string.Empty);
                                }
                                else
                                {
                                    oTelephone = new Telephone(TelephoneType.Unknown, 0, sTel[0] + sTel[1], string.Empty);
                                }
                                break;

                            case 3:
                                // A hyphen means the last two pieces are halves of the number, so
                                // "11 9876-5432" gives area 11 and number "98765432". Without one,
                                // "11 98765432 r200" keeps "r200" as the complement.
                                if (pItem.IndexOf(cSep[1]) > -1)
                                {
                                    oTelephone = new Telephone(TelephoneType.Unknown, Convert.ToInt32(sTel[0]), sTel[1] + sTel[2], string.Empty);
                                }
                                else
                                {
                                    oTelephone = new Telephone(TelephoneType.Unknown, Convert.ToInt32(sTel[0]), sTel[1], sTel[2]);
                                }
                                break;

                            case 4:
                                // "11 9876-5432 r200" gives area 11, number "98765432" and
                                // complement "r200".
                                oTelephone = new Telephone(TelephoneType.Unknown, Convert.ToInt32(sTel[0]), sTel[1] + sTel[2], sTel[3]);
                                break;

                            default:
                                // Five or more pieces are joined back without separators and
                                // treated as a number with area 0.
                                oTelephone = new Telephone(TelephoneType.Unknown, 0, string.Concat(sTel), string.Empty);
                                break;
                        }
                    }
                    else
                    {
                        oTelephone = new Telephone(TelephoneType.Unknown, 0, pItem, string.Empty);
                    }
                }
                else
                {
                    oTelephone = new Telephone(TelephoneType.Unknown, 0, pItem, string.Empty);
                }

                return oTelephone;
            }
            catch (Exception ex)
            {
                // Catches, among others, a non-numeric first piece, since Convert.ToInt32 throws
                // on it.
                throw new Exception("Erro ao converter para um telefone", ex);
            }
        }

        /// <summary>
        /// Sobrecarga do ToString Padrão
        /// </summary>
        /// <returns>Objeto convertido em string</returns>
        public override string ToString()
        {
            try
            {
                // With area 11, number "98765432" and an empty complement, this gives "(11)
                // 98765432 " with a trailing space.
                return ToString("({A}) {N} {C}");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao converter o telefone pora uma string", ex);
            }
        }

        /// <summary>
        /// Sobrecarga do ToString com formatação
        /// </summary>
        /// <param name="pFormat">Formato</param>
        /// <returns>Objeto convertido em string</returns>
        public string ToString(string pFormat)
        {
            try
            {
                pFormat = pFormat.Replace("{C}", "{2}");
                pFormat = pFormat.Replace("{N}", "{1}");
                // ",00" is an alignment of zero, so the area code is written with no padding, 0
                // included.
                pFormat = pFormat.Replace("{A}", "{0,00}");

                // Braces in the caller's format other than the three tokens reach string.Format
                // unchanged, so a stray one makes it throw. A null format fails at the first
                // Replace. Both cases end in the catch below.
                return string.Format(pFormat, areaCode, number, complement);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao converter o telefone pora uma string", ex);
            }
        }

        #endregion
    }
}
