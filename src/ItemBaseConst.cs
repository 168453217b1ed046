using System.Collections.Generic;

/// <summary>
/// Items that skills must not turn into something else.
/// </summary>
public class ItemBaseConst
{
    public static List<string> CannotChangeItems = new List<string>();

    public static List<ItemType> CannotChangeItemTypes = new List<ItemType>
    {
        ItemType.QiangBi, ItemType.TruckObstacle, ItemType.LadderBusObstacle, ItemType.NoLadderBusObstacle,
        ItemType.TollStation, ItemType.CollapsegBuildin, ItemType.SpaceWorld
    };
}
