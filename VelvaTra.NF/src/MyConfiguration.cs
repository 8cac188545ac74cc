/*
 * Supplies the backend base URL from the application's appSettings through one lazily created
 * instance. The TelvibexServices.https key wins when it is present and not blank. Otherwise
 * NewTelvibexServices.BaseUrl is read. Only the https lookup is wrapped in a catch, so a missing
 * fallback key surfaces as an exception to the caller.
 */
namespace VelvaTra.NF
{
    using System;
    using System.Configuration;

    public class MyConfiguration
    {
        #region attributes

        private static MyConfiguration instance = null;
        private readonly AppSettingsReader _appSettingsReader;

        #endregion attributes

        #region construction and destruction

        private MyConfiguration()
        {
            this._appSettingsReader = new AppSettingsReader();
        }

        #endregion construction and destruction

        #region properties

        public static MyConfiguration Instance
        {
            get
            {
                // Created on first access, with no lock around the check.
                if (instance == null)
                {
                    instance = new MyConfiguration();
                }
                return instance;
            }
        }
        #endregion properties

        #region methods
        public string GetNewTelvibexServicesBaseUrl()
        {
            string httpsAddress = GetTelvibexServicesHttps();

            // For example, an https value of only spaces counts as absent and falls through to the
            // fallback key.
            if (!string.IsNullOrWhiteSpace(httpsAddress))
                return httpsAddress;
            return (string)this._appSettingsReader.GetValue("NewTelvibexServices.BaseUrl", typeof(string));
        }

        private string GetTelvibexServicesHttps()
        {
            try
            {
                return (string)this._appSettingsReader.GetValue("TelvibexServices.https", typeof(string));
            }
            catch (Exception)
            {
                // The reader throws for a missing key, and returning null here turns that into
                // "use the fallback".
                return null;
            }
        }

        #endregion methods
    }
} // end of namespace
