/*
 * Sends any object with an IOutOfBoundsHandleable component that enters this trigger to its
 * out-of-bounds handling.
 */
using Tools;
using UnityEngine;

namespace Bunnies
{
    public class OutOfBoundsZoneController : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.TryGetComponent<IOutOfBoundsHandleable>(out var outOfBoundsHandleable))
            {
                outOfBoundsHandleable.HandleOutOfBoundsBreaking();
            }
        }
    }
}
