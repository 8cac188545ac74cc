/*
 * Exposes one XParameterItem as a view-model property, whose setter assigns through the base
 * class's SetField.
 */
using VelvaTra.Snap.Domain.Graphics;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    public class ChartXParameterItemViewModel : Telvibex.MVVM.BaseViewmodel
    {
        private XParameterItem _xParameterItem;
        public XParameterItem XParameterItem
        {
            get => _xParameterItem;
            set => SetField(ref _xParameterItem, value);
        }
    }
}
