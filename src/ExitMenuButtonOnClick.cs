/*
 * Provides CloseGame, which asks the running application to quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitMenuButtonOnClick : MonoBehaviour
{
    public void CloseGame()
    {
        Application.Quit();
    }
}
