/*
 * User control for the static calculation view. The constructor only loads the XAML, an empty
 * grid, and the class keeps no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

using Telvibex.Common.Logics;
using Telvibex.LoggingService;
using Telvibex.PrismServices;

namespace VelvaTra.Tank.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für Stat_CalculationsView.xaml
    /// </summary>
    public partial class Stat_CalculationsView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Stat_CalculationsView"/> class.
        /// </summary>
        public Stat_CalculationsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
