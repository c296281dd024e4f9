// Stand-in for the game's MainBgController (not the real file): which background is up, main
// screen or result screen.
using UnityEngine;

/// <summary>
/// 主界面背景
/// </summary>
public class MainBgController : SingletonMonoBehaviour<MainBgController>
{
    public GameObject skyBg;
    public GameObject gameEndBg;

    public void ShowInMainPanel()
    {
        skyBg.SetActive(true);
        gameEndBg.SetActive(false);
    }

    public void ShowInGameEndingScorePanel()
    {
        skyBg.SetActive(true);
        gameEndBg.SetActive(true);
    }
}
