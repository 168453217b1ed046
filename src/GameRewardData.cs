/// <summary>
/// Prize draw rows 1..GetDataRow(); the weights sum to 100.
/// </summary>
public class GameRewardData : JsonDataTable<GameRewardData>
{
    public int GetDataRow()
    {
        return Rows.Count;
    }

    public int GetProbability(int id)
    {
        return GetInt(id, "Probability");
    }

    public int GetRewardId(int id)
    {
        return GetInt(id, "RewardId");
    }

    /// <summary>
    /// [min, max]; a coin draw takes a number from min up to (not including) max.
    /// </summary>
    public int[] GetRewardCount(int id)
    {
        return GetInts(id, "RewardCount");
    }
}
