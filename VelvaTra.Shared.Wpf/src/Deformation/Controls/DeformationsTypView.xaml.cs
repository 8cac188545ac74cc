/*
 * Code-behind of a view for choosing the deformation type. It exposes TypeOfDeformationsTyp as a
 * bindable dependency property that defaults to null, meaning no type is chosen.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Shared.Wpf.Deformation.Controls
{
    public partial class DeformationsTypView : UserControl
    {
        public static readonly DependencyProperty TypeOfDeformationsTypProperty = DependencyProperty.Register("TypeOfDeformationsTyp", typeof(ETypeOfDeformationsTyp?),
                                                                                                              typeof(DeformationsTypView), new PropertyMetadata(null));

        public DeformationsTypView()
        {
            InitializeComponent();
            // Making the control its own DataContext lets its XAML bind to its own properties. It
            // also replaces any inherited DataContext, so host bindings on this control need an
            // explicit source.
            DataContext = this;
        }

        public ETypeOfDeformationsTyp? TypeOfDeformationsTyp
        {
            get => (ETypeOfDeformationsTyp?)GetValue(TypeOfDeformationsTypProperty);
            set => SetValue(TypeOfDeformationsTypProperty, value);
        }
    }
}
