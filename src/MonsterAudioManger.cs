using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster sounds (the name is spelled this way by every caller). Clips come from Resources
/// "Audio/{name}" and play on pooled AudioSources of a GameObject kept across scene loads,
/// reusing one that has finished. No sounds while PlayerData.playSound is off.
/// </summary>
public class MonsterAudioManger : Singleton<MonsterAudioManger>
{
    private GameObject m_Root;
    private List<AudioSource> m_lstSound = new List<AudioSource>();

    /// <summary>
    /// third is passed as true by every caller; nothing depends on it. Monster sounds never loop.
    /// </summary>
    public void PlayAudio(string clipName, bool third)
    {
        if (!DataCenter.Instance.Get_PlayerData().playSound)
        {
            return;
        }

        AudioClip clip = Resources.Load<AudioClip>("Audio/" + clipName);
        if (clip == null)
        {
            Debug.LogError("MonsterAudioManger: can't find clip " + clipName);
            return;
        }

        AudioSource source = GetFreeSource();
        source.clip = clip;
        source.loop = false;
        source.Play();
    }

    public void ClearAllAudio()
    {
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (m_lstSound[i] != null)
            {
                m_lstSound[i].Stop();
            }
        }
    }

    private AudioSource GetFreeSource()
    {
        if (m_Root == null)
        {
            m_Root = new GameObject("MonsterAudioManger");
            Object.DontDestroyOnLoad(m_Root);
            m_lstSound.Clear();
        }
        m_lstSound.RemoveAll(s => s == null);
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (!m_lstSound[i].isPlaying)
            {
                return m_lstSound[i];
            }
        }
        AudioSource source = m_Root.AddComponent<AudioSource>();
        m_lstSound.Add(source);
        return source;
    }
}
