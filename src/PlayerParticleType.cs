/*
 * Names 24 player particle effects, numbered implicitly from 0 in declaration order. Inserting a
 * member shifts every later value.
 */
using UnityEngine;

public enum PlayerParticleType
{
    GetCoin,
    GetProp,
    GetScore,
    ProtectShield,
    Magnet,
    Roll,
    SpeedUp,
    Invincible,
    PhysicalPower,
    FullPower,
    XieTui,
    Fly,
    XuZhiYiSkill,
    ZhangXiaoJiaoSkill,
    LanFeiSkill,
    AiMaSkill,
    XiaoBaiSkill,
    DuoDuoSkill,
    DuXiaoLaSkill,
    DeadSkill,
    TakePhoto,
    GetBottle,
    XunYun,
    JLKJParticle
}
