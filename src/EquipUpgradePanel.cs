/*
 * Shows the upgrade screen for one wing or plane. SetData looks up the item's name, icon, cost and
 * effect values by id in the wing or plane table, and reads the level from the player's level
 * array at index id-1. It then fills in the stars, cost text, button colour and effect texts.
 * UpgradeClick spends keys, stores the raised level, sends an event, calls SetData again to
 * redraw, and refreshes EquipmentPanel. SetData must run before UpgradeClick, because cost, level,
 * lvlArr and arrIndex are only filled there.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipUpgradePanel : PanelBase
{

    /// <summary>
    /// Set in InitPanel. EquipmentPanelItem uses it to call SetData just before it shows this
    /// panel.
    /// </summary>
    public static EquipUpgradePanel Instance = null;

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
    /// 装备图标（用下标映射到贴图）
    /// </summary>
    public Image iconImg;
    /// <summary>
    /// 效果描述
    /// </summary>
    public Text equipEffectTxt;
    /// <summary>
    /// 连携效果描述
    /// </summary>
    public Text linkEffectTxt;
    /// <summary>
    /// 下一级效果描述
    /// </summary>
    public Text upgradeTxt;
    /// <summary>
    /// 星星容器
    /// </summary>
    public Transform starContainer;
    /// <summary>
    /// 升级节点对象
    /// </summary>
    public GameObject upgradeBtnGo;
    /// <summary>
    /// 按钮的图片
    /// </summary>
    public Image btnImg;

    #endregion

    /// <summary>
    /// 最大等级（被动的写死5）
    /// </summary>
    private const int MaxLevel = 5;
    /// <summary>
    /// 装备下标
    /// </summary>
    private int arrIndex;
    /// <summary>
    /// 装备等级数组
    /// </summary>
    private int[] lvlArr;
    /// <summary>
    /// 当前等级
    /// </summary>
    private int level;
    /// <summary>
    /// 升级花费
    /// </summary>
    private int cost;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(int id, EquipType equipType)
    {
        this.id = id;
        this.equipType = equipType;
        // Every lookup in SetData branches on equipType in the same way: Wing reads EquipWingData,
        // and any other type reads EquipPlaneData with the same id.
        this.title.text = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetName(id) : EquipPlaneData.Instance.GetName(id);

        string img = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetImg(id) : EquipPlaneData.Instance.GetImg(id);
        this.iconImg.sprite = SpriteManager.Instance.GetSpriteByName(img);
        this.iconImg.SetNativeSize();

        // Ids start at 1 but the level array starts at 0, so id 1 reads lvlArr[0].
        arrIndex = id - 1;
        lvlArr = this.equipType == EquipType.Wing ?
            PlayerData.Instance.GetWingLevel() : PlayerData.Instance.GetPlaneLevel();
        // The array is kept so UpgradeClick can write the new level into it and save the whole
        // array.
        level = lvlArr[arrIndex];

        // The first `level` children of starContainer are shown and the rest are hidden, so level
        // 3 turns on children 0-2 and turns off 3-4. The container needs at least MaxLevel
        // children.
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

        // At level 5 or above, the cost text, upgrade button and next-level text are hidden, but
        // the cost below is still worked out.
        bool isFull = level >= MaxLevel;
        this.costTxt.gameObject.SetActive(!isFull);
        this.upgradeBtnGo.SetActive(!isFull);
        this.upgradeTxt.gameObject.SetActive(!isFull);

        //剩余金钥解锁
        this.cost = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetCost(id) : EquipPlaneData.Instance.GetCost(id);
        //实际花费等级相关
        this.cost = this.cost * (level + 1);

        // The cost is the table cost times level+1, so a base of 10 at level 2 costs 30. The text
        // shows owned keys over that cost, such as 25/30.
        this.costTxt.text = string.Format("{0}/{1}", PlayerData.Instance.GetPropNum(PropType.Key), this.cost);

        string btnStr = "btn_blue";
        // The button turns yellow when owned keys cover the cost, including an exact match, and
        // stays blue otherwise.
        if (this.cost <= PlayerData.Instance.GetPropNum(PropType.Key))
        {
            btnStr = "btn_yellow";
        }
        this.btnImg.sprite = SpriteManager.Instance.GetSpriteByName(btnStr);

        #region 效果描述

        string des = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetDesc(id) : EquipPlaneData.Instance.GetDesc(id);

        // Wings take their starting value from GetPropValue, while planes take it from
        // GetBaseValue.
        int propValue = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetPropValue(id) : EquipPlaneData.Instance.GetBaseValue(id);

        int propUp = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetPropUp(id) : EquipPlaneData.Instance.GetPropUp(id);

        // The shown effect is start + level × step, so start 10, step 5 at level 2 gives 20. This
        // number goes into the description's {0} placeholder.
        int totalValue = propValue + level * propUp;

        this.equipEffectTxt.text = string.Format(des, totalValue);

        // The next-level text shows only the step, as a percent for wings and in seconds for
        // planes.
        string upgrade = this.equipType == EquipType.Wing ?
            "下一级  +{0}%" : "下一级  +{0}s";

        this.upgradeTxt.text = string.Format(upgrade, propUp);
        #endregion


        #region 连携效果描述


        string link = this.equipType == EquipType.Wing ?
            EquipWingData.Instance.GetLinkEffect(id) : EquipPlaneData.Instance.GetLinkEffect(id);
        Debug.Log(link);
        // Each space in the link-effect text becomes a line break.
        this.linkEffectTxt.text = link.Replace(' ', '\n');
        #endregion

    }

    /// <summary>
    /// 升级按钮的点击事件
    /// </summary>
    public void UpgradeClick()
    {
        // When keys fall short, this panel closes and nothing is spent. The key prop-not-enough
        // panel opens if the getKey ad switch is on; otherwise the shop opens.
        if (cost > PlayerData.Instance.GetPropNum(PropType.Key))
        {
            CloseClick();

            if (AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.getKey))
            {
                PropNotEnoughPanel.Instance.InitData(PropType.Key);
                UIManager.Instance.ShowPanel(PanelType.PropNotEnoughPanel);
            }
            else
            {
                UIManager.Instance.ShowPanel(PanelType.ShopPanel);
            }
            return;
        }

        PlayerData.Instance.ReducePropNum(PropType.Key, cost);

        level++;
        // The whole array, not just this entry, is joined with "|" and saved through the wing or
        // plane setter.
        lvlArr[arrIndex] = level;
        string lvlStr = ConvertTool.AnyTypeArrayToString<int>(lvlArr, "|");
        if (equipType == EquipType.Wing)
        {
            PlayerData.Instance.SetWingLevel(lvlStr);
            // The event's name value is the title text with the new level appended.
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.upgrade_chibang, new string[] { "name", this.title.text + level.ToString() });
        }
        else
        {
            PlayerData.Instance.SetPlaneLevel(lvlStr);
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.upgrade_liaoji, new string[] { "name", this.title.text + level.ToString() });
        }

        // SetData reads the level again from PlayerData, so the stars, the next cost and the
        // effect values all reflect the upgrade.
        SetData(id, equipType);
        SceneParticleController.Instance.PlayParticle("UI_UpLvl", this.iconImg.transform.position, 1.5f, null);
        // Refreshing the equipment list keeps its items' stars and costs in step with the new
        // level.
        EquipmentPanel.Instance.Refresh();
    }

    /// <summary>
    /// 关闭按钮的点击事件
    /// </summary>
    public void CloseClick()
    {
        UIManager.Instance.HidePanel(PanelType.EquipUpgradePanel);
    }
}
