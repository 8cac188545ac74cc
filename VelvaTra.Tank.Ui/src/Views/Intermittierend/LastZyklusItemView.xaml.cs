/*
 * Code-behind for the view of a single load cycle. It only loads the markup defined for it.
 */
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.Shared;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  /// <summary>
  /// Interaction logic for LastZyklusItemView.xaml
  /// </summary>
  public partial class LastZyklusItemView : UserControl
  {
    public LastZyklusItemView()
    {
      InitializeComponent();
    }
  }
}
