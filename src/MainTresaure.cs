using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main treasure strip: a scene component with one
/// MainTreasureItem per saved treasure slot.
/// </summary>
public class MainTresaure : SingletonMonoBehaviour<MainTresaure>
{
    public List<MainTreasureItem> mainTreasureItems = new List<MainTreasureItem>();

    protected override void Awake()
    {
        base.Awake();
        List<MainTreasureItemData> datas = PlayerData.Instance.GetMainTreasureItemDatas();
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = new GameObject("MainTreasureItem" + i);
            go.transform.SetParent(transform);
            MainTreasureItem item = go.AddComponent<MainTreasureItem>();
            item.data = datas[i];
            mainTreasureItems.Add(item);
        }
    }

    /// <summary>
    /// 宝箱个数: the slots holding a chest.
    /// </summary>
    public int GetTreasureCount()
    {
        int count = 0;
        for (int i = 0; i < mainTreasureItems.Count; i++)
        {
            MainTreasureState state = mainTreasureItems[i].data.state;
            if (state != MainTreasureState.None && state != MainTreasureState.Buy && state != MainTreasureState.Recycle)
            {
                count++;
            }
        }
        return count;
    }
}
