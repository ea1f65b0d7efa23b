using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music and sound effects. Clips come from Resources "Audio/{name}". One AudioSource plays the
/// background track, which a new BgMusic replaces; sounds play on pooled AudioSources, reusing one
/// that has finished. The sources sit on a GameObject kept across scene loads. The player's
/// settings decide: no music while PlayerData.playMusic is off, no sounds while playSound is off.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private GameObject m_Root;
    private AudioSource m_Background;
    private List<AudioSource> m_lstSound = new List<AudioSource>();

    /// <summary>
    /// third is passed as true by every caller; nothing depends on it.
    /// </summary>
    public void PlayAudio(string clipName, bool loop, bool third, AudioType type)
    {
        PlayerData playerData = DataCenter.Instance.Get_PlayerData();
        if ((type == AudioType.BgMusic && !playerData.playMusic) || (type == AudioType.Sound && !playerData.playSound))
        {
            return;
        }

        AudioClip clip = Resources.Load<AudioClip>("Audio/" + clipName);
        if (clip == null)
        {
            Debug.LogError("AudioManager: can't find clip " + clipName);
            return;
        }

        AudioSource source;
        if (type == AudioType.BgMusic)
        {
            if (m_Background == null)
            {
                m_Background = GetRoot().AddComponent<AudioSource>();
            }
            source = m_Background;
            source.Stop();
        }
        else
        {
            source = GetFreeSoundSource();
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void StopBackground()
    {
        if (m_Background != null)
        {
            m_Background.Stop();
        }
    }

    /// <summary>
    /// Stops the background track and every sound.
    /// </summary>
    public void ClearAllAudio()
    {
        StopBackground();
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (m_lstSound[i] != null)
            {
                m_lstSound[i].Stop();
            }
        }
    }

    private AudioSource GetFreeSoundSource()
    {
        m_lstSound.RemoveAll(s => s == null);
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (!m_lstSound[i].isPlaying)
            {
                return m_lstSound[i];
            }
        }
        AudioSource source = GetRoot().AddComponent<AudioSource>();
        m_lstSound.Add(source);
        return source;
    }

    private GameObject GetRoot()
    {
        if (m_Root == null)
        {
            m_Root = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(m_Root);
            m_Background = null;
            m_lstSound.Clear();
        }
        return m_Root;
    }
}
