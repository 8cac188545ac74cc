/*
 * Holds the new-project wizard's state: a new SnapProject plus lists of selectable spring element
 * and latch element image items. Selecting a spring element item writes its type and a newly
 * created element instance into the project, then rebuilds the latch list for that type. Selecting
 * a latch item hands its type to the project. The material pairing is written through a write-only
 * property that needs a spring element to exist already. The check methods report whether the
 * wizard's choices are complete.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvibex.MVVM;
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.ViewModels
{
    public class NewProjectWizardViewModel: BaseViewmodel, IRastElementSelect
    {
        private SnapProject _snapProject;
        /// <summary>
        /// Filled once in the constructor from the objects returned by Clone(), so the selection
        /// handlers hang on these entries and not on the SnapUiHelper entries.
        /// </summary>
        private readonly List<FederElementImageItemViewModel> _federElementImageItems = new List<FederElementImageItemViewModel>();
        private readonly List<RastElementImageItemViewModel> _rastElementImageItems = new List<RastElementImageItemViewModel>();

        public NewProjectWizardViewModel()
        {
            foreach (var federElement in SnapUiHelper.FederElementImageItems)
            {
                var clonedItem = federElement.Clone();

                // Only a change of IsSelected to true acts, so deselecting leaves the project
                // alone. SnapProject is read when the handler fires, so it acts on the project
                // assigned below.
                clonedItem.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "IsSelected")
                    {
                        if (clonedItem.IsSelected)
                        {
                            SnapProject.TypeOfFederElement = clonedItem.TypeOfFederElement;
                            // A new element object replaces the previous one on every selection,
                            // so a material pairing set on the old element no longer belongs to
                            // the project.
                            var federElementInstance = SnapUiHelper.CreateFederElementInstance(clonedItem.TypeOfFederElement);
                            SnapProject.FederElement = federElementInstance;
                            // The latch list is rebuilt for the new type, so an earlier latch
                            // choice in the list is dropped.
                            this.UpdateRastElementItems(SnapProject.TypeOfFederElement);
                        }
                    }

                };

                _federElementImageItems.Add(clonedItem);
            }

            this.SnapProject = new SnapProject();
        }

        public List<FederElementImageItemViewModel> FederElementImageItems
        {
            get { return _federElementImageItems; }
        }

        public string ProjektBearbeiter
        {
            get { return _snapProject?.Bearbeiter; }
            set { _snapProject.Bearbeiter = value; }
        }

        public string ProjektBezeichnung
        {
            get { return _snapProject?.Name; }
            set { _snapProject.Name = value; }
        }

        public IEnumerable<RastElementImageItemViewModel> RastElementImageItems
        {
            get { return _rastElementImageItems; }
        }

        public SnapProject SnapProject
        {
            get { return _snapProject; }
            set { SetField(ref _snapProject, value); }
        }

        /// <summary>
        /// Fills both data items of the current spring element's material pairing, so a spring
        /// element must be selected first. Example: MetallKunststoff gives item 1 "[plastic]" and
        /// item 2 "[metal]" in the resource language, KunststoffKunststoff gives item 2 "[plastic
        /// (2)]", and any other value reuses the plastic label.
        /// </summary>
        public ETypeOfWerkstoffKombination TypeOfWstKombination
        {
            set
            {
                var str_Kunststoff = Resources.Kunststoff;
                _snapProject.FederElement.WerkstoffKombination.UpdateDataItem1AsKunststoff($"[{str_Kunststoff}]");

                var str_Data2 = str_Kunststoff;
                if (value == ETypeOfWerkstoffKombination.KunststoffMetall)
                {
                    str_Data2 = Resources.Metall;
                }
                else if (value == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe)
                {
                    str_Data2 = $"{Resources.Kunststoff} (2)";
                }

                _snapProject.FederElement.WerkstoffKombination.UpdateDataItem2(value, $"[{str_Data2}]");

                // For a closed cylinder the inner part always gets the plastic of item 1. With the
                // single-plastic pairing, Werkstoff2 and the outer part get that same plastic and
                // the setter returns early. Otherwise the outer part gets Werkstoff2.
                if (_snapProject.FederElement is Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)
                {
                    var casted = _snapProject.FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen;
                    // Innenteil 

                    casted.InnenTeil.Werkstoff = _snapProject.FederElement.WerkstoffKombination.Werkstoff1AsKunststoff;

                    // Aussenteil
                    if (value == ETypeOfWerkstoffKombination.GleicheKunststoffe)
                    {
                        _snapProject.FederElement.WerkstoffKombination.Werkstoff2 = _snapProject.FederElement.WerkstoffKombination.Werkstoff1AsKunststoff;
                        casted.AussenTeil.Werkstoff = casted.InnenTeil.Werkstoff;
                        return;
                    }

                    casted.AussenTeil.Werkstoff = _snapProject.FederElement.WerkstoffKombination.Werkstoff2;
                }
            }
        }

        public bool IsOneRastElementSelected()
        {
            return _rastElementImageItems.Any(m => m.IsSelected);
        }

        public bool IsOneUseableFederElementSelected()
        {
            // A selected item that is still flagged InArbeit does not count.
            return _federElementImageItems.Any(m => m.IsSelected && m.InArbeit == false);
        }

        public bool IsTypeOfWerkstoffKombinationSelected()
        {
            return _snapProject?.FederElement?.GetTypeOfWerkstoffKombination() != null;

        }

        private void UpdateRastElementItems(ETypeOfFederElement? typeOfFederElement)
        {
            // Clearing first means a null type, or a type without latch items, leaves an empty
            // list instead of old entries.
            _rastElementImageItems.Clear();

            if (typeOfFederElement == null)
            {
                return;
            }

            var rastElementItems = SnapUiHelper.Instance.GetRastelementImageItems(typeOfFederElement);

            if (rastElementItems == null)
            {
                return;
            }

            foreach (var rastElement in rastElementItems)
            {
                var clonedItem = rastElement.Clone();

                clonedItem.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "IsSelected")
                    {
                        if (clonedItem.IsSelected)
                        {
                            SnapProject.UpdateRastElement(clonedItem.TypeOfRastelement);
                        }
                    }

                };

                _rastElementImageItems.Add(clonedItem);
            }
        }

    }
}
