/*
 * Wraps one material, either a FormStoff plastic or a Metall, for display and selection. Its
 * properties derive names, descriptions, the material group and a source icon from the wrapped
 * object, using German texts when Language is "de" and English ones otherwise. IsOwnFormstoff,
 * taken from Zahnpaarung, tells whether the data come from an own file or from the built-in
 * database. The string indexer lets bindings fetch single property values by key.
 */
using Telvibex.Common.Wpf;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Plastics;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using Telvibex.Common.Language.Properties;
using System;
using System.IO;
using Telvibex.Datamodel.Metalle;

namespace VelvaTra.Gear.Ui.ItemViewModels
{
  public class WerkstoffItemViewModel : BaseViewmodel
  {
    private ObjBase _werkstoff;

    public WerkstoffItemViewModel(ObjBase werkstoff)
    {
      this.Werkstoff = werkstoff;
    }

    /// <summary>
    /// Returns a description only for a FormStoff whose Polymer is a Polymer; metals and a null
    /// material give null.
    /// </summary>
    public string Beschreibung
    {
      get
      {
        if (Werkstoff is FormStoff)
        {
          if (this.Language == "de")
          {
            return ((Werkstoff as FormStoff)?.Polymer as Polymer)?.Beschreibung;
          }
          else
          {
            return ((Werkstoff as FormStoff)?.Polymer as Polymer)?.BeschreibungEn;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// A plastic uses GetKurzzeichenKomplett with the current language. Anything else is read as a
    /// Metall, and an object that is neither gives null.
    /// </summary>
    public string Bezeichnung
    {
      get
      {
        if (Werkstoff == null)
        {
          return null;
        }

        if (Werkstoff is FormStoff)
        {
          return (Werkstoff as FormStoff)?.GetKurzzeichenKomplett(this.Language);
        }

        if (this.Language == "de")
        {
          return (Werkstoff as Metall)?.Bezeichnung;
        }
        else
        {
          return (Werkstoff as Metall)?.BezeichnungEn;
        }
      }
    }

    /// <summary>
    /// The document icon marks data from an own file, and the data icon marks data from the
    /// database.
    /// </summary>
    public object DataTypeImage
    {
      get
      {
        if (IsOwnFormstoff)
        {
          return Images.GetBitmapImageFromResources("/Telvibex.Common.Wpf.Applications;component/Resources/document_empty.png");
        }

        return Images.GetBitmapImageFromResources("/Telvibex.Common.Wpf.Applications;component/Resources/data48x48.png");
      }
    }

    public string FileName
    {
      get
      {
        if (!string.IsNullOrEmpty(this.FilePath))
        {
          return Path.GetFileName(this.FilePath);
        }

        return null;
      }
    }

    public string FilePath { get; set; }

    public string ImageToolTipText
    {
      get
      {
        if (!this.IsOwnFormstoff)
        {
          return Resources.Verwendung_von_Daten_aus_der_software_internen_Datenbank;
        }
        else
        {
          return Resources.Verwendung_von_Daten_aus_eigener_Datei;
        }
      }
    }

    public string Info
    {
      get
      {
        if (!this.IsOwnFormstoff)
        {
          return Resources.Datenbank;
        }
        else
        {
          return Resources.Werkstoff_Datei;
        }
      }
    }

    public bool IsKunststoff
    {
      get
      {
        if (Werkstoff is FormStoff)
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// True for every object that is not a FormStoff, including a null Werkstoff.
    /// </summary>
    public bool IsMetall
    {
      get
      {
        if (Werkstoff is FormStoff)
        {
          return false;
        }
        return true;
      }
    }

    public bool IsOwnFormstoff
    {
      get
      {
        // A metal is passed on as null to Zahnpaarung.IsOwnFormstoff.
        return Zahnpaarung.IsOwnFormstoff(this.Werkstoff as FormStoff);
      }
    }

    public ObjBase Werkstoff
    {
      get
      {
        return _werkstoff;
      }
      set
      {
        _werkstoff = value;
      }
    }

    public string WerkstoffGruppe
    {
      get
      {
        if (Werkstoff == null)
        {
          return null;
        }
        else if (Werkstoff is FormStoff)
        {
          return Resources.Kunststoff;
        }
        else
        {
          return Resources.Metall;
        }
      }
    }

    /// <summary>
    /// Lets bindings use an indexer path with a property key; the lookup itself is done in Indexer.
    /// </summary>
    public object this[string key]
    {
      get
      {
        return this.Indexer(key);
      }
    }

    /// <summary>
    /// True when the given FormStoff and this item come from the same source, for example two
    /// own-file plastics or two database ones. A database item compared with an own-file plastic
    /// gives false.
    /// </summary>
    public bool DataKontextIdentisch(FormStoff formStoff)
    {
      return Zahnpaarung.IsOwnFormstoff(formStoff) == this.IsOwnFormstoff;
    }
    /// <summary>
    /// The key prefix picks the material kind, and the rest, with leading dots trimmed, names the
    /// property; for example Stoffeigenschaft.Kunststoff.EModul looks up "EModul" on a FormStoff. A
    /// found value is returned as its string form. A prefix that does not match the wrapped type,
    /// or an unknown prefix, gives null.
    /// </summary>
    public object Indexer(string key)
    {
      if (key.StartsWith("Stoffeigenschaft.Metall"))
      {
        var stoffeigenschaft = key.Substring("Stoffeigenschaft.Metall".Length).TrimStart(new char[] { '.' });
        var stoffeigenschaftValue = (Werkstoff as Metall)?.GetStoffeigenschaftswertVon_De(stoffeigenschaft);
        return stoffeigenschaftValue == null ? null : stoffeigenschaftValue.Value.ToString();
      }
      else if (key.StartsWith("Stoffeigenschaft.Kunststoff"))
      {
        var stoffeigenschaft = key.Substring("Stoffeigenschaft.Kunststoff".Length).TrimStart(new char[] { '.' });
        var stoffeigenschaftValue = (Werkstoff as FormStoff)?.GetStoffeigenschaftswertVon_De(stoffeigenschaft);
        return stoffeigenschaftValue == null ? null : stoffeigenschaftValue.Value.ToString();
      }

      return null;
    }
  }
}
