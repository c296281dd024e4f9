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
                EquipWingData.Instance.GetName(id) : EquipPlaneData.Instance.GetName(id);
            string img = equipType == EquipType.Wing ?
                EquipWingData.Instance.GetImg(id) : EquipPlaneData.Instance.GetImg(id);
            icon.sprite = SpriteManager.Instance.GetSpriteByName(img);
            icon.SetNativeSize();
        }
    }
}
