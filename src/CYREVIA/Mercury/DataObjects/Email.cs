using System;
using System.Net.Mail;
using CYREVIA.Framework.Math;

namespace CYREVIA.Mercury.DataObjects
{
    public class Email
    {
        public Boolean ValidateDomain(string pEmail)
        {
            Boolean ret;
            string gTmpEmail = string.Empty;
            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            try
            {
                // Without '@', IndexOf returns -1 and the whole string is pinged.
                gTmpEmail = pEmail.Substring(pEmail.IndexOf('@') + 1);

                if (pingSender.Send(gTmpEmail).Status == System.Net.NetworkInformation.IPStatus.Success)
                    ret = true;
                else
                    ret = false;

            }
            catch (Exception ex)
            {
                ret = false;
            }

            if (!ret)
            {
                try
                {
                    if (pingSender.Send("www." + gTmpEmail).Status == System.Net.NetworkInformation.IPStatus.Success)
                        ret = true;
                    else
                        ret = false;
                }
                catch (Exception e)
                {
                    ret = false;
                }

            }
            return ret;
        }
    }
}
