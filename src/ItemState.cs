/*
 * Shows or hides the child named "UnSelect" as a mask; Awake needs that child to exist.
 */
using UnityEngine;

/// <summary>
/// 加到item的子节点下。用于管理item状态
/// </summary>
public class ItemState : MonoBehaviour
{

    private GameObject unSelectMask;

    private void Awake()
    {
        unSelectMask = transform.Find("UnSelect").gameObject;
    }

    public void SetMask(bool isMask)
    {
        unSelectMask.SetActive(isMask);
    }
}
