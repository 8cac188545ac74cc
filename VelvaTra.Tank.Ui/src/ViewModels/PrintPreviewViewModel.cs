/*
 * Supplies the print preview with data from the project it is given. This covers the management
 * data (name, editor, description and file path), the project wrapped in a DmiProject, results set
 * later, the demo and load-type flags, and the software version. Its string indexer turns
 * centimetre sizes in markup into device-independent pixels. The print command takes the preview's
 * flow document, sets up a dialog for the default printer and prints all pages once the user
 * confirms.
 */
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.Common.Wpf.Behaviors;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Language.Properties;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using System;
using System.Globalization;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace VelvaTra.Tank.Ui.ViewModels
{
	public class PrintPreviewViewModel
		: BaseViewmodel
	{
		/// <summary>
		/// The project passed to the constructor. Project returns this instance, and the DmiProject
		/// wrapper is built around the same instance.
		/// </summary>
		private readonly TankProject _clonedProjectInstance;
		private readonly DmiProject _clonedDmiProject;
		private readonly ProjectManagementBaseData _projectManagementBaseData;

		/// Commands
		private ICommand _cmdPrint;

		private Telvibex.LoggingService.ILoggingService _loggingService;


		/// <summary />
		public PrintPreviewViewModel(TankProject clonedProject, ProjectManagementBaseData projectManagementBaseData)
		{
			// Plugin-Data
			try
			{
				_projectManagementBaseData = projectManagementBaseData;
				_loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
				_demoVersionProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();

				// TankUi-Projektdaten in den lokalen Member
				_clonedProjectInstance = clonedProject;
				// The clone's preparations take over the shared material delegates; the edited
				// project's are put back afterwards.
				var onGetWerkstoff = DmiIntermittBelastungsZyklus.OnGetWerkstoff;
				var onGetProjectRef = DmiIntermittBelastungsZyklus.OnGetProjectRef;
				_clonedDmiProject = new DmiProject(_clonedProjectInstance);
				DmiIntermittBelastungsZyklus.OnGetWerkstoff = onGetWerkstoff;
				DmiIntermittBelastungsZyklus.OnGetProjectRef = onGetProjectRef;
			}
			catch (Exception)
			{
				throw;
			}
		}

    private ProjectResults _projectResults;
    public ProjectResults ProjectResults => _projectResults;

    /// <summary>
		/// Liefert den Bearbeiter
		/// </summary>
		public string Bearbeiter
			=> _projectManagementBaseData?.Bearbeiter;

		/// <summary>
		/// Liefert die Beschreibung
		/// </summary>
		public string Beschreibung
			=> _projectManagementBaseData?.Beschreibung;


		/// <summary />
		public ICommand CmdPrint
		{
			get
			{
				// Created once on the first read and reused afterwards.
				return _cmdPrint ?? (_cmdPrint = new RelayCommand(CmdPrint_Execute));
			}
		}

		/// <summary>
		/// Liefert ClonedDmiProject
		/// </summary>
		public DmiProject ClonedDmiProject => _clonedDmiProject;


		/// <summary>
		/// Liefert den Dateipfad
		/// </summary>
		public string FilePath
			=> _projectManagementBaseData?.FilePath;

		/// <summary>
		/// Counts as a demo version when the provider could not be resolved.
		/// </summary>
		public bool IsDemoVersion
			=> _demoVersionProvider?.IsDemoVersion ?? true;
		/// <summary>
		/// True only when the project holds static load data.
		/// </summary>
		public bool IsStatischeBelastung => _clonedProjectInstance.BelastungStatisch != null;

		private TankDemoVersionProvider _demoVersionProvider;

		/// <summary />
		public TankProject Project => _clonedProjectInstance;


		/// <summary>
		/// Liefert den ProjektName
		/// </summary>
		public string ProjektName
			=> _projectManagementBaseData?.Name;

		/// <summary>
		/// Installierte PPD-Software-Version
		/// </summary>
		public string SoftwareVersion
			=> System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version.ToString();

		/// <summary>
		/// Kultur, mit der die Zahlenwerte in den Schlüsseln gelesen werden
		/// </summary>
		private CultureInfo _numericValueCultureInfo = new CultureInfo("en-GB");

		/// <summary>
		/// Rechnet eine Angabe in Zentimetern in geräteunabhängige Pixel (96 dpi) um
		/// </summary>
    /// <param name="keyValue">Wert mit der Endung "cm", z.B. "0.3cm".</param>
    public object this[string keyValue]
		{
			// Takes the text before the first "cm" and reads it with British number format, so a
			// point is the decimal separator. It then converts the value to 96-dpi pixels. For
			// example, "0.3cm" gives 0.3 / 2.54 * 96 ≈ 11.34, and "2.54cm" gives 96. Keys without
			// "cm" return null.
			get
			{
				if (keyValue.Contains("cm"))
				{
					var whereIsCm = keyValue.IndexOf("cm", StringComparison.Ordinal);
					return (Convert.ToDouble(keyValue.Substring(startIndex: 0, length: whereIsCm ), _numericValueCultureInfo) / 2.54) * 96;
				}
				return null;
			}
		}


		/// <summary>
		/// Ausführen Print
		/// </summary>
		private void CmdPrint_Execute(object obj)
		{
			PrintQueue defaultPrintQueue = null;
			try
			{
				// The command parameter is expected to be the preview's FlowDocument. For any
				// other object the cast gives null, and nothing is printed after the dialog.
				var flowDocument = obj as FlowDocument;

				// Get default printer 
				PrintDialog printDialog = new PrintDialog();

				// The dialog starts on the default queue with that queue's default ticket. Page
				// selection and page ranges are disabled, so the whole document is always printed.
				printDialog.PrintQueue = defaultPrintQueue = LocalPrintServer.GetDefaultPrintQueue();

				// Use the default print ticket of the queue 
				printDialog.PrintTicket = printDialog.PrintQueue.DefaultPrintTicket;

				// Don't support selected pages 
				printDialog.SelectedPagesEnabled = false;

				// Don't support page range 
				printDialog.UserPageRangeEnabled = false;

				// Print all pages 
				printDialog.PageRangeSelection = PageRangeSelection.AllPages;

				// Printing happens only when the user confirms. Cancelling leaves everything
				// unchanged.
				if (printDialog.ShowDialog() == true)
				{
					// Print the FlowDocument directly 
					var documentPaginator = ((IDocumentPaginatorSource)flowDocument)?.DocumentPaginator;
					if (documentPaginator != null)
						printDialog.PrintDocument(documentPaginator, "VelvaTra - Tank-Print-Job");
				}
			}
			catch (Exception exception)
			{
				_loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, exception.Message);
			}
			finally
			{
				defaultPrintQueue?.Dispose();
			}
		}

    /// <summary>
    /// Setzt die ProjectResults
    /// </summary>
    /// <param name="projectResults"></param>
    public void SetProjectResults(ProjectResults projectResults)
    {
      // Only stores the value and raises no change notification. ProjectResults therefore shows
      // the value only to readers that ask after this call.
      _projectResults = projectResults;
		}
  }
}
