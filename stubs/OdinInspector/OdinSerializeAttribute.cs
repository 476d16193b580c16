// Stand-in for the outside package Odin Serializer (Sirenix.Serialization), a plain stand-in. The game's
// scripts import this namespace but name none of its types; OdinSerialize is its field marker.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class OdinSerializeAttribute : Attribute
    {
    }
}
