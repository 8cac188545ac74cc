/*
 * Code-behind for BfGekrümmtQuerschnittGleichbleibendInputView, whose XAML declares no content, so
 * its behaviour comes from FederElementBaseGraphicInputsView.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.BF
{
	/// <summary>
	/// Interaktionslogik für BfGekrümmtQuerschnittGleichbleibendInputView.xaml
	/// </summary>
	public partial class BfGekrümmtQuerschnittGleichbleibendInputView : FederElementBaseGraphicInputsView
    {
		public BfGekrümmtQuerschnittGleichbleibendInputView()
		{
			this.InitializeComponent();
		}
	}
}
