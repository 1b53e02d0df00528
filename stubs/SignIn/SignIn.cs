// Stand-in for the system that signs users in to the administration site (it is no part of the
// code): prints the LoginRedirect.aspx link for a login and password, each encrypted with the
// project's own CYREVIA.Mercury.DataObjects.Cryptography under the key LoginRedirect decrypts
// with, then Base64 as LoginRedirect reads it, URL-encoded.
// Usage: SignIn LOGIN PASSWORD [PAGE_REDIRECT] [SITE_URL]
//   SITE_URL defaults to $MERCURY_SITE_URL, else http://127.0.0.1:8088/
using System;
using System.Text;
using System.Web;
using CYREVIA.Mercury.DataObjects;

namespace SignIn
{
    public static class Program
    {
        // The key LoginRedirect.aspx.cs (the copy built) passes to Cryptography.DecryptString.
        public const string Key = "YOUR_DECRYPTION_KEY";

        public static string Link(string pSiteUrl, string pLogin, string pPassword, string pPageRedirect)
        {
            StringBuilder lUrl = new StringBuilder(pSiteUrl.TrimEnd('/') + "/LoginRedirect.aspx");
            lUrl.Append("?_user=").Append(HttpUtility.UrlEncode(Cryptography.EncryptString(pLogin, Key)));
            lUrl.Append("&_password=").Append(HttpUtility.UrlEncode(Cryptography.EncryptString(pPassword, Key)));
            if (!string.IsNullOrEmpty(pPageRedirect))
                lUrl.Append("&_PageRedirect=").Append(HttpUtility.UrlEncode(pPageRedirect));
            return lUrl.ToString();
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SignIn LOGIN PASSWORD [PAGE_REDIRECT] [SITE_URL]");
                return 2;
            }
            string lSite = args.Length > 3 ? args[3] : Environment.GetEnvironmentVariable("MERCURY_SITE_URL");
            if (string.IsNullOrEmpty(lSite))
                lSite = "http://127.0.0.1:8088/";
            Console.WriteLine(Link(lSite, args[0], args[1], args.Length > 2 ? args[2] : null));
            return 0;
        }
    }
}
