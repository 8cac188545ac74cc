/*
 * Keeps one validation error text per input group and raises ErrorChanged when a group's text
 * changes, so the error state can be followed across groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvaTra.Gear.Ui.Providers
{
  public class InputGroupsProvider
  {
    public Action<Telvibex.MVVM.BaseViewmodel> OnErrorChanged { get; set; }
    public delegate void DelegateErrorChanged();
    public event DelegateErrorChanged ErrorChanged;

    public enum ETypeOfInputGroup
    {
      GetriebeStufe_NormalModul,
      Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung,
      Arbeitsweise_Drehzahl_Leistung,
      Schmierung_Temperatur_Laufzeit,
      Werkstoffe_Reibwert,
    }

    /// <summary>
    /// Returns null when the group has no entry yet, and also when the stored error is null.
    /// </summary>
    public string GetValidationErrorOfGroupKontext(ETypeOfInputGroup eTypeOfInputGroup)
    {
      return _contextValidateionErros.SingleOrDefault(m => (m.Item1 == eTypeOfInputGroup))?.Item2;
    }

    /// <summary>
    /// Removes any earlier entry before adding, so the list holds at most one tuple per group,
    /// which the SingleOrDefault lookups rely on. ErrorChanged fires only when the text differs:
    /// setting the same text twice raises it once, while a change from null to an empty string
    /// counts as a change.
    /// </summary>
    public void SetValidationErrorGroupKontext(ETypeOfInputGroup eTypeOfInputGroup, string error)
    {
      var oldErrorItem = _contextValidateionErros.SingleOrDefault(m => (m.Item1 == eTypeOfInputGroup));
      var oldError = oldErrorItem?.Item2;
      if (oldErrorItem == null)
      {
        _contextValidateionErros.Add(new Tuple<ETypeOfInputGroup, string>(eTypeOfInputGroup, error));
      }
      else
      {
        _contextValidateionErros.Remove(oldErrorItem);
        _contextValidateionErros.Add(new Tuple<ETypeOfInputGroup, string>(eTypeOfInputGroup, error));
      }

      if (oldError != error)
      {
        ErrorChanged?.Invoke();
      }
    }
    private List<Tuple<ETypeOfInputGroup, string>> _contextValidateionErros = new List<Tuple<ETypeOfInputGroup, string>>();
  }
}
