/*
 * Stand-in for the maker's project management view (Telvibex.Common.Wpf.Applications.Views):
 * shows and edits the header data of the current project (name, editor, description, file,
 * last change) and raises routed events for new, load, save, save-as and print preview. Load and
 * save-as ask for the file first; the events carry the file path (load) or the header data
 * (save, save-as, data updated) as their source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telvibex.Common.Wpf.Applications.DataExchange;

namespace Telvibex.Common.Wpf.Applications.Views
{
    public partial class ProjectManagementView : UserControl
    {
        public static readonly RoutedEvent NewProjectClickEvent = Register("NewProjectClick");
        public static readonly RoutedEvent LoadProjectClickEvent = Register("LoadProjectClick");
        public static readonly RoutedEvent SaveProjectClickEvent = Register("SaveProjectClick");
        public static readonly RoutedEvent SaveAsProjectClickEvent = Register("SaveAsProjectClick");
        public static readonly RoutedEvent PrintPreviewProjectClickEvent = Register("PrintPreviewProjectClick");
        public static readonly RoutedEvent ProjectDataUpdatedEvent = Register("ProjectDataUpdated");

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
            AddButton(buttons, "Druckvorschau", (s, e) => RaiseEvent(new RoutedEventArgs(PrintPreviewProjectClickEvent, GetProjectBaseData())));
            Grid.SetRow(buttons, grid.RowDefinitions.Count);
            Grid.SetColumnSpan(buttons, 2);
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(buttons);
            Content = grid;
            _name.TextChanged += (s, e) => OnDataEdited();
            _bearbeiter.TextChanged += (s, e) => OnDataEdited();
            _beschreibung.TextChanged += (s, e) => OnDataEdited();
        }

        public event RoutedEventHandler NewProjectClick { add => AddHandler(NewProjectClickEvent, value); remove => RemoveHandler(NewProjectClickEvent, value); }
        public event RoutedEventHandler LoadProjectClick { add => AddHandler(LoadProjectClickEvent, value); remove => RemoveHandler(LoadProjectClickEvent, value); }
        public event RoutedEventHandler SaveProjectClick { add => AddHandler(SaveProjectClickEvent, value); remove => RemoveHandler(SaveProjectClickEvent, value); }
        public event RoutedEventHandler SaveAsProjectClick { add => AddHandler(SaveAsProjectClickEvent, value); remove => RemoveHandler(SaveAsProjectClickEvent, value); }
        public event RoutedEventHandler PrintPreviewProjectClick { add => AddHandler(PrintPreviewProjectClickEvent, value); remove => RemoveHandler(PrintPreviewProjectClickEvent, value); }
        public event RoutedEventHandler ProjectDataUpdated { add => AddHandler(ProjectDataUpdatedEvent, value); remove => RemoveHandler(ProjectDataUpdatedEvent, value); }

        /// <summary>File dialog filter for project files.</summary>
        public string FileFilter { get; set; } = "Projektdateien (*.*)|*.*";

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

        public void NewProject() => RaiseEvent(new RoutedEventArgs(NewProjectClickEvent, this));

        /// <summary>Asks for a project file and raises LoadProjectClick with its path as source.</summary>
        public void LoadProject()
        {
            var dialog = new OpenFileDialog { Filter = FileFilter, CheckFileExists = true };
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
            {
                RaiseEvent(new RoutedEventArgs(LoadProjectClickEvent, dialog.FileName));
            }
        }

        public void SaveProject()
        {
            _lastChange = DateTime.Now;
            RaiseEvent(new RoutedEventArgs(SaveProjectClickEvent, GetProjectBaseData()));
        }

        /// <summary>Asks for the new file and raises SaveAsProjectClick with the data for it.</summary>
        public void SaveAsProject()
        {
            var dialog = new SaveFileDialog { Filter = FileFilter, FileName = ProjectFilePath ?? _name.Text };
            if (dialog.ShowDialog(Window.GetWindow(this)) != true) return;
            ProjectFilePath = dialog.FileName;
            _filePath.Text = dialog.FileName;
            _lastChange = DateTime.Now;
            RaiseEvent(new RoutedEventArgs(SaveAsProjectClickEvent, GetProjectBaseData()));
        }

        private void OnDataEdited()
        {
            if (_updating) return;
            RaiseEvent(new RoutedEventArgs(ProjectDataUpdatedEvent, GetProjectBaseData()));
        }

        private static RoutedEvent Register(string name) =>
            EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProjectManagementView));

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
