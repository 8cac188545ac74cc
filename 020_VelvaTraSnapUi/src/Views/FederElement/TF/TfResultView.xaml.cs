/*
 * Code-behind for the torsion result panel; its XAML binds three deformation angles from the
 * DataContext, formats them to two decimals and shows '---' as the fallback.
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
