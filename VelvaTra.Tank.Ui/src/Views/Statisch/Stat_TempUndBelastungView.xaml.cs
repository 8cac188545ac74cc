/*
 * Shows the temperature and load schema image for the project. When its data context becomes a
 * project view model, it subscribes to that model's image-change event and swaps the displayed
 * image whenever a new one arrives. When the control is loaded, it builds the first image from the
 * current project data.
 */
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.Views.Statisch
{
  /// <summary>
  /// Interaction logic for Stat_TempUndBelastungView.xaml
  /// </summary>
  public partial class Stat_TempUndBelastungView : UserControl
  {
    private ProjectViewModel _projectViewModel;

    public Stat_TempUndBelastungView()
    {
      InitializeComponent();

      try
      {
        this.DataContextChanged += (sender, args) => {
                                     // The cast gives null for any other data context, and in that
                                     // case no event is subscribed.
                                     _projectViewModel = this.DataContext as ProjectViewModel;

                                     // Event Subscrption for BelastungsZustand has to change
                                     if (_projectViewModel != null)
                                     _projectViewModel.OnImageOfBelastungsDatenHaveToChange +=
                                       (renderTargetImg) => {
                                         // Muss so sein, da der die Image-Source verstehen muss
                                         Image.Source = null;

                                         // Clearing the source first makes the image refresh even
                                         // when the same bitmap object is passed in again.
                                         Image.Source = renderTargetImg;
                                       };
                                   };

        // Loaded-Event um die aktuelle Schema-Img zu geben
        Loaded += (sender, args) => {
                    // Temparatur-Und Belastungsschema-Bild holen und setzen
                    TankUiHelper.CreateAndSetSchemaImageSourceFromProjectData(_projectViewModel.DmiProjectReference?.Project
                                                                            , ref Image);
                  };

      }
      catch (Exception)
      {
      }
    }
  }
}
