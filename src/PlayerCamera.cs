// Stand-in for the game's PlayerCamera (not the real file): the camera mode and the
// change-scene particle, as state only.
using UnityEngine;

/// <summary>
/// 玩家相机
/// </summary>
public class PlayerCamera : SingletonMonoBehaviour<PlayerCamera>
{
    public enum CameraType
    {
        Follow,
        SceneShow,
    }

    public CameraType cameraType;
    public bool isUsingAnimatorFollowing;
    public ParticleSystem changeScenePS;

    /// <summary>
    /// 切换场景特效
    /// </summary>
    public void ShowChangeScenePS()
    {
        changeScenePS.gameObject.SetActive(true);
        changeScenePS.Play();
    }

    public void SetCameraType(CameraType type)
    {
        cameraType = type;
    }
}
