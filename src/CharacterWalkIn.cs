/*
 * Drives the customer's animation. SetCustumer shows one randomly chosen character model, the Walk
 * bool is set on all models together, and walkController triggers the walk-in and walk-out.
 * CallReadyToOrder forwards to the CustomerInteractable found at Start, which then builds the next
 * order.
 */
using UnityEngine;

public class CharacterWalkIn : MonoBehaviour
{
    public Animator[] charControllers;
    public Animator walkController;

    private CustomerInteractable customerInteractable;

    private int custumerIndex;

    // Start is called before the first frame update
    void Start()
    {
        customerInteractable = FindAnyObjectByType<CustomerInteractable>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCustumer()
    {
        // Every model is hidden first, so exactly one is visible afterwards.
        foreach (Animator charController in charControllers)
        {
            charController.gameObject.SetActive(false);
        }

        // Adding between 1 and Length-1 and then wrapping means the new index never equals the old
        // one when there are two or more models; e.g. with four models, index 2 plus 3 gives 5 % 4
        // = 1.
        custumerIndex += Random.Range(1, charControllers.Length);
        custumerIndex %= charControllers.Length;
        charControllers[custumerIndex].gameObject.SetActive(true);
    }

    public void StartWalk()
    {
        foreach (Animator charController in charControllers)
        {
            charController.SetBool("Walk", true);
        }
    }
    public void StopWalk()
    {
        foreach (Animator charController in charControllers)
        {
            charController.SetBool("Walk", false);
        }
    }

    public void CallReadyToOrder()
    {
        customerInteractable.ReadyToOrder();
    }

    public void StartWalkOut()
    {
        walkController.SetTrigger("WalkOut");
    }
    public void StartWalkIn()
    {
        walkController.SetTrigger("WalkIn");
    }
}
