/// <summary>
/// The bottom bar: a scene component that the panels show
/// and hide.
/// </summary>
public class BottomParts : SingletonMonoBehaviour<BottomParts>
{
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
}
