using System;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace WebCamSaver {
    static class Utils {

        //
        // Encrypt string
        //
        public static string EncryptString(string toEncrypt, string productName) {
            // Null passes through unchanged, here and in DecryptString.
            if (toEncrypt == null) {
                return null;
            }
            // DPAPI with CurrentUser scope, so only the same Windows user can decrypt. productName
            // is extra entropy that DecryptString must receive unchanged; null or empty means
            // none. Text is encoded as UTF-16.
            byte[] encryptedBytes = ProtectedData.Protect(Encoding.Unicode.GetBytes(toEncrypt), string.IsNullOrEmpty(productName) ? null : Encoding.Unicode.GetBytes(productName), DataProtectionScope.CurrentUser);
            // FromBase64String skips the inserted line breaks, so the output still round-trips.
            return Convert.ToBase64String(encryptedBytes, Base64FormattingOptions.InsertLineBreaks);
        }

        //
        // Decrypt string
        //
        public static string DecryptString(string toDecrypt, string productName) {
            if (toDecrypt == null) {
                return null;
            }
            // Throws CryptographicException for a different user or productName, and
            // FormatException if the text is not Base64.
            byte[] decryptedBytes = ProtectedData.Unprotect(Convert.FromBase64String(toDecrypt), string.IsNullOrEmpty(productName) ? null : Encoding.Unicode.GetBytes(productName), DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(decryptedBytes);
        }

        //
        // Does the email address look good?
        //
        private static readonly Regex ValidEmailRegex = new Regex(@"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        public static bool IsEmailValid(string email) {
            bool valid = false;
            if (!string.IsNullOrEmpty(email)) {
                valid = ValidEmailRegex.IsMatch(email.Trim());
            }
            return valid;
        }

        //
        // Open URL in browser
        //
        public static void OpenUrl(string url) {
            // Only absolute, well-formed URIs reach Process.Start, which opens them with the
            // registered handler. Any failure is ignored.
            if (string.IsNullOrEmpty(url) || !Uri.IsWellFormedUriString(url, UriKind.Absolute)) {
                return;
            }
            try {
                Process.Start(url);
            }
            catch (Exception) {
            }
        }

        private static string _defaultBrowserPath;

        //
        // Get reference to default browser
        //
        private static void SetBrowserPath() {
            RegistryKey key = null;
            RegistryKey browser = null;
            RegistryKey command = null;

            try {
                string name = null;

                // Get registered brower key
                key = Registry.CurrentUser.OpenSubKey(@"Software\Clients\StartMenuInternet");
                if (key != null) {
                    name = key.GetValue(string.Empty) as string; // get the name
                }
                else {
                    browser = Registry.LocalMachine.OpenSubKey(@"Software\Clients\StartMenuInternet");
                    if (browser != null) {
                        name = browser.GetValue(string.Empty) as string; // get the name
                    }
                }

                // Build path to command
                if (name != null) {
                    string subKey = string.Format(@"Software\Clients\StartMenuInternet\{0}\shell\open\command", name);
                    command = Registry.LocalMachine.OpenSubKey(subKey);
                    if (command != null) {
                        _defaultBrowserPath = command.GetValue(string.Empty) as string;
                        if (_defaultBrowserPath != null) {
                            // Strips quotes at both ends only, so any arguments after the path
                            // remain.
                            _defaultBrowserPath = _defaultBrowserPath.Trim(new char[] { '\"' });
                        }
                    }
                }
            }
            catch (Exception) {
            }
            finally {
                if (key != null) {
                    key.Close();
                    key = null;
                }
                if (browser != null) {
                    browser.Close();
                    browser = null;
                }
                if (command != null) {
                    command.Close();
                    command = null;
                }
            }
        }

    }
}
