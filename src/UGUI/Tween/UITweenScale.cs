using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Scales the local scale from "from" to "to".
    /// </summary>
    public class UITweenScale : UITweenerBase
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor)
        {
            transform.localScale = from + (to - from) * factor;
        }
    }
}
