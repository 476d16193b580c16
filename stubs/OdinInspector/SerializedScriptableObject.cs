// Stand-in for the outside package Odin Inspector (Sirenix.OdinInspector), a plain stand-in: a scriptable
// object whose fields Odin would serialize (interfaces, dictionaries); here assets are built in code, so it
// is a plain ScriptableObject.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}
