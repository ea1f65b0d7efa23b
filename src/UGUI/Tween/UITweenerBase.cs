using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Tween that runs forward while enabled: after delay seconds it moves its factor from 0 to 1
    /// over duration seconds (unscaled time, so it also runs while the game is paused), applies it
    /// each frame, then disables itself and calls the finished callbacks.
    /// </summary>
    public class UITweenerBase : MonoBehaviour
    {
        public float delay = 0f;
        public float duration = 1f;

        private float mFactor;
        private float mDelayLeft;
        private bool mStarted;
        private readonly List<Action<UITweenerBase>> mOnFinished = new List<Action<UITweenerBase>>();

        /// <summary>
        /// Adds a callback run each time the tween reaches its end.
        /// </summary>
        public void AddOnFinished(Action<UITweenerBase> callback)
        {
            if (callback != null && !mOnFinished.Contains(callback))
            {
                mOnFinished.Add(callback);
            }
        }

        /// <summary>
        /// Puts the tween back at its start value; the delay counts again on the next run.
        /// </summary>
        public void ResetToBeginning()
        {
            mStarted = false;
            mFactor = 0f;
            OnUpdate(mFactor);
        }

        /// <summary>
        /// Runs the tween towards its end value from where it is now.
        /// </summary>
        public void PlayForward()
        {
            enabled = true;
        }

        void Update()
        {
            float delta = Time.unscaledDeltaTime;
            if (!mStarted)
            {
                mStarted = true;
                mDelayLeft = delay;
            }
            if (mDelayLeft > 0f)
            {
                mDelayLeft -= delta;
                if (mDelayLeft > 0f)
                {
                    return;
                }
                // The part of this frame left after the delay already counts for the tween.
                delta = -mDelayLeft;
                mDelayLeft = 0f;
            }

            mFactor = duration > 0f ? mFactor + delta / duration : 1f;
            bool finished = mFactor >= 1f;
            if (finished)
            {
                mFactor = 1f;
            }
            OnUpdate(mFactor);

            if (finished)
            {
                // Disabled first, so a callback may start the tween again.
                enabled = false;
                mStarted = false;
                foreach (Action<UITweenerBase> callback in mOnFinished.ToArray())
                {
                    callback(this);
                }
            }
        }

        /// <summary>
        /// Applies the tween at factor (0 = start, 1 = end).
        /// </summary>
        protected virtual void OnUpdate(float factor)
        {
        }
    }
}
