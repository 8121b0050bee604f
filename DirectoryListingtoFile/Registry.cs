/*
 * Wraps reads and writes of string, multi-string and binary values under HKEY_CURRENT_USER. Every
 * method opens the subkey with CreateSubKey, so a missing key is created even by a read, and every
 * method swallows all exceptions. Read failures show up only through the returned or ref value.
 */
using System;
using Microsoft.Win32;

namespace Directory_Listing_to_File
{
    /// <summary>
    /// Its name matches Microsoft.Win32.Registry, which is why that type is written out in full
    /// inside.
    /// </summary>
    class Registry
    {
        /// <summary>
        /// On an exception the ref argument is left as the caller passed it; an absent value makes
        /// GetValue return null, so the argument becomes null.
        /// </summary>
        public void RegReadStringArray(string strRegKey, string strRegValue, ref string[] strRegReturn)
        {
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                strRegReturn = (string[])userskey.GetValue(strRegValue);
                userskey.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns null both when the read fails and when the value is absent.
        /// </summary>
        public string[] RegReadStringArray(string strRegKey, string strRegValue)
        {
            string[] strRegReturn = null;
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                strRegReturn = (string[])userskey.GetValue(strRegValue);
                userskey.Close();
            }
            catch
            {
            }
            return strRegReturn;
        }

        public void RegWriteStringArray(string strRegKey, string strRegValue, string[] strRegWrite)
        {
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                // Stored as a multi-string value so it reads back through the string[] cast in the
                // read methods.
                userskey.SetValue(strRegValue, strRegWrite, RegistryValueKind.MultiString);
                userskey.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// An exception, including a cast failure on a value of another type, sets the argument to
        /// ""; an absent value sets it to null instead.
        /// </summary>
        public void RegReadString(string strRegKey, string strRegValue, ref string strRegReturn)
        {
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                strRegReturn = (string)userskey.GetValue(strRegValue);
                userskey.Close();
            }
            catch
            {
                strRegReturn = "";
            }
        }
        /// <summary>
        /// Same rules as the ref overload: "" after an exception, null when the value is absent.
        /// </summary>
        public string RegReadString(string strRegKey, string strRegValue)
        {
            string strRegReturn = "";
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                strRegReturn = (string)userskey.GetValue(strRegValue);
                userskey.Close();
            }
            catch
            {
                return "";
            }
            return strRegReturn;
        }

        public void RegWriteString(string strRegKey, string strRegValue, string strRegWrite)
        {
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                userskey.SetValue(strRegValue, strRegWrite, RegistryValueKind.String);
                userskey.Close();
            }
            catch
            {
            }
        }

        public byte[] RegReadBinary(string strRegKey, string strRegValue)
        {
            // The caller gets this one-byte array after an exception; an absent value returns null
            // instead.
            byte[] RegReturn = new byte[1];
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                RegReturn = (byte[])userskey.GetValue(strRegValue);
                userskey.Close();
                return RegReturn;
            }
            catch
            {
                return RegReturn;
            }
        }

        public void RegWriteBinary(string strRegKey, string strRegValue, byte[] RegWrite)
        {
            try
            {
                RegistryKey userskey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKey);
                userskey.SetValue(strRegValue, RegWrite, RegistryValueKind.Binary);
                userskey.Close();
            }
            catch
            {
            }
        }
    }
}
