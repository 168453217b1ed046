/*
 * Tracks achievement progress. Init builds a group-by-step table of target values from
 * AchievementData, caches the player's current daily and total achievement ids from PlayerData,
 * and gathers the ids already claimed. Check takes a type and a value, finds that type's group,
 * and passes each unclaimed step's new value to UpdateMeiriState or UpdateTotalState, which cap it
 * at the target and write it to PlayerData. GetAchieveState reads daily progress back for display.
 * CreatRandomMeiRiAchieve and CreateTotalAchievement write fresh ids and zeroed progress to
 * PlayerData, but Check uses the ids cached by Init, so InitData must run again before Check sees
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;


/// <summary>
/// 成就检测要遵循的细则
/// （1）每日成就只能进行加法否则代码会出错，改动的话请先修改代码
/// （2）传入的值将会根据（AchievementType）type 区分进行加法运算或者值的直接替换
/// </summary>
public class AchievementCheckManage : MonoSingletonBase<AchievementCheckManage>
{

    public delegate void AchievementChangeHandler(int count);//成就改变触发的消息 A message triggered by the achievement change

    public static AchievementChangeHandler AchievementChange;

    const int achiecementGroupMax = 18;//成就组最大值Max Achievement

    const int achiecementGroupStepMax = 7;//成就中的组的最大阶段数Group Achievement in the maximum phase number

   
    /// <summary>
    /// 成就数组
    /// 按成就组和阶段存放目标值，无数据的位置为-1
    /// </summary>
    private int[,] achiecementArray = new int[achiecementGroupMax, achiecementGroupStepMax];

    /// <summary>
    /// 成就检测领据处理不再领取状态HashSet
    /// </summary>
    private HashSet<int> achievementAlreadyDone = new HashSet<int>();

    /// <summary>
    /// 数据表总行数
    /// </summary>
    private int DataCount = 0;

    /// <summary>
    /// 单例对象
    /// </summary>
    private static GameObject AchievementCheckManageObj;

    /// <summary>
    /// 每日成就Ids
    /// </summary>
    private int[] meiriAchieveIds;
    
    /// <summary>
    /// 总成就Ids
    /// </summary>
    private int[] totalAchieveIds;
    /// <summary>
    /// Mono运行
    /// </summary>
    void Start()
    {
        // Keeps this manager's GameObject alive across scene loads, so its table and cached ids
        // survive scene changes.
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {

        //默认存为-1
        for (int i = 0; i < achiecementGroupMax; i++)
        {
            // Every slot starts at -1, which marks a step with no data; Check stops walking a
            // group at the first -1.
            for (int x = 0; x < achiecementGroupStepMax; x++)
            {
                achiecementArray[i, x] = -1;
            }
        }

        // Rows are numbered from 1 to DataCount inclusive, which the loop below relies on.
        DataCount = AchievementData.Instance.GetDataRow();//获得数据中的总行数

        //记录总阶段数
        for (int i = 1; i <= DataCount; i++)//数据从第1行开始
        {
            // Each row writes its target into [group, step]; for example, a row with group 2, step
            // 3 and target 500 sets achiecementArray[2,3] = 500. A group of 18 or more, or a step
            // of 7 or more, throws IndexOutOfRangeException.
            achiecementArray[AchievementData.Instance.GetGroup(i), AchievementData.Instance.GetStep(i)] = AchievementData.Instance.GetTargetNum(i);
        }

        // Rebuilds the set of claimed ids, so Check skips achievements already collected.
        InitPlayerData();//初始化成就中的玩家数据


        //默认成就记录
        meiriAchieveIds = SingletonBase<PlayerData>.Instance.GetMeiRiAchievementIds();
        // Check reads these cached arrays, not PlayerData, so ids stored later reach Check only
        // after Init or InitData runs again.
        totalAchieveIds = SingletonBase<PlayerData>.Instance.GetTotalAchievementIds();
    }

    /// <summary>
    /// 再次初始化
    /// </summary>
    public void InitData()
    {
        // Runs the whole of Init again, refilling the table, the claimed set and the cached id
        // arrays.
        Init();
    }


    #region private Method
    private void InitPlayerData()
    {
        // Cleared first so that a repeated Init does not keep ids from an earlier state.
        achievementAlreadyDone.Clear();
        int[] mrAlreadyGet = SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet();
            // Daily and total claimed ids are merged into one set, and a null list is simply
            // skipped.
            if (mrAlreadyGet != null)
                for (int i = 0; i < mrAlreadyGet.Length; i++)
                {
                    achievementAlreadyDone.Add(mrAlreadyGet[i]);
                }
            // Reads the claimed total ids through GetTotalAlreadyGetNoRemove; in
            // CreateTotalAchievement only the TotalXinShou branch resets that list.
            int[] total = SingletonBase<PlayerData>.Instance.GetTotalAlreadyGetNoRemove();
            if (total != null)
                for (int i = 0; i < total.Length;i++ )
                {
                    achievementAlreadyDone.Add(total[i]);
                }
    }


    //判断是否将直接赋值改为自增计算，默认使用自增计算
    private bool IsAddNum(AchievementType type)
    {
        // Only the three single-board daily types replace the stored value with the new one; every
        // other type adds the new value to it.
        switch (type)
        {
            case AchievementType.Meiri_SingleboardScore:
            case AchievementType.Meiri_SingleboardGetCoin:
            case AchievementType.Meiri_SingleboardDistabce:
                return false;
            default:
                return true;
        }
    }
    #endregion

    #region public Method
    /// <summary>
    /// 成就检测
    /// </summary>
    /// <param name="type">成就类型</param>
    /// <param name="num">绑定的值</param>
    public void Check(AchievementType type,int num)
    {
        // Scans data rows until it finds the first row whose group equals the type's enum value;
        // that row is treated as the group's first step.
        for(int i=1;i<DataCount;i++)
        {
            // Steps are walked from slot 1 until a -1 slot. The id is i + j - 1, so the steps must
            // sit in consecutive rows after row i: with i = 10, step 1 gives id 10 and step 3
            // gives id 12. Ids in the claimed set are skipped.
            if(AchievementData.Instance.GetGroup(i)==(int)type)
            {
                //遍历该类成就
                for(int j=1;j<achiecementGroupStepMax;j++)
                {
                    //如果该阶值为-1，表示该条目中已无数据，跳出
                    if (achiecementArray[(int)type,j] == -1)
                        break;

                    //算出对应的成就ID
                    int achievementID = i + j - 1;

                    //不再领取状态
                    if (achievementAlreadyDone.Contains(achievementID))
                        continue;

                    //未领取地加值
                    int checktype=AchievementData.Instance.GetCheckType(achievementID);
                    float Current=0;
                    // Check type 1 is a daily achievement and types 2 to 6 are total achievements;
                    // any other value leaves progress unchanged.
                    switch(checktype)
                    {
                        case 1:
                            //每日成就
                            if(meiriAchieveIds != null)
                                for(int index=0;index<meiriAchieveIds.Length;index++)
                                {
                                    if(meiriAchieveIds[index]==achievementID)
                                    {
                                        // The position of the id in the cached daily ids is also
                                        // its position in the daily state array. With 40 stored
                                        // and num 15, an adding type writes 55 and a replacing
                                        // type writes 15.
                                        Current = SingletonBase<PlayerData>.Instance.GetMeiRiState(index);
                                        if (IsAddNum(type))
                                        {
                                            Current = Current + num;
                                            //更新每日成就
                                            UpdateMeiriState(achievementID, index, Current);
                                        }
                                        else
                                            UpdateMeiriState(achievementID, index, num);//直接替换数值
                                    }
                                }
			                // An id that is not among today's daily ids is left untouched.
			                break;
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            //成就内存更新
                            for(int index=0;index<totalAchieveIds.Length;index++)
                            {
                                // Total progress always adds num, whatever IsAddNum says, and uses
                                // the same position match between the ids and the state array.
                                if(totalAchieveIds[index]==achievementID)
                                {
                                    //真实数值
                                    Current = SingletonBase<PlayerData>.Instance.GetCurTotalAchievementState(index);
                                    //累加
                                    Current = Current + num;
                                    //下一步检查
                                    UpdateTotalState(achievementID, index, Current);
                                }
                            }
                            break;
                    }
                }
                // Stops after the first matching row, so each call handles the group once.
                break;
            }
        }
    }

    /// <summary>
    /// 最新总成就进度状态
    /// </summary>
    /// <param name="id">成就ID</param>
    /// <param name="index">成就组中的位数</param>
    /// <param name="num">输入值</param>
    public void UpdateTotalState(int id, int index, float num)
    {
        //获取最大值
        float MaxVal = AchievementData.Instance.GetTargetNum(id);
        //获取当前值
        float cnum = SingletonBase<PlayerData>.Instance.GetCurTotalAchievementState(index);
        // Writes only while stored progress is below the target, so a completed entry never
        // changes; num is the new value, not an increment, and it is capped at the target. With
        // target 100 and 90 stored, num 130 stores 100; with 100 stored, nothing is written.
        if(cnum<MaxVal)
        {
            if(num >= MaxVal)
            {//等于最大值
                //进度到达最大值，停止
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(index,MaxVal);
            }else
            {//小于最大值
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(index,num);
            }
        }
        
    }

    /// <summary>
    /// 更新每日成就阶段值
    /// </summary>
    /// <param name="id">成就ID</param>
    /// <param name="index">成就组中的位数</param>
    /// <param name="num">输入值</param>
    public void UpdateMeiriState(int id,int index,float num)
    {
        float MaxVal = AchievementData.Instance.GetTargetNum(id);
        float cnum = SingletonBase<PlayerData>.Instance.GetMeiRiState(index);
        // Applies the same cap to the daily state array; while stored progress is under the
        // target, a replacement value lower than the stored one still overwrites it.
        if(cnum<MaxVal)
        {
            if(num>=MaxVal)
            {
                SingletonBase<PlayerData>.Instance.SetMeiRiState(index, MaxVal);
            }else
            {
                SingletonBase<PlayerData>.Instance.SetMeiRiState(index, num);
            }
        }
    }

    /// <summary>
    /// 判断是否已经获得
    /// 获得当前的成就状态
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="achieveId">成就ID</param>
    /// <param name="AlreadyGet">是否已领取</param>
    /// <returns>当前的成就状态</returns>
    public int GetAchieveState(AchievementCheckType type, int achieveId,out bool AlreadyGet)
    {
        // Cleared at the start, so every path that returns without a match reports the achievement
        // as not claimed.
        AlreadyGet = false;

        switch (type)
        {
            case AchievementCheckType.Meiri:
                //判断是否已经领取
                int[] getachieve = SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet();
                if (getachieve != null)
                    for(int i=0;i<getachieve.Length;i++)
                    {
                        if(getachieve[i]==achieveId)
                        {
                            AlreadyGet = true;
                            break;
                        }
                    }

                int Max = AchievementData.Instance.GetTargetNum(achieveId);//获取成就的最大值

                // A claimed daily achievement always reports its full target as progress.
                if (AlreadyGet)//已经获得
                {
                    return Max;
                }

                int[] ids = SingletonBase<PlayerData>.Instance.GetMeiRiAchievementIds();
                // Finds the id's position in today's daily ids and reads the matching state,
                // truncated to int and capped at the target: with target 5, a state of 7.9 gives 5
                // and 3.6 gives 3.
                for(int i=0;i<ids.Length;i++)
                {
                    if(ids[i]==achieveId)
                    {
                        int temp= (int)SingletonBase<PlayerData>.Instance.GetMeiRiState(i);
                        return temp>=Max ? Max:temp;//返回当前每日成就状态
                    }
                }


                // An id not found among today's daily ids falls through and returns 0.
                break;
            // The total types return 0 and leave AlreadyGet false, because this method reports
            // progress only for daily achievements.
            case AchievementCheckType.TotalXinShou:
            case AchievementCheckType.TotalJinJie:
            case AchievementCheckType.TotalGaoShou:
            case AchievementCheckType.TotalTiaoZhan:
            case AchievementCheckType.TotalDaRen:
                break;

        }

        return 0;
    }

    #endregion

    #region MeiRi

    /// <summary>
    /// 生成一组随机每日成就
    /// </summary>
    public void CreatRandomMeiRiAchieve()
    {
        int[] MeiRiAchievements = new int[3];//女王 公主 交易
        // The three lists line up by position: position 4 holds 13, 14 and 15, one from each
        // series.
        List<int> nvwang = new List<int>() { 1, 4, 7, 10, 13, 16, 19, 22, 25, 28 };//成就ID
        List<int> gongzhu = new List<int>() { 2, 5, 8, 11, 14, 17, 20, 23, 26, 29 };
        List<int> jiaoyi = new List<int>() { 3, 6, 9, 12, 15, 18, 21, 24, 27, 30 };
        List<List<int>> meiricheckList = new List<List<int>>();
        meiricheckList.Add(nvwang);
        meiricheckList.Add(gongzhu);
        meiricheckList.Add(jiaoyi);
        float[] MeiRiAchievementsState = new float[5];
        int[] MeiRiAchievementAwardNum = new int[] { 1000, 1500, 2000, 2500, 3000 };//每日成就奖励
        int randomIndex = 0;
        int randomAward = 0;
        // Each pass picks a position from list i and removes that same position from the later
        // lists, so the three picks come from three different original positions. For example, if
        // index 4 picks 13, then 14 and 15 are removed; list 1 now has 9 entries, and index 4
        // there is 17.
        for (int i = 0; i < 3; i++)
        {
            //随机一个系列的成就
            randomIndex = UnityEngine.Random.Range(0, meiricheckList[i].Count);
            //删除不同系列中一样位置的成就ID，防止同一位置出现两个女王，或者公主，等
            for (int j = 1; j + i < 3; j++)
            {
                meiricheckList[i + j].RemoveAt(randomIndex);
            }
            //赋值随机后的成就ID
            MeiRiAchievements[i] = meiricheckList[i][randomIndex];
        }
        //随机一个奖励金额
        randomAward = MeiRiAchievementAwardNum[UnityEngine.Random.Range(0, MeiRiAchievementAwardNum.Length)];
        //完成全部每日任务奖励 
        int[] meiriAllFinishAwardType = AchievementData.Instance.GetAwardType(56);
        int[] meiriAllFinishAwardNum = AchievementData.Instance.GetAwardNum(56);
        for (int i = 0; i < meiriAllFinishAwardNum.Length; i++)
            meiriAllFinishAwardNum[i] += randomAward;

        //存储信息
        SingletonBase<PlayerData>.Instance.SetMeiRiAchievementIds(MeiRiAchievements);
        SingletonBase<PlayerData>.Instance.SetMeiRiState(MeiRiAchievementsState);
        SingletonBase<PlayerData>.Instance.SetMeiRiAlreadyGet(null);
        SingletonBase<PlayerData>.Instance.SetMeiRiAllFinishAwardNum(meiriAllFinishAwardNum);

        SingletonBase<PlayerData>.Instance.SetMeiRiAllFinishAwardType(meiriAllFinishAwardType);
        SingletonBase<PlayerData>.Instance.SetMeiRiAllFinishAwardState(0);
        SingletonBase<PlayerData>.Instance.SetMeiRiAllFinishAwardAlreadyGet(0);
    }

    #endregion

    #region TotalAchievement

    /// <summary>
    /// 生成一组总成就
    /// </summary>
    /// <param name="type"></param>
    public void CreateTotalAchievement(AchievementCheckType type)
    {
        //暂时存储类型
        SingletonBase<PlayerData>.Instance.SetCurTotalAchieveType((int)type+1);
        // The stored type is updated before this check, but any existing progress array makes the
        // method return and keep the current set and its progress.
        float[] Cur = SingletonBase<PlayerData>.Instance.GetCurTotalAchievementState();
        if (Cur != null) return;
        // The switch uses the value read back from PlayerData, not the type passed in.
        AchievementCheckType curType = (AchievementCheckType)SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType();
        // Clears the claimed list and the all-finish state and claim flag before a new set is
        // written.
        SingletonBase<PlayerData>.Instance.SetTotalAlreadyGet(null);
        SingletonBase<PlayerData>.Instance.SetCurTotalAllFinishState(0);
        SingletonBase<PlayerData>.Instance.SetCurTotalAllFinishAwardAlreayGet(0);

        switch (curType)
        {
            // Each tier stores five ids spaced five apart, a zeroed progress array, and its
            // all-finish reward from rows 57 to 61.
            case AchievementCheckType.TotalXinShou:
                int[] totalAchievementid = new int[] { 31, 36, 41, 46, 51 };
                float[] CurTotalAchievementState = new float[5];
                int[] TotalAllFinishAwardType = AchievementData.Instance.GetAwardType(57);
                int[] TotalAllFinishAwardNum = AchievementData.Instance.GetAwardNum(57);
                SingletonBase<PlayerData>.Instance.SetTotalAchievementIds(totalAchievementid);
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(CurTotalAchievementState);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardType(TotalAllFinishAwardType);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardNum(TotalAllFinishAwardNum);
                // This is the only branch that also clears the claimed list read by
                // InitPlayerData.
                SingletonBase<PlayerData>.Instance.SetTotalAlreadyGetNoRemove(null);
                break;
            case AchievementCheckType.TotalJinJie:
                int[] totalAchievementid2 = new int[] { 32, 37, 42, 47, 52 };
                float[] CurTotalAchievementState2 = new float[5];
                int[] TotalAllFinishAwardType2 = AchievementData.Instance.GetAwardType(58);
                int[] TotalAllFinishAwardNum2 = AchievementData.Instance.GetAwardNum(58);
                SingletonBase<PlayerData>.Instance.SetTotalAchievementIds(totalAchievementid2);
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(CurTotalAchievementState2);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardType(TotalAllFinishAwardType2);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardNum(TotalAllFinishAwardNum2);

                break;
            case AchievementCheckType.TotalGaoShou:
                int[] totalAchievementid3 = new int[] { 33, 38, 43, 48, 53 };
                float[] CurTotalAchievementState3 = new float[5];
                int[] TotalAllFinishAwardType3 = AchievementData.Instance.GetAwardType(59);
                int[] TotalAllFinishAwardNum3 = AchievementData.Instance.GetAwardNum(59);
                SingletonBase<PlayerData>.Instance.SetTotalAchievementIds(totalAchievementid3);
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(CurTotalAchievementState3);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardType(TotalAllFinishAwardType3);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardNum(TotalAllFinishAwardNum3);

                break;
            case AchievementCheckType.TotalTiaoZhan:
                int[] totalAchievementid4 = new int[] { 34, 39, 44, 49, 54 };
                float[] CurTotalAchievementState4 = new float[6];
                int[] TotalAllFinishAwardType4 = AchievementData.Instance.GetAwardType(60);
                int[] TotalAllFinishAwardNum4 = AchievementData.Instance.GetAwardNum(60);
                SingletonBase<PlayerData>.Instance.SetTotalAchievementIds(totalAchievementid4);
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(CurTotalAchievementState4);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardType(TotalAllFinishAwardType4);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardNum(TotalAllFinishAwardNum4);

                break;
            case AchievementCheckType.TotalDaRen:
                int[] totalAchievementid5 = new int[] { 35, 40, 45, 50, 55 };
                float[] CurTotalAchievementState5 = new float[5];
                int[] TotalAllFinishAwardType5 = AchievementData.Instance.GetAwardType(61);
                int[] TotalAllFinishAwardNum5 = AchievementData.Instance.GetAwardNum(61);
                SingletonBase<PlayerData>.Instance.SetTotalAchievementIds(totalAchievementid5);
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(CurTotalAchievementState5);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardType(TotalAllFinishAwardType5);
                SingletonBase<PlayerData>.Instance.SetTotalAllFinishAwardNum(TotalAllFinishAwardNum5);

                break;
        }
    }

    #endregion


}
