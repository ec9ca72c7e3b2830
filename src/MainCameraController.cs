/*
 * Moves the camera between a menu pose and a game pose by easing a time counter toward whichever
 * end targetPos picks. GoToGame sets that target from outside, Escape sets it back to the menu,
 * and Update blends position and rotation every frame.
 */
using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    [SerializeField] private Transform gamePosition;
    [SerializeField] private Transform menuPosition;
    [SerializeField] private float transitionTime = 1.4f;
    [SerializeField] private GameObject menuCanvas;

    [SerializeField] private bool skipMenu;

    private float tt;
    private int targetPos;

    private void Start()
    {
        // Unparents the camera so its world pose is driven only by the blend below.
        transform.parent = null;
        
        if (skipMenu)
        {
            transform.position = gamePosition.position;
            transform.rotation = gamePosition.rotation;
            targetPos = 1;
            // Starting tt at transitionTime puts the eased value at 1, so the camera holds the
            // game pose instead of sliding in from the menu.
            tt = transitionTime;
        }
        else
        {
            transform.position = menuPosition.position;
            transform.rotation = menuPosition.rotation;
            targetPos = 0;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            GoToMenu();

        float position = tt / transitionTime;
        // Eases with sine squared: a ratio of 0.5 gives sin(PI/4)^2 = 0.5 and 0.25 gives about
        // 0.146, so motion starts and ends slowly.
        position = Mathf.Pow(Mathf.Abs(Mathf.Sin(Mathf.PI * position / 2f)), 2);
        
        // tt steps one frame toward the target end; the clamp keeps it in 0..transitionTime, so
        // the eased value stays in 0..1.
        if (position < targetPos)
            tt += Time.deltaTime;
        else if (position > targetPos)
            tt -= Time.deltaTime;

        tt = Mathf.Clamp(tt, 0, transitionTime);
        
        transform.position = Vector3.Lerp(menuPosition.position, gamePosition.position, position);
        transform.rotation = Quaternion.Lerp(menuPosition.rotation, gamePosition.rotation, position);
    }

    public void GoToGame()
    {
        targetPos = 1;
    }

    private void GoToMenu()
    {
        targetPos = 0;
    }
}
