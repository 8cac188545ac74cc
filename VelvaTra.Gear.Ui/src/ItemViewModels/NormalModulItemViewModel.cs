/*
 * Wraps one preferred-module entry, a series name paired with a module value, for display in a
 * selection list.
 */
using Telvibex.MVVM;
using VelvaTra.Language.Properties;
using System.Collections.Generic;
using System.Windows.Media;

namespace VelvaTra.Gear.Ui.ItemViewModels
{
  public class NormalModulItemViewModel : BaseViewmodel
  {
    private KeyValuePair<string, double> _vorzugsreiheModul;
    public NormalModulItemViewModel(KeyValuePair<string, double> vorzugsreiheModul)
    {
      _vorzugsreiheModul = vorzugsreiheModul;
    }

    public KeyValuePair<string, double> VorzugsreiheModul
    {
      get
      {
        return _vorzugsreiheModul;
      }
    }

    /// <summary>
    /// Compares the key with the localized Vorzugsreihe_I text: entries of that series show in
    /// black and all others in MediumBlue. The key must come from the same resource language for
    /// the match to hold.
    /// </summary>
    public Brush VorzugsreiheBrush
    {
      get
      {
        if (_vorzugsreiheModul.Key == Resources.Vorzugsreihe_I)
        {
          return Brushes.Black;
        }
        return Brushes.MediumBlue;
      }
    }
  }
}
