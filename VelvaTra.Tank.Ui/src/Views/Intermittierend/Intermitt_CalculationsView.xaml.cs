/*
 * Code-behind for the intermittent-load calculations view. It only loads its markup, and all
 * behaviour comes from that markup and its data context.
 */
using System.Windows;
using System.Windows.Controls;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.ViewModels;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.Interfaces;
using VelvaTra.Tank.Ui.Shared;


namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  public partial class Intermitt_CalculationsView : UserControl
  {
    public Intermitt_CalculationsView()
    {
      InitializeComponent();
    }
  }
}
