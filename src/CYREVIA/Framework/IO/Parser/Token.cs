using System;

namespace CYREVIA.Framework.IO.Parser
{
    /// <summary>
    /// É um dado de um string que relaciona uma chave a um tamanho
    /// </summary>
    public struct Token 
    {
        private string _key;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        private int glength;
        public int Length
        {
            get { return glength; }
            set { glength = value; }
        }

        public Token(string pKey, int pLength)
        {
            // Keys are upper-cased so lookups can ignore case. A null pKey throws. A key set
            // through the Key property keeps its case.
            _key = pKey.ToUpper();
            glength = pLength;
        }

    }
}
