/*
 * Tells an audio call whether a clip is background music or a sound; WinPanel passes BgMusic to
 * PlayAudio.
 */
using UnityEngine;

public enum AudioType
{
    BgMusic,
    Sound,
}
