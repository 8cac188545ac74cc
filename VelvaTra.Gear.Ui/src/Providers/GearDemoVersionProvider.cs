/*
 * Enforces the demo edition's input limits on a gear project. Each Eingabe or Auswahl method tests
 * one value. It returns true and invokes onOk when the value is allowed, or passes a localized
 * message to onDemoInfo and returns false. Every check passes when IsDemoVersion is false or the
 * value is null. CheckData runs four of these checks on a whole project with onOk set to null, and
 * writes a permitted default back into each rejected field. The single shared instance carries the
 * IsDemoVersion flag that all checks read.
 */
using Telvibex.Common.Logics;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using VelvaTra.Language.Properties;
using System;

namespace VelvaTra.Gear.Ui.Providers
{
  public class GearDemoVersionProvider
  {
    /// <summary>
    /// Inclusive speed range for the demo: 500 and 1400 pass, while 499.9 and 1400.5 are rejected.
    /// </summary>
    public const int MIN_DREHZAHL = 500;
    public const int MAX_DREHZAHL = 1400;
    /// <summary>
    /// Inclusive tooth-count range: 50 and 70 pass, while 49 and 71 are rejected.
    /// </summary>
    public const int MIN_ZAEHNEZAHL = 50;
    public const int MAX_ZAEHNEZAHL = 70;
    /// <summary>
    /// Read by every check; the constructor sets it to true, so limits apply until a caller sets it
    /// to false.
    /// </summary>
    public bool IsDemoVersion { get; set; }

    private static GearDemoVersionProvider instance;

    private GearDemoVersionProvider()
    {
      IsDemoVersion = true;
    }

    /// <summary>
    /// Creates the instance on first access and returns the same one afterwards, so every caller
    /// shares one IsDemoVersion flag.
    /// </summary>
    public static GearDemoVersionProvider Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new GearDemoVersionProvider();
        }

        return instance;
      }
    }

    /// <summary>
    /// Does nothing for a null project or outside the demo. Each rejected value is replaced so the
    /// project ends up within demo limits: the friction value is cleared to null, the pinion count
    /// becomes 4, the helix angle 11 and the lubrication Einmalfettschmierung. Speed and tooth
    /// count are not checked here.
    /// </summary>
    public void CheckData(VelvaTra.Gear.Domain.GearProject project, Action<string> onDemoInfo)
    {
      if (project == null || !IsDemoVersion)
      {
        return;
      }

      // A null friction value is skipped, because only an entered value is limited.
      if (project.ReibwertEnteredValue != null)
      {
        if (!this.ReibwertEingabe(project.ReibwertEnteredValue, onDemoInfo, null))
        {
          project.ReibwertEnteredValue = null;
        }
      }

      // These two checks also receive the stage type and the tooth form, because the pinion count
      // and the helix angle are limited only for particular types.
      if (!this.RitzelAnzahlEingabe(project.TypeOfGetriebeStufe, project.RitzelAnzahl, onDemoInfo, null))
      {
        project.RitzelAnzahl = 4;
      }

      if (!this.SchraegungsWinkelEingabe(project.TypeOfVerzahnung, project.SchraegungsWinkel, onDemoInfo, null))
      {
        project.SchraegungsWinkel = 11;
      }

      if (!this.SchmierungAuswahl(project.TypeOfSchmierung, onDemoInfo, null))
      {
        project.TypeOfSchmierung = BetriebsdatenZahnrad.ETypeOfSchmierung.Einmalfettschmierung;
      }
    }

    public bool DrehzahlEingabe(Nullable<double> drehzahl, Action<string> onDemoInfo, Action onOk)
    {
      // Accepts when outside the demo, when no speed is entered, or when the speed lies inside the
      // inclusive range.
      if ((!IsDemoVersion) ||
          (drehzahl == null) ||
          ((drehzahl != null) &&
           (drehzahl.Value >= MIN_DREHZAHL) &&
           (drehzahl.Value <= MAX_DREHZAHL)))
      {
        onOk?.Invoke();
        return true;
      }

      if ((drehzahl != null) &&
          ((drehzahl.Value < MIN_DREHZAHL) ||
          (drehzahl.Value > MAX_DREHZAHL)))
      {
        onDemoInfo?.Invoke(string.Format(Resources.In_der_DEMO_Version_sind_nur_Drehzahlen_im_Bereich_von__0_____1__zulässig_, MIN_DREHZAHL, MAX_DREHZAHL));
        return false;
      }

      onOk?.Invoke();
      return true;
    }

    /// <summary>
    /// In the demo any entered friction value is rejected and only null passes; for example 0.3
    /// gives the message and false.
    /// </summary>
    public bool ReibwertEingabe(Nullable<double> newValue, Action<string> onDemoInfo, Action onOk)
    {
      if ((newValue == null) ||
          (!IsDemoVersion))
      {
        onOk?.Invoke();
        return true;
      }

      onDemoInfo?.Invoke(Resources.In_der_DEMO_Version_können_keine_eigenen_Reibwerte_eingegeben_werden_);
      return false;
    }

    /// <summary>
    /// A count of 4 always passes. Any other count is rejected only for a Planetenrad_Stufe; for example
    /// 3 with another stage type, or with a null type, returns true.
    /// </summary>
    public bool RitzelAnzahlEingabe(Nullable<BetriebsdatenZahnrad.ETypeOfGetriebeStufe> typeOfGetriebeStufe, Nullable<int> value, Action<string> onDemoInfo, Action onOk)
    {
      if ((!IsDemoVersion) ||
          (value == null) ||
          (value.Value == 4))
      {
        onOk?.Invoke();
        return true;
      }

      if ((value.Value != 4) &&
          (typeOfGetriebeStufe != null) &&
          (typeOfGetriebeStufe.Value == BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Planetenrad_Stufe))
      {

        onDemoInfo?.Invoke(Resources.Die_Ritzel_Anzahl_ist_in_der_DEMO_Version_auf_4_beschränkt_);
        return false;
      }

      onOk?.Invoke();
      return true;
    }

    /// <summary>
    /// In the demo only Einmalfettschmierung is accepted; null passes, and any other lubrication
    /// type returns false.
    /// </summary>
    public bool SchmierungAuswahl(Nullable<BetriebsdatenZahnrad.ETypeOfSchmierung> typeOfSchmierung, Action<string> onDemoInfo, Action onOk)
    {
      if ((!IsDemoVersion) ||
          (typeOfSchmierung == null))
      {
        onOk?.Invoke();
        return true;
      }

      if (typeOfSchmierung.Value != BetriebsdatenZahnrad.ETypeOfSchmierung.Einmalfettschmierung)
      {
        onDemoInfo?.Invoke(Resources.In_der_DEMO_Version_wird_nur_die_Einmalfettschmierung_unterstützt_);
        return false;
      }

      onOk?.Invoke();
      return true;
    }

    /// <summary>
    /// An angle within 0.0001 of 11 passes, so 11.00005 is accepted. Any other angle is rejected
    /// only for Schrägverzahnung; for example 15 with another or a null tooth form returns true.
    /// </summary>
    public bool SchraegungsWinkelEingabe(Nullable<VelvaTra.Gear.Domain.GearProject.ETypeOfVerzahnung> typeOfVerzahnung, Nullable<double> value, Action<string> onDemoInfo, Action onOk)
    {
      if ((!IsDemoVersion) ||
          (value == null) ||
          (Math.Abs(value.Value - 11) < 0.0001))
      {
        onOk?.Invoke();
        return true;
      }


      if ((typeOfVerzahnung != null) &&
          (typeOfVerzahnung.Value == VelvaTra.Gear.Domain.GearProject.ETypeOfVerzahnung.Schraegverzahnung) &&
          (Math.Abs(value.Value - 11) > 0.0001))
      {
        onDemoInfo?.Invoke(Resources.Der_Schrägungswinkel_ist_in_der_DEMO_Version_auf_11_grd_beschränkt_);
        return false;
      }

      onOk?.Invoke();
      return true;
    }

    /// <summary>
    /// Follows the same pattern as DrehzahlEingabe with the MIN_ZAEHNEZAHL to MAX_ZAEHNEZAHL
    /// inclusive range; for example 60 passes, while 45 gives the range message and false.
    /// </summary>
    public bool ZaehnezahlEingabe(Nullable<int> zaehnezahl, Action<string> onDemoInfo, Action onOk)
    {
      if ((!IsDemoVersion) ||
          (zaehnezahl == null) ||
          ((zaehnezahl != null) &&
           (zaehnezahl.Value >= MIN_ZAEHNEZAHL) &&
           (zaehnezahl.Value <= MAX_ZAEHNEZAHL)))
      {
        onOk?.Invoke();
        return true;
      }

      if ((zaehnezahl != null) &&
          ((zaehnezahl.Value < MIN_ZAEHNEZAHL) ||
          (zaehnezahl.Value > MAX_ZAEHNEZAHL)))
      {
        onDemoInfo?.Invoke(string.Format(Resources.In_der_DEMO_Version_sind_nur_Zähnezahlen_im_Bereich_von_0_____1__zulässig_, MIN_ZAEHNEZAHL, MAX_ZAEHNEZAHL));
        return false;
      }

      onOk?.Invoke();
      return true;
    }
  }
}
