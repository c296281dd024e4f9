using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The table reader: reads Resources/Data/<name>.csv,
/// whose first row names the columns and each further row is one entry, comma separated.
/// </summary>
public class CsvTable
{
    private readonly Dictionary<string, int> columns = new Dictionary<string, int>();
    private readonly List<string[]> rows = new List<string[]>();

    public CsvTable(string name)
    {
        string text = Resources.Load<TextAsset>("Data/" + name).text;
        string[] lines = text.Replace("\r", "").TrimStart('\uFEFF').Split('\n', StringSplitOptions.RemoveEmptyEntries);
        string[] header = lines[0].Split(',');
        for (int i = 0; i < header.Length; i++)
        {
            columns[header[i].Trim()] = i;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            rows.Add(lines[i].Split(','));
        }
    }

    /// <summary>
    /// 行数(不含表头)
    /// </summary>
    public int RowCount
    {
        get { return rows.Count; }
    }

    public string GetString(int row, string column)
    {
        return rows[row][columns[column]].Trim();
    }

    public int GetInt(int row, string column)
    {
        return int.Parse(GetString(row, column));
    }

    /// <summary>
    /// A cell holding several values joined with "|".
    /// </summary>
    public string[] GetStrings(int row, string column)
    {
        return GetString(row, column).Split('|');
    }

    public int[] GetInts(int row, string column)
    {
        return Array.ConvertAll(GetStrings(row, column), int.Parse);
    }
}
