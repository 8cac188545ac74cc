/*
 * Pairs an ETypeOfRastelement value with a resource file name; both are set by the constructor and
 * stay writable afterwards.
 */
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.UiDomain
{
	public class RastElementImageItem
	{
		public RastElementImageItem(ETypeOfRastelement typeOfRastelement, string resourceFileName)
		{
			TypeOfRastElement = typeOfRastelement;
			ResourceFileName = resourceFileName;
		}

		public string ResourceFileName { get; set; }
		public ETypeOfRastelement TypeOfRastElement { get; set; }
	}
}
