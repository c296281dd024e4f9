using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装备界面的选项脚本
/// </summary>
public class EquipmentPanelItem : MonoBehaviour
{
    /// <summary>
    /// id编号，我这里策划表没有配id，只能被动的用行数0，1，2为id
    /// id需加1，因为数据表index是从0开始，而玩家解锁信息是从1开始
    /// </summary>
    public int id;
    /// <summary>
    /// 装备类型——翅膀/飞机
    /// </summary>
    public EquipType equipType;

    #region 控件

    /// <summary>
    /// 标题
    /// </summary>
    public Text title;
    /// <summary>
    /// 花费金钥的数量
    /// </summary>
    public Text costTxt;
    /// <summary>
    /// 解锁文本
    /// </summary>
    public Text lockTxt;
    /// <summary>
    /// 装备图标（用下标映射到贴图）
    /// </summary>
    public Image iconImg;
    /// <summary>
    /// 升级节点对象
    /// </summary>
    public GameObject upgradeBtnGo;
    /// <summary>
    /// 被选择的遮罩
    /// </summary>
    public GameObject selectGo;
    /// <summary>
    /// 锁住的遮罩
    /// </summary>
    public GameObject lockGo;
    /// <summary>
    /// 花费金钥的遮罩
    /// </summary>
    public GameObject costGo;

    #endregion

    /// <summary>
    /// 最大等级（被动的写死5）
    /// </summary>
    private const int MaxLevel = 5;
    /// <summary>
    /// 等级
    /// </summary>
    private int level;
    /// <summary>
    /// 星星容器
    /// </summary>
    public Transform starContainer;
    /// <summary>
    /// 按钮的图片
    /// </summary>
    public Image btnImg;
    /// <summary>
    /// 是否解锁
    /// </summary>
    private bool isLock;
    /// <summary>
    /// Set by SetData and refreshed on every key change; false whenever the item is locked, at max
    /// level, or keys are short of the cost.
    /// </summary>
    [HideInInspector]
    public bool canUpgrade;
    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(int id, EquipType equipType)
    {
        this.id = id;
        this.equipType = equipType;
        this.title.text = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetName(id) : EquipPlaneData.Instance.GetName(id);

        string img = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetImg(id) : EquipPlaneData.Instance.GetImg(id);
        this.iconImg.sprite = SpriteManager.Instance.GetSpriteByName(img);
        this.iconImg.SetNativeSize(); //图片原尺寸

        // Player level arrays are indexed from 0 while ids start at 1, so id 1 reads lvlArr[0].
        int index = id - 1;
        int[] lvlArr = this.equipType == EquipType.Wing ?
            PlayerData.Instance.GetWingLevel() : PlayerData.Instance.GetPlaneLevel();
        this.level = lvlArr[index];

        // starContainer must have at least MaxLevel children; one star is shown per level reached,
        // so level 3 lights children 0 to 2.
        for (int i = 0; i < MaxLevel; i++)
        {
            if (i < level)
            {
                this.starContainer.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.starContainer.GetChild(i).gameObject.SetActive(false);
            }
        }

        // At max level the cost mask and upgrade button are hidden, yet the cost text is still
        // computed below.
        bool isFull = level >= MaxLevel;
        this.costGo.SetActive(!isFull);
        this.upgradeBtnGo.SetActive(!isFull);

        //剩余金钥解锁
        int totalCost = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetCost(id) : EquipPlaneData.Instance.GetCost(id);
        //实际花费等级相关
        totalCost *= level + 1;

        // Shown as owned/needed: a base cost of 10 at level 2 with 25 keys reads "25/30", because
        // the cost is multiplied by level + 1.
        this.costTxt.text = string.Format("{0}/{1}", PlayerData.Instance.GetPropNum(PropType.Key), totalCost);

        string btnStr = "btn_blue";
        canUpgrade = false;
        // Yellow marks an affordable upgrade and blue one that is not; the check uses the same
        // scaled cost as the text.
        if (totalCost <= PlayerData.Instance.GetPropNum(PropType.Key))
        {
            btnStr = "btn_yellow";
            canUpgrade = true;
        }
        this.btnImg.sprite = SpriteManager.Instance.GetSpriteByName(btnStr);

        int unlock = this.equipType == EquipType.Wing ? 
            EquipWingData.Instance.GetUnLock(id) : EquipPlaneData.Instance.GetUnLock(id);

        int[] isUnlockArr = PlayerData.Instance.GetBuildUnitUnlockState();
        // The unlock value from the equipment table starts at 1, so building 1 reads
        // isUnlockArr[0]; a value of 0 would index -1 and throw.
        int buildId = unlock - 1;//配置表是从0开始的
        this.isLock = isUnlockArr[buildId] == 0;
        lockGo.SetActive(isLock);

        // Locked and max-level items can never upgrade, whatever the key count.
        if(isLock || isFull)
        {
            canUpgrade = false;
        }

        string buildingName = BuildingData.Instance.GetBuildingGroupName(unlock);
        lockTxt.text = string.Format("解锁{0}获得", buildingName);

        // Taken off first, so calling SetData again on the same item keeps one handler.
        PlayerData.Instance.KeyChangeEvent -= CurrentPropCountChange;
        PlayerData.Instance.KeyChangeEvent += CurrentPropCountChange;
    }

    /// <summary>
    /// Recomputes cost text and button colour from the stored level; locked and max-level items
    /// stay unable to upgrade.
    /// </summary>
    private void CurrentPropCountChange(int num)
    {
        // 剩余金钥解锁
        int totalCost = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetCost(id) : EquipPlaneData.Instance.GetCost(id);
        //实际花费等级相关
        totalCost *= level + 1;

        this.costTxt.text = string.Format("{0}/{1}", PlayerData.Instance.GetPropNum(PropType.Key), totalCost);

        string btnStr = "btn_blue";
        canUpgrade = false;
        if (totalCost <= PlayerData.Instance.GetPropNum(PropType.Key))
        {
            btnStr = "btn_yellow";
            canUpgrade = !isLock && level < MaxLevel;
        }
        this.btnImg.sprite = SpriteManager.Instance.GetSpriteByName(btnStr);
    }

    /// <summary>
    /// 设置是否是被选择中的
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelect(bool isSelect)
    {
        this.selectGo.SetActive(isSelect);
    }

    /// <summary>
    /// 升级按钮的点击事件
    /// </summary>
    public void UpgradeOnClick()
    {
        // Locked items ignore clicks, both for the upgrade dialog and for selection.
        if (isLock) //解锁
        {
            return;
        }

        EquipUpgradePanel.Instance.SetData(id, equipType);

        UIManager.Instance.ShowPanel(PanelType.EquipUpgradePanel);
    }

    /// <summary>
    /// item的点击事件，设置“选择”标签
    /// </summary>
    public void ItemClick()
    {
        Debug.Log("ItemClick");

        if (isLock) //解锁
        {
            return;
        }

        EquipmentPanel.Instance.SetItemSelect(id, equipType);
    }

}
