namespace CYREVIA.Framework.IO.Parser
{
    /// <summary>
    /// Mantém as chaves de um token
    /// </summary>
    public class TokenOrder
    {
        private string[] _Keys;
        private char _splitKey;

        /// <summary>
        /// Keys must follow the order of the fields in the line. The position of a key picks the
        /// split field it is paired with.
        /// </summary>
        public string[] Keys
        {
            get { return _Keys; }
        }
        public char SplitKey
        {
            get { return _splitKey; }
        }

        /// <summary>
        /// Inicializa a Ordenacao
        /// </summary>
        /// <param name="splitKey"></param>
        /// <param name="keys"></param>
        public TokenOrder(char splitKey, string[] keys)
        {
            // The array is kept as given, not copied, so changing it later changes the order used
            // by any later parse.
            _Keys = keys;
            _splitKey = splitKey;
        }
    }
}
