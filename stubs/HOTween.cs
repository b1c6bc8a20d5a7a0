// Stand-in for HOTween (Holoville.HOTween), which is not to be had here: a linear tween of a
// Vector3 property, moved on every frame of the host loop, with looping.
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum LoopType { Restart, Yoyo }

    public enum EaseType { Linear }

    public class TweenParms
    {
        internal string propertyName;
        internal Vector3 endValue;
        internal bool isRelative;
        internal int loops = 1;
        internal LoopType loopType;

        public TweenParms Prop(string propertyName, object endValue, bool isRelative)
        {
            this.propertyName = propertyName;
            this.endValue = (Vector3)endValue;
            this.isRelative = isRelative;
            return this;
        }

        /// <summary>loops of -1 repeats forever; Yoyo goes there and back.</summary>
        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Linear is the only ease here.</summary>
        public TweenParms Ease(EaseType easeType)
        {
            return this;
        }
    }

    public static class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            PropertyInfo property = target.GetType().GetProperty(parms.propertyName);
            Vector3 start = (Vector3)property.GetValue(target);
            Vector3 change = parms.isRelative ? parms.endValue : parms.endValue - start;
            float elapsed = 0;
            PlayerLoop.everyFrame.Add(() =>
            {
                elapsed += Time.deltaTime;
                int loop = (int)(elapsed / duration);
                float part = elapsed / duration - loop;
                if (parms.loops >= 0 && loop >= parms.loops)
                {
                    loop = parms.loops - 1;
                    part = 1;
                }
                if (parms.loopType == LoopType.Yoyo && loop % 2 == 1)
                {
                    part = 1 - part;
                }
                property.SetValue(target, start + change * part);
            });
        }
    }
}
