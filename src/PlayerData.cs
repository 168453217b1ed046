/*
 * Keeps the player's progress in PlayerPrefs under fixed string keys: item counts, model states,
 * level stars, skill levels, dates and the daily and overall achievement lists. Single values fall
 * back to a default chosen by each reader when the key is missing. Lists are split on commas when
 * read and joined with the invariant culture when written. The two Add...AlreadyGet methods append
 * a claimed id, set the matching all-finish state once every id of the list is claimed, and then
 * raise AchievementCheckManage.AchievementChange with the claimed count. The pay-version queries
 * read PlatformSetting.Instance rather than PlayerPrefs.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The saved profile. Every value lives in PlayerPrefs; arrays are comma lists and an absent list
/// reads as null.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    /// <summary>
    /// Item counts are stored under "Item" plus the member name, for example ItemJewel, so renaming
    /// a member loses its saved count.
    /// </summary>
    public enum ItemType
    {
        Coin,
        Jewel,
        Strength,
        Score,
        Magnet,
        ProtectShield,
        FullPower,
        CrazyRun,
        Apple,
        Pear,
        Banana,
        Grape,
        Ginseng
    }

    /// <summary>
    /// Skill levels are stored under "SkillLevel" plus the model kind plus the member name, for
    /// example SkillLevel3OwnSkill for a kind 3 model.
    /// </summary>
    public enum SkillItemType
    {
        Magnet,
        Invincible,
        GoldenBottle,
        RedBottle,
        OwnSkill
    }

    /// <summary>
    /// Skill names of model kinds 1 to 7, in the order of PlayerParticleType.
    /// </summary>
    private static readonly string[] skillNames = { "XuZhiYi", "ZhangXiaoJiao", "LanFei", "AiMa", "XiaoBai", "DuoDuo", "DuXiaoLa" };

    #region Items, models, levels

    public int GetItemNum(ItemType type)
    {
        return GetInt("Item" + type, 0);
    }

    public void AddItemNum(ItemType type, int num)
    {
        // The method reads the current count and writes back the sum, so ReduceItemNum works by
        // passing the negated amount.
        PlayerPrefs.SetInt("Item" + type, GetItemNum(type) + num);
    }

    public void ReduceItemNum(ItemType type, int num)
    {
        AddItemNum(type, -num);
    }

    /// <summary>
    /// The state id of the selected kind (kind 1 unless "SelectedModelKind" is stored). A kind's
    /// state id is kind * 100 + level; level 0 means locked. Kind 1 starts at 101, the others at k00.
    /// </summary>
    public int GetSelectedModel()
    {
        // With SelectedModelKind 3 stored and no ModelState3, the result is 300, which is kind 3
        // locked. With nothing stored, the result is 101, which is kind 1 at level 1.
        int kind = GetInt("SelectedModelKind", 1);
        return GetInt("ModelState" + kind, kind == 1 ? 101 : kind * 100);
    }

    public void UpdateModelState(int id)
    {
        // Each kind has one state key, so storing 204 replaces whatever level of kind 2 was stored
        // before.
        PlayerPrefs.SetInt("ModelState" + IDTool.GetModleKind(id), id);
    }

    public int GetSelectedLevel()
    {
        return GetInt("SelectedLevel", 1);
    }

    public int GetCurrentChallengeLevel()
    {
        return GetInt("CurrentChallengeLevel", 0);
    }

    public void SetCurrentChallengeLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentChallengeLevel", level);
    }

    /// <summary>
    /// SetLevelStarState does not touch LevelStarCount; that total is written only through
    /// SetLevelStarCount.
    /// </summary>
    public int GetLevelStarState(int level)
    {
        return GetInt("LevelStar" + level, 0);
    }

    public void SetLevelStarState(int level, int starCount)
    {
        PlayerPrefs.SetInt("LevelStar" + level, starCount);
    }

    public int GetLevelStarCount()
    {
        return GetInt("LevelStarCount", 0);
    }

    public void SetLevelStarCount(int count)
    {
        PlayerPrefs.SetInt("LevelStarCount", count);
    }

    public bool GetIsUnlockWuJinState()
    {
        // Booleans are stored as 1 or 0. Any other value, or a missing key, reads as false.
        return GetInt("IsUnlockWuJin", 0) == 1;
    }

    public void SetIsUnlockWuJinState(bool state)
    {
        PlayerPrefs.SetInt("IsUnlockWuJin", state ? 1 : 0);
    }

    public bool CheckInRewardGiftGetedLevel(int level)
    {
        // A missing list reads as null, and Contains treats null as containing nothing.
        return Contains(GetInts("RewardGiftGetedLevels"), level);
    }

    public void SetRewardGiftGetedLevel(int level)
    {
        // Append skips a level that is already listed, so claiming the same level twice stores it
        // once.
        SetArray("RewardGiftGetedLevels", Append(GetInts("RewardGiftGetedLevels"), level));
    }

    public bool GetNewPlayerState()
    {
        return GetInt("NewPlayerState", 0) == 1;
    }

    public int GetWuJinHighestScroe()
    {
        return GetInt("WuJinHighestScore", 0);
    }

    #endregion

    #region Skills, dates, pay version

    public bool GetRoleRelaySkillState()
    {
        return GetInt("RoleRelaySkillState", 0) == 1;
    }

    /// <summary>
    /// Model id of the relay role; the selected model unless "RoleRelayModelId" is stored.
    /// </summary>
    public int GetRoleRelayModelId()
    {
        // The default is evaluated on every call, so without a stored relay id the result follows
        // whichever model is selected at that moment.
        return GetInt("RoleRelayModelId", GetSelectedModel());
    }

    public string GetPlayerSkillNameByModelId(int modelId)
    {
        // Kind 1 maps to index 0. A kind outside 1 to 7 throws IndexOutOfRangeException.
        return skillNames[IDTool.GetModleKind(modelId) - 1];
    }

    public int GetPlayerSkillLevel(int modelId, SkillItemType type)
    {
        // Reads 0 when the level was never set, which PlayerSkillData treats as the asleep level.
        return GetInt("SkillLevel" + IDTool.GetModleKind(modelId) + type, 0);
    }

    public void SetPlayerSkillLevel(int modelId, SkillItemType type, int level)
    {
        PlayerPrefs.SetInt("SkillLevel" + IDTool.GetModleKind(modelId) + type, level);
    }

    public string GetLastActivityNoticeDate()
    {
        return GetString("LastActivityNoticeDate");
    }

    public void SetLastActivityNoticeDate(string date)
    {
        PlayerPrefs.SetString("LastActivityNoticeDate", date);
    }

    /// <summary>
    /// Date of the last roll of the daily achievements, null when never rolled.
    /// </summary>
    public string GetMeiRiRollDate()
    {
        return GetString("MeiRiRollDate");
    }

    public void SetMeiRiRollDate(string date)
    {
        PlayerPrefs.SetString("MeiRiRollDate", date);
    }

    public bool GetPayVersionEnable()
    {
        // Reads the scene's PlatformSetting component, which UIController instantiates on its
        // first Start.
        return PlatformSetting.Instance.PayVersionEnable;
    }

    public bool IsLiBaoType()
    {
        PayVersionItemType type = PlatformSetting.Instance.PayVersionType;
        // Both gift-pack variants count as the gift-pack type.
        return type == PayVersionItemType.LiBaoBai || type == PayVersionItemType.LiBaoHei;
    }

    public bool IsChangWanType()
    {
        return PlatformSetting.Instance.PayVersionType == PayVersionItemType.ChangWan;
    }

    #endregion

    #region Daily achievements

    public int[] GetMeiRiAchievementIds()
    {
        return GetInts("MeiRiAchievementIds");
    }

    public void SetMeiRiAchievementIds(int[] ids)
    {
        SetArray("MeiRiAchievementIds", ids);
    }

    public float GetMeiRiState(int index)
    {
        // Reads 0 when there is no stored list or the index lies past its end.
        return GetAt(GetFloats("MeiRiState"), index);
    }

    public void SetMeiRiState(float[] state)
    {
        SetArray("MeiRiState", state);
    }

    public void SetMeiRiState(int index, float value)
    {
        // Setting index 2 to 5 on a stored "1" gives "1,0,5": SetAt grows the list and fills the
        // gap with zeros.
        SetArray("MeiRiState", SetAt(GetFloats("MeiRiState"), index, value));
    }

    public int[] GetMeiRiAlreadyGet()
    {
        return GetInts("MeiRiAlreadyGet");
    }

    public void SetMeiRiAlreadyGet(int[] ids)
    {
        SetArray("MeiRiAlreadyGet", ids);
    }

    public int[] GetMeiRiAllFinishAwardType()
    {
        return GetInts("MeiRiAllFinishAwardType");
    }

    public void SetMeiRiAllFinishAwardType(int[] rewardIds)
    {
        SetArray("MeiRiAllFinishAwardType", rewardIds);
    }

    public int[] GetMeiRiAllFinishAwardNum()
    {
        return GetInts("MeiRiAllFinishAwardNum");
    }

    public void SetMeiRiAllFinishAwardNum(int[] nums)
    {
        SetArray("MeiRiAllFinishAwardNum", nums);
    }

    public int GetMeiRiAllFinishAwardState()
    {
        return GetInt("MeiRiAllFinishAwardState", 0);
    }

    public void SetMeiRiAllFinishAwardState(int state)
    {
        PlayerPrefs.SetInt("MeiRiAllFinishAwardState", state);
    }

    public int GetMeiRiAllFinishAwardAlreadyGet()
    {
        return GetInt("MeiRiAllFinishAwardAlreadyGet", 0);
    }

    public void SetMeiRiAllFinishAwardAlreadyGet(int state)
    {
        PlayerPrefs.SetInt("MeiRiAllFinishAwardAlreadyGet", state);
    }

    /// <summary>
    /// Records a claimed daily goal. Once every daily id is claimed the all-finish award becomes
    /// available (state 1). Then AchievementChange gets the claimed count.
    /// </summary>
    public void AddMeiRiAlreadyGet(int id)
    {
        // Append leaves the list unchanged for an id that is already claimed, but the event below
        // still fires with the same count.
        int[] got = Append(GetMeiRiAlreadyGet(), id);
        SetMeiRiAlreadyGet(got);
        // ContainsAll is false when no daily ids are stored, so the award cannot become available
        // before a roll exists.
        if (ContainsAll(got, GetMeiRiAchievementIds()))
        {
            SetMeiRiAllFinishAwardState(1);
        }
        RaiseAchievementChange(got.Length);
    }

    #endregion

    #region Overall achievements

    /// <summary>
    /// The current tier, an AchievementCheckType value 2 to 6 (2 until a tier is created).
    /// </summary>
    public int GetCurTotalAchieveType()
    {
        return GetInt("CurTotalAchieveType", 2);
    }

    public void SetCurTotalAchieveType(int type)
    {
        PlayerPrefs.SetInt("CurTotalAchieveType", type);
    }

    public float[] GetCurTotalAchievementState()
    {
        return GetFloats("CurTotalAchievementState");
    }

    public float GetCurTotalAchievementState(int index)
    {
        // Reads the whole list on each call and then picks the entry, with the same 0 fallback as
        // GetAt.
        return GetAt(GetCurTotalAchievementState(), index);
    }

    public void SetCurTotalAchievementState(float[] state)
    {
        SetArray("CurTotalAchievementState", state);
    }

    public void SetCurTotalAchievementState(int index, float value)
    {
        SetArray("CurTotalAchievementState", SetAt(GetCurTotalAchievementState(), index, value));
    }

    public int[] GetTotalAchievementIds()
    {
        return GetInts("TotalAchievementIds");
    }

    public void SetTotalAchievementIds(int[] ids)
    {
        SetArray("TotalAchievementIds", ids);
    }

    public int[] GetTotalAlreadyGet()
    {
        return GetInts("TotalAlreadyGet");
    }

    public void SetTotalAlreadyGet(int[] ids)
    {
        SetArray("TotalAlreadyGet", ids);
    }

    /// <summary>
    /// Every overall id claimed since the first tier was created; tier changes keep it.
    /// </summary>
    public int[] GetTotalAlreadyGetNoRemove()
    {
        return GetInts("TotalAlreadyGetNoRemove");
    }

    public void SetTotalAlreadyGetNoRemove(int[] ids)
    {
        SetArray("TotalAlreadyGetNoRemove", ids);
    }

    public int[] GetTotalAllFinishAwardType()
    {
        return GetInts("TotalAllFinishAwardType");
    }

    public void SetTotalAllFinishAwardType(int[] rewardIds)
    {
        SetArray("TotalAllFinishAwardType", rewardIds);
    }

    public int[] GetTotalAllFinishAwardNum()
    {
        return GetInts("TotalAllFinishAwardNum");
    }

    public void SetTotalAllFinishAwardNum(int[] nums)
    {
        SetArray("TotalAllFinishAwardNum", nums);
    }

    public int GetCurTotalAllFinishState()
    {
        return GetInt("CurTotalAllFinishState", 0);
    }

    public void SetCurTotalAllFinishState(int state)
    {
        PlayerPrefs.SetInt("CurTotalAllFinishState", state);
    }

    public int GetCurTotalAllFinishAwardAlreayGet()
    {
        return GetInt("CurTotalAllFinishAwardAlreayGet", 0);
    }

    public void SetCurTotalAllFinishAwardAlreayGet(int state)
    {
        PlayerPrefs.SetInt("CurTotalAllFinishAwardAlreayGet", state);
    }

    /// <summary>
    /// Records a claimed overall goal, in the tier's list and in the no-remove list. Once every id
    /// of the tier is claimed its all-finish award becomes available (state 1). Then
    /// AchievementChange gets the tier's claimed count.
    /// </summary>
    public void AddTotalAlreadyGet(int id)
    {
        int[] got = Append(GetTotalAlreadyGet(), id);
        SetTotalAlreadyGet(got);
        // The id goes into both lists. Append deduplicates each list on its own, so the no-remove
        // list still gains the id when the tier list already had it.
        SetTotalAlreadyGetNoRemove(Append(GetTotalAlreadyGetNoRemove(), id));
        // Completion is checked only against the current tier's ids.
        if (ContainsAll(got, GetTotalAchievementIds()))
        {
            SetCurTotalAllFinishState(1);
        }
        RaiseAchievementChange(got.Length);
    }

    #endregion

    #region Helpers

    private static void RaiseAchievementChange(int count)
    {
        // The delegate is copied to a local before the null check, so a handler removed between
        // the check and the call cannot cause a null invocation.
        AchievementCheckManage.AchievementChangeHandler handler = AchievementCheckManage.AchievementChange;
        if (handler != null)
        {
            handler(count);
        }
    }

    private static int GetInt(string key, int defaultValue)
    {
        // The HasKey check lets each caller choose its own default, where PlayerPrefs.GetInt alone
        // would return 0.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
    }

    private static string GetString(string key)
    {
        // A missing key returns null rather than an empty string.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
    }

    private static T[] GetArray<T>(string key, Func<string, T> parse)
    {
        string text = GetString(key);
        // Empty or missing text gives null. Otherwise each comma-separated piece is parsed, and a
        // malformed piece throws FormatException.
        return string.IsNullOrEmpty(text) ? null : Array.ConvertAll(text.Split(','), s => parse(s));
    }

    private static int[] GetInts(string key)
    {
        // Parsing with the invariant culture matches how SetArray writes, so a value like 0.5
        // keeps its dot whatever the device locale.
        return GetArray(key, s => int.Parse(s, CultureInfo.InvariantCulture));
    }

    private static float[] GetFloats(string key)
    {
        return GetArray(key, s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// A null array is stored as an empty list, which reads back as null.
    /// </summary>
    private static void SetArray<T>(string key, T[] values) where T : IFormattable
    {
        // Each element is formatted with the invariant culture, so {1.5f, 2f} is stored as
        // "1.5,2".
        PlayerPrefs.SetString(key, values == null ? string.Empty : string.Join(",", Array.ConvertAll(values, v => v.ToString(null, CultureInfo.InvariantCulture))));
    }

    private static float GetAt(float[] values, int index)
    {
        // A negative index passes this check and throws.
        return values != null && index < values.Length ? values[index] : 0;
    }

    private static float[] SetAt(float[] values, int index, float value)
    {
        if (values == null || values.Length <= index)
        {
            // Resizing a null array creates a new array of that size, filled with zeros.
            Array.Resize(ref values, index + 1);
        }
        values[index] = value;
        return values;
    }

    private static bool Contains(int[] values, int value)
    {
        return values != null && Array.IndexOf(values, value) >= 0;
    }

    /// <summary>
    /// The list with the value added at the end, unless it is there already.
    /// </summary>
    private static int[] Append(int[] values, int value)
    {
        if (Contains(values, value))
        {
            return values;
        }
        // A null list starts as empty, so the first append gives a one-element array.
        int[] result = values ?? new int[0];
        Array.Resize(ref result, result.Length + 1);
        result[result.Length - 1] = value;
        return result;
    }

    private static bool ContainsAll(int[] values, int[] ids)
    {
        // Null ids give false. Duplicates in values do not affect the result.
        return ids != null && Array.TrueForAll(ids, id => Contains(values, id));
    }

    #endregion
}
