// Stand-in for Unity Standard Assets' PauseMenu: a shown pause menu that MenuOff turns off, letting time run again.
public class PauseMenu : UnityEngine.MonoBehaviour
{
    /// <summary>Whether the pause menu is shown; it starts shown.</summary>
    internal bool MenuShown = true;

    public void MenuOff()
    {
        MenuShown = false;
        UnityEngine.Time.timeScale = 1f;
    }
}
