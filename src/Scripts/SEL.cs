/*
 * Gives class-specific names to sound effect numbers, each one equal to a Const.SE_* value.
 */
using UnityEngine;

// 効果音の番号（ses[]のインデックス、Const.SE_*と同じ並び）
public class SEL
{
    public const int _bosu_ya = Const.SE_ARCHER_1;
    public const int sln = Const.SE_ARCHER_2;
    public const int battle_se_mecha1 = Const.SE_GUNNER;
    public const int battle_se_jujutu = Const.SE_JUJUTU;
    public const int battle_se_mahou2 = Const.SE_MAHOU;
}
