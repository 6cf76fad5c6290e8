// Stand-in for DOTween's small types: the Ease and LoopType enums, the TweenCallback delegate and the
// DOGetter/DOSetter delegates of DG.Tweening.Core. Only the values and shapes src/ uses.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InCubic,
        OutCubic,
        InCirc,
        OutCirc,
        OutExpo,
        OutBounce,
        OutQuad,
        OutQuart,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
