/*
 * User control whose code only loads its XAML, a grid with the single check box
 * CheckBoxSchweißKlebeKonstruktion; the class adds no logic or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.ViewModels;

namespace VelvaTra.Tank.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für SchweißKlebeKonstruktion.xaml
    /// </summary>
    public partial class SchweißKlebeKonstruktion : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SchweißKlebeKonstruktion"/> class.
        /// </summary>
        public SchweißKlebeKonstruktion()
        {
            InitializeComponent();
        }

        #endregion
    }
}
