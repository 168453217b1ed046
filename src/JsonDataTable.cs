/*
 * Serves as the lazy singleton base for the JSON tables. The first access to Rows loads the
 * table's text asset from Resources and caches the parsed object. Every getter finds the row by
 * the id's string form, takes the column and converts it to the type asked for. The derived tables
 * only pass in ids and column names.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Base of the data tables: table &lt;Name&gt;Data loads Resources "Data/&lt;Name&gt;JsonData" once (a JSON
/// object of rows keyed by id) and reads a column of a row as a typed value.
/// </summary>
public class JsonDataTable<T> : SingletonBase<T> where T : JsonDataTable<T>, new()
{
    private Dictionary<string, object> rows;

    protected Dictionary<string, object> Rows
    {
        get
        {
            if (rows == null)
            {
                string name = typeof(T).Name;
                // The trailing "Data" is cut from the type name: LevelData loads
                // "Data/LevelJsonData". T's name must therefore end in "Data".
                TextAsset asset = Resources.Load("Data/" + name.Substring(0, name.Length - "Data".Length) + "JsonData") as TextAsset;
                // If the asset is missing, asset is null and this line throws. The parsed rows are
                // kept for every later call.
                rows = (Dictionary<string, object>)Json.Deserialize(asset.text);
            }
            return rows;
        }
    }

    protected object Get(object id, string column)
    {
        // id.ToString() lets the int 3 find the key "3". A missing row or column throws
        // KeyNotFoundException.
        return ((Dictionary<string, object>)Rows[id.ToString()])[column];
    }

    protected int GetInt(object id, string column)
    {
        // Convert is used because MiniJSON yields long or double for numbers, and a direct cast of
        // either to int would fail.
        return Convert.ToInt32(Get(id, column));
    }

    protected float GetFloat(object id, string column)
    {
        return Convert.ToSingle(Get(id, column));
    }

    protected bool GetBool(object id, string column)
    {
        return (bool)Get(id, column);
    }

    protected string GetString(object id, string column)
    {
        return (string)Get(id, column);
    }

    protected int[] GetInts(object id, string column)
    {
        // Each call builds a new array, so callers can change it freely.
        return ((List<object>)Get(id, column)).ConvertAll(v => Convert.ToInt32(v)).ToArray();
    }

    protected PlayerData.ItemType GetItemType(object id, string column)
    {
        return ToItemType(Get(id, column));
    }

    protected static PlayerData.ItemType ToItemType(object name)
    {
        // Enum.Parse throws if the string names no ItemType member.
        return (PlayerData.ItemType)Enum.Parse(typeof(PlayerData.ItemType), (string)name);
    }
}
