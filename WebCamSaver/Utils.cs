/*
 * Gathers static helpers for reversible per-user string protection through the Windows Data
 * Protection API, email format checking, opening a web address, and reading the default browser's
 * command from the registry into a cached field. Encryption and decryption must be paired with the
 * same product name and Windows user, because the name is passed as extra entropy and the scope is
 * CurrentUser. OpenUrl and SetBrowserPath discard every exception, so their failures leave no
 * trace for the caller.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace WebCamSaver
{
    internal static class Utils
    {
        // Email validation 
        private static readonly Regex ValidEmailRegex = new Regex(@"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        #region Private Fields
        // The default browser path
        private static string _defaultBrowserPath;
        #endregion

        #region Public Methods
        /// <summary>
        /// Encodes the text as UTF-16 and protects it for the current Windows user, using the
        /// product name as entropy (null or empty means none). It returns Base64 with line breaks
        /// every 76 characters. A null input gives null rather than an exception.
        /// </summary>
        public static string EncryptString(string toEncrypt, string productName)
        {
            if (toEncrypt == null)
            {
                return null;
            }

            return Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(Encoding.Unicode.GetBytes(toEncrypt),
                string.IsNullOrEmpty(productName) ? null : Encoding.Unicode.GetBytes(productName),
                System.Security.Cryptography.DataProtectionScope.CurrentUser),
                Base64FormattingOptions.InsertLineBreaks);
        }

        /// <summary>
        /// Reverses EncryptString. Convert.FromBase64String ignores the inserted line breaks, and
        /// Unprotect succeeds only for the same user and entropy, so a different product name
        /// throws rather than returning wrong text. Malformed Base64 and unprotect failures are not
        /// caught here.
        /// </summary>
        public static string DecryptString(string toDecrypt, string productName)
        {
            if (toDecrypt == null)
            {
                return null;
            }

            byte[] output = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(toDecrypt),
                        string.IsNullOrEmpty(productName) ? null : Encoding.Unicode.GetBytes(productName),
                        System.Security.Cryptography.DataProtectionScope.CurrentUser);

            return Encoding.Unicode.GetString(output);
        }

        public static bool IsEmailValid(string email)
        {
            bool valid = false;
            // Null or empty gives false. Whitespace-only input passes this check, but it trims to
            // an empty string that the pattern rejects.
            if (!string.IsNullOrEmpty(email))
            {
                valid = ValidEmailRegex.IsMatch(email.Trim());
            }

            return valid;
        }
        #endregion

        // Open the specified URL
        // Open the URL using the user's default web browser
        public static void OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // Only absolute, well-formed addresses get through, so a bare host name without a
            // scheme is ignored.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return;
            }

            try
            {
                // Any failure to launch is swallowed, so the caller cannot tell whether anything
                // opened.
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

        // Try and get the Registry key for the default browser path
        private static void SetBrowserPath()
        {
            RegistryKey userChoiceKey = null;
            RegistryKey localMachineKey = null;
            RegistryKey browserPathKey = null;

            try
            {
                // Find user default browser in user preferences
                string userChoice = null;
                // The CurrentUser key takes priority. The LocalMachine key is read only when this
                // key is missing, not when it exists without a default value.
                userChoiceKey = Registry.CurrentUser.OpenSubKey(@"Software\Clients\StartMenuInternet");
                if (userChoiceKey != null)
                {
                    userChoice = userChoiceKey.GetValue(string.Empty) as string;
                }
                else
                {
                    // Try another location
                    localMachineKey = Registry.LocalMachine.OpenSubKey(@"Software\Clients\StartMenuInternet");
                    if (localMachineKey != null)
                    {
                        userChoice = localMachineKey.GetValue(string.Empty) as string;
                    }
                }

                // The default value names the browser's subkey, which is looked up under
                // LocalMachine whichever hive supplied the name.
                if (userChoice != null)
                {
                    // Find application file path of browser
                    string browserPath = string.Format(@"Software\Clients\StartMenuInternet\{0}\shell\open\command", userChoice);
                    browserPathKey = Registry.LocalMachine.OpenSubKey(browserPath);
                    if (browserPathKey != null)
                    {
                        _defaultBrowserPath = browserPathKey.GetValue(string.Empty) as string;
                        if (_defaultBrowserPath != null)
                        {
                            // Trim strips double quotes only at the ends, so a quoted plain path
                            // becomes the bare path, while quotes inside a longer command line
                            // remain.
                            _defaultBrowserPath = _defaultBrowserPath.Trim(new char[] { '"' });
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closing registry keys
                if (userChoiceKey != null)
                {
                    // Every key that was opened is closed here, whether the lookups succeeded or
                    // threw. An exception before the assignment leaves _defaultBrowserPath
                    // unchanged.
                    userChoiceKey.Close();
                    userChoiceKey = null;
                }
                if (localMachineKey != null)
                {
                    localMachineKey.Close();
                    localMachineKey = null;
                }
                if (browserPathKey != null)
                {
                    browserPathKey.Close();
                    browserPathKey = null;
                }
            }
        }
    }
}
