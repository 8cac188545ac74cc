/*
 * Root of one tank design project: metadata, liquid, geometry, one material, and either a static
 * or an intermittent load profile. Clone makes an independent deep copy by serializing to JSON and
 * back with the shared domain settings.
 */
using System;
using Newtonsoft.Json;


#region Namespaces

namespace VelvaTra.Tank.Domain
{

	public class TankProject
	{

		#region  Constructors

		/// <summary>
		/// Exactly one load container is created and the other stays null, so callers must check
		/// which profile is set; the cast gives the conditional operator the common type
		/// WerkstoffBase.
		/// </summary>
		public TankProject(bool statischeBelastung, bool isotroperWerkstoff, bool schweißKlebeKonstruktion)
		{
			Werkstoff = isotroperWerkstoff ? new IsotroperWerkstoff() : (WerkstoffBase)new OrthotroperWerkstoff();
			if (statischeBelastung)
			{
				BelastungStatisch = new StatischeBelastung();
			}
			else
			{
				BelastungIntermittierend = new IntermittierendeBelastung();
			}
			SchweißKlebeKonstruktion = schweißKlebeKonstruktion;
		}

		// 01.04.2024
		// define parameterless constructor to prevent the following error
		// Newtonsoft.Json.JsonSerializationException: 'Unable to find a constructor to use for type TankProject. A class should either have a default constructor, one constructor with arguments or a constructor marked with the JsonConstructor attribute.
		// Path '$type', line 3, position 12.'
		public TankProject()
		{
		}

		#endregion  Constructors

		#region  Properties
		/// <summary>
		/// Eingabe des Namens durch Benutzer, beim Rechenprogramm nur-lesbar aber bearbeitbar 
		/// angezeigt
		/// </summary>
		public string Bearbeiter { get; set; }

		public StatischeBelastung BelastungStatisch { get; set; }

		public string Beschreibung { get; set; }

		public string BezeichnungDerFlüssigkeit { get; set; }

		public DateTime? Created { get; set; }

		public double? DichteDerFlüssigkeit { get; set; }

		public double? Durchmesser { get; set; }

		public double? GewählteWanddicke { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Json.NET writes this as a base64 string, so a clone gets its own array.
		/// </summary>
		public byte[] SchemaImageBytes { get; set; }

		public bool? SchweißKlebeKonstruktion { get; set; }

		public DateTime? Updated { get; set; }

		public WerkstoffBase Werkstoff { get; set; }

		public double? ZulässigeDehnung { get; set; }

		/// <summary>
		/// von Domäne hierhin verschoben
		/// </summary>
		public IntermittierendeBelastung BelastungIntermittierend { get; set; }

		#endregion  Properties

		#region  Methods

		/// <summary>
		/// Both directions must use the same settings, because the $type entries written for
		/// Werkstoff are honoured only when reading with the same type-name handling; without them
		/// the abstract base could not be created.
		/// </summary>
		public TankProject Clone()
		{
			return JsonConvert.DeserializeObject<TankProject>(JsonConvert.SerializeObject(this, Definitions.DomainJsonSerializerSettings),
				Definitions.DomainJsonSerializerSettings);
		}

		#endregion  Methods
	}

}
#endregion Namespaces
