/*
 * Event-system callback that Slot raises up its hierarchy after a drop.
 */
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public interface IHasChanged : IEventSystemHandler
    {
        void HasChanged();
    }
}
