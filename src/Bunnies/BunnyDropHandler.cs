/*
 * Base for drop targets: subclasses report availability, accept a dropped bunny with a success
 * result and supply a default drop, while drag-over notifications are forwarded to events.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bunnies
{
    public abstract class BunnyDropHandler : MonoBehaviour
    {
        public event Action OnMouseDragOverStart = delegate {  };
        public event Action OnMouseDragOverEnd = delegate {  };

        public void NotifyMouseDragOverStart() { OnMouseDragOverStart(); }
        public void NotifyMouseDragOverEnd() { OnMouseDragOverEnd(); }

        public abstract IBunnyDropDefaulter GetBunnyDropDefaulter();

        public abstract bool HandleDrop(BunnyController bunny);

        public abstract bool IsAvailableForBunnyDrop();
    }
}
