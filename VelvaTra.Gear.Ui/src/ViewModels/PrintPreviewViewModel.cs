/*
 * Backs a print preview: it exposes project header data, the application version and the
 * lubrication text for the layout. Through its indexer it converts centimetre sizes written in the
 * layout into device-independent pixels. It prints a FlowDocument passed as the command parameter.
 * Header values come from the ProjectManagementBaseData given at construction, and the lubrication
 * text from the shared ProjectViewModel instance. Printing shows a dialog preset to the default
 * printer and, on confirmation, sends the whole document; any failure is logged instead of raised.
 */
using System;
using System.Globalization;
using System.Printing;
using System.Reflection;
using System.Windows.Controls;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Gear.Ui.Providers;
using System.Windows.Documents;
using System.Windows.Input;

namespace VelvaTra.Gear.Ui.ViewModels
{
    public class PrintPreviewViewModel
        : BaseViewmodel
    {
        private readonly ProjectManagementBaseData _projectManagementBaseData;

        private ICommand _cmdPrint;

        private ILoggingService _loggingService;

        /// <summary>
        /// en-GB fixes the decimal separator to a point, so "1.5cm" parses the same whatever the
        /// user's culture.
        /// </summary>
        private CultureInfo _numericValueCultureInfo = new CultureInfo("en-GB");

        public PrintPreviewViewModel(ProjectManagementBaseData projectManagementBaseData) 
        {
            try
            {
                _projectManagementBaseData = projectManagementBaseData;
                _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            }
            catch (Exception)
            {

            }
        }

        public string Bearbeiter
        {
            get
            {
                return _projectManagementBaseData.Bearbeiter;
            }
        }

        public string Beschreibung
        {
            get {
                return _projectManagementBaseData.Beschreibung;
            }
        }

        public ICommand CmdPrint
        {
            get { 
                // Created on first read and reused afterwards, so every binding shares one
                // command.
                return _cmdPrint ?? (_cmdPrint = new RelayCommand(CmdPrint_Execute)); 
            }
        }

        public ProjectViewModel ProjectViewModel
        {
            get
            {
                // Returns the shared singleton, so every preview reads the same project state.
                return ProjectViewModel.Instance;
            }
        }

        public string ProjektName
        {
            get
            {
                return _projectManagementBaseData.Name;
            }
        }

        public string SoftwareVersion
        {
            get {
                // Null when there is no entry assembly; the version text is then null as well.
                var version = Assembly.GetEntryAssembly()?.GetName().Version;
                return version?.ToString();
            }
        }

        public string TypeOfSchmierungAsText
        {
            get
            {                
                return ProjectViewModel?.TypeOfSchmierungAsText;
            }
        }

        /// <summary>
        /// Indexer.
        /// </summary>
        /// <param name="keyValue">Drucklayout-Attribut (bestehend aus Maßangabe und Maßeinheit).</param>
        /// <returns>Ermittelter Wert für Drucklayout-Attribut.</returns>
        public object this[string keyValue]
        {
            get
            {
                // Only keys containing "cm" are converted; any other key yields null.
                if (keyValue.Contains("cm"))
                {
                    int index = keyValue.IndexOf("cm", StringComparison.Ordinal);
                    // The text before the first "cm" is parsed and converted at 2.54 cm per inch
                    // and 96 pixels per inch: "2.54cm" gives 96, and "1.5cm" gives about 56.69.
                    return Convert.ToDouble(keyValue.Substring(0, index), _numericValueCultureInfo) / 2.54 * 96;
                }
                
                return null;                
            }
        }

        private void CmdPrint_Execute(object obj)
        {
            PrintQueue defaultPrintQueue = null;
            try
            {                
                // The view passes the document as the command parameter; anything that is not a
                // FlowDocument becomes null here.
                var flowDocumentForPrinting = obj as FlowDocument;

                PrintDialog printDialog = new PrintDialog();
                // The default printer and its default ticket are preset; page selection and custom
                // ranges are switched off, so AllPages is the only choice.
                printDialog.PrintQueue = defaultPrintQueue = LocalPrintServer.GetDefaultPrintQueue();
                printDialog.PrintTicket = printDialog.PrintQueue.DefaultPrintTicket;
                printDialog.SelectedPagesEnabled = false;
                printDialog.UserPageRangeEnabled = false;
                printDialog.PageRangeSelection = PageRangeSelection.AllPages;

                var result = printDialog.ShowDialog();
                // ShowDialog returns bool?; cancelling or closing the dialog does not give true,
                // so nothing is printed.
                if(result == true)
                {
                    DocumentPaginator paginator = (flowDocumentForPrinting as IDocumentPaginatorSource)?.DocumentPaginator;
                    printDialog.PrintDocument(paginator, "VelvaTra - Gear-Print-Job");
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the dialog or from printing are logged with the method name and
                // message and are not rethrown.
                _loggingService
                    ?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, exception.Message);
            }
            finally
            {
                defaultPrintQueue?.Dispose();
            }
        }
    }
}
