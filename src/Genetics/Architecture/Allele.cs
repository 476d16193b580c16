using UnityEngine;

namespace Genetics.Architecture
{
    /// <summary>
    /// Base of every allele asset. Each kind adds the value it carries; the gene holding two of
    /// them decides how they combine.
    /// </summary>
    public abstract class Allele : ScriptableObject
    { }
}
