using UnityEngine;

/// <summary>
/// 图片管理: the UI sprites by name, from Resources/Sprites.
/// </summary>
public class SpriteManager : MonoSingletonBase<SpriteManager>
{
    public Sprite GetSpriteByName(string spriteName)
    {
        return Resources.Load<Sprite>("Sprites/" + spriteName);
    }
}
