// Stand-in for DOTween's ShortcutExtensions: the Transform tweens src/ starts and Component.DOKill.
// The tween's target is the Transform (or the component DOKill is called on).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => new Vector3(target.localPosition.x, 0f, 0f), v => { Vector3 p = target.localPosition; target.localPosition = new Vector3(v.x, p.y, p.z); },
                new Vector3(endValue, 0f, 0f), duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => new Vector3(0f, target.localPosition.y, 0f), v => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, v.y, p.z); },
                new Vector3(0f, endValue, 0f), duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => new Vector3(0f, 0f, target.localPosition.z), v => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, p.y, v.z); },
                new Vector3(0f, 0f, endValue), duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Kills the tweens whose target is this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            // This stub kills only tweens whose target is this component, while DOTween's DOKill
            // goes through DOTween.Kill and so also kills tweens whose id is the component.
            return DOTween.KillTarget(target, complete);
        }
    }
}
