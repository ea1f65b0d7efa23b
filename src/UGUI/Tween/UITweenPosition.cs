using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Moves the local position from "from" to "to".
    /// </summary>
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localPosition = from + (to - from) * factor;
        }
    }
}
