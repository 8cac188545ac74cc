/*
 * Intermittent load input view. It only loads its markup and inherits all shared behaviour from
 * BaseInputBelastungView.
 */
using System.Windows;
using System.Windows.Controls;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.ViewModels;

namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  /// <inheritdoc cref="BaseInputBelastungView" />
  /// <summary />
  public partial class InputIntermittBelastungView
    : BaseInputBelastungView
  {
    public InputIntermittBelastungView()
    {
      InitializeComponent();
    }
  }
}
