/*
 * Holds one named, selectable result entry with readable text and unit.
 */
namespace VelvaTra.Snap.Ui.UiDomain
{
	public class YResultItem
	{
		public string KlarText { get; set; }
		public string Name { get; set; }
		public bool Selected { get; set; }
		public string Unit { get; set; }
	}
}
