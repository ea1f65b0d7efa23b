/*
 * Helpers for particle effects. One estimates how long all particle systems under a transform
 * play, and one attaches a behaviour that keeps them animating while Time.timeScale is near zero.
 */
using UnityEngine;

/// <summary>
/// 粒子系统工具类
/// </summary>
public class ParticleUtil
{
    /// <summary>
	/// 获取对象下所有粒子系统的最大播放时间
	/// 每个sys的playTime = startDelay + max(duration, startLifeTime);
	/// 所有粒子系统的最大播放时间为所有粒子系统中最大的playTime
	/// </summary>
	/// <param name="transform">Transform.</param>
	/// <returns>The PS play time.</returns>
	public static float GetPSPlayTime(Transform transform)
	{
		var pss = transform.GetComponentsInChildren<ParticleSystem>();
		float time = 0;
		foreach (var item in pss) {
			if (item is ParticleSystem) {
				var ps = item as ParticleSystem;
				if (ps.emission.enabled) {
					float psTime = 0;
					if (ps.loop) {
						// -1 never beats time, which starts at 0, so looping systems are left out
						// and an all-looping effect reports 0.
						psTime = -1;
					}
					else {
						// Example: startDelay 0.5, duration 2 and startLifetime 1.5 give 0.5 + 2 =
						// 2.5 seconds.
						psTime = ps.startDelay + Mathf.Max (ps.duration, ps.startLifetime);
					}
					if (psTime > time) {
						time = psTime;
					}
				}
			}
		}
		return time;
	}

	/// <summary>
	/// 不受Time.TimeScale影响的效果
	/// </summary>
	/// <param name="transform">Transform.</param>
	public static void UnscaledTime(Transform transform)
	{
		var unscaledBehavior = transform.GetComponent<UnscaledTimeBehavior>();
		if (unscaledBehavior == null) {
			transform.gameObject.AddComponent<UnscaledTimeBehavior>();
		}
	}

	class UnscaledTimeBehavior : MonoBehaviour {
		private ParticleSystem[] mParticleSys;

		private void Awake() {
			// Only systems present at Awake are driven; systems added later are not.
			mParticleSys = transform.GetComponentsInChildren<ParticleSystem>();
		}

		private void Update() {
			if (Time.timeScale < 0.01f && mParticleSys != null) {
				for (int i = 0; i < mParticleSys.Length; ++i) {
					// Advances each system by real elapsed time without restarting; children are
					// excluded because the array already lists them.
					mParticleSys[i].Simulate(Time.unscaledDeltaTime, false, false);
				}
			}
		}
	}
}
