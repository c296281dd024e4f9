using UnityEngine;

/// <summary>
/// 界面基类. UIManager calls InitPanel once at start, then ShowPanel / HidePanel, gives
/// CurrentFocusPanel to the panel on top and Back on the back key.
/// </summary>
public class PanelBase : MonoBehaviour
{
    /// <summary>
    /// 初始化界面, once, before the first show (the panel may still be inactive).
    /// </summary>
    public virtual void InitPanel()
    {
    }

    /// <summary>
    /// 显示界面: activates the panel, then ShowPanelCallBack.
    /// </summary>
    public virtual void ShowPanel()
    {
        gameObject.SetActive(true);
        ShowPanelCallBack();
    }

    /// <summary>
    /// 显示完成回调.
    /// </summary>
    public virtual void ShowPanelCallBack()
    {
    }

    /// <summary>
    /// 隐藏界面.
    /// </summary>
    public virtual void HidePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 界面成为当前界面 (shown, or back on top after the panel above it was hidden).
    /// </summary>
    public virtual void CurrentFocusPanel()
    {
    }

    /// <summary>
    /// 返回键. Nothing in the base; a panel that closes on back overrides it.
    /// </summary>
    public virtual void Back()
    {
    }
}
