/*
 * Wizard window that collects the settings and naming data for a new tank project. The window is
 * its own DataContext, so its wizard pages bind directly to these properties. The defaults are
 * static load, isotropic plastic and no welded or bonded construction.
 */
using System.Windows;
using System.Windows.Controls;
using VelvaTra.Tank.Ui.Controls;

namespace VelvaTra.Tank.Ui.Views
{
    public partial class NewProjectWizardWindow : Window
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NewProjectWizardWindow" /> class.
        /// </summary>
        public NewProjectWizardWindow()
        {
            this.InitializeComponent();

            // These are plain auto-properties without change notification, so the defaults are
            // assigned before the bindings read them. ProjektBezeichnung and ProjektBearbeiter
            // stay null unless they are set.
            IsotroperKunststoff = true;
            IsSchweißOderKlebekonstruktion = false;
            StatischeBelastung = true;

            // This is set after InitializeComponent, and bindings in the markup resolve against
            // this window's own properties.
            DataContext = this;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Fordert an, ob isotroper Kunststoff verwendet wird.
        /// </summary>
        /// <value><c>true</c> wenn isotroper Kunststoff verwendet wird; sonst, <c>false</c>.</value>
        public bool IsotroperKunststoff { get; set; }
       
        /// <summary>
        /// Fordert an, ob es sich um eine Schweiß-oder Klebekonstruktion handelt.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is Schweiß oder Klebekonstruktion; otherwise, <c>false</c>.
        /// </value>
        public bool IsSchweißOderKlebekonstruktion { get; set; }
       
        /// <summary>
        /// Fordert an, ob die statische Belastung aktiv ist.
        /// </summary>
        /// <value><c>true</c>, wenn statische Belastung; sonst, <c>false</c>.</value>
        public bool StatischeBelastung { get; set; }

        /// <summary>
        /// Fordert die Bezeichnung des Projektes.
        /// </summary>
        /// <value>Die Bezeichnung.</value>
        public string ProjektBezeichnung { get; set; }

        /// <summary>
        /// Fordert die Bezeichnung des Bearbeiters.
        /// </summary>
        /// <value>Der Bearbeiter.</value>
        public string ProjektBearbeiter { get; set; }

        #endregion
    }
}
