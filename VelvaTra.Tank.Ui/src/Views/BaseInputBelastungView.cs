/*
 * Abstract base for load input views. It resolves the logger, tracks the ProjectViewModel taken
 * from the DataContext, and declares delegate types for reporting changed intermittent load cycles
 * and a rendered chart with its static load data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using VelvaTra.Tank.Ui.ViewModels;

using Telvibex.PrismServices;
using Telvibex.LoggingService;
using VelvaTra.Tank.Domain.BelastungData;


namespace VelvaTra.Tank.Ui.Views
{
    public abstract class BaseInputBelastungView : UserControl
    {
        #region Member

        protected readonly ILoggingService _loggingService;
        protected ProjectViewModel _projectViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInputBelastungView"/> class.
        /// </summary>
        public BaseInputBelastungView()
        {
            // Any exception is swallowed here, which can leave _loggingService null and
            // DataContextChanged without a handler, so derived views must not rely on either.
            try
            {
                _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
                DataContextChanged += DataContextChangedHandler;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// DataContextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DataContextChangedHandler(object sender, 
            DependencyPropertyChangedEventArgs e)
        {
            // This field is null whenever the new DataContext is not a ProjectViewModel. Overrides
            // should call the base method to keep it current.
            _projectViewModel = this.DataContext as ProjectViewModel;         
        }
        #endregion

        public delegate void BelastungsDatenUpdatedDelegate(object sender, 
                            List<IntermittBelastungsZyklus> data);

        public delegate void ChartUpdatedDelegate(object sender, RenderTargetBitmap img,
                            List<StatBelastungData> data);
    }
}
