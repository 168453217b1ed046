/*
 * Declares three achievement enums. AchievementType numbers each tracked goal from 1 to 17.
 * AchievementCheckType and AchievementNames both run 1 to 6 in the same order, so their members
 * line up by integer value.
 */
using UnityEngine;
public enum AchievementType
{
    Meiri_SingleboardScore = 1,  //单次计分
    Meiri_TotalScore = 2,//累计获得xx分 
    Meiri_SingleboardGetCoin = 3,  //单次捡取金币
    Meiri_TotalGetCoin = 4,//累计获得xx金币
    Meiri_SingleboardDistabce = 5, //单次不死
    Meiri_TotalDistance = 6,  //累计跑动xx米"
    Meiri_TotalPushChomper = 7, //攻击NPC
    Meiri_TotalFlyoverthewalls = 8,//翻墙
    Meiri_TotalUsePropCount = 9,//道具
    Meiri_FinishLevelCount = 10,//完成关卡数

    /// <summary>
    /// Values 11 to 15 start a second group after the Meiri_ members 1 to 10.
    /// </summary>
    Total_ScoreChallenge = 11,//单次计分
    Total_GetCoin = 12,//单次捡取金币
    Total_RunDistabce = 13,//总不死
    Total_LevelChallenge = 14,//总关卡

    Total_PushChomper = 15,  //攻击NPC

    MeiRi_FinishAllAchievement = 16,//完成所有每日任务
    Total_FinishAllAchievement = 17,//完成所有成就任务


}

public enum AchievementCheckType
{
    Meiri = 1,
    TotalXinShou = 2,
    TotalJinJie = 3,
    TotalGaoShou = 4,
    TotalTiaoZhan = 5,
    TotalDaRen = 6
}

public enum AchievementNames
{
    每日任务 = 1,
    新手任务 = 2,
    进阶任务 = 3,
    高手任务 = 4,
    挑战任务 = 5,
    达人任务 = 6

} 
