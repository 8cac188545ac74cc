/*
 * Menu item whose bindings use the shared ProjectViewModel singleton as data context; if assigning
 * it throws, the exception is caught and the item keeps any inherited context.
 */
using Telvibex.MVVM;
using VelvaTra.Gear.Ui.ViewModels;
using System;
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for MenuZahnrad.xaml
    /// </summary>
    public partial class MenuZahnrad : MenuItem
    {
        public MenuZahnrad()
        {
            InitializeComponent();
            try
            {
                this.DataContext = ProjectViewModel.Instance;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
