// Stand-in for the game's own SpriteManager, missing from the first commit: written from its
// callers here, not the original.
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
