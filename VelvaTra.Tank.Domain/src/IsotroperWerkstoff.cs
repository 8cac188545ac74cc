/*
 * Isotropic material: the shared properties plus a single E0Modul value.
 */
namespace VelvaTra.Tank.Domain
{
	public class IsotroperWerkstoff : WerkstoffBase
	{
		public int? E0Modul { get; set; }
	}
}
