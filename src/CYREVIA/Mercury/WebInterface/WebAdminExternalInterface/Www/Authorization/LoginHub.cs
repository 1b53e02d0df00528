/*
 * Checks a user's login and unpacks login data from an encrypted URL query. LogUser uppercases and
 * encodes the password, puts the login name, password and status into a field collection, and asks
 * SystemUser.ConfirmLogin to check them. If that returns a row, LogUser swaps the result's
 * ReturnObject for a SystemUserSession filled from the row and the portal settings.
 * GetExternalRequestParameters decrypts the text after '?', splits it on '&' and '=', and returns
 * the login, the decoded password and the redirect page as a field collection inside an
 * OperationResult.
 */
using System;
using System.Configuration.Provider;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Authorization
{
    public static class LoginHub
    {
        public static OperationResult LogUser( string pEmail, string pPassword, string pEusrStatus, PortalSettings pPortalSettings)
        {
            DataFieldCollection fieldCollection = new DataFieldCollection();

            // The password and the login name are both uppercased before lookup, so "abc" and
            // "ABC" give the same stored value.
            pPassword = Crypto.Encode(pPassword.ToUpper());

            fieldCollection.Add(TableDefinitions.SystemUserTd._SU_LOGINNAME, pEmail.ToUpper());
            fieldCollection.Add(TableDefinitions.SystemUserTd._SU_PASSWORD, pPassword);
            fieldCollection.Add(TableDefinitions.SystemUserTd._SU_STATUS, pEusrStatus);

            OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SystemUser.ConfirmLogin(fieldCollection, LocalInstance.ConnectionInfo);
            if (result.IsValid)
            {
                // A valid result that has no row means nothing matched, so the password field is
                // marked "Wrong" and the row branch is skipped.
                if (result.ReturnObject != null)
                {
                    DataRow su_row = (DataRow) result.ReturnObject;
                    SystemUserSession sus = new SystemUserSession(LocalInstance.ConnectionInfo, pPortalSettings);
                    sus.Id = su_row[TableDefinitions.SystemUserTd._SU_ID.Name].DBToDecimal();
                    sus.UserId = su_row[TableDefinitions.SystemUserTd._USR_ID.Name].DBToDecimal();
                    sus.SkinFolder = pPortalSettings.SkinFolder;
                    sus.Name = su_row[TableDefinitions.SystemUserTd._SU_LOGINNAME.Name].DBToString();
                    // ReturnObject changes type here from DataRow to SystemUserSession, so callers
                    // must cast to the session type.
                    result.ReturnObject = sus;
                }
                else { result.InvalidField(TableDefinitions.SystemUserTd._SU_PASSWORD.Name, "Wrong", null); }
            }
            return result;
        }
 
        public static OperationResult GetExternalRequestParameters(string pUrl)
        {
            string[] splitData;
            string[] separators;

            DataFieldCollection fieldCollection = new DataFieldCollection();
            OperationResult result = new OperationResult();

            //Get string after the ? caracter
            splitData = pUrl.Split('?');
            // Only the text between the first and second '?' is decrypted; a URL with no '?' gives
            // a one-element array, and indexing [1] throws.
            pUrl = Crypto.Decrypt(splitData[1]);
            
            //Split the date based on "&" caracter and get the required information
            separators = pUrl.Split('&');
            // Values are read by position, not by name: the first is the login, the second the
            // password and the third the redirect. For "l=bob&p=X&r=home" the result holds bob,
            // Decode(X) and home.
            string[] loginData = separators[0].Split('=');
            fieldCollection.Add(TableDefinitions.ExternalUserTd._EUSR_LOGIN, loginData[1]);
            string[] pwdData = separators[1].Split('=');
            fieldCollection.Add(TableDefinitions.ExternalUserTd._EUSR_PASSWORD, Crypto.Decode(pwdData[1]));
            string[] pageRedirectData = separators[2].Split('=');
            fieldCollection.Add(TableDefinitions.ExternalUserTd._EUSR_PAGEREDIRECT, pageRedirectData[1]);

            result.ReturnObject = fieldCollection;

            return result;
        }

    }
}
