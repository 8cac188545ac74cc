/*
 * Prism event whose payload is typed only as object.
 */
using System;

namespace Telvibex.VelvaTra.Prism
{
    /// <summary>
    /// Any type can be published; subscribers must cast it.
    /// </summary>
    public class NewIntermittZyklusCreated:global::Prism.Events.PubSubEvent<Object>
    {

    }
}
