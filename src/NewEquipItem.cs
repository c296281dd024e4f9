using UnityEngine;
using UnityEngine.UI;

namespace UISample
{
    /// <summary>
    /// The new-equipment item: on the stage unlock view,
    /// the plane or wing that unlocking the stage gives.
    /// </summary>
    public class NewEquipItem : MonoBehaviour
    {
        public Text nameText;
        public Image icon;

        public void SetData(int id, EquipType equipType)
        {
            nameText.text = equipType == EquipType.Wing ?
                SingletonBase<EquipWingData>.Instance.GetName(id) : SingletonBase<EquipPlaneData>.Instance.GetName(id);
            string img = equipType == EquipType.Wing ?
                SingletonBase<EquipWingData>.Instance.GetImg(id) : SingletonBase<EquipPlaneData>.Instance.GetImg(id);
            icon.sprite = SpriteManager.Instance.GetSpriteByName(img);
            icon.SetNativeSize();
        }
    }
}
