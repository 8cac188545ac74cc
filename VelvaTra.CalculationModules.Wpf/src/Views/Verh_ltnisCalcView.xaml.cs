/*
 * Shows a fraction with formatted numerator and denominator lines and computes their quotient.
 * Callers fill InlinesZähler and InlinesNenner, and every change to either collection rebuilds the
 * matching text block. Setting Zähler or Nenner reruns Calc, which writes Result, a dependency
 * property that bindings can read.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VelvaTra.CalculationModules.Wpf.Views
{
    public partial class VerhältnisCalcView : UserControl
    {
        private double? _nenner;
        private double? _zähler;

        public VerhältnisCalcView()
        {
            InitializeComponent();

            InlinesZähler.CollectionChanged += (s, e) =>
            {
                // Clearing first detaches the previous inlines, so the whole collection can be
                // added again without duplicates.
                TextBlockZähler.Inlines.Clear();
                foreach (var inline in InlinesZähler)
                {
                    TextBlockZähler.Inlines.Add(inline);
                }
            };
            InlinesNenner.CollectionChanged += (s, e) =>
            {
                TextBlockNenner.Inlines.Clear();
                foreach (var inline in InlinesNenner)
                {
                    TextBlockNenner.Inlines.Add(inline);
                }
            };
        }

        public ObservableCollection<Inline> InlinesNenner { get; } = new ObservableCollection<Inline>();

        public ObservableCollection<Inline> InlinesZähler { get; } = new ObservableCollection<Inline>();

        /// <summary>
        /// This is a plain property without change notification, and each set recomputes Result at
        /// once.
        /// </summary>
        public double? Nenner
        {
            get => _nenner;
            set
            {
                _nenner = value;
                Calc();
            }
        }

        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(double?), typeof(VerhältnisCalcView), new PropertyMetadata(null));

        public double? Result
        {
            get { return (double?) GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public double? Zähler
        {
            get => _zähler;
            set
            {
                _zähler = value;
                Calc();
            }
        }

        private void Calc()
        {
            // Result stays null until both numerator and denominator are set.
            if (!_zähler.HasValue || !_nenner.HasValue)
            {
                Result = null;
                return;
            }

            // Only ratios below one are produced: numerator 2 over denominator 8 gives 0.25, while
            // 8 over 8 or 9 over 8 clears Result.
            if (_nenner.Value <= _zähler.Value)
            {
                Result = null;
                return;
            }

            Result = _zähler.Value / _nenner.Value;
        }
    }
}
