// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: the hidden object that
// advances the live tweens each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// Kept across scene loads; its Update moves every live tween by the scaled delta time.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
