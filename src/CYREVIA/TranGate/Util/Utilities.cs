using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CYREVIA.TranGate.Util
{
    /// <summary>
    /// Text, number and certificate helpers the bank handlers use to build their requests.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Takes the part of pValue starting at pStartIndex and fits it between pMinLength and
        /// pMaxLength: when pFill, a shorter value is filled with pFillChar (on the left when
        /// pFillLeft, else on the right); when pCut, a longer value is cut to pMaxLength (keeping
        /// the rightmost characters when pCutLeft, else the leftmost).
        /// </summary>
        public static string FitStringLengthV2(string pValue, int pMinLength, int pMaxLength, char pFillChar, int pStartIndex, bool pFill, bool pCut, bool pFillLeft, bool pCutLeft)
        {
            string _Value = pValue ?? string.Empty;

            _Value = pStartIndex < _Value.Length ? _Value.Substring(pStartIndex) : string.Empty;

            if (pCut && _Value.Length > pMaxLength)
                _Value = pCutLeft ? _Value.Substring(_Value.Length - pMaxLength) : _Value.Substring(0, pMaxLength);

            if (pFill && _Value.Length < pMinLength)
                _Value = pFillLeft ? _Value.PadLeft(pMinLength, pFillChar) : _Value.PadRight(pMinLength, pFillChar);

            return _Value;
        }

        /// <summary>
        /// Cuts pValue to pMaxLength characters; null gives an empty string.
        /// </summary>
        public static string GetSizeLimitedString(string pValue, int pMaxLength)
        {
            if (string.IsNullOrEmpty(pValue))
                return string.Empty;

            return pValue.Length > pMaxLength ? pValue.Substring(0, pMaxLength) : pValue;
        }

        /// <summary>
        /// The amount with pDecimals implied decimals and no separator, e.g. 103.5 with 2 gives
        /// "10350".
        /// </summary>
        public static string ClearNumber(decimal pValue, int pDecimals)
        {
            return Math.Round(pValue * (decimal)Math.Pow(10, pDecimals), 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the digits of the amount as written, e.g. 12.50 gives "1250".
        /// </summary>
        public static string ApenasNumeros(decimal pValue)
        {
            return GetOnlyNumbers(pValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Only the digits of pValue, e.g. "01310-100" gives "01310100".
        /// </summary>
        public static string GetOnlyNumbers(string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
                return string.Empty;

            return new string(pValue.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Drops accents and every character that is not a letter, a digit or a space, e.g.
        /// "José D'Ávila" gives "Jose DAvila".
        /// </summary>
        public static string CleanInput(string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
                return string.Empty;

            StringBuilder _Result = new StringBuilder();
            foreach (char _Char in pValue.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(_Char) == UnicodeCategory.NonSpacingMark)
                    continue;
                if ((_Char >= 'a' && _Char <= 'z') || (_Char >= 'A' && _Char <= 'Z') || char.IsDigit(_Char) || _Char == ' ')
                    _Result.Append(_Char);
            }

            return _Result.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Modulo 10 check digit: from the right, digits are weighted 2, 1, 2, ...; the digits of
        /// each product are summed and the check digit is 10 minus the remainder (0 for 10).
        /// </summary>
        public static int Mod10(string pValue)
        {
            int _Sum = 0;
            int _Weight = 2;
            string _Digits = GetOnlyNumbers(pValue);

            for (int i = _Digits.Length - 1; i >= 0; i--)
            {
                int _Product = (_Digits[i] - '0') * _Weight;
                _Sum += _Product / 10 + _Product % 10;
                _Weight = _Weight == 2 ? 1 : 2;
            }

            int _Digit = 10 - (_Sum % 10);
            return _Digit == 10 ? 0 : _Digit;
        }

        /// <summary>
        /// The JSON object carried inside a SOAP reply: the text from the first '{' to the last
        /// '}' after XML entities are decoded. A reply without braces is returned as it is.
        /// </summary>
        public static string JsonFromSOAP(string pSoap)
        {
            if (string.IsNullOrEmpty(pSoap))
                return pSoap;

            string _Text = WebUtility.HtmlDecode(pSoap);
            int _Start = _Text.IndexOf('{');
            int _End = _Text.LastIndexOf('}');

            if (_Start < 0 || _End < _Start)
                return _Text;

            return _Text.Substring(_Start, _End - _Start + 1);
        }

        /// <summary>
        /// The certificate with this thumbprint from the machine's personal store, then the
        /// user's; null when the thumbprint is empty or not found.
        /// </summary>
        public static X509Certificate2 GetCertificate(string pThumbprint)
        {
            if (string.IsNullOrEmpty(pThumbprint))
                return null;

            string _Thumbprint = pThumbprint.Replace(" ", string.Empty).ToUpperInvariant();

            foreach (StoreLocation _Location in new[] { StoreLocation.LocalMachine, StoreLocation.CurrentUser })
            {
                X509Store _Store = new X509Store(StoreName.My, _Location);
                try
                {
                    _Store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    X509Certificate2Collection _Found = _Store.Certificates.Find(X509FindType.FindByThumbprint, _Thumbprint, false);
                    if (_Found.Count > 0)
                        return _Found[0];
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                }
                finally
                {
                    _Store.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// The document number without '.', ',', '/' and '-'.
        /// </summary>
        public static string ClearDocNumber(this string pString)
        {
            return pString.Replace(".", "").Replace(",", "").Replace("/", "").Replace("-", "");
        }

        /// <summary>
        /// The text without '.', ',', '/' and '-'.
        /// </summary>
        public static string ClearString(this string pString)
        {
            return pString.Replace(".", "").Replace(",", "").Replace("/", "").Replace("-", "");
        }
    }
}
