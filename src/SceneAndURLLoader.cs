/*
 * SceneLoad turns off the child PauseMenu found in Awake before loading a scene by name. LoadURL
 * opens a link through the platform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
    private PauseMenu m_PauseMenu;
    // Use this for initialization
    void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    //加载新的场景  
    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    //加载新的网站  
    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
