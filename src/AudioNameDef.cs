/*
 * String keys for sound clips, passed by name to AudioManager.PlayAudio. Scenes take their
 * background track either from here or from level data.
 */
using UnityEngine;

public   class AudioNameDef
{
    public static readonly string ATTACK = "attack";
    public static readonly string ATTACK2 = "attack2";
    public static readonly string ATTACK3 = "attack3";
    public static readonly string ATTACK4 = "attack4";
    public static readonly string HURT = "hurt";
    public static readonly string HURT2 = "hurt2";
    public static readonly string WIN = "win";
    public static readonly string WINUI = "winUI";
    public static readonly string LOSEUI = "loseUI";
    public static readonly string WARNING = "warning";
    public static readonly string SKILL = "skill";
    public static readonly string PROP = "prop";
    public static readonly string REBORN = "reborn";
    public static readonly string LEVELUP = "levelup";
    public static readonly string DEATH = "death";
    public static readonly string FIGHT_GIFT = "fightgift";
    public static readonly string GET = "get";
    /// <summary>
    /// MainScene.Setup plays this key as looping AudioType.BgMusic. GameScene takes its track from
    /// the level config's bmg field instead.
    /// </summary>
    public static readonly string BACKGROUND = "background";
    public static readonly string BACKGROUND_2 = "background2";
    public static readonly string BACKGROUND_3 = "background3";
    public static readonly string BACKGROUND_5 = "background5";
    public static readonly string BUTTON_AUDIO = "button";
}
