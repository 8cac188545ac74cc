/*
 * Supplies a data-container version string and one shared Json.NET settings object, used both to
 * serialize and to deserialize projects.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using JsonNet.ContractResolvers;


#region Namespaces

namespace VelvaTra.Tank.Domain
{
	public abstract class Definitions
	{

		#region  Fields

		///<summary>
		/// 1.0: Initial Version. Zu diesem Zeitpunkt noch Anfängerlevel
		///</summary>
		public const string DATACONTAINER_VERSION = "1.0";

		/// <summary>
		/// Auto type names keep the concrete WerkstoffBase subclass across a round trip, and the
		/// resolver lets Json.NET fill private setters such as the one on BelastungsDaten.
		/// </summary>
		private static readonly JsonSerializerSettings domainJsonSerializerSettings = new JsonSerializerSettings()
		{
			Formatting = Formatting.Indented,
			TypeNameHandling = TypeNameHandling.Auto,
			ContractResolver = new PrivateSetterContractResolver()
		};

		#endregion  Fields

		#region  Properties

		public static JsonSerializerSettings DomainJsonSerializerSettings
		{
			get { return domainJsonSerializerSettings; }
		}

		#endregion  Properties
	}
}

#endregion Namespaces
