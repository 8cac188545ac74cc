/*
 * Stand-in for the maker's main view base (Telvibex.Common.App.UI.Views), code-only so that the
 * program's XAML view can derive from it: the shared resources, the event aggregator, the scale
 * (following the data context's Scale) and the notices of settings changes and possible scaling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Prism.Events;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MainViewBase : UserControl
    {
        public MainViewBase()
        {
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);
            var scaleTransform = new ScaleTransform();
            BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, new Binding("Scale") { FallbackValue = 1.0 });
            BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, new Binding("Scale") { FallbackValue = 1.0 });
            LayoutTransform = scaleTransform;
            Loaded += (sender, args) => OnScalingPossible?.Invoke(true);
        }

        /// <summary>Raised when settings kept by the view base change.</summary>
        public event Action OnSettingsChanged;

        public event Action<bool> OnScalingPossible;

        protected IEventAggregator EventAggregator => PrismServiceManager.Instance.Resolve<IEventAggregator>();
    }
}
