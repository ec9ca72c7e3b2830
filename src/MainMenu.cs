using UnityEngine;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Application.Quit does nothing in the editor, so the log shows the call happened.
    /// </summary>
    public void QuitGame()
    {
        Debug.Log("Exited game");
        Application.Quit();
    }
}
