using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.Views.Statisch
{
}
