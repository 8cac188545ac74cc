/*
 * Stand-in for the maker's project management view (Telvibex.Common.Wpf.Applications.Views):
 * shows and edits the header data of the current project (name, editor, description, file,
 * last change) and raises events for new, load, save, save-as and print preview. Load and save-as
 * ask for the file first, in the project folder of the user settings (Folder.ProjectFile); save
 * without a file asks as save-as does. The events carry the file path (load) or the header data
 * (save, save-as, print preview, data updated) as both their Source and OriginalSource.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telvibex.Common.App.Settings;
using Telvibex.Common.Wpf.Applications.DataExchange;

namespace Telvibex.Common.Wpf.Applications.Views
{
    public partial class ProjectManagementView : UserControl
    {
        private readonly TextBox _name = new TextBox { Margin = new Thickness(2) };
        private readonly TextBox _bearbeiter = new TextBox { Margin = new Thickness(2) };
        private readonly TextBox _beschreibung = new TextBox { Margin = new Thickness(2), AcceptsReturn = true, MinHeight = 60, TextWrapping = TextWrapping.Wrap };
        private readonly TextBlock _filePath = new TextBlock { Margin = new Thickness(2) };
        private readonly TextBlock _letzteBearbeitung = new TextBlock { Margin = new Thickness(2) };
        private bool _updating;
        private DateTime _lastChange = DateTime.Now;

        public ProjectManagementView()
        {
            var grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "Projektname:", _name);
            AddRow(grid, "Bearbeiter:", _bearbeiter);
            AddRow(grid, "Beschreibung:", _beschreibung);
            AddRow(grid, "Datei:", _filePath);
            AddRow(grid, "Letzte Bearbeitung:", _letzteBearbeitung);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
            AddButton(buttons, "Neu", (s, e) => NewProject());
            AddButton(buttons, "Öffnen...", (s, e) => LoadProject());
            AddButton(buttons, "Speichern", (s, e) => SaveProject());
            AddButton(buttons, "Speichern unter...", (s, e) => SaveAsProject());
            AddButton(buttons, "Druckvorschau", (s, e) => Raise(PrintPreviewProjectClick, GetProjectBaseData()));
            Grid.SetRow(buttons, grid.RowDefinitions.Count);
            Grid.SetColumnSpan(buttons, 2);
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(buttons);
            Content = grid;
            _name.TextChanged += (s, e) => OnDataEdited();
            _bearbeiter.TextChanged += (s, e) => OnDataEdited();
            _beschreibung.TextChanged += (s, e) => OnDataEdited();
        }

        // Plain events rather than routed ones: WPF's RaiseEvent would replace Source with this view,
        // and the modules' handlers read the data from Source as well as OriginalSource.
        public event RoutedEventHandler NewProjectClick;
        public event RoutedEventHandler LoadProjectClick;
        public event RoutedEventHandler SaveProjectClick;
        public event RoutedEventHandler SaveAsProjectClick;
        public event RoutedEventHandler PrintPreviewProjectClick;
        public event RoutedEventHandler ProjectDataUpdated;

        /// <summary>File dialog filter for project files.</summary>
        private const string FileFilter = "Projektdateien (*.*)|*.*";

        public string ProjectFilePath { get; private set; }

        public string DataVersion { get; private set; }

        public ProjectManagementBaseData GetProjectBaseData() => new ProjectManagementBaseData
        {
            Name = _name.Text,
            Bearbeiter = _bearbeiter.Text,
            Beschreibung = _beschreibung.Text,
            FilePath = ProjectFilePath,
            LetzteBearbeitung = _lastChange,
            DataVersion = DataVersion
        };

        public void UpdateData(string name, string bearbeiter, string beschreibung, string filePath, DateTime? letzteBearbeitung, string dataVersion)
        {
            _updating = true;
            try
            {
                _name.Text = name ?? string.Empty;
                _bearbeiter.Text = bearbeiter ?? string.Empty;
                _beschreibung.Text = beschreibung ?? string.Empty;
                ProjectFilePath = filePath;
                _filePath.Text = filePath ?? string.Empty;
                _lastChange = letzteBearbeitung ?? DateTime.Now;
                _letzteBearbeitung.Text = _lastChange.ToString("g");
                DataVersion = dataVersion;
            }
            finally
            {
                _updating = false;
            }
        }

        public void NewProject() => Raise(NewProjectClick, this);

        /// <summary>
        /// Asks for a project file, keeps its path as the project's file and raises LoadProjectClick
        /// with the path as source.
        /// </summary>
        public void LoadProject()
        {
            var dialog = new OpenFileDialog { Filter = FileFilter, CheckFileExists = true, InitialDirectory = ProjectFolder() };
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
            {
                ProjectFilePath = dialog.FileName;
                _filePath.Text = dialog.FileName;
                Raise(LoadProjectClick, dialog.FileName);
            }
        }

        /// <summary>Without a file yet, asks for one as SaveAsProject does.</summary>
        public void SaveProject()
        {
            if (string.IsNullOrEmpty(ProjectFilePath))
            {
                SaveAsProject();
                return;
            }
            _lastChange = DateTime.Now;
            Raise(SaveProjectClick, GetProjectBaseData());
        }

        /// <summary>Asks for the new file and raises SaveAsProjectClick with the data for it.</summary>
        public void SaveAsProject()
        {
            var dialog = new SaveFileDialog { Filter = FileFilter, FileName = ProjectFilePath ?? _name.Text, InitialDirectory = ProjectFolder() };
            if (dialog.ShowDialog(Window.GetWindow(this)) != true) return;
            ProjectFilePath = dialog.FileName;
            _filePath.Text = dialog.FileName;
            _lastChange = DateTime.Now;
            Raise(SaveAsProjectClick, GetProjectBaseData());
        }

        private void OnDataEdited()
        {
            if (_updating) return;
            Raise(ProjectDataUpdated, GetProjectBaseData());
        }

        /// <summary>The data is both Source and OriginalSource of the arguments.</summary>
        private void Raise(RoutedEventHandler handler, object data) => handler?.Invoke(this, new RoutedEventArgs(null, data));

        /// <summary>The project folder chosen in the options, where the file dialogs start.</summary>
        private static string ProjectFolder() => UserSettingsProvider.GetValue("Folder.ProjectFile");

        private static void AddRow(Grid grid, string label, UIElement element)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(2, 4, 8, 2) };
            Grid.SetRow(text, row);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            grid.Children.Add(text);
            grid.Children.Add(element);
        }

        private static void AddButton(Panel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, Margin = new Thickness(0, 0, 6, 0), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += click;
            panel.Children.Add(button);
        }
    }
}
