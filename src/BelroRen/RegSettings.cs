using System;
using System.Text;
using Microsoft.Win32;

namespace BelroRen
{
    /// <summary>
    /// Keeps user settings in Windows registry.
    /// </summary>
    internal class RegSettings
    {
        private RegistryKey _RootKey = null;
        private string _Subkey = null;

        public RegSettings(RegistryKey root, string subkey)
        {
            this._RootKey = root;
            this._Subkey = subkey;
        }

        #region Get registry settings

        /// <summary>
        /// Read string from registry.
        /// </summary>
        /// <param name="sParam">Name of the parameter to read.</param>
        /// <param name="sDefault">Default value for the entry when value is not found in the registry</param>
        /// <returns></returns>
        public string ReadStr(string sParam, string sDefault)
        {
            // Opened read-only. A missing subkey or value gives the default, so reads never create
            // the key. Any value kind comes back as trimmed text; a DWORD 5 reads as "5".
            using (RegistryKey key = _RootKey.OpenSubKey(_Subkey))
            {
                if (key == null)
                {
                    return sDefault;
                }
                else
                {
                    object val = key.GetValue(sParam);
                    if (val != null)
                    {
                        return val.ToString().Trim();
                    }
                    else
                    {
                        return sDefault;
                    }
                }
            }
        }

        /// <summary>
        /// Read integer from registry.
        /// </summary>
        /// <param name="sParam">Name of the parameter to read.</param>
        /// <param name="nDefault">Default value for the entry when value is not found in the registry</param>
        /// <returns></returns>
        public int ReadInt(string sParam, int nDefault)
        {
            // The default goes through the same parse as a stored value: default 30 becomes "30",
            // then 30.
            string sVal = ReadStr(sParam, nDefault.ToString());
            return (Int32.Parse(sVal));
        }

        /// <summary>
        /// Read boolean from registry.
        /// </summary>
        /// <param name="sParam">Name of the parameter to read.</param>
        /// <param name="bDefault">Default value for the entry when value is not found in the registry</param>
        /// <returns></returns>
        public bool ReadBool(string sParam, bool bDefault)
        {
            // Case-insensitive: "yes", "True" and "1" give true. Anything else, including "0",
            // gives false. A false default is passed as an empty string, which reads as false.
            string sVal = ReadStr(sParam, bDefault ? "TRUE" : "").Trim().ToUpper();
            if (sVal.Equals("YES") || sVal.Equals("TRUE") || sVal.Equals("1"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads and decodes password from registry.
        /// </summary>
        /// <param name="sParam">Name of the parameter to read.</param>
        /// <param name="sDefault">Default value for the entry when value is not found in the registry</param>
        /// <returns></returns>
        public string ReadPwd(string sParam, string sDefault)
        {
            // A missing value gives sDefault.
            string pwdE = ReadStr(sParam, null); // read (null when missing)
            return (pwdE == null) ? sDefault : DecodePwd(pwdE.Trim());
        }

        #endregion

        #region Set registry settings

        public void WriteStr(string sParam, string sValue)
        {
            // Creates the subkey if it is missing, so the first write works on a fresh profile.
            using (RegistryKey key = _RootKey.CreateSubKey(_Subkey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                key.SetValue(sParam, sValue, RegistryValueKind.String);
            }
        }

        public void WritePwd(string sParam, string sValue)
        {
            string pwdE = EncodePwd(sValue);
            WriteStr(sParam, pwdE);
        }

        #endregion

        #region Encode/Decode Passwords for Registry Write

        /// <summary>
        /// Base64 of the UTF-8 bytes, which DecodePwd reverses exactly: "ab" is stored as "YWI=".
        /// Empty input stays empty in both directions.
        /// </summary>
        public static string EncodePwd(string pwd)
        {
            if (pwd.Length > 0)
                return Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(pwd));
            else
                return "";
        }

        public static string DecodePwd(string pwd)
        {
            // The stored text must be valid Base64 for decoding to succeed.
            if (pwd.Length > 0)
                return Encoding.UTF8.GetString(Convert.FromBase64String(pwd));
            else
                return "";
        }

        #endregion
    }
}
