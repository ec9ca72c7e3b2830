/*
 * Turns one order item into a stack of icons by switching child GameObjects on and off.
 * ShowOrderItem first clears every icon with ResetAll. It then enables the base icon for the
 * item's category and the extra layers its variant needs. Langos and Parek items build up layers,
 * while a drink shows at most one of three icons. CustumerBuble drives one BubleImage per slot in
 * a speech bubble.
 */
using UnityEngine;

public class BubleImage : MonoBehaviour
{
    [SerializeField] private GameObject langDone;

    [SerializeField] private GameObject langMayo;
    [SerializeField] private GameObject langCheese;
    [SerializeField] private GameObject langKetchup;

    [SerializeField] private GameObject parRohlik;
    [SerializeField] private GameObject parParek;
    [SerializeField] private GameObject parKetchup;

    [SerializeField] private GameObject drinkBez;
    [SerializeField] private GameObject drinkMal;
    [SerializeField] private GameObject drinkPiv;

    public void ShowOrderItem(OrderItem item)
    {
        // Clearing first stops layers from the previously shown item from staying visible when the
        // slot is reused for another item.
        ResetAll();

        if (item.orderType == OrderType.Langos)
        {
            langDone.SetActive(true);
            // Each topping has its own test that lists the four LangosType values including it, so
            // one langos can add zero to three layers on top of langDone.
            if (item.langosOrder == LangosType.LangosM ||
                 item.langosOrder == LangosType.LangosMCh ||
                 item.langosOrder == LangosType.LangosMChK ||
                 item.langosOrder == LangosType.LangosMK)
            {
                langMayo.SetActive(true);
            }
            if (item.langosOrder == LangosType.LangosCh ||
                 item.langosOrder == LangosType.LangosChK ||
                 item.langosOrder == LangosType.LangosMCh ||
                 item.langosOrder == LangosType.LangosMChK)
            {
                langCheese.SetActive(true);
            }
            if (item.langosOrder == LangosType.LangosChK ||
                 item.langosOrder == LangosType.LangosK ||
                 item.langosOrder == LangosType.LangosMChK ||
                 item.langosOrder == LangosType.LangosMK)
            {
                langKetchup.SetActive(true);
            }
        }
        else if (item.orderType == OrderType.Parek)
        {
            // The bread icon shows for every Parek item; parParek is added for every value except
            // ParekType.Rohlik, and parKetchup only for RohlikPK.
            parRohlik.SetActive(true);
            if (item.parekOrder != ParekType.Rohlik)
            {
                parParek.SetActive(true);
            }
            if (item.parekOrder == ParekType.RohlikPK)
            {
                parKetchup.SetActive(true);
            }
        }
        else if (item.orderType == OrderType.Drink)
        {
            // Any other ItemType leaves all three drink icons hidden.
            if (item.drinkOrder == ItemType.CupBez)
            {
                drinkBez.SetActive(true);
            }
            else if (item.drinkOrder == ItemType.CupMal)
            {
                drinkMal.SetActive(true);
            }
            else if (item.drinkOrder == ItemType.CupPiv)
            {
                drinkPiv.SetActive(true);
            }
        }
    }
    /// <summary>
    /// CustumerBuble.HideBubles also calls this on its own, so every icon field must be assigned in
    /// the Inspector.
    /// </summary>
    public void ResetAll()
    {
        langDone.SetActive(false);
        langMayo.SetActive(false);
        langCheese.SetActive(false);
        langKetchup.SetActive(false);

        parRohlik.SetActive(false);
        parParek.SetActive(false);
        parKetchup.SetActive(false);

        drinkBez.SetActive(false);
        drinkMal.SetActive(false);
        drinkPiv.SetActive(false);
    }

}
