/*
 * Code-behind for the torsion result panel; its XAML binds from the DataContext the maximum outer
 * fibre strain, the torsion tilting moment, the deflection force of the tilting motion, the joining
 * and release forces, and shows the message of invalid inputs in red.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    /// <summary>
    /// Interaktionslogik für TfResultView.xaml
    /// </summary>
    public partial class TfResultView : UserControl
    {

        #region read only

        public bool ReadOnly { get; set; }

        #endregion

        public TfResultView()
        {
            InitializeComponent();
        }
    }
}
