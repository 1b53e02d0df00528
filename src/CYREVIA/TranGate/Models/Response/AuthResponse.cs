/*
 * Property names match the snake_case fields of an OAuth 2.0 token response, so a name-based
 * deserializer maps them directly. expires_in holds a whole number of seconds.
 */
namespace CYREVIA.TranGate.Models.Response
{
    public class AuthResponse
    {
        private string _accessToken;
        private string _tokenType;
        private int _expiresIn;
        private string _refreshToken;
        private string _scope;
        public string access_token { get { return _accessToken; } set { _accessToken = value; } }
        public string token_type { get { return _tokenType; } set { _tokenType = value; } }
        public int expires_in { get { return _expiresIn; } set { _expiresIn = value; } }
        public string refresh_token { get { return _refreshToken; } set { _refreshToken = value; } }
        public string scope { get { return _scope; } set { _scope = value; } }

    }
}
