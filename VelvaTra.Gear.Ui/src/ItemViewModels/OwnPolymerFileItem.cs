/*
 * Represents one own-polymer file in a list, pairing its path with the file's last write time and
 * the OwnPolymer read from it.
 */
using Telvibex.MVVM;
using Telvibex.Standard.VelvaTra;
using System;
using System.IO;

namespace VelvaTra.Gear.Ui.ItemViewModels
{
  public class OwnPolymerFileItem : BaseViewmodel
  {
    private string _filePath;
    private DateTime? _lastWriteTime;
    private OwnPolymer _ownPolymer;


    public string FilePath
    {
      get
      {
        return _filePath;
      }
      // Setting the path also reads the file's last write time from disk; FilePath itself raises
      // no change notification.
      set
      {
        _filePath = value;
        UpdateLastWriteTime(_filePath);
      }
    }

    public DateTime? LastWriteTime
    {
      get
      {
        return _lastWriteTime;
      }
      set
      {
        _lastWriteTime = value;
        NotifyPropertyChanged(m => LastWriteTime);
      }
    }

    public OwnPolymer OwnPolymer
    {
      get
      {
        return _ownPolymer;
      }
      set
      {
        _ownPolymer = value;
        NotifyPropertyChanged(m => OwnPolymer);
      }
    }

    /// <summary>
    /// A null or empty path leaves the previous LastWriteTime unchanged.
    /// </summary>
    private void UpdateLastWriteTime(string filePath)
    {
      if (string.IsNullOrEmpty(filePath))
      {
        return;
      }

      var fileInfo = new FileInfo(filePath);
      this.LastWriteTime = fileInfo.LastWriteTime;
    }
  }
}
