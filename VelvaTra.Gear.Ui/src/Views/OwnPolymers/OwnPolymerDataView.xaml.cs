/*
 * User control for polymer data that carries two plain flags: one for read-only mode and one for
 * whether a data management context drives the view. Both are ordinary CLR properties, so changing
 * them raises no notification, and they cannot be targets of XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views.OwnPolymers
{
    /// <summary>
    /// Interaction logic for OwnPolymerDataView.xaml
    /// </summary>
    public partial class OwnPolymerDataView : UserControl
    {
        /// <summary>
        ///     Erzeugt eine neue Instanz der <see cref="OwnPolymerDataView"/>-Klasse.
        /// </summary>
        public OwnPolymerDataView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Gibt einen Wert zurück, der darüber entscheidet, ob die
        ///     Werkstoffdaten bearbeitbar sind (<b>false</b>) oder
        ///     reiner Nur-Lese-Kontext (<b>true</b>) vorliegt.
        /// </summary>
        public bool IsReadOnly
        {
            // The default is false, so the data is treated as editable unless this is set.
            get;
            set;
        }

        /// <summary>
        ///     Gibt einen Wert zurück, der darüber entscheidet, ob die
        ///     Leiste der Datensätze (Navigationsleiste links) Teil des
        ///     kompletten View ist (<b>false</b>) oder
        ///     der Datenmanagementkontext den View steuert (<b>true</b>).
        ///     Es variieren auch die Buttons.
        /// </summary>
        public bool ViewContextIsDataManagement
        {
            // The default is false, which means the navigation bar is part of this view.
            get;
            set;
        }
    }
}
