using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理器, on the scene's Canvas. At start it registers every panel under the Canvas by its
/// class name (= its PanelType name) and shows the first one. Shown panels are kept in the order
/// they were shown; the last one is the current panel and the one the back key goes to.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    /// <summary>
    /// 是否响应返回键 (the guide turns it off while a step must be finished).
    /// </summary>
    public bool isCanBack = true;

    private Dictionary<PanelType, PanelBase> panelDic = new Dictionary<PanelType, PanelBase>();

    /// <summary>
    /// 已显示的界面, the last one on top.
    /// </summary>
    private List<PanelType> shownPanelList = new List<PanelType>();

    private PanelType currentPanelType;

    /// <summary>
    /// 当前界面: the last one shown, or the one left on top after a hide.
    /// </summary>
    public PanelType CurrentPanelType
    {
        get { return currentPanelType; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PanelBase[] panels = GetComponentsInChildren<PanelBase>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            panelDic[Enum.Parse<PanelType>(panels[i].GetType().Name)] = panels[i];
        }
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].InitPanel();
        }

        // InfoPanel (user agreement and privacy) leads on to the main panel itself.
        if (BuildSetting.Instance.showInfoPanel)
        {
            ShowPanel(PanelType.InfoPanel);
        }
        else
        {
            ShowPanel(PanelType.MaininterfacePanel);
        }
    }

    private void Update()
    {
        // The Android back key.
        if (Input.GetKeyDown(KeyCode.Escape) && isCanBack && shownPanelList.Count > 0)
        {
            panelDic[currentPanelType].Back();
        }
    }

    /// <summary>
    /// 显示界面: it goes on top (moved there if already shown), becomes current and gets the focus.
    /// </summary>
    public void ShowPanel(PanelType type)
    {
        PanelBase panel;
        if (!panelDic.TryGetValue(type, out panel))
        {
            Debug.Log("UIManager: " + type + " is not part of this code");
            return;
        }
        panel.ShowPanel();
        shownPanelList.Remove(type);
        shownPanelList.Add(type);
        currentPanelType = type;
        panel.CurrentFocusPanel();
    }

    /// <summary>
    /// 隐藏界面. If it was on top, the panel now on top (if any) becomes current and gets the focus.
    /// </summary>
    public void HidePanel(PanelType type)
    {
        PanelBase panel;
        if (!panelDic.TryGetValue(type, out panel))
        {
            Debug.Log("UIManager: " + type + " is not part of this code");
            return;
        }
        bool wasOnTop = shownPanelList.Count > 0 && shownPanelList[shownPanelList.Count - 1] == type;
        shownPanelList.Remove(type);
        panel.HidePanel();
        if (wasOnTop && shownPanelList.Count > 0)
        {
            currentPanelType = shownPanelList[shownPanelList.Count - 1];
            panelDic[currentPanelType].CurrentFocusPanel();
        }
    }

    /// <summary>
    /// 隐藏除游戏界面外的所有界面 (a run starts): GameUIPanel, if shown, stays and is current.
    /// </summary>
    public void HideOthersWithoutGameUIPanel()
    {
        List<PanelType> others = shownPanelList.FindAll(t => t != PanelType.GameUIPanel);
        for (int i = 0; i < others.Count; i++)
        {
            shownPanelList.Remove(others[i]);
            panelDic[others[i]].HidePanel();
        }
        if (shownPanelList.Count > 0)
        {
            currentPanelType = PanelType.GameUIPanel;
        }
    }
}
