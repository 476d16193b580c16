// Stand-in for the outside package DOTween (DG.Tweening), a plain stand-in: the shortcut tweens the game's
// scripts start on transforms and cameras; each stops when its target is destroyed.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            WithTarget(DOTween.To(() => target.position.y, y =>
            {
                Vector3 position = target.position;
                target.position = new Vector3(position.x, y, position.z);
            }, endValue, duration), target);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            WithTarget(DOTween.To(() => target.localPosition.y, y =>
            {
                Vector3 position = target.localPosition;
                target.localPosition = new Vector3(position.x, y, position.z);
            }, endValue, duration), target);

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            WithTarget(DOTween.To(() => target.orthographicSize, size => target.orthographicSize = size, endValue, duration), target);

        private static Tweener WithTarget(Tweener tweener, Object target)
        {
            tweener.target = target;
            return tweener;
        }
    }
}
