/*
 * Pools particle effect instances. PlayEffect reuses a cached instance of the same effect whose
 * remaining play time has run out; otherwise it loads the prefab from Prefabs/Effects,
 * instantiates it and caches it under a new name. particleTimeDic holds each instance's remaining
 * seconds, which DataUpdate counts down, so reuse depends on DataUpdate being called regularly.
 */
using UnityEngine;
using System.Collections.Generic;

//特效管理器
public class EffectManager : SingletonNoMono<EffectManager>
{
    /// <summary>
    /// Keys are effectId plus a running counter; PlayEffect matches a key that is effectId followed
    /// by digits only.
    /// </summary>
    public Dictionary<string, Transform> particleDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Remaining play time for each key in particleDic; an instance can be reused once its value is
    /// ≤ 0.
    /// </summary>
    public Dictionary<string, float> particleTimeDic = new Dictionary<string, float>();

    //这个代表实例化出来的特效的总数
    private int particleCount = 0;

    /// <summary>
    /// pos becomes the local position after parenting to target, and scale is reset to one on both
    /// reuse and creation.
    /// </summary>
    public Transform PlayEffect(Transform target, string effectId, bool isLoop = false, bool isAsChild = false, Vector3 pos = new Vector3(), int playType = 0)
    {
        string subName = string.Empty;

        foreach (KeyValuePair<string, Transform> item in particleDic)
        {
            // The prefix length is capped at the key length so Substring stays in range. For
            // example, effectId "Hit" and key "Hit7" give prefix "Hit" and suffix "7".
            subName = item.Key.Substring(0, System.Math.Min(effectId.Length, item.Key.Length));
            int counter;
            if (subName == effectId && int.TryParse(item.Key.Substring(subName.Length), out counter))
            {
               //这特效播放完毕了
                if (particleTimeDic[item.Key] <= 0)
                {
                    item.Value.SetParent(target, isAsChild);
                    item.Value.localPosition = pos;
                    item.Value.localScale = Vector3.one;
                    PlayEffectOrNot(item.Value, true, playType); 

                    return item.Value;
                }
            }
        }

        //如果没有找到，就自己重建一个
        GameObject obj = Resources.Load<GameObject>(string.Format("Prefabs/Effects/{0}", effectId));

        if (obj == null)
        {
            Debug.LogError("No Effect Resources "+effectId);
        }
        obj = Object.Instantiate(obj, Vector3.zero, Quaternion.identity);

        Transform newTarget = obj.transform;
        newTarget.SetParent(target, isAsChild);
        newTarget.localPosition = pos;
        newTarget.localScale = Vector3.one;
        // The counter is shared by all effects, so names run like "Hit0", "Smoke1", "Hit2".
        newTarget.name = string.Format("{0}{1}", effectId, particleCount);
        particleCount++;

        //存储新创建的特效
        particleDic.Add(newTarget.name, newTarget);
        particleTimeDic.Add(newTarget.name, ParticleUtil.GetPSPlayTime(newTarget));

        return newTarget;
    }

    /// <summary>
    /// playType 1 restarts the effect by toggling its GameObject; other values call Play or Stop on
    /// every child ParticleSystem. Both play paths reset the countdown from
    /// ParticleUtil.GetPSPlayTime.
    /// </summary>
    void PlayEffectOrNot(Transform paticleTrans, bool isPlay, int playType)
    {
        //重新激活游戏物体，撞击爆炸特效没法激活，通过激活游戏物体来激活每一个粒子发射器
        if (playType == 1)
        {
            paticleTrans.gameObject.SetActive(false);
            paticleTrans.gameObject.SetActive(true);

            if (particleTimeDic.ContainsKey(paticleTrans.name))
            {
                particleTimeDic[paticleTrans.name] = ParticleUtil.GetPSPlayTime(paticleTrans);
            }
        }
        else
        {
            ParticleSystem[] parSystems = paticleTrans.GetComponentsInChildren<ParticleSystem>();
            int length = parSystems.Length;
            for (int i = 0; i < length; i++)
            {
                if (isPlay)
                {
                    parSystems[i].Play();

                    //实时更新其时间
                    if (particleTimeDic.ContainsKey(paticleTrans.name))
                    {
                        particleTimeDic[paticleTrans.name] = ParticleUtil.GetPSPlayTime(paticleTrans);
                    }
                }
                else
                {
                    parSystems[i].Stop();
                }
            }
        }
    }

    /// <summary>
    /// 把播放完毕的粒子进行的时间刷新
    /// </summary>
    /// <param name="deltaTime"></param>
    public void DataUpdate(float deltaTime)
    {
        if (particleTimeDic.Count > 0)
        {
            float time;
            // The keys are copied first because the loop writes values back into the dictionary.
            List<string> nameList = new List<string>(particleTimeDic.Keys);

            foreach (string item in nameList)
            {
                // Only positive times are reduced, so a finished time stops just below zero; for
                // example, 0.01 - 0.016 gives -0.006.
                if (particleTimeDic[item]>0)
                {
                    time = particleTimeDic[item];
                    time -= deltaTime;
                    particleTimeDic[item] = time;
                }
            }
        }
    }

    /// <summary>
    /// Stopping leaves the countdown unchanged, so the instance is not reused before its time runs
    /// out.
    /// </summary>
    public void StopEffect(string name)
    {
        if (particleDic.ContainsKey(name))
        {
            PlayEffectOrNot(particleDic[name], false, 0);
        }
    }

    /// <summary>
    /// Takes a full instance name such as "Hit7", not an effect id.
    /// </summary>
    public void ClearEffect(string effectName)
    {
        //删除做过缓存的特效
        if (particleDic.ContainsKey(effectName))
        {
            Object.Destroy(particleDic[effectName].gameObject);
            particleDic.Remove(effectName);
        }
        if (particleTimeDic.ContainsKey(effectName))
        {
            particleTimeDic.Remove(effectName);
        }
    }


    public void ClearAllEffect()
    {
        if (particleDic.Count > 0)
        {
            foreach (KeyValuePair<string, Transform> item in particleDic)
            {
                // Destroyed Unity objects compare equal to null and are skipped here.
                if (particleDic[item.Key] != null)
                {
                    Object.Destroy(particleDic[item.Key].gameObject);
                }
            }
        }

        particleDic.Clear();
        particleTimeDic.Clear();
    }
}
