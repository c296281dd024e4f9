// Stand-in for the game's BuildingUpgrade3DController (not the real file): the 3D stage shown
// behind the main screen, as the selected stage index only.
using UnityEngine;

namespace OutGameScript
{
    /// <summary>
    /// 建筑3D展示
    /// </summary>
    public class BuildingUpgrade3DController : SingletonMonoBehaviour<BuildingUpgrade3DController>
    {
        /// <summary>
        /// 当前展示的关卡 (从1开始)
        /// </summary>
        public int curSelectIndex;

        protected override void Awake()
        {
            base.Awake();
            curSelectIndex = PlayerData.Instance.GetSelectScene();
        }

        public void SelectPre()
        {
            curSelectIndex = Mathf.Max(1, curSelectIndex - 1);
        }

        public void SelectNext()
        {
            curSelectIndex = Mathf.Min(BuildingData.Instance.GetDataRow(), curSelectIndex + 1);
        }
    }
}
