/*
 * Inputs print section that draws the project schema image from the print preview's cloned project
 * when the control loads.
 */
using Telvibex.EventLogging;
using Telvibex.LoggingService;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for Inputs.xaml
    /// </summary>
    public partial class Inputs : UserControl
    {
        public Inputs()
        {
            InitializeComponent();

            // WPF can raise Loaded more than once, so the image is regenerated on each load from
            // the current view model.
            Loaded += (sender, args) =>
           {
                if (DataContext is not PrintPreviewViewModel prVm)
                    return;

                var clonedDmiProject = prVm.ClonedDmiProject;
                // The image is drawn only when a cloned project with a non-null BelastungStatisch
                // exists; otherwise Image keeps whatever the XAML gave it.
                if (clonedDmiProject?.BelastungStatisch != null)
                {
                    TankUiHelper.CreateAndSetSchemaImageSourceFromProjectData(clonedDmiProject.Project, ref Image);
                }
            };
        }
    }
}
