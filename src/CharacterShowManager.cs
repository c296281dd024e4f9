// Stand-in for the game's CharacterShowManager (not the real file): the character shown on the
// main and result screens, as a state and a particle object.
using UnityEngine;

/// <summary>
/// 角色展示
/// </summary>
public class CharacterShowManager : SingletonMonoBehaviour<CharacterShowManager>
{
    public ParticleSystem curRoleShowParticle;
    public bool isCurRoleJumpIn;
    /// <summary>
    /// 当前角色动作：Idle, JumpIn, JumpOut, Win
    /// </summary>
    public string curRoleAnim = "Idle";

    public void HideCurRoleShowParticle()
    {
        curRoleShowParticle.Stop();
        curRoleShowParticle.gameObject.SetActive(false);
    }

    public void ShowCurRoleJumpIn()
    {
        isCurRoleJumpIn = true;
        curRoleAnim = "JumpIn";
    }

    public void ShowCurRoleJumpOut()
    {
        isCurRoleJumpIn = false;
        curRoleAnim = "JumpOut";
    }

    public void CurRoleIdle()
    {
        curRoleAnim = "Idle";
    }

    public void ShowWin()
    {
        curRoleAnim = "Win";
    }
}
