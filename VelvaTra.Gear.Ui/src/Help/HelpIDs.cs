/*
 * Defines the integer IDs of help topics as constants, with a shared instance created on first
 * access.
 */
namespace VelvaTra.Gear.Ui.Help
{
  public class HelpIDs
  {
    static HelpIDs instance;

    public static HelpIDs Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new HelpIDs();
        }

        return instance;
      }
    }

    /// <summary>
    /// The values are not contiguous: 10 to 13 and 15 to 18 are not assigned here, so a new
    /// constant must be checked against all existing values.
    /// </summary>
    public const int HELP_FunktionenUbersicht = 0;

    public const int HELP_Projektbearbeiten = 1;

    public const int HELP_AbkurzungenDefinitionen = 2;

    public const int HELP_ArbeitsweiseDrehzahlLeistung = 3;

    public const int HELP_GetriebestufeNormalmodul = 4;

    public const int HELP_Bedienung = 5;

    public const int HELP_VerzahnungZahnezahlZahnbreiteAbs = 6;

    public const int HELP_SchmierungTemperaturLaufzeit = 7;

    public const int HELP_Schnelleinstieg = 8;

    public const int HELP_WerkstoffeWerkstoffpaarung = 9;

    public const int HELP_Projektverwaltung = 14;

    public const int HELP_Einleitung = 19;
  }
}
