/*
 * Lets the user add and remove intermittent load cycles. Both buttons follow the same sequence.
 * They change the cycle collection on the project view model, copy that collection into the
 * project data model, and then ask the main UI to recalculate and refresh the results. This way
 * the calculation always works on the changed list.
 */
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.Interfaces;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  /// <summary>
  /// Interaktionslogik für ItemsControlLastZyklen.xaml
  /// </summary>
  public partial class ItemsControlLastZyklen : UserControl
  {
    private readonly ITankMainUi _interactorUi;
    private ProjectViewModel _viewModel;

    public ItemsControlLastZyklen()
    {
      InitializeComponent();

      // The main UI supplies both the current project instance and the recalculation that the
      // buttons trigger.
      _interactorUi = PrismServiceManager.Instance.Resolve<ITankMainUi>();

      // DataContext auf Änderungen reagieren
      DataContextChanged += (sender, args) =>
      {
        // Event Subscrption for BelastungsZustand has to change
        _viewModel = DataContext as ProjectViewModel;
      };
    }

    private void Hinzufügen_OnClick(object sender, RoutedEventArgs e)
    {
      // Item erzeugen und in DMK-Liste setzen und direkt Calc anwerfen
      var dmiItem = new DmiIntermittBelastungsZyklus(new IntermittBelastungsZyklus
      {
        Zyklenzahl = 1,
      });

      // Calc'd
      var tankProject = _interactorUi.OnGetProjectInstance?.Invoke();
      // A new cycle starts with one repetition. Its derived members are calculated against the
      // current project before it is initialised and added to the collection.
      dmiItem.CalcAndSetZyklusMembers(tankProject, null, out var failedInfo);
      dmiItem.Init();

      // Zur Collection (on ProjectViewModel)
      _viewModel.AddBelastungsZyklusIntermitt(dmiItem);

      // Sync to Datamodel
      _viewModel.SyncProjectBelastungsZyklenFromMyCollection_Intermitt();

      // Renew Results
      _interactorUi?.CalculationAndUpdateProjectResults();
    }

    /// <summary>
    /// The cycle to remove is taken from the clicked button's Tag, which must hold the bound cycle
    /// item.
    /// </summary>
    private void Löschen_OnClick(object sender, RoutedEventArgs e)
    {
      // Item aus dem Tag des Buttons holen
      var dmiItem = ((Button)sender).Tag as DmiIntermittBelastungsZyklus;

      // Aus der Collection entfernen (on ProjectViewModel)
      _viewModel.RemoveBelastungsZyklusIntermitt(dmiItem);

      // Sync to Datamodel
      _viewModel.SyncProjectBelastungsZyklenFromMyCollection_Intermitt();

      // Renew Results
      _interactorUi?.CalculationAndUpdateProjectResults();
    }
  }
}
