/*
 * Connects a spring element to the material combination view model and reports the user's material
 * choices through two events. Assigning FederElement pushes its combination type and material
 * names into the view model. Changes on the view model come back through HandlePropertyChanges,
 * which raises TypeOfWerstoffKombinationClicked or WerkstoffbezeichnungChanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Ui.ViewModels;

namespace VelvaTra.Snap.Ui.Views {
  /// <summary>
  /// Interaction logic for WstKombinationView.xaml
  /// </summary>
  public partial class WstKombinationView : UserControl {
    public delegate void WerkstoffbezeichnungChangedDelegate(object sender, WerkstoffBase werkstoff);

    public event RoutedEventHandler TypeOfWerstoffKombinationClicked;
    public event WerkstoffbezeichnungChangedDelegate WerkstoffbezeichnungChanged;

    public static readonly DependencyProperty FederElementProperty =
      DependencyProperty.Register("FederElement",
        typeof(FederElementBase),
        typeof(WstKombinationView),
        new PropertyMetadata(null, OnFederelementChanged));

    public WstKombinationView() {
      InitializeComponent();
      // Each instance creates its own view model, which is in place as DataContext before any
      // FederElement value can arrive.
      WstKombinationViewModel viewModel = new WstKombinationViewModel();
      DataContext = viewModel;

      viewModel.PropertyChanged += (sender, args) => { HandlePropertyChanges(args, viewModel); };
    }

    public FederElementBase FederElement {
      get => (FederElementBase)GetValue(FederElementProperty);
      set => SetValue(FederElementProperty, value);
    }

    public bool ShowOnlyTypeSelection { get; set; }
    
    /// <summary>
    /// Does nothing if the DataContext has been replaced by something other than a
    /// WstKombinationViewModel. A null new value passes null for the combination type and both
    /// names.
    /// </summary>
    private static void OnFederelementChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e) {
      WstKombinationViewModel viewModel = (d as WstKombinationView)?.DataContext as WstKombinationViewModel;

      if (viewModel == null) return;
      
      FederElementBase federElement = e.NewValue as FederElementBase;
      
      viewModel.FederElement = federElement;
      viewModel.SetTypeOfWerkstoffKombination(federElement?.GetTypeOfWerkstoffKombination());
      viewModel.UpdateWstBezeichnungen(federElement?.WerkstoffKombination?.Werkstoff1AsKunststoff?.Werkstoffbezeichnung,
        federElement?.WerkstoffKombination?.Werkstoff2?.Werkstoffbezeichnung);
    }

    /// <summary>
    /// A combination type change raises TypeOfWerstoffKombinationClicked with the new type as the
    /// event source, then reloads both material names from FederElement. A name change raises
    /// WerkstoffbezeichnungChanged with the element's material object, but only when that material
    /// exists and its own name is not blank.
    /// </summary>
    private void HandlePropertyChanges(PropertyChangedEventArgs args,
      WstKombinationViewModel viewModel) {
      if (args.PropertyName == nameof(viewModel.TypeOfWerkstoffKombination)) {
        RoutedEventArgs routedEventArgs =
          new RoutedEventArgs(null, viewModel.TypeOfWerkstoffKombination);
        TypeOfWerstoffKombinationClicked?.Invoke(this, routedEventArgs);

        viewModel.UpdateWstBezeichnungen(FederElement?.WerkstoffKombination?.Werkstoff1AsKunststoff?.Werkstoffbezeichnung,
          FederElement?.WerkstoffKombination?.Werkstoff2?.Werkstoffbezeichnung);
      }
      else if (FederElement?.WerkstoffKombination?.Werkstoff1AsKunststoff != null &&
               args.PropertyName == nameof(viewModel.WerkstoffBezeichnung1AsKunststoff)) {
        if (!string.IsNullOrWhiteSpace(FederElement?.WerkstoffKombination?.Werkstoff1AsKunststoff
          ?.Werkstoffbezeichnung)) {
          WerkstoffbezeichnungChanged?.Invoke(this,
            FederElement.WerkstoffKombination.Werkstoff1AsKunststoff);
        }
      }
      else if (FederElement?.WerkstoffKombination?.Werkstoff2 != null &&
               args.PropertyName == nameof(viewModel.WerkstoffBezeichnung2)) {
        if (!string.IsNullOrWhiteSpace(FederElement?.WerkstoffKombination?.Werkstoff2?.Werkstoffbezeichnung)) {
          WerkstoffbezeichnungChanged?.Invoke(this, FederElement.WerkstoffKombination.Werkstoff2);
        }
      }
    }
  }
}
