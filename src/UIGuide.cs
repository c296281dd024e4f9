/*
 * Runs an on-screen tutorial overlay. Show(step) activates the highlight object for one GuideStep,
 * sets the background image, places the finger animation between two points and sends analytics
 * events. Hide(step) deactivates that step's object, hides the finger and turns off the whole
 * overlay. The public click handlers are the buttons pressed during a step: each hides its step,
 * forwards the real action to another panel, records the step as done in PlayerData, and sometimes
 * chains straight into the next Show. For the four swipe steps, Update reads mouse drags and hides
 * the step once the drag matches.
 */
#region

using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class UIGuide : SingletonMonoBehaviour<UIGuide>
{
	/// <summary>
	/// Subscribers get true at the end of every Show and false at the end of every Hide. A chained
	/// handler therefore raises false and then true within one call.
	/// </summary>
	public Action<bool> GuideShowEvent;
	public FingerAnimation fingerAnimation;
	public GameObject GameUpOperationObj;
	public GameObject GameDownOperationObj;
	public GameObject GameLeftOperationObj;
	public GameObject GameRightOperationObj;
	public GameObject StartGameObj;
	public GameObject CharacterDetailObj;
	public GameObject MainEnterBuildObj;
	public GameObject EnterBuildObj;
	public GameObject BuildUpgradeObj;
	public GameObject EnterTreasureObj;
	public GameObject OpenTreasureObj;
	public GameObject GetTreasureObj;
	public GameObject PropUpgradeObj;
	public GameObject GoObj;
	public GameObject equipmentBtn;
	public GameObject equipPlane;
	public GameObject wingBtn;
	public Image BgImage;
	public ParticleSystem shouzhiPs;
	/// <summary>
	/// Set by Show and never cleared by Hide, so after a Hide it still names the last step shown.
	/// IEHide and Update both read it.
	/// </summary>
	public GuideStep curGuideStep;
	private PlayerInputType guideInputType;
	private GameObject curObj;
	/// <summary>
	/// Reset to 0 by FirstEnterStartGame and then raised by one on every Show, so it numbers the
	/// shows since the player first entered. GetStepDesc uses the number to tell repeated steps
	/// apart.
	/// </summary>
	private int guideStepCount;

	/// <summary>
	/// With alpha 0 the background object stays active but draws nothing. The 0.65 alpha version
	/// dims the screen behind the highlight.
	/// </summary>
	private Color translucentZero = new Color(1, 1, 1, 0);
	private Color translucentHalf = new Color(1, 1, 1, 0.65f);


	private const int referenceResolutionWidth = 720;
	private const int referenceResolutionHeight = 1280;
	private int origScreenWidth;
	private int origScreenHeight;

	public GameObject QuickOpenTreasureObj;
	public GameObject RankObj;

	private void Start()
	{
		// Zero offsets stretch this RectTransform to exactly fill its parent's rect.
		RectTransform rectTransform = transform.GetComponent<RectTransform>();
		rectTransform.offsetMin = new Vector2(0, 0);
		rectTransform.offsetMax = new Vector2(0, 0);
	}

	public void Show(GuideStep step)
	{
		curGuideStep = step;
		gameObject.SetActive(true);
		BgImage.gameObject.SetActive(true);
		// Several steps re-parent the finger under their target and Hide never moves it back.
		// Resetting it here makes the positions of steps that skip re-parenting local to this
		// overlay.
		fingerAnimation.transform.SetParent(transform);
		Vector3 beginPos;
		Vector3 endPos;
		switch (step)
		{
			case GuideStep.GameStartOperation:
				BgImage.gameObject.SetActive(false);
				GoObj.SetActive(true);
				// Scale starts at zero so the OutBack tween grows the object from nothing to full
				// size over 0.4s. The 0.4s shake is appended after it.
				GoObj.transform.localScale = Vector3.zero;

				Sequence sequenceGo = DOTween.Sequence();
				sequenceGo.Append(
					GoObj.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack));
				sequenceGo.Append(
					GoObj.transform.DOShakeScale(0.4f, 0.4f));
				sequenceGo.Play();
				curObj = GoObj;
				// This step has no button, so IEHide closes it on a timer instead of a click.
				StartCoroutine("IEHide");
				GameInfoEvent.SendGameEvent(GameEventType.GameUpAndRightOperation);
				break;
			case GuideStep.GameUpOperation:
				BgImage.gameObject.SetActive(false);
				GameUpOperationObj.SetActive(true);
				// The finger strokes from (34,-125) to (34,65), 190 units straight up, matching
				// the swipe that Update waits for. The down, left and right steps likewise move
				// only along the axis of their swipe.
				fingerAnimation.InitInfo(new Vector3(34f, -125f, 0), new Vector3(34, 65, 0), 1f, Vector3.zero, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.GameUpOperation);
				break;
			case GuideStep.GameDownOperation:
				BgImage.gameObject.SetActive(false);
				GameDownOperationObj.SetActive(true);
				fingerAnimation.InitInfo(new Vector3(34f, 45f, 0), new Vector3(34, -135, 0), 1f, Vector3.zero, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.GameDownOperation);
				break;
			case GuideStep.GameLeftOperation:
				BgImage.gameObject.SetActive(false);
				GameLeftOperationObj.SetActive(true);
				fingerAnimation.InitInfo(new Vector3(110, -38, 0), new Vector3(-70f, -38f, 0), 1f, Vector3.zero, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.GameLeftOperation);
				break;
			case GuideStep.GameRightOperation:
				BgImage.gameObject.SetActive(false);
				GameRightOperationObj.SetActive(true);
				fingerAnimation.InitInfo(new Vector3(-55f, -38f, 0), new Vector3(135, -38, 0), 1f, Vector3.zero, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.GameRightOperation);
				break;
			case GuideStep.FirstEnterStartGame:
				// Only the first entry uses an invisible background. The later start-game steps
				// dim it instead.
				BgImage.color = translucentZero;
				StartGameObj.SetActive(true);
				// Under StartGameObj the begin point (30,-480) is local to that button. The end
				// point is that plus (30,-30), which is (60,-510).
				fingerAnimation.transform.SetParent(StartGameObj.transform);
				beginPos = new Vector3(30, -480, 0);
				endPos = beginPos + new Vector3(30, -30f, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.FirstEnterMainUI);
				break;
			case GuideStep.SecondStartGame:
				// Steps that never set BgImage.color keep whatever color the previous step left,
				// for example OpenTreasure and the ranking steps.
				BgImage.color = translucentHalf;
				BgImage.gameObject.SetActive(true);
				StartGameObj.SetActive(true);
				fingerAnimation.transform.SetParent(StartGameObj.transform);
				beginPos = new Vector3(30, -480, 0);
				endPos = beginPos + new Vector3(30, -30f, 0);

				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward, 0f);
				fingerAnimation.Show();
				Debug.Log("第二次主界面");
				break;
			case GuideStep.ThirdStartGame:
				BgImage.color = translucentHalf;
				BgImage.gameObject.SetActive(true);
				StartGameObj.SetActive(true);
				fingerAnimation.transform.SetParent(StartGameObj.transform);
				beginPos = new Vector3(30, -480, 0);
				endPos = beginPos + new Vector3(30, -30f, 0);

				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward, 0f);
				fingerAnimation.Show();
				Debug.Log("第三次主界面");
				break;
			case GuideStep.FourthStartGame:
				BgImage.color = translucentHalf;
				BgImage.gameObject.SetActive(true);
				StartGameObj.SetActive(true);
				fingerAnimation.transform.SetParent(StartGameObj.transform);
				beginPos = new Vector3(30, -480, 0);
				endPos = beginPos + new Vector3(30, -30f, 0);

				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward, 0f);
				fingerAnimation.Show();
				Debug.Log("第四次主界面");
				break;
			case GuideStep.EnterCharacterUpgrade:
				BgImage.color = translucentHalf;
				CharacterDetailObj.SetActive(true);
				fingerAnimation.transform.SetParent(CharacterDetailObj.transform);
				beginPos = new Vector3(20, -20, 0);
				endPos = beginPos + new Vector3(30, -30f, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward, 0f);
				fingerAnimation.Show();
				// Disables UIManager's isCanBack until a later step or IEHide sets it true again.
				// Hide restores it only for BuildItemUpgrade and PropUpgrade.
				UIManager.Instance.isCanBack = false;
				GameInfoEvent.SendGameEvent(GameEventType.EnterPlayerUpgradeUI);
				break;

			case GuideStep.EnterBuildUpgrade:
				BgImage.color = translucentHalf;
				EnterBuildObj.SetActive(true);
				fingerAnimation.transform.SetParent(EnterBuildObj.transform);
				beginPos = new Vector3(-60, 90, 0);
				endPos = beginPos + new Vector3(30, -30, 0);
				// Vector3.forward * 180 passes (0,0,180) as the fourth argument, where most steps
				// pass (0,0,1).
				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward * 180f, 0f);
				fingerAnimation.Show();
				UIManager.Instance.isCanBack = false;
				GameInfoEvent.SendGameEvent(GameEventType.EnterBuildUI);
				break;
			case GuideStep.SecondEnterBuildUpgrade:
				BgImage.color = translucentHalf;
				MainEnterBuildObj.SetActive(true);
				fingerAnimation.transform.SetParent(MainEnterBuildObj.transform);
				beginPos = new Vector3(-60, 90, 0);
				endPos = beginPos + new Vector3(30, -30, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1f, Vector3.forward * 180f, 0f);
				fingerAnimation.Show();
				UIManager.Instance.isCanBack = false;
				GameInfoEvent.SendGameEvent(GameEventType.SecondEnterBuildUI);
				break;
			case GuideStep.BuildItemUpgrade:
				BgImage.color = translucentHalf;
				BuildUpgradeObj.SetActive(true);
				// Without re-parenting, the finger is placed from the target's localPosition plus
				// (30,-30). A target at (100,200) gives begin (130,170) and end (150,150).
				beginPos = BuildUpgradeObj.transform.localPosition + new Vector3(30f, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				UIManager.Instance.isCanBack = false;
				break;
			case GuideStep.EnterTreasure:
				EnterTreasureObj.SetActive(true);
				BgImage.color = translucentHalf;
				beginPos = EnterTreasureObj.transform.localPosition + new Vector3(30f, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.EnterTreasure);
				break;
			case GuideStep.SecondEnterTreasure:
				EnterTreasureObj.SetActive(true);
				BgImage.color = translucentHalf;
				beginPos = EnterTreasureObj.transform.localPosition + new Vector3(30f, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				Debug.Log("第二次进入宝箱");
				GameInfoEvent.SendGameEvent(GameEventType.SecondEnterTreasure);
				break;
			case GuideStep.OpenTreasure:
				OpenTreasureObj.SetActive(true);
				fingerAnimation.transform.SetParent(OpenTreasureObj.transform);
				beginPos = new Vector3(20, -20, 0);
				endPos = beginPos + new Vector3(30, -30, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				// The event carries the current chest count as a string under the key "Num_Chest".
				GameInfoEvent.SendGameEvent(GameEventType.UnlockTreasure, "Num_Chest",
					MainTresaure.Instance.GetTreasureCount().ToString());
				break;
			case GuideStep.SecondOpenTreasure:
				BgImage.gameObject.SetActive(true);
				OpenTreasureObj.SetActive(true);
				fingerAnimation.transform.SetParent(OpenTreasureObj.transform);
				beginPos = new Vector3(20, -20, 0);
				endPos = beginPos + new Vector3(30, -30, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.SecondUnlockTreasure, "Num_Chest",
					MainTresaure.Instance.GetTreasureCount().ToString());
				break;
			// Neither quick-open step sends a game event or sets the background color. Their only
			// difference is the description GetStepDesc returns.
			case GuideStep.QuickOpenTreasure:
				QuickOpenTreasureObj.SetActive(true);
				beginPos = QuickOpenTreasureObj.transform.localPosition + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.SecondQuickOpenTreasure:
				QuickOpenTreasureObj.SetActive(true);
				beginPos = QuickOpenTreasureObj.transform.localPosition + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.NowOpenTreasure:
				GetTreasureObj.SetActive(true);
				beginPos = GetTreasureObj.transform.localPosition + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				GameInfoEvent.SendGameEvent(GameEventType.NowOpenTreasure);
				break;
			case GuideStep.PropUpgrade:
				PropUpgradeObj.SetActive(true);
				beginPos = PropUpgradeObj.transform.localPosition + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				curObj = PropUpgradeObj;
				UIManager.Instance.isCanBack = false;
				// Both panels are refreshed after the step's state is set, before the
				// PlayerUpgrade event is sent.
				ShopPanel.Instance.RefreshShopItem();
				BuildingDetailPanel.Instance.RefreshBuildingItem();
				GameInfoEvent.SendGameEvent(GameEventType.PlayerUpgrade);
				break;
			case GuideStep.Ranking:
				RankObj.SetActive(true);
				beginPos = RankObj.transform.localPosition + new Vector3(30f, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.RankingRule:
				BgImage.gameObject.SetActive(false);
				// Fixed screen points are used because there is no target object. (280,365) plus
				// (30,-30) gives begin (310,335) and end (330,315).
				beginPos = new Vector3(280, 365, 0) + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.RankingDan:
				BgImage.gameObject.SetActive(false);
				beginPos = new Vector3(164, -471, 0) + new Vector3(30, -30, 0);
				endPos = beginPos + new Vector3(20, -20, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.ClickEquipmentBtn:
				BgImage.gameObject.SetActive(true);
				equipmentBtn.SetActive(true);
				fingerAnimation.transform.SetParent(equipmentBtn.transform);
				beginPos = new Vector3(20, -20, 0);
				endPos = beginPos + new Vector3(30, -30, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				break;
			case GuideStep.ClickPlaneBtn:
				BgImage.gameObject.SetActive(true);
				// This step gives both endpoints directly instead of deriving the end from the
				// begin point.
				beginPos = new Vector3(-92, -399f, 0);
				endPos = new Vector3(-204, -296f, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				equipPlane.SetActive(true);
				// The overlay's equipment item is filled with id 1 and type Plane, the same id and
				// type that ClickPlaneBtn later selects in EquipmentPanel.
				equipPlane.GetComponentInChildren<EquipmentPanelItem>().SetData(1, EquipType.Plane);
				break;
			case GuideStep.ClickWingSwitch:
				BgImage.gameObject.SetActive(true);
				beginPos = new Vector3(198f, -68, 0);
				endPos = new Vector3(184, -18, 0);
				fingerAnimation.InitInfo(beginPos, endPos, 1, Vector3.forward, 0);
				fingerAnimation.Show();
				wingBtn.SetActive(true);
				break;

			case GuideStep.HomeStartHand:
				// Nothing is shown for this step, but it still counts, logs analytics and raises
				// GuideShowEvent below.
				break;
		}

		if (step == GuideStep.FirstEnterStartGame)
		{
			// Only this step restarts numbering, so the first entry is logged as step 1.
			guideStepCount = 0;
		}

		guideStepCount++;
		// Logs the step name and its description each time, including steps that have no case
		// above.
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Guide, "type", step.ToString(), "step",
			GetStepDesc(step, guideStepCount));

		if (GuideShowEvent != null)
		{
			GuideShowEvent(true);
		}
	}

	/// <summary>
	/// Clears the first-entry flag and saves it before the wait, then re-enables back navigation
	/// and touch input. Only the hide is delayed.
	/// </summary>
	private IEnumerator IEHide()
	{
		PlayerData.Instance.SetIsFirstEnterGame(false);
		PlayerData.Instance.SaveData();
		UIManager.Instance.isCanBack = true;
		PlayerController.Instance.playerInputController.isCanTouch = true;
		PlayerController.Instance.playerInputController.isGuidePlayerInput = false;
		yield return new WaitForSeconds(1.5f);
		// Hides whichever step is current after 1.5s. If Show ran again during the wait, that
		// newer step is the one hidden.
		Hide(curGuideStep);
	}

	public void Hide(GuideStep step)
	{
		// Steps with no case here, such as the Second and Third variants, keep their highlight
		// object active. Only the overlay root and the finger are turned off for them.
		switch (step)
		{
			case GuideStep.GameUpOperation:
				GameUpOperationObj.SetActive(false);
				break;
			case GuideStep.GameDownOperation:
				GameDownOperationObj.SetActive(false);
				break;
			case GuideStep.GameLeftOperation:
				GameLeftOperationObj.SetActive(false);
				break;
			case GuideStep.GameRightOperation:
				GameRightOperationObj.SetActive(false);
				break;
			case GuideStep.FirstEnterStartGame:
				StartGameObj.SetActive(false);
				break;
			case GuideStep.SecondStartGame:
				// SecondStartGame turns off the particle object and leaves StartGameObj active.
				shouzhiPs.gameObject.SetActive(false);
				break;
			case GuideStep.EnterCharacterUpgrade:
				CharacterDetailObj.SetActive(false);
				break;
			case GuideStep.EnterBuildUpgrade:
				EnterBuildObj.SetActive(false);
				break;
			case GuideStep.SecondEnterBuildUpgrade:
				MainEnterBuildObj.SetActive(false);
				break;
			case GuideStep.BuildItemUpgrade:
				BuildUpgradeObj.SetActive(false);
				UIManager.Instance.isCanBack = true;
				break;
			case GuideStep.EnterTreasure:
				EnterTreasureObj.SetActive(false);
				break;
			case GuideStep.OpenTreasure:
				OpenTreasureObj.SetActive(false);
				break;
			case GuideStep.QuickOpenTreasure:
				QuickOpenTreasureObj.SetActive(false);
				break;
			case GuideStep.NowOpenTreasure:
				GetTreasureObj.SetActive(false);
				break;
			case GuideStep.PropUpgrade:
				PropUpgradeObj.SetActive(false);
				UIManager.Instance.isCanBack = true;
				break;
			case GuideStep.GameStartOperation:
				GoObj.SetActive(false);
				break;
			case GuideStep.Ranking:
				RankObj.SetActive(false);
				break;
			case GuideStep.RankingRule:
			// These steps have no highlight object of their own, so only the finger needs hiding.
			case GuideStep.RankingDan:
				fingerAnimation.Hide();
				break;
			case GuideStep.ClickEquipmentBtn:
				equipmentBtn.SetActive(false);
				break;
			case GuideStep.ClickPlaneBtn:
				equipPlane.SetActive(false);
				break;
			case GuideStep.ClickWingSwitch:
				wingBtn.SetActive(false);
				break;
		}

		// Runs for every step, including steps with no case above.
		fingerAnimation.Hide();
		gameObject.SetActive(false);
		if (GuideShowEvent != null)
		{
			GuideShowEvent(false);
		}
	}

	public void StartGameOnClick()
	{
		// Every start-game variant shares StartGameObj, so hiding the first variant's object
		// closes any of them.
		Hide(GuideStep.FirstEnterStartGame);
		// Each press sets the first of the first, second and third flags that is still false, so
		// successive presses send FirstStartLevel, SecondStartLevel and ThirdStartLevel in that
		// order.
		if (!PlayerData.Instance.GetUIGuideFirstStartGameState())
		{
			PlayerData.Instance.SetUIGuideFirstStartGameState(true);
			GameInfoEvent.SendGameEvent(GameEventType.FirstStartLevel);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondStartGameState())
			{
				PlayerData.Instance.SetUIGuideSecondStartGameState(true);
				GameInfoEvent.SendGameEvent(GameEventType.SecondStartLevel);
			}
			else
			{
				if (!PlayerData.Instance.GetUIGuideThirdStartGameState())
				{
					PlayerData.Instance.SetUIGuideThirdStartGameState(true);
					GameInfoEvent.SendGameEvent(GameEventType.ThirdStartLevel);
				}
				else
				{
					// Reached on every press once the first three flags are set, so
					// ForthStartLevel is sent each time after that. Nothing here calls SaveData.
					PlayerData.Instance.SetUIGuideFourthStartGameState(true);
					GameInfoEvent.SendGameEvent(GameEventType.ForthStartLevel);
				}
			}
		}

		MaininterfacePanel.Instance.StartGameOnClick();
	}

	public void CharacterDetailOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.ButtonClick);
		Hide(GuideStep.EnterCharacterUpgrade);
		CharacterShowManager.Instance.ShowCurRoleJumpIn();
		UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
		UIManager.Instance.ShowPanel(PanelType.CharacterDetailPanel);
	}

	public void PropUpgradeOnClick()
	{
		Hide(GuideStep.PropUpgrade);
		// Clicks the first prop level item, so propLevelItemArray must have at least one entry.
		CharacterDetailPanel.Instance.propLevelItemArray[0].OnClick();
		// Sets only the first of the two upgrade flags that is still false. Once both are true the
		// press changes no flag but still saves.
		if (!PlayerData.Instance.GetUIGuideCharacterUpgradeState())
		{
			PlayerData.Instance.SetUIGuideCharacterUpgradeState(true);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondCharacterUpgradeState())
			{
				PlayerData.Instance.SetUIGuideSecondCharacterUpgradeState(true);
			}
		}

		PlayerData.Instance.SaveData();
		UIManager.Instance.HidePanel(PanelType.CharacterDetailPanel);
		UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
		BottomParts.Instance.HidePanel();
	}

	public void EnterBuildPanelOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.ButtonClick);
		if (!PlayerData.Instance.GetUIGuideBuildUpgradeState())
		{
			PlayerData.Instance.SetUIGuideBuildUpgradeState(true);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondBuildUpgradeState())
			{
				PlayerData.Instance.SetUIGuideSecondBuildUpgradeState(true);
			}
		}

		// Both entry variants are hidden because either one may have been shown. Hiding a variant
		// that is not shown still turns off the overlay.
		Hide(GuideStep.EnterBuildUpgrade);
		Hide(GuideStep.SecondEnterBuildUpgrade);
		MainBgController.Instance.ShowInMainPanel();
		PlayerCamera.Instance.SetCameraType(PlayerCamera.CameraType.SceneShow);
		UIManager.Instance.HidePanel(PanelType.GameEndingScorePanel);
		UIManager.Instance.ShowPanel(PanelType.BuildingDetailPanel);
		// Must come after the Hides above, since each Hide turns off the overlay root that this
		// Show turns back on.
		Show(GuideStep.BuildItemUpgrade);
		CharacterShowManager.Instance.ShowCurRoleJumpIn();
	}

	public void BuildUpradeOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.ButtonClick);

		Hide(GuideStep.BuildItemUpgrade);
		// Upgrades the building entry at key 1 then 1 directly, so that entry must exist in
		// buildingUpgradeItemDic.
		BuildingDetailPanel.Instance.buildingUpgradeItemDic[1][1].SuccessUpgrade();
		PlayerData.Instance.SaveData();
		// EnterBuildPanelOnClick has already set the flags. After the first pass only the first
		// flag is true, giving BuildingUpgrade; after the second pass both are true, giving
		// SecondBuildingUpgrade. With neither flag set no event is sent.
		if (PlayerData.Instance.GetUIGuideBuildUpgradeState() &&
		    !PlayerData.Instance.GetUIGuideSecondBuildUpgradeState())
		{
			GameInfoEvent.SendGameEvent(GameEventType.BuildingUpgrade);
		}
		else if (PlayerData.Instance.GetUIGuideSecondBuildUpgradeState())
		{
			GameInfoEvent.SendGameEvent(GameEventType.SecondBuildingUpgrade);
		}

		UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
	}

	public void EnterTreasureOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.ButtonClick);
		UIManager.Instance.HidePanel(PanelType.GameEndingScorePanel);
		// SecondEnterTreasure uses the same EnterTreasureObj, so this Hide closes either variant.
		Hide(GuideStep.EnterTreasure);
		if (!PlayerData.Instance.GetUIGuideEnterTreasureState())
		{
			PlayerData.Instance.SetUIGuideEnterTreasureState(true);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondEnterTreasureState())
			{
				PlayerData.Instance.SetUIGuideSecondEnterTreasureState(true);
			}
		}

		MainBgController.Instance.ShowInMainPanel();

		// The main panel is shown 0.1s later by method name, so renaming
		// DelayShowMaininterfacePanel breaks this call silently. SaveData below runs before that
		// delayed show.
		Invoke("DelayShowMaininterfacePanel", 0.1f);


		PlayerData.Instance.SaveData();
	}

	private void DelayShowMaininterfacePanel()
	{
		UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
	}

	public void OpenTreasureOnClick()
	{
		Hide(GuideStep.OpenTreasure);
		// The first treasure item is clicked only while one of the two open flags is still false.
		// After both are set, this handler only hides the step, and it never saves.
		if (!PlayerData.Instance.GetUIGuideOpenTreasureState())
		{
			MainTresaure.Instance.mainTreasureItems[0].OnTreasureClick();
			PlayerData.Instance.SetUIGuideOpenTreasureState(true);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondOpenTreasureState())
			{
				MainTresaure.Instance.mainTreasureItems[0].OnTreasureClick();
				PlayerData.Instance.SetUIGuideSecondOpenTreasureState(true);
			}
		}
	}

	public void QuickOpenTreasureOnClick()
	{
		Hide(GuideStep.QuickOpenTreasure);
		MainTreasureProbabilityPanel.Instance.OnUnlockClick();
		PlayerData.Instance.SaveData();
	}

	public void GetTreasureOnClick()
	{
		Hide(GuideStep.NowOpenTreasure);
		// Adds 36 keys only when the player holds fewer than 36. Ten keys become 46, while 36 or
		// more are left unchanged before OnBuyOpenClick.
		if (PlayerData.Instance.GetPropNum(PropType.Key) < 36)
		{
			PlayerData.Instance.AddPropNum(PropType.Key, 36);
		}

		MainTreasureProbabilityPanel.Instance.OnBuyOpenClick();
		if (!PlayerData.Instance.GetUIGuideNowOpenTreasureState())
		{
			PlayerData.Instance.SetUIGuideNowOpenTreasureState(true);
		}
		else
		{
			if (!PlayerData.Instance.GetUIGuideSecondNowOpenTreasureState())
			{
				PlayerData.Instance.SetUIGuideSecondNowOpenTreasureState(true);
			}
		}

		PlayerData.Instance.SaveData();
	}

	public void RankingOnClick()
	{
		Hide(GuideStep.Ranking);
		UIManager.Instance.ShowPanel(PanelType.RankingPanel);
		PlayerData.Instance.SetUIGuideRankingState(true);
		PlayerData.Instance.SaveData();
	}

	public void ClickEquipmentBtnClick()
	{
		// The equipment guide chains three steps: the equipment button, then the plane item, then
		// the wing switch. Each handler hides its own step and shows the next.
		MaininterfacePanel.Instance.EquitmentClick();
		Hide(GuideStep.ClickEquipmentBtn);
		Show(GuideStep.ClickPlaneBtn);
	}

	public void ClickPlaneBtn()
	{
		EquipmentPanel.Instance.SetItemSelect(1, EquipType.Plane);
		Hide(GuideStep.ClickPlaneBtn);
		Show(GuideStep.ClickWingSwitch);
	}

	public void ClickWingSwitch()
	{
		EquipmentPanel.Instance.WingClick();
		Hide(GuideStep.ClickWingSwitch);
		// The final step sets the equipment flag but does not call SaveData here.
		PlayerData.Instance.SetGuideEquipmentState(true);
	}

	/// <summary>
	/// Update runs only while the overlay is active, and Hide deactivates it. So swipes are read
	/// only between Show and Hide of a swipe step.
	/// </summary>
	private void Update()
	{
		if (curGuideStep == GuideStep.GameLeftOperation)
		{
			guideInputType = PlayerInputType.Left;
		}
		else if (curGuideStep == GuideStep.GameRightOperation)
		{
			guideInputType = PlayerInputType.Right;
		}
		else if (curGuideStep == GuideStep.GameUpOperation)
		{
			guideInputType = PlayerInputType.Up;
		}
		else if (curGuideStep == GuideStep.GameDownOperation)
		{
			guideInputType = PlayerInputType.Down;
		}
		else
		{
			return;
		}

		// MouseInput is called only for the four swipe steps, so its press state does not advance
		// during other steps.
		PlayerInputType inputType = MouseInput();
		if (inputType == PlayerInputType.Null)
		{
			return;
		}

		// A wrong swipe or a plain click is ignored and the step stays up. A match resumes time,
		// unpauses, hands the direction to the player controller and then hides.
		if (guideInputType == inputType)
		{
			GameTime.Instance.TimeScale = 1;
			GameData.Instance.IsPause = false;


			PlayerController.Instance.playerInputController.GuidePlayerInput = inputType;
			Hide(curGuideStep);
		}
	}

	/// <summary>
	/// Drag state kept between frames: the press position, whether the press can still produce a
	/// result, and the 2-pixel dead zone.
	/// </summary>
	private PlayerInputType inputType;
	private bool activeInput = false;
	private Vector3 currentPos;
	private Vector3 moveDeltaPos = Vector3.zero;
	private float minTouch = 2;

	/// <summary>
	/// Reports at most one direction per press. Choosing a direction disarms activeInput, so later
	/// frames of the same drag return Null.
	/// </summary>
	private PlayerInputType MouseInput()
	{
		inputType = PlayerInputType.Null;
		if (Input.GetMouseButtonDown(0))
		{
			currentPos = Input.mousePosition;
			activeInput = true;
		}

		if (Input.GetMouseButton(0) && activeInput == true)
		{
			moveDeltaPos = Input.mousePosition - currentPos;
			// Inside the dead zone the method returns early with activeInput still armed, so a
			// release before moving 2 pixels (squared distance under 4) yields Click.
			if (moveDeltaPos.sqrMagnitude < minTouch * minTouch)
			{
				inputType = PlayerInputType.Null;
				return inputType;
			}

			// Each dot product measures the drag along one axis, and the largest positive value
			// wins. A drag of (5,-12) scores Down 12 and Right 5, giving Down. Because the
			// comparisons are strict, ties go to the earlier check, so (10,10) gives Up.
			float maxDot = 0;
			float dotV = Vector3.Dot(moveDeltaPos, Vector3.up);
			if (dotV > maxDot)
			{
				maxDot = dotV;
				inputType = PlayerInputType.Up;
				activeInput = false;
			}

			dotV = Vector3.Dot(moveDeltaPos, Vector3.down);
			if (dotV > maxDot)
			{
				maxDot = dotV;
				inputType = PlayerInputType.Down;
				activeInput = false;
			}

			dotV = Vector3.Dot(moveDeltaPos, Vector3.left);
			if (dotV > maxDot)
			{
				maxDot = dotV;
				inputType = PlayerInputType.Left;
				activeInput = false;
			}

			dotV = Vector3.Dot(moveDeltaPos, Vector3.right);
			if (dotV > maxDot)
			{
				maxDot = dotV;
				inputType = PlayerInputType.Right;
				activeInput = false;
			}
		}

		// Click is reported only when the press was never turned into a direction. The release
		// then disarms in every case.
		if (Input.GetMouseButtonUp(0))
		{
			if (activeInput)
			{
				inputType = PlayerInputType.Click;
			}

			activeInput = false;
		}


		return inputType;
	}

	/// <summary>
	/// Maps a step to the description string sent with the Guide analytics event. Steps without a
	/// case, such as the Second and Third variants, get an empty string.
	/// </summary>
	private string GetStepDesc(GuideStep stepType, int stepIndex)
	{
		string result;
		switch (stepType)
		{
			case GuideStep.FirstEnterStartGame:
				result = "第一次进入游戏";
				break;
			case GuideStep.GameUpOperation:
				// Up swipe steps are told apart by their show count: index 2 picks the first
				// string and any other index picks the second.
				result = stepIndex == 2 ? "向上跳跃教程" : "第二次向上跳跃教程";
				break;
			case GuideStep.GameDownOperation:
				result = "向下滑铲教程";
				break;
			case GuideStep.GameLeftOperation:
				result = "向左移动教程";
				break;
			case GuideStep.GameRightOperation:
				// The right swipe works the same way, with index 5 picking the first string.
				result = stepIndex == 5 ? "向右移动教程" : "空中向右教程";
				break;
			case GuideStep.GameStartOperation:
				result = "完成所有操作教程埋点";
				break;
			case GuideStep.EnterBuildUpgrade:
				result = "进入建筑界面";
				break;
			case GuideStep.BuildItemUpgrade:
				result = "建筑升级";
				break;
			case GuideStep.SecondStartGame:
				result = "第二次开始游戏";
				break;
			case GuideStep.EnterTreasure:
				result = "关闭结算面板";
				break;
			case GuideStep.OpenTreasure:
				result = "进入宝箱界面";
				break;
			case GuideStep.QuickOpenTreasure:
				result = "立刻解锁宝箱";
				break;
			case GuideStep.NowOpenTreasure:
				result = "立即打开宝箱";
				break;
			case GuideStep.EnterCharacterUpgrade:
				result = "进入角色界面";
				break;
			case GuideStep.PropUpgrade:
				result = "角色升级";
				break;
			case GuideStep.Ranking:
				result = "进入排行榜界面";
				break;
			case GuideStep.RankingRule:
				result = "排行榜奖励规则";
				break;
			case GuideStep.RankingDan:
				result = "段位榜";
				break;
			case GuideStep.ClickEquipmentBtn:
				result = "点击装备按钮";
				break;
			case GuideStep.ClickPlaneBtn:
				result = "点击复仇者僚机";
				break;
			case GuideStep.ClickWingSwitch:
				result = "点击翅膀按钮";
				break;
			case GuideStep.HomeStartHand:
				result = "主界面开始手指教程";
				break;
			default:
				result = string.Empty;
				break;
		}

		return result;
	}
}
