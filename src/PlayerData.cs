/*
 * Keeps the player's saved state in memory, filled from PlayerPrefs when the singleton is built.
 * Ints and bools go in one dictionary, prop counts in another keyed by PropType, and int arrays in
 * a third. The main treasure slots are a list that holders edit in place. Each setter writes both
 * memory and PlayerPrefs, but only SaveData calls PlayerPrefs.Save and writes the slot list. The
 * constructor sizes its array defaults from the row counts of BuildingData, EquipPlaneData,
 * EquipWingData and ModelData, so those tables must load before the first use of Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved player. Every value is read from
/// PlayerPrefs in the constructor (key = the member's name), with the new-player defaults;
/// setters change the value in memory and in PlayerPrefs, SaveData writes the main treasures and saves.
/// Arrays are stored as "|"-joined strings, the main treasures as "itemId,state|...".
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    /// <summary>
    /// 最高分变化
    /// </summary>
    public event Action<int> ScoreChangeEvent;
    /// <summary>
    /// 钥匙数量变化, with the new count
    /// </summary>
    public event Action<int> KeyChangeEvent;

    // Ints and bools (1 = true) by key, with their new-player defaults.
    private readonly Dictionary<string, int> values = new Dictionary<string, int>();
    /// <summary>
    /// Filled for every PropType value in the constructor, so GetPropNum finds every type; the
    /// PlayerPrefs key is "PropNum" plus the enum name, e.g. "PropNumKey".
    /// </summary>
    private readonly Dictionary<PropType, int> propNums = new Dictionary<PropType, int>();
    // Array values by key.
    private readonly Dictionary<string, int[]> arrays = new Dictionary<string, int[]>();
    /// <summary>
    /// The same list is handed out by GetMainTreasureItemDatas, so edits by MainTresaure and its
    /// items land here directly.
    /// </summary>
    private readonly List<MainTreasureItemData> mainTreasureItemDatas = new List<MainTreasureItemData>();
    /// <summary>
    /// Both sign dates are readonly and set only in the constructor, so the sign checks compare
    /// against the date saved when the singleton was built.
    /// </summary>
    private readonly string currentDaySignDate;
    private readonly string weekCurrentDaySignDate;

    /// <summary>
    /// Used only for a new player; with a saved string the slot count follows the number of saved
    /// entries.
    /// </summary>
    private const int MainTreasureSlotCount = 4;
    /// <summary>
    /// Default length of each character's prop level array, giving three levels of 0.
    /// </summary>
    private const int CharacterPropCount = 3;

    public PlayerData()
    {
        // Every getter for a plain value indexes this dictionary, so each key it reads must be
        // loaded here or the indexer throws KeyNotFoundException.
        LoadValue("IsNewPlayer", 1);
        LoadValue("IsFirstEnterGame", 1);
        LoadValue("PlayCount", 0);
        LoadValue("SelectScene", 1);
        LoadValue("SelectedModel", 1);
        LoadValue("ScoreHistoryRecord", 0);
        LoadValue("SeasonScore", 0);
        LoadValue("ScoreMultiple", 1);
        LoadValue("GuideEquipmentState", 0);
        LoadValue("AdUnlockBaseVideoWatchCount", 0);
        // Builds keys such as "UIGuideRankingState". The guide getters and setters use these exact
        // strings, so a key changed here must be changed there too.
        foreach (string guide in new string[] { "FirstStarGame", "SecondStartGame", "ThirdStartGame", "FourthStartGame",
            "BuildUpgrade", "SecondBuildUpgrade", "EnterTreasure", "SecondEnterTreasure", "OpenTreasure",
            "SecondOpenTreasure", "NowOpenTreasure", "SecondNowOpenTreasure", "CharacterUpgrade",
            "SecondCharacterUpgrade", "Ranking" })
        {
            LoadValue("UIGuide" + guide + "State", 0);
        }
        LoadValue("MonthCardGiftBtnState", 0);
        LoadValue("MonthCardGiftState", 0);
        LoadValue("MonthCardGiftRewardsState", 0);
        LoadValue("MonthCardGiftAutoRenewState", 0);
        LoadValue("BuyMonthCardDate", 0);
        LoadValue("IsShowedChangXiangGift", 0);
        LoadValue("ChangXiangGiftState", 0);
        LoadValue("FreeCheckPointGiftState", 0);
        LoadValue("PlayFingerGuideState", 0);
        LoadValue("PlayBreathingEffectState", 0);
        LoadValue("IsSignWeekStop", 0);
        LoadValue("IsSignWeekUnuse", 0);
        LoadValue("AllTaskFinishState", 0);
        LoadValue("IsGetedSupperReward", 0);

        // Unsaved props start at 0.
        foreach (PropType type in Enum.GetValues<PropType>())
        {
            propNums[type] = PlayerPrefs.GetInt("PropNum" + type, 0);
        }

        // Stage 1 is unlocked, the others locked.
        int stageCount = BuildingData.Instance.GetDataRow();
        // The default has one entry per BuildingData row with only index 0 set, e.g. 3 rows give
        // 1, 0, 0. BuildingData must have at least one row for index 0 to exist.
        int[] unlockState = new int[stageCount];
        unlockState[0] = 1;
        // The default array is joined into the same "|" string that is saved, then parsed back by
        // StringToArray, so a default and a saved value take the same path.
        LoadArray("BuildUnitUnlockState", unlockState);
        LoadArray("PlaneLevel", new int[EquipPlaneData.Instance.GetDataRow()]);
        LoadArray("WingLevel", new int[EquipWingData.Instance.GetDataRow()]);
        // Character ids run from 1 to the ModelData row count, matching the "CharacterPopLevel" +
        // id keys read later.
        for (int character = 1; character <= ModelData.Instance.GetDataRow(); character++)
        {
            LoadArray("CharacterPopLevel" + character, new int[CharacterPropCount]);
        }
        // A building's item levels grow as its items are upgraded.
        for (int building = 1; building <= stageCount; building++)
        {
            // Starts empty; GetBuildingItemLevel reads 0 past the end and SetBuildingItemLevel
            // grows the array on demand.
            LoadArray("BuildingItemLevel" + building, new int[0]);
        }

        // New player: every slot waits to be bought, with no chest.
        string treasures = PlayerPrefs.GetString("MainTreasureItemDatas", "");
        // An empty string means the slots were never saved, which gives the new-player default.
        if (treasures.Length == 0)
        {
            for (int i = 0; i < MainTreasureSlotCount; i++)
            {
                mainTreasureItemDatas.Add(new MainTreasureItemData { itemId = 0, state = MainTreasureState.Buy });
            }
        }
        else
        {
            // Each "|" entry is "itemId,state", e.g. "1,2|0,1" gives two slots: item 1 with state
            // value 2, and item 0 with state value 1.
            foreach (string slot in treasures.Split('|'))
            {
                string[] parts = slot.Split(',');
                mainTreasureItemDatas.Add(new MainTreasureItemData { itemId = int.Parse(parts[0]), state = (MainTreasureState)int.Parse(parts[1]) });
            }
        }

        currentDaySignDate = PlayerPrefs.GetString("CurrentDaySignDate", "");
        weekCurrentDaySignDate = PlayerPrefs.GetString("WeekCurrentDaySignDate", "");
    }

    #region 存取

    /// <summary>
    /// PlayerPrefs.GetInt returns the default when the key has never been stored.
    /// </summary>
    private void LoadValue(string key, int defaultValue)
    {
        values[key] = PlayerPrefs.GetInt(key, defaultValue);
    }

    private void LoadArray(string key, int[] defaultValue)
    {
        // A saved string wins over the default; the default only shapes the array of a key never
        // stored.
        arrays[key] = StringToArray(PlayerPrefs.GetString(key, ConvertTool.AnyTypeArrayToString(defaultValue, "|")));
    }

    private static int[] StringToArray(string text)
    {
        // An empty string gives an empty array. Otherwise each part is trimmed and parsed, so " 3|
        // 4" gives [3, 4]; a part that is not a number makes int.Parse throw.
        return text.Length == 0 ? new int[0] : Array.ConvertAll(text.Split('|'), s => int.Parse(s.Trim()));
    }

    /// <summary>
    /// The inverse of the constructor's parsing: item 1 with state value 2, then item 0 with state
    /// value 1, gives "1,2|0,1".
    /// </summary>
    private string TreasuresToString()
    {
        List<string> slots = new List<string>();
        foreach (MainTreasureItemData item in mainTreasureItemDatas)
        {
            slots.Add(item.itemId + "," + (int)item.state);
        }
        return string.Join("|", slots);
    }

    private void SetValue(string key, int value)
    {
        // The memory copy and the PlayerPrefs value are set together, but nothing reaches disk
        // until PlayerPrefs.Save runs, as in SaveData.
        values[key] = value;
        PlayerPrefs.SetInt(key, value);
    }

    private bool GetBool(string key)
    {
        // Only exactly 1 counts as true; any other stored number reads as false.
        return values[key] == 1;
    }

    private void SetBool(string key, bool value)
    {
        SetValue(key, value ? 1 : 0);
    }

    private void SetArray(string key, int[] arr)
    {
        // Stores the array it is given, so callers pass a fresh copy rather than an array someone
        // else holds.
        arrays[key] = arr;
        PlayerPrefs.SetString(key, ConvertTool.AnyTypeArrayToString(arr, "|"));
    }

    /// <summary>
    /// 保存全部数据: the setters have already written their values; the main treasure slots,
    /// changed in place by their holders, are written here.
    /// </summary>
    public void SaveData()
    {
        // The slot list has no setter of its own, so changes made in place reach PlayerPrefs only
        // here or in AddNormalTreasureCount.
        PlayerPrefs.SetString("MainTreasureItemDatas", TreasuresToString());
        PlayerPrefs.Save();
    }

    #endregion

    #region 道具

    public int GetPropNum(PropType type)
    {
        return propNums[type];
    }

    public void AddPropNum(PropType type, int count)
    {
        // The count is taken as given, with no bounds; MainTreasureProbabilityPanel checks the key
        // count itself before calling ReducePropNum.
        SetPropNum(type, propNums[type] + count);
    }

    public void ReducePropNum(PropType type, int count)
    {
        SetPropNum(type, propNums[type] - count);
    }

    private void SetPropNum(PropType type, int count)
    {
        propNums[type] = count;
        PlayerPrefs.SetInt("PropNum" + type, count);
        // Of all prop types, only keys raise an event, carrying the new total.
        if (type == PropType.Key)
        {
            KeyChangeEvent?.Invoke(count);
        }
    }

    #endregion

    #region 分数

    public int GetScoreHistoryRecord()
    {
        return values["ScoreHistoryRecord"];
    }

    public void SetScoreHistoryRecord(int score)
    {
        SetValue("ScoreHistoryRecord", score);
        // Only the history record raises ScoreChangeEvent; SetSeasonScore raises nothing.
        ScoreChangeEvent?.Invoke(score);
    }

    public int GetSeasonScore()
    {
        return values["SeasonScore"];
    }

    public void SetSeasonScore(int score)
    {
        SetValue("SeasonScore", score);
    }

    public int GetScoreMultiple()
    {
        return values["ScoreMultiple"];
    }

    #endregion

    #region 关卡(建筑群)

    public int GetSelectScene()
    {
        return values["SelectScene"];
    }

    public void SetSelectScene(int index)
    {
        SetValue("SelectScene", index);
    }

    /// <summary>
    /// Unlock state of a stage (index from 0): 0 locked, 1 unlocked.
    /// </summary>
    public int GetBuildUnitUnlockState(int index)
    {
        return arrays["BuildUnitUnlockState"][index];
    }

    public int[] GetBuildUnitUnlockState()
    {
        // Returns a copy, so changing it leaves the stored state alone until passed through a
        // setter.
        return (int[])arrays["BuildUnitUnlockState"].Clone();
    }

    public void SetBuildUnitUnlockState(int index, int state)
    {
        // Copies, edits the copy, then replaces the stored array, so arrays handed out earlier do
        // not change.
        int[] arr = GetBuildUnitUnlockState();
        arr[index] = state;
        SetArray("BuildUnitUnlockState", arr);
    }

    /// <summary>
    /// Level of a building's item (building and item from 1); 0 until upgraded.
    /// </summary>
    public int GetBuildingItemLevel(int building, int item)
    {
        int[] arr = arrays["BuildingItemLevel" + building];
        // Item numbers past the stored length read as 0, e.g. item 3 with levels [2, 1] gives 0.
        return item <= arr.Length ? arr[item - 1] : 0;
    }

    public void SetBuildingItemLevel(int building, int item, int level)
    {
        int[] arr = (int[])arrays["BuildingItemLevel" + building].Clone();
        if (item > arr.Length)
        {
            // Array.Resize pads with zeros, so setting item 4 to level 5 on [2, 1] gives [2, 1, 0,
            // 5].
            Array.Resize(ref arr, item);
        }
        arr[item - 1] = level;
        SetArray("BuildingItemLevel" + building, arr);
    }

    #endregion

    #region 角色

    public int GetSelectedModel()
    {
        return values["SelectedModel"];
    }

    /// <summary>
    /// Level of one of the character's props (prop from 0).
    /// </summary>
    public int GetCharacterPropLevel(int character, int prop)
    {
        // Character ids above the ModelData row count were never loaded, so their key is missing
        // and the indexer throws.
        return arrays["CharacterPopLevel" + character][prop];
    }

    public void SetCharacterPropLevel(int character, int prop, int level)
    {
        int[] arr = (int[])arrays["CharacterPopLevel" + character].Clone();
        arr[prop] = level;
        SetArray("CharacterPopLevel" + character, arr);
    }

    #endregion

    #region 装备

    /// <summary>
    /// Plane levels, index = plane id - 1.
    /// </summary>
    public int[] GetPlaneLevel()
    {
        return (int[])arrays["PlaneLevel"].Clone();
    }

    /// <summary>
    /// Takes the "|"-joined levels of every plane.
    /// </summary>
    public void SetPlaneLevel(string levels)
    {
        // The stored length follows the string, not the EquipPlaneData row count, e.g. "2|0|1"
        // gives [2, 0, 1].
        SetArray("PlaneLevel", StringToArray(levels));
    }

    public int[] GetWingLevel()
    {
        return (int[])arrays["WingLevel"].Clone();
    }

    public void SetWingLevel(string levels)
    {
        SetArray("WingLevel", StringToArray(levels));
    }

    public bool GetGuideEquipmentState()
    {
        return GetBool("GuideEquipmentState");
    }

    public void SetGuideEquipmentState(bool state)
    {
        SetBool("GuideEquipmentState", state);
    }

    #endregion

    #region 主界面宝箱

    /// <summary>
    /// The 4 slots, the same list every call; change an item and call SaveData to keep it.
    /// </summary>
    public List<MainTreasureItemData> GetMainTreasureItemDatas()
    {
        return mainTreasureItemDatas;
    }

    /// <summary>
    /// Puts count normal chests (item 1, to open) into the first free slots (None, Buy or Recycle).
    /// </summary>
    public void AddNormalTreasureCount(int count)
    {
        for (int n = 0; n < count; n++)
        {
            // Find takes the first matching slot in list order and returns null when none matches;
            // the loop then stops, so with 3 chests and 2 free slots only 2 are placed.
            MainTreasureItemData free = mainTreasureItemDatas.Find(item =>
                item.state == MainTreasureState.None || item.state == MainTreasureState.Buy || item.state == MainTreasureState.Recycle);
            if (free == null)
            {
                break;
            }
            free.itemId = 1;
            free.state = MainTreasureState.Open;
        }
        // Written to PlayerPrefs but not flushed; a later SaveData or PlayerPrefs.Save writes it
        // to disk.
        PlayerPrefs.SetString("MainTreasureItemDatas", TreasuresToString());
    }

    #endregion

    #region 玩家

    public bool GetIsNewPlayer()
    {
        return GetBool("IsNewPlayer");
    }

    public void SetIsNewPlayer(bool isNew)
    {
        SetBool("IsNewPlayer", isNew);
    }

    public bool GetIsFirstEnterGame()
    {
        return GetBool("IsFirstEnterGame");
    }

    public void SetIsFirstEnterGame(bool isFirst)
    {
        SetBool("IsFirstEnterGame", isFirst);
    }

    public int GetPlayCount()
    {
        return values["PlayCount"];
    }

    /// <summary>
    /// Counts one more play.
    /// </summary>
    public void SetPlayCount()
    {
        // Takes no argument and adds one to the stored count each call.
        SetValue("PlayCount", values["PlayCount"] + 1);
    }

    public int GetAdUnlockBaseVideoWatchCount()
    {
        return values["AdUnlockBaseVideoWatchCount"];
    }

    public void SetAdUnlockBaseVideoWatchCount(int count)
    {
        SetValue("AdUnlockBaseVideoWatchCount", count);
    }

    #endregion

    #region 新手引导

    /// <summary>
    /// Each pair reads and writes a key loaded by the constructor's guide loop, defaulting to
    /// false, so a guide step shows until its setter marks it done.
    /// </summary>
    public bool GetUIGuideFirstStartGameState() { return GetBool("UIGuideFirstStarGameState"); }
    public void SetUIGuideFirstStartGameState(bool state) { SetBool("UIGuideFirstStarGameState", state); }
    public bool GetUIGuideSecondStartGameState() { return GetBool("UIGuideSecondStartGameState"); }
    public void SetUIGuideSecondStartGameState(bool state) { SetBool("UIGuideSecondStartGameState", state); }
    public bool GetUIGuideThirdStartGameState() { return GetBool("UIGuideThirdStartGameState"); }
    public void SetUIGuideThirdStartGameState(bool state) { SetBool("UIGuideThirdStartGameState", state); }
    public bool GetUIGuideFourthStartGameState() { return GetBool("UIGuideFourthStartGameState"); }
    public void SetUIGuideFourthStartGameState(bool state) { SetBool("UIGuideFourthStartGameState", state); }
    public bool GetUIGuideBuildUpgradeState() { return GetBool("UIGuideBuildUpgradeState"); }
    public void SetUIGuideBuildUpgradeState(bool state) { SetBool("UIGuideBuildUpgradeState", state); }
    public bool GetUIGuideSecondBuildUpgradeState() { return GetBool("UIGuideSecondBuildUpgradeState"); }
    public void SetUIGuideSecondBuildUpgradeState(bool state) { SetBool("UIGuideSecondBuildUpgradeState", state); }
    public bool GetUIGuideEnterTreasureState() { return GetBool("UIGuideEnterTreasureState"); }
    public void SetUIGuideEnterTreasureState(bool state) { SetBool("UIGuideEnterTreasureState", state); }
    public bool GetUIGuideSecondEnterTreasureState() { return GetBool("UIGuideSecondEnterTreasureState"); }
    public void SetUIGuideSecondEnterTreasureState(bool state) { SetBool("UIGuideSecondEnterTreasureState", state); }
    public bool GetUIGuideOpenTreasureState() { return GetBool("UIGuideOpenTreasureState"); }
    public void SetUIGuideOpenTreasureState(bool state) { SetBool("UIGuideOpenTreasureState", state); }
    public bool GetUIGuideSecondOpenTreasureState() { return GetBool("UIGuideSecondOpenTreasureState"); }
    public void SetUIGuideSecondOpenTreasureState(bool state) { SetBool("UIGuideSecondOpenTreasureState", state); }
    public bool GetUIGuideNowOpenTreasureState() { return GetBool("UIGuideNowOpenTreasureState"); }
    public void SetUIGuideNowOpenTreasureState(bool state) { SetBool("UIGuideNowOpenTreasureState", state); }
    public bool GetUIGuideSecondNowOpenTreasureState() { return GetBool("UIGuideSecondNowOpenTreasureState"); }
    public void SetUIGuideSecondNowOpenTreasureState(bool state) { SetBool("UIGuideSecondNowOpenTreasureState", state); }
    public bool GetUIGuideCharacterUpgradeState() { return GetBool("UIGuideCharacterUpgradeState"); }
    public void SetUIGuideCharacterUpgradeState(bool state) { SetBool("UIGuideCharacterUpgradeState", state); }
    public bool GetUIGuideSecondCharacterUpgradeState() { return GetBool("UIGuideSecondCharacterUpgradeState"); }
    public void SetUIGuideSecondCharacterUpgradeState(bool state) { SetBool("UIGuideSecondCharacterUpgradeState", state); }
    public bool GetUIGuideRankingState() { return GetBool("UIGuideRankingState"); }
    public void SetUIGuideRankingState(bool state) { SetBool("UIGuideRankingState", state); }

    #endregion

    #region 月卡

    public bool GetMonthCardGiftBtnState()
    {
        return GetBool("MonthCardGiftBtnState");
    }

    /// <summary>
    /// 是否已购买月卡
    /// </summary>
    public bool GetMonthCardGiftState()
    {
        return GetBool("MonthCardGiftState");
    }

    public void SetMonthCardGiftState(bool state)
    {
        SetBool("MonthCardGiftState", state);
    }

    /// <summary>
    /// 本月奖励是否已领取
    /// </summary>
    public bool GetMonthCardGiftRewardsState()
    {
        return GetBool("MonthCardGiftRewardsState");
    }

    public void SetMonthCardGiftRewardsState(bool state)
    {
        SetBool("MonthCardGiftRewardsState", state);
    }

    public bool GetMonthCardGiftAutoRenewState()
    {
        return GetBool("MonthCardGiftAutoRenewState");
    }

    /// <summary>
    /// The month (1..12) the month card was bought in, 0 if never.
    /// </summary>
    public int GetBuyMonthCardDate()
    {
        // A plain int loaded with default 0.
        return values["BuyMonthCardDate"];
    }

    #endregion

    #region 礼包

    public bool GetIsShowedChangXiangGift()
    {
        return GetBool("IsShowedChangXiangGift");
    }

    /// <summary>
    /// 畅享礼包是否已购买
    /// </summary>
    public bool GetChangXiangGiftState()
    {
        return GetBool("ChangXiangGiftState");
    }

    public int GetATypeBagPayCode()
    {
        // These pay codes are constants and are not stored in PlayerPrefs.
        return 3;
    }

    public int GetBTypeBagPayCode()
    {
        return 4;
    }

    public int GetCTypeBagPayCode()
    {
        return 5;
    }

    public void SetFreeCheckPointGiftState(bool state)
    {
        SetBool("FreeCheckPointGiftState", state);
    }

    public bool GetPlayFingerGuideState()
    {
        return GetBool("PlayFingerGuideState");
    }

    public bool GetPlayBreathingEffectState()
    {
        return GetBool("PlayBreathingEffectState");
    }

    #endregion

    #region 签到

    /// <summary>
    /// Signed today (the saved last daily sign date, yyyyMMdd, is today).
    /// </summary>
    public bool GetCurrentDaySignState()
    {
        // Today is formatted as "yyyyMMdd" and compared with the string saved under
        // "CurrentDaySignDate"; an empty saved value never matches.
        return currentDaySignDate == DateTime.Now.ToString("yyyyMMdd");
    }

    public bool GetWeekCurrentDaySignState()
    {
        // Works like GetCurrentDaySignState, but with the date saved under
        // "WeekCurrentDaySignDate".
        return weekCurrentDaySignDate == DateTime.Now.ToString("yyyyMMdd");
    }

    public bool IsSignWeekStop()
    {
        // Stored under this exact key, with no "Get" prefix.
        return GetBool("IsSignWeekStop");
    }

    public bool IsSignWeekUnuse()
    {
        return GetBool("IsSignWeekUnuse");
    }

    #endregion

    #region 任务

    public bool GetAllTaskFinishState()
    {
        return GetBool("AllTaskFinishState");
    }

    public bool GetIsGotSuperReward()
    {
        // The key is "IsGetedSupperReward", as loaded in the constructor, even though the method
        // name spells it differently.
        return GetBool("IsGetedSupperReward");
    }

    #endregion
}
