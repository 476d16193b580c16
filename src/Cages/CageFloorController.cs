/*
 * Declares a component with no fields or methods of its own.
 */
using UI;
using UnityEngine;

namespace Cages
{
    public class CageFloorController : MonoBehaviour
    {
        
    }
}
