// Stand-in for the game's EquipPlaneModel (not the real file): the equipped plane's 3D model,
// here only an object that knows which plane it shows and where.
using UnityEngine;

/// <summary>
/// 僚机模型
/// </summary>
public class EquipPlaneModel : MonoBehaviour
{
    public enum ShowType
    {
        MainInterface,
        GameEndPanel,
    }

    public int planeId;
    public ShowType showType;
}
