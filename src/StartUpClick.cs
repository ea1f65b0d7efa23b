/*
 * Button handler that loads the scene named "Main" when clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartUpClick : MonoBehaviour {

    public void OnClick()
    {
        SceneManager.LoadScene("Main");
    }
}
