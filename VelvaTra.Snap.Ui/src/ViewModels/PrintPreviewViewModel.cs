/*
 * Backs the print preview window with a project snapshot and its management data (name, editor,
 * description, file path). Bindings read the assigned cross-section's designation, image and
 * parameter text, flags that choose which sections to show, the demo status and the entry assembly
 * version. A string indexer turns centimetre values into device-independent units for layout. The
 * print command sends a FlowDocument, passed as its parameter, to the default printer once the
 * dialog is confirmed.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telvibex.Common.Wpf;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Ui.Provider;

namespace VelvaTra.Snap.Ui.ViewModels
{
    public class PrintPreviewViewModel : BaseViewmodel
    {
        private readonly SnapDemoVersionProvider _demoVersionProvider;
        private readonly ProjectManagementBaseData _projectManagementBaseData;
        private readonly SnapProject _clonedProjectInstance;
        private ICommand _cmdPrint;
        private ILoggingService _loggingService;
        /// <summary>
        /// A fixed culture means "cm" values always parse with a decimal point, whatever the user's
        /// locale.
        /// </summary>
        private readonly CultureInfo _numericValueCultureInfo = new CultureInfo("en-GB");


        /// <summary>
        /// ProjectViewModel.PrintPreview passes a clone here, so nothing in the preview touches the
        /// edited project.
        /// </summary>
        public PrintPreviewViewModel(SnapProject clonedProject, ProjectManagementBaseData projectManagementBaseData)
        {
            try
            {
                _clonedProjectInstance = clonedProject;
                _projectManagementBaseData = projectManagementBaseData;
                _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

                _demoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
            }
            catch (Exception)
            {
            }
        }

        public SnapProject Project
        {
            get{ return _clonedProjectInstance;}
        }

        public bool HaveToShowQuerschnitte
        {
            get
            {
                // Cross-sections are hidden for closed ball, slotted cylinder and closed cylinder
                // elements. The latch section is hidden only for the first two. With no project or
                // element, `is` on null is false, so both flags are true.
                return !(_clonedProjectInstance?.FederElement is KugelGeschlossen) &&
                       !(_clonedProjectInstance?.FederElement is ZylinderGeschlitzt) &&
                       !(_clonedProjectInstance?.FederElement is ZylinderGeschlossen);
            }
        }

        public bool HaveToShowRastElement
            {
            get
            {
                return !(_clonedProjectInstance?.FederElement is KugelGeschlossen) &&
                       !(_clonedProjectInstance?.FederElement is ZylinderGeschlitzt);
            }
        }

        public string Bearbeiter
        {
            get { return _projectManagementBaseData?.Bearbeiter; }
        }

        public string Beschreibung
        {
            get { return _projectManagementBaseData?.Beschreibung; }
        }

        public ICommand CmdPrint
        {
            get { return _cmdPrint ?? (_cmdPrint=new RelayCommand(CmdPrint_Execute)); }
        }

        public string FilePath
        {
            get { return _projectManagementBaseData?.FilePath; }
        }

        public bool IsDemoVersion
        {
            get
            {
                // Counts as demo when the provider could not be resolved.
                return _demoVersionProvider?.IsDemoVersion ?? true;
            }
        }


        public string ProjektName
        {
            get { return _projectManagementBaseData?.Name; }
        }

        public string QuerschnittDesignation
        {
            get
            {
                return
                    Definitions.GetTypeOfQuerschnittAsReadableText(_clonedProjectInstance?.FederElement?
                        .GetAssignedQuerschnitt()?.TypeOfQuerschnitt);
            }
        }

        public BitmapImage QuerschnittImage
        {
            get
            {
                // Null when no cross-section is assigned, so no image is shown. Otherwise the
                // resource file name depends on both the spring type and the cross-section type.
                var typeOfQuerschnitt =_clonedProjectInstance?.FederElement?.GetAssignedQuerschnitt()?.TypeOfQuerschnitt;

                if (typeOfQuerschnitt == null)
                {
                    return null;
                }

                var imageResourceFileName = SnapUiHelper.GetImageResourceFileName(_clonedProjectInstance?.TypeOfFederElement, typeOfQuerschnitt.Value);
                return Images.GetBitmapImageFromResources($"/VelvaTra.Snap.Ui;component/resources/{imageResourceFileName}");
            }
        }


        public string QuerschnittParameterInfos
        {
            get
            {
                return _clonedProjectInstance?.FederElement?.GetAssignedQuerschnitt()?.GetParameterInfos();
            }
        }

        public string SoftwareVersion
        {
            // Null when there is no managed entry assembly.
            get{return Assembly.GetEntryAssembly()?.GetName().Version.ToString();}
        }

        /// <summary>
        /// Example: "2.54cm" gives 2.54 / 2.54 * 96 = 96, one inch at 96 units per inch, and "2cm"
        /// gives about 75.59. Only the text before the first "cm" is parsed. A key without "cm"
        /// yields null.
        /// </summary>
        public object this[string keyValue]
        {
            get
            {
                if (keyValue.Contains("cm"))
                {
                    var index2= keyValue.IndexOf("cm", StringComparison.Ordinal );

                    return (Convert.ToDouble(keyValue.Substring(0, index2), _numericValueCultureInfo) / 2.54) *96;
                }

                return null;
            }
        }

        private void CmdPrint_Execute(object obj)
        {
            System.Printing.PrintQueue defaultPrintQueue = null;
            try
            {
                var flowDocument = obj as FlowDocument;
                var pd = new PrintDialog();

                // The dialog opens preset to the default local queue and its default ticket, with
                // page-range choices turned off, so all pages are always printed.
                defaultPrintQueue = System.Printing.LocalPrintServer.GetDefaultPrintQueue();
                pd.PrintQueue = defaultPrintQueue;
                pd.PrintTicket = pd.PrintQueue.DefaultPrintTicket;
                pd.SelectedPagesEnabled = false;
                pd.UserPageRangeEnabled = false;
                pd.PageRangeSelection = System.Windows.Controls.PageRangeSelection.AllPages;
                if (pd.ShowDialog() == true)
                {
                    System.Windows.Documents.IDocumentPaginatorSource docPaginatorSource = flowDocument;
                    // A parameter that is not a FlowDocument gives a null paginator, and nothing
                    // is printed.
                    System.Windows.Documents.DocumentPaginator paginator = docPaginatorSource?.DocumentPaginator;
                    if (paginator != null)
                    {
                        pd.PrintDocument(paginator, "VelvaTra - Snap-Print-Job");
                    }
                }

            }
            catch (Exception e)
            {
               // Any failure in choosing the queue, in the dialog or in printing is only logged.
               _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodInfo.GetCurrentMethod()?.Name, e.Message);
            }
            finally
            {
                defaultPrintQueue?.Dispose();
            }
        }
    }
}
