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
            PlayerData.Instance.AddPropNum(PropType.Energy, RewardEnergy);
            data.state = MainTreasureState.Recycle;
            PlayerData.Instance.SaveData();
            // Back to the main panel a moment later, after the guide's handler has saved its
            // flags, so its next step shows.
            Invoke("ShowMainPanel", 0.1f);
            return;
        }
        MainTreasureProbabilityPanel.Instance.data = data;
        UIManager.Instance.ShowPanel(PanelType.MainTreasureProbabilityPanel);
    }

    private void ShowMainPanel()
    {
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
}
