/*
 * Orthotropic material: the shared properties plus separate E0ModulAxial and E0ModulUmfang values.
 */
namespace VelvaTra.Tank.Domain
{
	public class OrthotroperWerkstoff : WerkstoffBase
	{
		public int? E0ModulAxial { get; set; }

		public int? E0ModulUmfang { get; set; }
	}
}
