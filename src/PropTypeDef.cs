/*
 * Prop type ids compared with PropData.type; PropAssimilate counts any non-coin type as fruit.
 */
using UnityEngine;

public class PropTypeDef{
    public static readonly int PROP_COIN = 0;
    public static readonly int PROP_FRUIT = 1;
}
