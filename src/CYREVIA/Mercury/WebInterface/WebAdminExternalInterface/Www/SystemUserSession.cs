/*
 * A serializable holder of one user's session data: ids, name, e-mail, skin folder and the
 * PortalSettings it came from. Besides the empty constructor, one constructor sets the e-mail and
 * user id. The other keeps the settings and copies their current SkinFolder; it does not store its
 * connection argument.
 */
using System;

using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    [Serializable]
    public class SystemUserSession
    {
        #region Public - members

        private string _email;
        private string _name;
        private decimal _userId;
        private decimal _piuId;
        private decimal _id;
        private string _skinFolder;
        private PortalSettings _Settings;

        public string Email { get => _email; set => _email = value; }
        public string Name { get => _name; set => _name = value; }
        public string TruncName
        {
            get
            {
                // Keeps at most the first 20 characters, so a 25-character name comes back with
                // 20; a null Name throws.
                return Name.Length > 20 ? Name.Substring(0, 20) : Name;
            }
        }
        public decimal UserId { get => _userId; set => _userId = value; }
        public decimal PiuId { get => _piuId; set => _piuId = value; }
        public decimal Id { get => _id; set => _id = value; }
        public string SkinFolder { get => _skinFolder; set => _skinFolder = value; }
        public PortalSettings Settings { get => _Settings; set => _Settings = value; }
        #endregion

        #region Construction
        public SystemUserSession() { }
        public SystemUserSession(string pEmail, decimal pUserId)
        {
            Email = pEmail;
            UserId = pUserId;
        }
        #endregion

        public SystemUserSession(ConnectionInfo pConnInfo , PortalSettings pPortalSettings)
        {
            try
            {
                this.Settings = pPortalSettings;
                // SkinFolder is read once here, so the session keeps that value even if the
                // setting changes later; a null pPortalSettings throws at this line.
                this.SkinFolder = pPortalSettings.SkinFolder;
            }
            catch (Exception ex)
            {
                throw ex; 
            }
        }
    }
}
