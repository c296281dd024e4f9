using UnityEngine;

/// <summary>
/// The main treasure slot: one of MainTresaure's slots,
/// holding the saved data of its chest.
/// </summary>
public class MainTreasureItem : MonoBehaviour
{
    public MainTreasureItemData data;

    // Collecting an opened chest gives a fixed 50 energy.
    private const int RewardEnergy = 50;

    public void OnTreasureClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        if (data.state == MainTreasureState.Get)
        {
            SingletonBase<PlayerData>.Instance.AddPropNum(PropType.Energy, RewardEnergy);
            data.state = MainTreasureState.Recycle;
            SingletonBase<PlayerData>.Instance.SaveData();
            return;
        }
        MainTreasureProbabilityPanel.Instance.data = data;
        UIManager.Instance.ShowPanel(PanelType.MainTreasureProbabilityPanel);
    }
}
