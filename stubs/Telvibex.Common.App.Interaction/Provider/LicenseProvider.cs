/*
 * Stand-in for the maker's licence provider (Telvibex.Common.App.Interaction.Provider). It always
 * refuses: there is no licence service, no licence is ever issued, FullVersion stays false and an
 * activation is refused with OnLicenseRefused. A licence file is looked for under
 * <CommonApplicationData>\Telvibex\<softwareName>\<softwareName>.lic; a found one is still checked
 * through the interactor, which refuses it.
 */
using System;
using System.IO;

namespace Telvibex.Common.App.Interaction.Provider
{
    public partial class LicenseProvider
    {
        public LicenseProvider(string softwareName)
        {
            LicenseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Telvibex", softwareName, softwareName + ".lic");
        }

        public event Action<string> OnLicenseRefused;

        public string LicenseFilePath { get; }

        /// <summary>Never true: no licence is valid without the licence service.</summary>
        public bool? FullVersion => false;

        public bool? IsLicenseFileExists()
        {
            return File.Exists(LicenseFilePath);
        }

        public string ReadLicenseFile()
        {
            return IsLicenseFileExists() == true ? File.ReadAllText(LicenseFilePath) : null;
        }

        public bool Activate(string licenseKey)
        {
            Refuse("Die Lizenz kann nicht aktiviert werden: der Lizenzdienst ist nicht erreichbar.");
            return false;
        }

        public void ResetLicense()
        {
            if (IsLicenseFileExists() == true)
                File.Delete(LicenseFilePath);
        }

        public void Refuse(string failedInfo)
        {
            OnLicenseRefused?.Invoke(failedInfo);
        }
    }
}
