using UnityEngine;

public class TestInteractable : MonoBehaviour, IInteractable
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Interact()
    {
        Debug.Log("Interacted with: " + transform.name);
    }
}
