/*
 * Trash bin: interacting discards what the player holds and plays its sound, even with empty
 * hands.
 */
using UnityEngine;

public class TrashInteractable : MonoBehaviour, IInteractable
{
    [SerializeField] private AudioSource audioSource;
    
    public void Interact()
    {
        HoldingManager.instance.DropObj();
        audioSource.Play();
    }
}
