/*
 * Hands out one ItemType on click through HoldOrReturnObj and hides objToHide while that item is
 * in the hand. It shows objToHide again whenever an item of that type is dropped, whichever script
 * drops it.
 */
using UnityEngine;

public class ItemDispenser : MonoBehaviour, IInteractable
{
    [SerializeField] private ItemType itemToGive;
    [SerializeField] private GameObject objToHide;
    private void Start()
    {
        if (objToHide == null)
            return;

        // Only dispensers with an objToHide subscribe, since the handler does nothing but restore
        // it.
        HoldingManager.instance.OnItemDrop += CheckForItemReturn;
    }

    private void CheckForItemReturn(object sender, System.EventArgs e)
    {
        if (HoldingManager.instance.heldObjType == itemToGive)
        {
            objToHide.SetActive(true);
        }
    }

    public void Interact()
    {
        bool holdHasObj = HoldingManager.instance.HoldOrReturnObj(itemToGive);

        if (objToHide != null && holdHasObj)
        {
            objToHide.SetActive(false);
        }
        
    }

}
