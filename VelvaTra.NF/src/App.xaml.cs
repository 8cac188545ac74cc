/*
 * Declares the WPF application type, whose behaviour comes from BaseApp; Program creates it
 * window-less and runs it with the main window.
 */
namespace VelvaTra.NF
{
    #region using

    using Telvibex.Common.App.Startup;

    #endregion

    /// <summary>
    /// application class
    /// </summary>
    public partial class App : BaseApp
    {
        #region construction and destruction

        public App()
        {
        }

        #endregion construction and destruction
    } // end of class
} // end of namespace
