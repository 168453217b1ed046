// Stand-in for the analytics SDK: writes each event with Debug.Log; nothing is sent.
using UnityEngine;

public static class CollectInfoEvent
{
    public enum EventType
    {
        Level_,
        Player_Upgrade,
        Player_WakeUp,
        Purchase_OneKeyFullLevel,
        Purchase_OneKeyWakeUp,
        Purchase_RewardGift,
        RewardGift_Buy,
        RewardGift_Close,
        Skill_Upgrade,
        UnLock_WuJin,
        Purchase_OneKeySkillFullLevel,
        Purchase_Gift
    }

    public static void SendEvent(EventType type, string[] args)
    {
        Debug.Log("[event] " + type + " " + string.Join(", ", args));
    }

    public static void SendEventWithCount(EventType type, string count, string[] args)
    {
        Debug.Log("[event] " + type + count + " " + string.Join(", ", args));
    }
}
