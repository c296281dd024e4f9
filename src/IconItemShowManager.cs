using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具图标展示: during a run, shows the icon of a collected prop, and flies a collected treasure
/// to its slot in the HUD.
/// </summary>
public class IconItemShowManager : SingletonMonoBehaviour<IconItemShowManager>
{
    public IconItem iconItemPrefab;
    public Image treasureItemPrefab;

    /// <summary>
    /// The icon grows, holds and shrinks away, then runs callback (may be null).
    /// </summary>
    public void ShowItem(string iconName, int count, Action callback)
    {
        IconItem item = Instantiate(iconItemPrefab, transform);
        item.gameObject.SetActive(true);
        item.PlayAnimEffect(iconName, count, callback);
    }

    /// <summary>
    /// A treasure icon (itemId 1 normal, 7 large) flies from the middle to position (local to
    /// this object) in 0.5 s; then it is removed and callback runs.
    /// </summary>
    public void ShowTreasureItem(Vector3 position, Action callback, int itemId)
    {
        Image treasure = Instantiate(treasureItemPrefab, transform);
        if (itemId == 1)
        {
            treasure.sprite = SpriteManager.Instance.GetSpriteByName("icon_treasure");
        }
        else if (itemId == 7)
        {
            treasure.sprite = SpriteManager.Instance.GetSpriteByName("icon_largetreasure");
        }
        treasure.transform.localPosition = Vector3.zero;
        treasure.gameObject.SetActive(true);
        treasure.transform.DOLocalMove(position, 0.5f).OnComplete(() =>
        {
            Destroy(treasure.gameObject);
            if (callback != null)
            {
                callback();
            }
        });
    }
}
