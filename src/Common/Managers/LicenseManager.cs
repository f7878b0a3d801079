/*
 * Decides from the current date whether a trial notice is shown, and holds the shared flag that
 * lets ControlBase skip the check. IsLicensed looks only at the clock.
 */
using System;
using System.Windows;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Controls;

namespace ZalveFen.Common.Managers
{
    public static class LicenseManager
    {
        /// <summary>
        /// Public and static, so one assignment affects every control in the process.
        /// </summary>
        public static bool bShowedTrialDialog = false;

        private static string GetHash(string strPlain)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] HashValue;
            byte[] MassageBytes = UE.GetBytes(strPlain);

            SHA1Managed SHhash = new SHA1Managed();
            string strHex = "";

            HashValue = SHhash.ComputeHash(MassageBytes);
            foreach (byte b in HashValue)
            {
                // "x2" writes each byte as two lowercase hex digits, giving 40 characters.
                strHex += String.Format("{0:x2}", b);
            }
            return strHex.ToLower();
        }

        private static bool IsDesignProduct(string strHashKey)
        {
            strHashKey = strHashKey.ToLower();
            if ((strHashKey == "8631b4af1a25f1bd95136077a22773cbf61ce768") || (strHashKey == "e43a5cd42407462807ac5b9aa929d5040727928e") || (strHashKey == "ac81dd7626162fb2168f3669f9042bdd526bc0b1"))
                return true;
            else
                return false;
        }
        public static bool IsLicensed(Type controlType)
        {
            if (DateTime.Now.Year > 2008 || ( DateTime.Now.Year == 2008 && DateTime.Now.Month > 6))
            {
                // Past the fixed date, this shows a modal box titled with the control type's
                // lowercase module name and returns true. Before it, nothing is shown and the
                // result is false.
                MessageBox.Show(Application.Current.MainWindow, "ZalveFen product is not licensed, operating in trial mode", controlType.Module.Name.ToLower() );
                return true;
            }

            return false;
        }

    }
}
