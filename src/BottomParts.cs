using UnityEngine;

/// <summary>
/// The bottom bar: a scene component that the panels show
/// and hide.
/// </summary>
public class BottomParts : MonoBehaviour
{
    public static BottomParts Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
}
