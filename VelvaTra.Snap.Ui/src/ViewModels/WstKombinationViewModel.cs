/*
 * Exposes a spring element's material pairing to the UI. The pairing type decides which flags are
 * true, and the two material names are read from and written into the element's material objects.
 * Setting the type through its property announces every dependent flag and name, while the setter
 * method changes it silently.
 */
using Telvibex.MVVM;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;

namespace VelvaTra.Snap.Ui.ViewModels
{
public class WstKombinationViewModel : BaseViewmodel
{
	private FederElementBase _federElement;
	/// <summary>
	/// Replacing the element raises no change notification, so bound names keep their old text
	/// until something else announces them.
	/// </summary>
	public FederElementBase FederElement
	{
		get
		{
			return _federElement;
		}
		set
		{
			_federElement = value;
		}
	}
	
	public bool KombinationKunststoffMetall
	{
		get
		{
			// A null type compares as the enum's zero value.
			return this.TypeOfWerkstoffKombination.GetValueOrDefault() == ETypeOfWerkstoffKombination.KunststoffMetall;
		}
	}
	
	private ETypeOfWerkstoffKombination? _typeOfWerkstoffKombination;
	public ETypeOfWerkstoffKombination? TypeOfWerkstoffKombination
	{
		get
		{
		   return this._typeOfWerkstoffKombination;
		}
		set
		{
		   // Dependents are announced only when SetField reports a change.
		   if (this.SetField(ref this._typeOfWerkstoffKombination, value, "TypeOfWerkstoffKombination"))
		   {
			   OnPropertyChanged("UnterschiedlicheKunststoffe");
			   OnPropertyChanged("KombinationKunststoffMetall");
			   OnPropertyChanged("WerkstoffBezeichnung1AsKunststoff");
			   OnPropertyChanged("WerkstoffBezeichnung2");
		   }
		}
	}

	public bool UnterschiedlicheKunststoffe 
	{
		get
		{
			return this.TypeOfWerkstoffKombination.GetValueOrDefault() == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe;
		}
	}
    
	public string WerkstoffBezeichnung1AsKunststoff
	{
		get
		{
			return _federElement?.WerkstoffKombination?.Werkstoff1AsKunststoff?.Werkstoffbezeichnung;
		}
		set
		{
			// If any link in this chain is null, the value is dropped, but the change is still
			// announced, so the UI rereads the getter's null.
			if (_federElement?.WerkstoffKombination?.Werkstoff1AsKunststoff != null)
			{
				_federElement.WerkstoffKombination.Werkstoff1AsKunststoff.Werkstoffbezeichnung = value;
			}    
			OnPropertyChanged("WerkstoffBezeichnung1AsKunststoff");
		}
	}

	public string WerkstoffBezeichnung2
	{
		get
		{
			return _federElement?.WerkstoffKombination?.Werkstoff2?.Werkstoffbezeichnung;
		}
		set
		{
			if (_federElement?.WerkstoffKombination?.Werkstoff2 != null)
			{
				_federElement.WerkstoffKombination.Werkstoff2.Werkstoffbezeichnung = value;
			}
			OnPropertyChanged("WerkstoffBezeichnung2");
		}
	}
	
	public void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
	{
		// Assigns the field directly, so no flag or name change is announced.
		this._typeOfWerkstoffKombination = typeOfWerkstoffKombination;
	}

	public void UpdateWstBezeichnungen(string wstBezKunststoff, string wstBezWerkstoff2)
	{
		WerkstoffBezeichnung1AsKunststoff = wstBezKunststoff;
		WerkstoffBezeichnung2 = wstBezWerkstoff2;
		
		OnPropertyChanged("WerkstoffBezeichnung1AsKunststoff");
		OnPropertyChanged("WerkstoffBezeichnung2");
	}
}
}
