/*
 * Code-behind for the intermittent isotropic wall input. It only loads its markup.
 */
using System.Windows.Controls;


namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  public partial class Intermitt_InputIsotroperWstView : UserControl
  {
    public Intermitt_InputIsotroperWstView()
    {
      InitializeComponent();
    }
  }
}
