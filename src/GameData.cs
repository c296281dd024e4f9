/*
 * Holds the counters and flags of the run being played. Setting EnergyCount, ScoreCount or
 * ScoreMultiple raises its change event with the new value on every set, even when the value is
 * unchanged. Reset starts a fresh run and takes the score multiple from the saved PlayerData.
 */
using System;

/// <summary>
/// The data of the current run. Setting EnergyCount,
/// ScoreCount or ScoreMultiple raises its change event.
/// </summary>
public class GameData : SingletonBase<GameData>
{
    /// <summary>
    /// Each event gets the value just stored, so a subscriber never needs to read the property
    /// back.
    /// </summary>
    public event Action<int> EnergyChangeEvent;
    public event Action<float> ScoreChangeEvent;
    public event Action<int> ScoreMultipleChangeEvent;

    private int energyCount;
    private float scoreCount;
    /// <summary>
    /// Reset replaces this with the saved multiple, so 1 only holds before the first Reset.
    /// </summary>
    private int scoreMultiple = 1;

    /// <summary>
    /// 道具持续时间(秒)
    /// </summary>
    public float magnetTime = 10;
    public float aircraftTime = 10;
    public float doubleCoinTime = 10;
    public float doubleScoreTime = 10;

    /// <summary>
    /// These are plain fields, so changing them raises no event.
    /// </summary>
    public bool IsDead;
    public bool IsPause;

    public int treasureCount;
    public int checkPointCount;
    public int rebornTimes;

    public int EnergyCount
    {
        get { return energyCount; }
        set
        {
            energyCount = value;
            EnergyChangeEvent?.Invoke(value);
        }
    }

    public float ScoreCount
    {
        get { return scoreCount; }
        set
        {
            scoreCount = value;
            ScoreChangeEvent?.Invoke(value);
        }
    }

    public int ScoreMultiple
    {
        get { return scoreMultiple; }
        set
        {
            scoreMultiple = value;
            ScoreMultipleChangeEvent?.Invoke(value);
        }
    }

    /// <summary>
    /// Back to a fresh run; subscribers are kept.
    /// </summary>
    public void Reset()
    {
        // These three go through the property setters, so each event fires once here, with 0, 0
        // and the saved multiple.
        EnergyCount = 0;
        ScoreCount = 0;
        ScoreMultiple = PlayerData.Instance.GetScoreMultiple();
        IsDead = false;
        IsPause = false;
        treasureCount = 0;
        checkPointCount = 0;
        rebornTimes = 0;
    }
}
