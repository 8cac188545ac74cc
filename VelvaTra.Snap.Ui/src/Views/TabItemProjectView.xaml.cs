/*
 * Tab item that hosts one project editor and shows the project name as its header, which it keeps
 * current through property change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telvibex.Common.Language.Properties;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.Views {
  /// <summary>
  /// Interaction logic for TabItemProjectView.xaml
  /// </summary>
  public partial class TabItemProjectView : MaterialTabItem, INotifyPropertyChanged {
    private string headerSubText;

    public TabItemProjectView() {
      InitializeComponent();
    }

    public string HeaderSubText {
      get => headerSubText;
      // A null, empty or whitespace value is replaced by Resources.NeuesProjekt, so the header is
      // never blank.
      set {
        if (string.IsNullOrWhiteSpace(value)) {
          headerSubText = Telvibex.Common.Language.Properties.Resources.NeuesProjekt;
        }
        else {
          headerSubText = value;
        }

        OnPropertyChanged();
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Returns false and raises no notification when the value equals the current one; otherwise
    /// stores it, notifies and returns true.
    /// </summary>
    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
      if (EqualityComparer<T>.Default.Equals(field, value)) return false;
      field = value;
      OnPropertyChanged(propertyName);
      return true;
    }
  }
}
