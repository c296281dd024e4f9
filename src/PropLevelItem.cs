using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character prop level item: one upgradable
/// property (upgradeId 1..3) of the selected character in CharacterDetailPanel.
/// </summary>
public class PropLevelItem : MonoBehaviour
{
    public int upgradeId;
    public Text levelText;

    /// <summary>
    /// Shows the selected character's level of this property.
    /// </summary>
    public void Refresh()
    {
        int model = PlayerData.Instance.GetSelectedModel();
        levelText.text = "Lv" + PlayerData.Instance.GetCharacterPropLevel(model, upgradeId - 1);
    }

    /// <summary>
    /// 升级: when the property can go up (not at max, enough of its prop), the cost is taken and
    /// the level saved; otherwise nothing happens.
    /// </summary>
    public void OnClick()
    {
        if (!MaininterfacePanel.Instance.CheckPropUpgradeById(upgradeId))
        {
            return;
        }
        int model = PlayerData.Instance.GetSelectedModel();
        int level = PlayerData.Instance.GetCharacterPropLevel(model, upgradeId - 1);
        PropType costType = PropTypeData.Instance.GetPropType(PropUpgradeData.Instance.GetPropTypeId(upgradeId));
        int cost = PropUpgradeData.Instance.GetPropUpgradeCost(upgradeId, level);
        PlayerData.Instance.ReducePropNum(costType, cost);
        PlayerData.Instance.SetCharacterPropLevel(model, upgradeId - 1, level + 1);
        PlayerData.Instance.SaveData();
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        Refresh();
    }
}
