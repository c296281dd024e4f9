using UnityEngine;

/// <summary>
/// Stand-in for the game's bottom bar (not the real class): a scene component that the panels show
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
