/*
 * Offers a paid last flight by advert: while shown the game is paused, and hiding resumes it. The
 * ad button plays an advert whose result goes to AdvertiseFinish, where success clears the dead
 * flag, restarts equipment and starts the LastFly flight, and failure opens ResurreecPanel. Close
 * and cancel skip straight to ResurreecPanel. Show, click and close are each reported through
 * CollectInfoEvent as a plain event and as an ad event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LastFlyPanel : PanelBase
{
    public GameObject goAdBtn;
    public GameObject goCloseBtn;
    public GameObject goCanelBtn;
    public override void InitPanel()
    {
        base.InitPanel();
        EventTriggerListener.Get(goAdBtn).onClick = OnClickButton;
        EventTriggerListener.Get(goCloseBtn).onClick = OnClickButton;
        EventTriggerListener.Get(goCanelBtn).onClick = OnClickButton;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // Paired with Resume in HidePanel; the game stays paused for as long as this panel is
        // shown.
        GameController.Instance.Pause();
        ADInterface.Instance.SendPointType(ADPointType.LastFlyStart);

        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_LastFly, "state", "Show");
        CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_LastFly, AdEventType.Show, "state", "Show");
    }

    public override void HidePanel()
    {
        base.HidePanel();
        GameController.Instance.Resume();
        ADInterface.Instance.SendPointType(ADPointType.LastFlyEnd);
    }

    public override void Back()
    {
        base.Back();
        // Unlike the close buttons, back hides the panel without opening ResurreecPanel.
        UIManager.Instance.HidePanel(PanelType.LastFlyPanel);
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);

    }

    public void OnClickButton(GameObject go)
    {
        if (go == goAdBtn)
        {
            // AdvertiseFinish receives the advert's result flag.
            AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.adLastFly, AdvertiseFinish);

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_LastFly, "state", "Click");
            CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_LastFly, AdEventType.Click, "state", "Click");
        }
        else if (go == goCloseBtn)
        {
            UIManager.Instance.HidePanel(PanelType.LastFlyPanel);
            UIManager.Instance.ShowPanel(PanelType.ResurreecPanel);

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_LastFly, "state", "Close");
            CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_LastFly, AdEventType.Close, "state", "Close");
        }
        else if (go == goCanelBtn)
        {
            UIManager.Instance.HidePanel(PanelType.LastFlyPanel);
            UIManager.Instance.ShowPanel(PanelType.ResurreecPanel);

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_LastFly, "state", "Close");
            CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_LastFly, AdEventType.Close, "state", "Close");
        }
        // Runs after every branch, so each button click plays the sound, as does any other object
        // passed in.
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
    }

    public void AdvertiseFinish(bool isSuccess)
    {
        UIManager.Instance.HidePanel(PanelType.LastFlyPanel);
        if (!isSuccess)
        {
            UIManager.Instance.ShowPanel(PanelType.ResurreecPanel);
            return;
        }

        // Clearing IsDead before StartRun and StartFly lets the run continue from the last-fly
        // flight.
        GameData.Instance.IsDead = false;
        EquipmentMgr.Instance.StartRun();
        PlayerController.Instance.playerMoveController.StartFly(PlayerMoveController.FlyType.LastFly);
    }
}
