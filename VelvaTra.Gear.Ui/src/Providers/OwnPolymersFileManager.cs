/*
 * Manages user-defined plastic material files with the .ppdpf extension, stored as JSON-serialized
 * DataContainerPPDPlastic objects. LoadAllFiles lists these files in a folder, and CreateInstance
 * reads one into an OwnPolymer. SaveWst writes an OwnPolymer back to a given path, and SaveAsWst
 * asks for the path through a save dialog first. The single shared instance also keeps the Items
 * collection of file entries, which the add, remove and clear methods change.
 */
using Telvibex.Common.Language.Properties;
using Telvibex.DataContainer;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Plastics;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VelvaTra.Gear.Ui.Providers
{
  public class OwnPolymersFileManager
  {
    private static OwnPolymersFileManager instance;
    private readonly ILoggingService _loggingService;
    /// <summary>
    /// An observable collection, so bound lists update when entries are added, removed or cleared.
    /// </summary>
    private ObservableCollection<ItemViewModels.OwnPolymerFileItem> _items = new ObservableCollection<ItemViewModels.OwnPolymerFileItem>();

    private OwnPolymersFileManager()
    {
      // The logging service is resolved once from the Prism container, and log calls use it
      // null-conditionally.
      _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
    }

    public static OwnPolymersFileManager Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new OwnPolymersFileManager();
        }

        return instance;
      }
    }

    public ObservableCollection<ItemViewModels.OwnPolymerFileItem> Items
    {
      get
      {
        return _items;
      }
    }

    public void AddItem(ItemViewModels.OwnPolymerFileItem item)
    {
      _items.Add(item);
    }

    public void ClearItems()
    {
      _items.Clear();
    }

    /// <summary>
    /// Returns null for a null or empty path. Otherwise reads the whole file, deserializes it as a
    /// DataContainerPPDPlastic and passes it with the new object to GearGuiManager.SetMembers.
    /// Exceptions from reading or parsing reach the caller.
    /// </summary>
    public OwnPolymer CreateInstance(string filePath)
    {
      if (string.IsNullOrEmpty(filePath))
      {
        return null;
      }

      OwnPolymer ownPolymer = new OwnPolymer();
      DataContainerPPDPlastic dataContainerPpdPlastic = JsonConvert.DeserializeObject<DataContainerPPDPlastic>(File.ReadAllText(filePath));
      GearGuiManager.SetMembers(ref ownPolymer, dataContainerPpdPlastic);
      return ownPolymer;
    }

    /// <summary>
    /// Returns true whether or not the file existed; exceptions from File.Delete reach the caller.
    /// </summary>
    public bool DeleteFile(string filePath)
    {
      if (File.Exists(filePath))
      {
        File.Delete(filePath);
      }

      return true;
    }

    /// <summary>
    /// Returns only files ending in .ppdpf directly in the folder. An empty result and any error,
    /// such as a missing folder, both give null, and the error is logged, so callers must test for
    /// null rather than for an empty list.
    /// </summary>
    public List<string> LoadAllFiles(string folder)
    {
      try
      {
        string[] files = Directory.GetFiles(folder, "*.ppdpf");
        if (files.Length == 0)
        {
          return null;
        }
        return files.ToList();
      }
      catch (Exception ex)
      {
        _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
        return null;
      }
    }

    public void RemoveItem(ItemViewModels.OwnPolymerFileItem item)
    {
      _items.Remove(item);
    }

    /// <summary>
    /// filePath comes back null when the dialog is cancelled, and nothing is written then.
    /// </summary>
    public void SaveAsWst(out string filePath, OwnPolymer ownPolymer, string title)
    {
      // Moeglichkeit geben den Pfad zu aendern
      filePath = SaveWithDialog(title);
      if (string.IsNullOrEmpty(filePath))
      {
        filePath = null;
        return;
      }

      SavePlasticsData(filePath, ownPolymer);
    }

    /// <summary>
    /// Writes to the given path without a dialog; an empty path means the JSON is built but no file
    /// is written.
    /// </summary>
    public void SaveWst(string currentFilePath, OwnPolymer ownPolymer)
    {
      SavePlasticsData(currentFilePath, ownPolymer);
    }

    /// <summary>
    /// Copies the material fields into a new container stamped with DataVersion 1.0 and the current
    /// local time, then serializes it as indented JSON, the format CreateInstance reads back. The
    /// JSON text is returned even when no file is written.
    /// </summary>
    private string SavePlasticsData(string filePath, OwnPolymer ownPolymer)
    {
      DataContainerPPDPlastic dc = new DataContainerPPDPlastic();
      dc.DataVersion = "1.0";
      dc.SaveDateTime = DateTime.Now;
      dc.FormmasseBezeichnung = ownPolymer.FormmasseBezeichnung;
      dc.Beschreibung = ownPolymer.Beschreibung;
      dc.WerkstoffGruppe = ownPolymer.WstGruppe;
      dc.PolymerMitReibkraftMinderndenZusaetzen = ownPolymer.PolymerMitReibkraftMinderndenZusaetzen;
      dc.WaermeeindringZahl = ownPolymer.WaermeeindringZahl;
      dc.DeformationsCharakteristik = ownPolymer.DeformationsCharakteristik;
      dc.WaermeformbestaendigkeitsTemp = ownPolymer.WaermeformbestaendigkeitsTemp;
      dc.EModul = ownPolymer.EModul;
      dc.QuerkontraktionsZahl = ownPolymer.QuerkontraktionsZahl;
      dc.DaempfungsFaktor = ownPolymer.DaempfungsFaktor;
      dc.ReibungsKoeffizientTrockenPolymerStahl = ownPolymer.ReibungsKoeffizientTrockenPolymerStahl;
      dc.BruchOderStreckgrenzdehnungProzent = ownPolymer.BruchOderStreckgrenzdehnungProzent;
      dc.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit = ownPolymer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit;
      dc.ZulaessigeWarmlagerungszeit = ownPolymer.ZulaessigeWarmlagerungszeit;
      string as_script = JsonConvert.SerializeObject(dc, Formatting.Indented);
      if (!string.IsNullOrEmpty(filePath))
      {
        File.WriteAllText(filePath, as_script);
      }
      return as_script;
    }

    /// <summary>
    /// The dialog opens in the folder stored under the user setting Folder.EigeneKunststoffe, asks
    /// before overwriting and restores the current directory afterwards. Cancelling or closing it
    /// gives null.
    /// </summary>
    private string SaveWithDialog(string title)
    {
      Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
      saveFileDialog.Filter = "VelvaTra-Plastic-File (*.ppdpf)|*.ppdpf";
      saveFileDialog.InitialDirectory = Telvibex.Common.App.Settings.UserSettingsProvider.GetValue("Folder.EigeneKunststoffe");
      saveFileDialog.OverwritePrompt = true;
      saveFileDialog.RestoreDirectory = true;
      saveFileDialog.Title = title;
      bool? result = saveFileDialog.ShowDialog();
      if (result == null ||
          result == false)
      {
        return null;
      }
      return saveFileDialog.FileName;
    }
  }
}
