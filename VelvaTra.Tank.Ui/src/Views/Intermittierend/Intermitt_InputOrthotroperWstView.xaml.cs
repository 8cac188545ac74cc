/*
 * Code-behind for the intermittent orthotropic wall input. It only loads its markup.
 */
using System.Windows.Controls;


namespace VelvaTra.Tank.Ui.Views.Intermittierend
{
  public partial class Intermitt_InputOrthotroperWstView : UserControl
  {
    public Intermitt_InputOrthotroperWstView()
    {
      InitializeComponent();
    }
  }
}
