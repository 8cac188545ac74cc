/*
 * Prism publish-subscribe event types that announce a saved project, edited own-polymer data, a
 * chosen material and a changed help context; ETypeOfKontext tells whether a material choice is
 * for Rad or for Ritzel.
 */
using System;
using System.Collections.Generic;

namespace VelvaTra.Gear.Ui.PrismEvents
{
  public enum ETypeOfKontext
  {
    Rad,
    Ritzel,
  }

  public class ProjectSavedEvent : Prism.Events.PubSubEvent<Object>
  { }

  public class OwnPolymerDataEditedEvent : Prism.Events.PubSubEvent<string>
  { }

  public class WerkstoffSelectedEvent : Prism.Events.PubSubEvent<KeyValuePair<ETypeOfKontext, VelvaTra.Gear.Ui.ItemViewModels.WerkstoffItemViewModel>>
  { }

  public class HelpContextChanged : Prism.Events.PubSubEvent<int>
  { }
}
