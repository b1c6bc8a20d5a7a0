// Stand-in for DOTween (DG.Tweening), which is not to be had here: the UpdateType by which the
// joint items choose their step, and DOVirtual.DelayedCall on the host loop's clock.
using UnityEngine;

namespace DG.Tweening
{
    public enum UpdateType { Normal, Fixed }

    public delegate void TweenCallback();

    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds, even when the object that asked has been disabled.</summary>
        public static void DelayedCall(float delay, TweenCallback callback)
        {
            PlayerLoop.Schedule(delay, () => callback());
        }
    }
}
