/*
 * Code-behind for the static load screens and for the dialog that edits the load and temperature
 * diagram. The three input views only load their markup. The dialog keeps its view model up to
 * date whenever the data context changes. It holds a flag that decides whether the fill height may
 * be edited, passes that flag to the embedded schema view and picks the matching hint text. When
 * the user confirms, it takes the rendered chart image and the point list from the schema view,
 * hands both to the view model and closes with a positive result.
 */
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.Controls;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.Common.Wpf.Behaviors;
using VelvaTra.Tank.Ui.ViewModels;
using VelvaTra.Tank.Ui.ViewModels.Statisch;
using System.Reflection;
using Path = System.IO.Path;

namespace VelvaTra.Tank.Ui.Views.Statisch
{
  public partial class Stat_InputIsotroperWstView : UserControl
  {
    public Stat_InputIsotroperWstView()
    {
      InitializeComponent();
    }
  }

  public partial class Stat_InputOrthotroperWstView : UserControl
  {
    public Stat_InputOrthotroperWstView()
    {
      InitializeComponent();
    }
  }

  /// <inheritdoc cref="BaseInputBelastungView" />
  /// <summary />
  public partial class InputStatBelastungView
    : BaseInputBelastungView
  {
    public InputStatBelastungView()
    {
      InitializeComponent();
    }
  }

  public partial class Stat_BelastungsSchemaWindow : Telvibex.Common.Wpf.WindowBase
  {
    private readonly ILoggingService _loggingService;

    /// <summary>
    /// Starts as false. The constructor copies this value to the schema view by hand, because the
    /// setter only passes the flag on when it changes.
    /// </summary>
    private bool _canEditTheFüllhöhe = false;

    /// <summary>
    /// Null until the data context is of exactly this view-model type, since the DataContextChanged
    /// handler assigns it with an as-cast.
    /// </summary>
    private Stat_BelastungsSchemaViewModel _viewModel;

    public Stat_BelastungsSchemaWindow()
    {
      InitializeComponent();

      try
      {
        _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

        // Ressource-Dictionary des Hauptfensters mergen
        Telvibex.Common.App.UI.UiHelper.MergeWithMainWindowResourceDictionary(Resources);

        // DataContext-Changed
        DataContextChanged += (sender, args) => {
                                _viewModel = DataContext as Stat_BelastungsSchemaViewModel;
                              };

        // Die Schema-View muss noch wissen, ob sein innerer Inhalt bearbeitabel sein soll
        SchemaView.CanEditTheFüllhöhe = CanEditTheFüllhöhe;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// A change updates the schema view and raises a change for HinweisTextInlines, because the
    /// hint text depends on this flag. Setting the same value again does nothing, because SetField
    /// then reports no change.
    /// </summary>
    public bool CanEditTheFüllhöhe
    {
      get => _canEditTheFüllhöhe;
      set
      {
        try
        {
          if (SetField(ref _canEditTheFüllhöhe, value))
          {
            // SchemaView anpassen
            SchemaView.CanEditTheFüllhöhe = _canEditTheFüllhöhe;

            // HinweisText
            OnPropertyChanged(nameof(HinweisTextInlines));
          }
        }
        catch (Exception ex)
        {
          _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
        }
      }
    }

    /// <summary>
    /// Builds a new collection of formatted inlines from the current hint text on every read. If
    /// that fails, it logs the error and returns null.
    /// </summary>
    public ObservableCollection<Inline> HinweisTextInlines
    {
      get
      {
        try
        {
          return new ObservableCollection<Inline>(FormattedTextBehavior.CreateInlines(ResourceHinweisText));
        }
        catch (Exception ex)
        {
          _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
          return null;
        }
      }
    }

    private string ResourceHinweisText
    {
      get
      {
        if (CanEditTheFüllhöhe)
          return VelvaTra.Language.Properties.Resources.Sie_können_mehrere_Einträge_mit_unterschiedlichen_Füllhöhen_und_unterschiedlichen_Temperaturen_verwalten_;
        else
          return VelvaTra.Language.Properties.Resources.Sie_können_mehrere_Einträge_mit_unterschiedlichen_Temperaturen_und_gleicher_Füllhöhe_verwalten_;
      }
    }

    /// <summary>
    /// The order matters. First the image and the load data are read from the schema view, then the
    /// view model receives both, and only then does the dialog close with a true result. If any
    /// step throws, the error is logged and the window stays open.
    /// </summary>
    private void Ok_OnClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // SchemaView gibt die Punkte-Liste wieder
        SchemaView.CreateImageAndGetData(out RenderTargetBitmap renderTargetBitmapImg, out List<StatBelastungData> belastungData);

        // RenderTargetImg setzen
        _viewModel.ChartImageSource = renderTargetBitmapImg;

        // Zentrale Belastungsdaten aktualisieren
        _viewModel.UpdateData(belastungData);

        DialogResult = true;
        Close();
      }
      catch (Exception ex)
      {
        _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
      }
    }
  }
}
