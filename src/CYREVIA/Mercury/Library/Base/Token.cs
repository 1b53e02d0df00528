/*
 * Describes one fixed-width field: a key and its length in characters.
 */
namespace CYREVIA.Mercury.Library.Base
{
    public struct Token
    {
		public string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
            }
        }

        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }

        string _Key;
        int _Length;

        public Token(string key, int length)
        {
            // The constructor upper-cases the key, and a null key throws, but the Key setter
            // stores values as given.
            _Key = key.ToUpper();
            _Length = length;
        }

    }
}
