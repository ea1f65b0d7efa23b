/*
 * Monster kind codes: 0 marks an ordinary monster, 1 a boss.
 */
using UnityEngine;

public class MonsterTypeDef
{
    public static readonly int MONSTER = 0;
    public static readonly int MONSTER_BOSS = 1;
}
