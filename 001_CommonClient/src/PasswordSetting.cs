using Newtonsoft.Json;
using System.Collections.Generic;
using log4net;
using Common.Models;

namespace Common.Client
{
    public class PasswordSetting
    {
        private static Dictionary<PasswordElement, bool> _passwordCanContain;
        private static Dictionary<PasswordElement, bool> _passwordMustContainAtLeast;

        public static Dictionary<PasswordElement, bool> PasswordCanContain
        {
            get { return _passwordCanContain; }
            set { _passwordCanContain = value; }
        }

        public static Dictionary<PasswordElement, bool> PasswordMustContainAtLeast
        {
            get { return _passwordMustContainAtLeast; }
            set { _passwordMustContainAtLeast = value; }
        }

        private static string password
        {
            get { return _password; }
            set { _password = value; }
        }

        public static string MyPassword
        {
            get
            {
                // The password is made once on first read and kept; set it to null or empty to
                // make the next read create a new one.
                if (!string.IsNullOrEmpty(password))
                {
                    return password;
                }
                else
                {
                    // Both rule sets must be present to use them; otherwise letters-only defaults
                    // apply.
                    if (PasswordCanContain == null || PasswordMustContainAtLeast == null)
                    {
                        password = PasswordHelper.GenerateRandomPassword(PasswordLength, false, true, true, false, false, false, false, false); //Default password setting
                    }
                    else
                    {
                        password = PasswordHelper.GenerateRandomPassword(PasswordLength, PasswordCanContain, PasswordMustContainAtLeast);
                    }
                    return password;
                }
            }
            set { password = value; }
        }

        /// <summary>
        /// Length used for every generated password; change it before the first read of MyPassword.
        /// </summary>
        public static int PasswordLength = 8;//default

        public static string KnownPassword;

        private static string _password;
    }
}
