using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main treasure open panel: starts unlocking the chest
/// of a main treasure slot, or opens it at once for keys.
/// </summary>
public class MainTreasureProbabilityPanel : PanelBase
{
    public static MainTreasureProbabilityPanel Instance;

    /// <summary>
    /// 当前打开的宝箱 (set by MainTreasureItem.OnTreasureClick before the panel shows).
    /// </summary>
    public MainTreasureItemData data;

    public Text costText;

    // Opening a chest at once costs a fixed 36 keys (the guide tops keys up by 36 for it).
    private const int BuyOpenKeyCost = 36;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
    }

    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
        costText.text = BuyOpenKeyCost.ToString();
        if (!PlayerData.Instance.GetUIGuideNowOpenTreasureState())
        {
            UIGuide.Instance.Show(GuideStep.QuickOpenTreasure);
        }
    }

    /// <summary>
    /// 解锁: a closed chest starts unlocking.
    /// </summary>
    public void OnUnlockClick()
    {
        if (data.state == MainTreasureState.Open)
        {
            data.state = MainTreasureState.RemianingTimeBuy;
            PlayerData.Instance.SaveData();
        }
        if (!PlayerData.Instance.GetUIGuideNowOpenTreasureState())
        {
            UIGuide.Instance.Show(GuideStep.NowOpenTreasure);
        }
    }

    /// <summary>
    /// 立即开启: a closed or unlocking chest is ready to collect, for keys.
    /// </summary>
    public void OnBuyOpenClick()
    {
        if (data.state != MainTreasureState.Open && data.state != MainTreasureState.RemianingTimeBuy)
        {
            return;
        }
        if (PlayerData.Instance.GetPropNum(PropType.Key) < BuyOpenKeyCost)
        {
            PropNotEnoughPanel.Instance.InitData(PropType.Key);
            UIManager.Instance.ShowPanel(PanelType.PropNotEnoughPanel);
            return;
        }
        PlayerData.Instance.ReducePropNum(PropType.Key, BuyOpenKeyCost);
        data.state = MainTreasureState.Get;
        PlayerData.Instance.SaveData();
        UIManager.Instance.HidePanel(PanelType.MainTreasureProbabilityPanel);
        Invoke("ShowMainPanel", 0.1f);
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.MainTreasureProbabilityPanel);
        Invoke("ShowMainPanel", 0.1f);
    }

    // Back to the main panel a moment later, once the guide's handler has saved its flags, so its
    // next step shows (as UIGuide.EnterTreasureOnClick does).
    private void ShowMainPanel()
    {
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
}
