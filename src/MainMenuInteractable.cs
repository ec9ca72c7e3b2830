/*
 * Makes a scene object act as a menu button: Interact runs the action picked in the inspector,
 * either quitting or moving the camera to the game pose and then starting or stopping a custom
 * run.
 */
using UnityEngine;

public class MainMenuInteractable : MonoBehaviour, IInteractable
{
    [System.Serializable]
    public enum MenuActions {Quit, Play, Endless}

    [SerializeField] private MenuActions menuAction;
    
    public void Interact()
    {
        switch (menuAction)
        {
            case MenuActions.Quit:
                QuitGame();
                break;
            case MenuActions.Play:
                Play();
                break;
            case MenuActions.Endless:
                Endless();
                break;
        }
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    private void Play()
    {
        // Play and Endless each look up the first MainCameraController and CustomerInteractable
        // found, so the scene must contain one of each.
        FindObjectOfType<MainCameraController>().GoToGame();
        FindObjectOfType<CustomerInteractable>().StartCustomRun();
    }

    private void Endless()
    {
        FindObjectOfType<MainCameraController>().GoToGame();
        FindObjectOfType<CustomerInteractable>().StopCustomRun();
    }
}
