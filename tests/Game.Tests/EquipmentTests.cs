/*
 * Drives the equipment panel, its upgrade panel and the stage unlock view through the Phone
 * harness and checks what they draw. Each test builds a Phone from a PlayerData setup lambda
 * through Start, sends text commands with Do, then reads component fields of objects found by name
 * through Item and Stars, or searches the text returned by a "show" command. Plane and wing levels
 * are pipe-separated strings with one level per item, so "2|0|0|5" puts the first plane at level 2
 * and the fourth at level 5. PlayerData.Instance is read after the commands to check the keys and
 * levels they changed.
 */
using System.Linq;
using UISample;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    /// <summary>
    /// Being a property, Data reads the singleton on each access, so it sees the instance set up by
    /// the current Phone.
    /// </summary>
    private static PlayerData Data => PlayerData.Instance;

    /// <summary>
    /// Takes a scene object name such as "Plane2" or "Wing1" and returns the EquipmentPanelItem on
    /// that object.
    /// </summary>
    private static EquipmentPanelItem Item(string name) => Phone.Find(name).GetComponent<EquipmentPanelItem>();

    /// <summary>
    /// Counts the active objects among the first five children of a star container, so a level 2
    /// item gives 2; a container with fewer than five children makes GetChild throw.
    /// </summary>
    private static int Stars(Transform container) => Enumerable.Range(0, 5).Count(i => container.GetChild(i).gameObject.activeSelf);

    /// <summary>Past the guide, with keys, plane and wing levels; stage 2 unlocked.</summary>
    private static Phone Start(int keys, string planes = "0|0|0|0", string wings = "0|0|0|0")
    {
        return new Phone(d =>
        {
            Phone.PastGuide(d);
            d.AddPropNum(PropType.Key, keys);
            d.SetPlaneLevel(planes);
            d.SetWingLevel(wings);
            // Unlocks build unit 1, which makes Plane2 usable while Plane3 stays locked; a later
            // test unlocks unit 2 to free Plane3.
            d.SetBuildUnitUnlockState(1, 1);
        });
    }

    [Fact]
    public void ItemsShowTableDataStarsCostColourAndLock()
    {
        // With 25 keys, Plane1 at level 2 costs 30, so it shows "25/30" with the blue button and
        // cannot upgrade; Plane2 at level 0 costs 20, giving yellow and upgradeable; Plane4 at
        // level 5 is full, so its button object is hidden while its cost text still reads 25/240.
        using var phone = Start(25, "2|0|0|5", "1|0|0|0");
        string show = phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "show");
        Assert.Contains("panel: EquipmentPanel", show);
        EquipmentPanelItem p1 = Item("Plane1"), p2 = Item("Plane2"), p3 = Item("Plane3"), p4 = Item("Plane4");
        Assert.Equal("纸鸢号", p1.title.text);
        Assert.Equal("plane_1", p1.iconImg.sprite.name);
        Assert.Equal(2, Stars(p1.starContainer));
        Assert.Equal("25/30", p1.costTxt.text);
        Assert.Equal("btn_blue", p1.btnImg.sprite.name);
        Assert.False(p1.canUpgrade);
        Assert.False(p1.lockGo.activeSelf);
        Assert.Equal("25/20", p2.costTxt.text);
        Assert.Equal("btn_yellow", p2.btnImg.sprite.name);
        Assert.True(p2.canUpgrade);
        // Plane3's stage is not unlocked, so it shows its lock text and cannot upgrade whatever
        // the key count.
        Assert.True(p3.lockGo.activeSelf);
        Assert.Equal("解锁枫林谷获得", p3.lockTxt.text);
        Assert.False(p3.canUpgrade);
        Assert.Equal("25/240", p4.costTxt.text);
        Assert.False(p4.upgradeBtnGo.activeSelf);

        // The wing tab redraws the same list with wing data: the plane title leaves the show
        // output, and Wing1 at level 1 costs 20, so 25 keys make it upgradeable.
        show = phone.Do("call EquipmentPanel.WingClick", "show");
        Assert.Contains("title \"轻羽之翼\"", show);
        Assert.DoesNotContain("title \"纸鸢号\"", show);
        EquipmentPanelItem w1 = Item("Wing1");
        Assert.Equal("wing_1", w1.iconImg.sprite.name);
        Assert.Equal(1, Stars(w1.starContainer));
        Assert.Equal("25/20", w1.costTxt.text);
        Assert.True(w1.canUpgrade);
    }

    [Fact]
    public void KeyChangeRedrawsCostButKeepsLockedAndFullItemsFromUpgrading()
    {
        using var phone = Start(0, "5|5|0|0", "5|5|0|0");
        // The keys are added while the panel is open, so the costs below check that a change in
        // the key count redraws the list without reopening it.
        phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call PlayerData.AddPropNum Key 1000");
        // Plane1 is at level 5: 1000 keys cover its cost of 60, so the button turns yellow, yet
        // canUpgrade stays false because the level is full; Plane3 stays false because it is
        // locked.
        Assert.Equal("1000/60", Item("Plane1").costTxt.text);
        Assert.Equal("btn_yellow", Item("Plane1").btnImg.sprite.name);
        Assert.False(Item("Plane1").canUpgrade);
        Assert.False(Item("Plane3").canUpgrade);
        Assert.False(EquipmentPanel.Instance.IsShowEquipTips());

        // Taking away 995 leaves 5 keys, below Plane3's level 0 cost of 30, so its button goes
        // back to blue.
        phone.Do("call PlayerData.ReducePropNum Key 995");
        Assert.Equal("5/30", Item("Plane3").costTxt.text);
        Assert.Equal("btn_blue", Item("Plane3").btnImg.sprite.name);
    }

    [Fact]
    public void SelectingAnItemEquipsItAndItsUpgradeOpensThePanel()
    {
        using var phone = Start(50);
        // A command of the form "Object/Component.Method" calls the method on that object's
        // component; the click selects only Plane2 and equips it as curPlaneId 2.
        phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call Plane2/EquipmentPanelItem.ItemClick");
        Assert.True(Item("Plane2").selectGo.activeSelf);
        Assert.False(Item("Plane1").selectGo.activeSelf);
        Assert.Equal(2, EquipmentMgr.Instance.curPlaneId);

        // The upgrade button opens EquipUpgradePanel filled with Plane2's data.
        string show = phone.Do("call Plane2/EquipmentPanelItem.UpgradeOnClick", "wait 1", "show");
        Assert.Contains("panel: EquipUpgradePanel", show);
        Assert.Equal("青鸟号", EquipUpgradePanel.Instance.title.text);
    }

    [Fact]
    public void LockedItemIgnoresSelectAndUpgrade()
    {
        using var phone = Start(50);
        // Both clicks land on locked Plane3, so nothing is selected, curPlaneId stays 0 and the
        // upgrade panel stays closed.
        string show = phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1",
            "call Plane3/EquipmentPanelItem.ItemClick", "call Plane3/EquipmentPanelItem.UpgradeOnClick", "wait 1", "show");
        Assert.Contains("panel: EquipmentPanel", show);
        Assert.False(Item("Plane3").selectGo.activeSelf);
        Assert.Equal(0, EquipmentMgr.Instance.curPlaneId);
        Assert.False(EquipUpgradePanel.Instance.gameObject.activeSelf);

        // Opened again after its stage is unlocked, the list shows the item unlocked.
        phone.Do("key Escape", "call PlayerData.SetBuildUnitUnlockState 2 1", "call MaininterfacePanel.EquitmentClick", "call Plane3/EquipmentPanelItem.ItemClick");
        Assert.True(Item("Plane3").selectGo.activeSelf);
    }

    [Fact]
    public void UpgradePanelShowsCostEffectNextLevelAndLink()
    {
        // Plane1 at level 2 with 50 keys: the cost reads 50/30 with a yellow button, and the
        // effect, next level and link texts come from that level's data.
        using var phone = Start(50, "2|0|0|0");
        string show = phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call Plane1/EquipmentPanelItem.UpgradeOnClick", "wait 1", "show");
        Assert.Contains("title \"纸鸢号\"", show);
        Assert.Contains("costTxt \"50/30\"", show);
        Assert.Contains("equipEffectTxt \"飞行持续7秒\"", show);
        Assert.Contains("upgradeTxt \"下一级  +1s\"", show);
        Assert.Contains("linkEffectTxt \"连携效果\\n能量+5%\"", show);
        EquipUpgradePanel panel = EquipUpgradePanel.Instance;
        Assert.Equal("plane_1", panel.iconImg.sprite.name);
        Assert.Equal(2, Stars(panel.starContainer));
        Assert.Equal("btn_yellow", panel.btnImg.sprite.name);
        Assert.True(panel.upgradeBtnGo.activeSelf);
    }

    [Fact]
    public void FullWingShowsPercentEffectAndHidesCostButtonAndNextLevel()
    {
        // Wing1 at level 5 is full: five stars, and the cost text, upgrade button and next level
        // text are inactive, though upgradeTxt still holds its step text.
        using var phone = Start(50, wings: "5|0|0|0");
        phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call EquipmentPanel.WingClick", "call Wing1/EquipmentPanelItem.UpgradeOnClick");
        EquipUpgradePanel panel = EquipUpgradePanel.Instance;
        Assert.Equal("能量加成15%", panel.equipEffectTxt.text);
        Assert.Equal("下一级  +2%", panel.upgradeTxt.text);
        Assert.Equal(5, Stars(panel.starContainer));
        Assert.False(panel.costTxt.gameObject.activeSelf);
        Assert.False(panel.upgradeBtnGo.activeSelf);
        Assert.False(panel.upgradeTxt.gameObject.activeSelf);
    }

    [Fact]
    public void UpgradeTakesKeysSavesLevelSendsItsEventAndRedraws()
    {
        // Upgrading Plane1 from level 2 costs 30, so 50 keys become 20; the level is saved as
        // "3|0|0|5", and the level 3 cost of 40 turns the button blue because 20 < 40.
        using var phone = Start(50, "2|0|0|5", "1|0|0|0");
        phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call Plane1/EquipmentPanelItem.UpgradeOnClick", "wait 1");
        string output = phone.Do("call EquipUpgradePanel.UpgradeClick");
        // The event carries the item title followed by its new level, 3.
        Assert.Contains("Android: CollectInfoEvent(upgrade_liaoji, name=纸鸢号3)", output);
        Assert.Equal(20, Data.GetPropNum(PropType.Key));
        Assert.Equal("3|0|0|5", PlayerPrefs.GetString("PlaneLevel"));
        EquipUpgradePanel panel = EquipUpgradePanel.Instance;
        Assert.Equal("20/40", panel.costTxt.text);
        Assert.Equal("飞行持续8秒", panel.equipEffectTxt.text);
        Assert.Equal(3, Stars(panel.starContainer));
        Assert.Equal("btn_blue", panel.btnImg.sprite.name);
        // The level-up effect object UI_UpLvl with its ParticleSystem is expected in the scene
        // after an upgrade.
        Assert.NotNull(Phone.Find("UI_UpLvl").GetComponent<ParticleSystem>());
        // The list behind the upgrade panel is redrawn too: Plane1 shows the new cost and stars,
        // and Plane2 now reads 20/20.
        Assert.Equal("20/40", Item("Plane1").costTxt.text);
        Assert.Equal(3, Stars(Item("Plane1").starContainer));
        Assert.Equal("20/20", Item("Plane2").costTxt.text);

        // A wing's upgrade saves the wing levels only and sends the wing event.
        phone.Do("call EquipmentPanel.WingClick", "call Wing1/EquipmentPanelItem.UpgradeOnClick");
        // Wing1 at level 1 costs 20, which uses up the remaining 20 keys and leaves 0, while the
        // saved plane levels stay as they were.
        output = phone.Do("call EquipUpgradePanel.UpgradeClick");
        Assert.Contains("Android: CollectInfoEvent(upgrade_chibang, name=轻羽之翼2)", output);
        Assert.Equal("2|0|0|0", PlayerPrefs.GetString("WingLevel"));
        Assert.Equal(new[] { 3, 0, 0, 5 }, Data.GetPlaneLevel());
        Assert.Equal(0, Data.GetPropNum(PropType.Key));
        Assert.Equal(2, Stars(Item("Wing1").starContainer));
    }

    [Fact]
    public void TooFewKeysClosesThePanelThenOffersKeysOrTheShop()
    {
        // Five keys are below Plane1's level 0 cost, so the upgrade closes the panel, opens
        // PropNotEnoughPanel and changes neither keys nor levels.
        using var phone = Start(5);
        string show = phone.Do("call MaininterfacePanel.EquitmentClick", "wait 1", "call Plane1/EquipmentPanelItem.UpgradeOnClick",
            "call EquipUpgradePanel.UpgradeClick", "wait 1", "show");
        Assert.Contains("panel: PropNotEnoughPanel", show);
        Assert.Contains("tipText \"Key不足\"", show);
        Assert.False(EquipUpgradePanel.Instance.gameObject.activeSelf);
        Assert.Equal(5, Data.GetPropNum(PropType.Key));
        Assert.Equal(new[] { 0, 0, 0, 0 }, Data.GetPlaneLevel());

        // With the getKey advert switch off, the same failure opens ShopPanel instead.
        show = phone.Do("call AdvertisementData.SetSwitch getKey false", "call Plane1/EquipmentPanelItem.UpgradeOnClick",
            "call EquipUpgradePanel.UpgradeClick", "wait 1", "show");
        Assert.Contains("panel: ShopPanel", show);
        Assert.False(EquipUpgradePanel.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void UnlockViewShowsTheStagesNewPlaneAndWingAndHidesTheRest()
    {
        using var phone = new Phone(Phone.PastGuide);
        string right = "call MaininterfacePanel.RightSwitchSceneOnClick";
        // Three right switches from the start scene, then HideTopAndBottom, show the unlock view
        // of that stage; it lists one new plane, so the second slot stays inactive.
        phone.Do(right, right, right, "call MaininterfacePanel.HideTopAndBottom", "wait 1");
        NewEquipItem first = Phone.Find("NewEquipItem0").GetComponent<NewEquipItem>();
        GameObject second = Phone.Find("NewEquipItem1");
        Assert.Equal("苍龙号", first.nameText.text);
        Assert.Equal("plane_4", first.icon.sprite.name);
        Assert.True(first.gameObject.activeInHierarchy);
        Assert.False(second.activeSelf);

        // One stage back the view lists a plane and a wing, redrawing the same two slots and
        // showing the second.
        phone.Do("call MaininterfacePanel.LeftSwitchSceneOnClick", "call MaininterfacePanel.HideTopAndBottom", "wait 1");
        Assert.Equal("赤隼号", first.nameText.text);
        Assert.True(second.activeSelf);
        Assert.Equal("烈焰之翼", second.GetComponent<NewEquipItem>().nameText.text);
    }
}
