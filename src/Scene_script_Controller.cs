/*
 * Holds UI button actions: loading a scene by name, opening an external web page in the browser,
 * and quitting the application.
 */
using UnityEngine;

public class Scene_script_Controller : MonoBehaviour
{
    void Start()
    {
    }

    void FixedUpdate()
    {
    }

    public void GoToScene(string NombreScene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(NombreScene);
    }

    public void Twitter()
    {
        Application.OpenURL("https://www.twitter.com/Example_Studio");
    }

    public void Quit()
    {
        Application.Quit();
        Debug.Log("He abandonado el juego");
    }
}
