/*
 * Runs the customer counter. It holds the current Order, matches what the player clicks it with
 * against that order, and redraws the speech bubble after each change. A served item is removed
 * from the order and the held object is destroyed. When nothing is left, the customer walks out,
 * and ReadyToOrder, reached through CharacterWalkIn.CallReadyToOrder, creates the next order.
 * Orders are random, or in a custom run follow the category lists in customOrders; the Timer
 * starts at the first of these and stops after the last, and its time goes to LeaderBoard.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomerInteractable : MonoBehaviour, IInteractable
{

    [SerializeField] private CustumerBuble custumerBuble;

    [Space]
    [SerializeField] private CustomOrder[] customOrders;
    private int customOrderIndex;
    private bool playingCustom;

    /// <summary>
    /// Interact and OrderOfType read this order, so ReadyToOrder or StartCustomRun must set it
    /// before the first click.
    /// </summary>
    private Order order;

    private CharacterWalkIn characterWalkIn;

    private int servedDishes;

    // Start is called before the first frame update
    void Start()
    {
        characterWalkIn = FindAnyObjectByType<CharacterWalkIn>();
    }

    public void Interact()
    {
        // A finished langos or parek is checked only while the order still has an item of that
        // category; CheckForOrder then looks for the exact variant HoldingManager stored when the
        // dish was picked up.
        if (HoldingManager.instance.heldObjType == ItemType.FinalLangos && OrderOfType(OrderType.Langos))
        {
            if (order.CheckForOrder(HoldingManager.instance.finalLangosType))
            {
                ServeCustumer();
            }
        }
        else if (HoldingManager.instance.heldObjType == ItemType.FinalParek && OrderOfType(OrderType.Parek))
        {
            if (order.CheckForOrder(HoldingManager.instance.finalParekType))
            {
                ServeCustumer();
            }
        }
        else if (HoldingManager.instance.heldObjType >= ItemType.CupBez || HoldingManager.instance.heldObjType <= ItemType.CupPiv)
        {
            // Drinks are matched on the held ItemType itself, because no separate drink variant is
            // stored.
            if (OrderOfType(OrderType.Drink) && order.CheckForOrder(HoldingManager.instance.heldObjType))
            {
                ServeCustumer();
            }
        }
    }

    private void ServeCustumer()
    {
        // DropObj destroys the served object and raises OnItemDrop, so any ItemDispenser handing
        // out that type shows its objToHide again.
        HoldingManager.instance.DropObj();
        servedDishes++;

        // Redrawing with the shortened list removes the served icon; an empty list simply hides
        // all bubbles.
        custumerBuble.ShowOrder(order);

        if (order.orderItems.Count == 0)
        {
            CustumerLeave();
        }
    }

    private bool OrderOfType(OrderType orderType)
    {
       foreach (OrderItem item in order.orderItems)
        {
            if (item.orderType == orderType)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Resets to the first entry of customOrders and starts the Timer, then builds that customer's
    /// order at once instead of waiting for ReadyToOrder.
    /// </summary>
    public void StartCustomRun()
    {
        playingCustom = true;
        customOrderIndex = 0;
        FindObjectOfType<Timer>().StartTimer();

        SetNewCustomOrder();
    }
    public void StopCustomRun()
    {
        playingCustom = false;
        FindObjectOfType<Timer>().HideTimer();
        SetNewOrder();
    }

    private void SetNewCustomOrder()
    {
        // customOrders fixes only each item's category, and GetNewOrderItemOfType picks the
        // variant at random; e.g. a list of Langos and Drink gives one random langos and one
        // random drink.
        int orderCount = customOrders[customOrderIndex].orderItems.Count;

        order = new Order();
        order.orderItems = new List<OrderItem>(new OrderItem[orderCount]);

        for (int i = 0; i < orderCount; i++)
        {
            order.orderItems[i] = GetNewOrderItemOfType(customOrders[customOrderIndex].orderItems[i]);
        }

        custumerBuble.ShowOrder(order);
    }
    private void SetNewOrder()
    {
        // Integer Random.Range excludes the upper bound, so an order has one to three items, and
        // CustumerBuble needs a bubble and a point set for each of these counts.
        int orderCount = Random.Range(1, 4);

        order = new Order();
        order.orderItems = new List<OrderItem>(new OrderItem[orderCount]);

        string orderDebug = "";
        for (int i = 0; i < orderCount; i++)
        {
            order.orderItems[i] = GetNewOrderItem();
            if (order.orderItems[i].orderType == OrderType.Langos)
            {
                orderDebug += order.orderItems[i].langosOrder.ToString();
            }
            else if (order.orderItems[i].orderType == OrderType.Parek)
            {
                orderDebug += order.orderItems[i].parekOrder.ToString();
            }
            else if (order.orderItems[i].orderType == OrderType.Drink)
            {
                orderDebug += order.orderItems[i].drinkOrder.ToString();
            }
        }
        Debug.Log(orderDebug);

        custumerBuble.ShowOrder(order);
    }

    private OrderItem GetNewOrderItem()
    {
        // A single draw chooses the category: up to 0.5 gives a langos (about half of items), up
        // to 0.75 a parek, and the rest a drink (about a quarter each).
        float type = Random.Range(0f, 1f);

        OrderItem order = new OrderItem();

        if (type <=0.5)
        {
            order.orderType = OrderType.Langos;
            // Yields the eight LangosType values 0 to 7.
            order.langosOrder = (LangosType)Random.Range(0, 8);
        }
        else if(type <=  0.75)
        {
            order.orderType = OrderType.Parek;
            // Only ParekType values 1 and 2 are drawn.
            order.parekOrder = (ParekType)Random.Range(1, 3);
        }
        else
        {
            order.orderType = OrderType.Drink;
            // Yields ItemType values 12, 13 or 14; drink items are later compared with CupBez,
            // CupMal and CupPiv, so those enum values must line up.
            order.drinkOrder = (ItemType)Random.Range(12, 15);
        }


        return order;
    }
    private OrderItem GetNewOrderItemOfType(OrderType orderType)
    {
        float type = Random.Range(0f, 1f);

        OrderItem order = new OrderItem();

        if (orderType == OrderType.Langos)
        {
            order.orderType = OrderType.Langos;
            order.langosOrder = (LangosType)Random.Range(0, 8);
        }
        else if (orderType == OrderType.Parek)
        {
            order.orderType = OrderType.Parek;
            order.parekOrder = (ParekType)Random.Range(1, 3);
        }
        else
        {
            order.orderType = OrderType.Drink;
            order.drinkOrder = (ItemType)Random.Range(12, 15);
        }

        return order;
    }

    public void ReadyToOrder()
    {
        // playingCustom is cleared after the last custom customer, so the next call falls back to
        // a random order instead of indexing past the end of customOrders.
        if (playingCustom)
        {
            SetNewCustomOrder();
        }
        else
        {
            SetNewOrder();
        }
    }

    private void CallForCustomer()
    {
        characterWalkIn.StartWalk();
    }

    private void CustumerLeave()
    {
        // This only starts the walk-out animation; the next order is created later, when
        // ReadyToOrder is called back.
        characterWalkIn.StartWalkOut();

        if (playingCustom)
        {
            customOrderIndex++;
            // After the last custom customer, the elapsed time from StopTimer goes to
            // LeaderBoard.ProcessTime, which asks the player for a name.
            if (customOrderIndex >= customOrders.Length)
            {
                playingCustom = false;
                int time = FindObjectOfType<Timer>().StopTimer();
                FindObjectOfType<LeaderBoard>().ProcessTime(time);
            }
        }
    }

}

[System.Serializable]
public class CustomOrder
{
    /// <summary>
    /// Holds categories only, one entry per item in that customer's order.
    /// </summary>
    public List<OrderType> orderItems;
}

public class Order
{
    public List<OrderItem> orderItems;

    /// <summary>
    /// Scans every item and keeps the last match, then removes just that one, so an order with two
    /// identical items needs two serves; with no match the list is unchanged and false is returned.
    /// </summary>
    public bool CheckForOrder(LangosType oType)
    {
        OrderItem type = null;
        foreach (OrderItem item in orderItems)
        {
            if (item.orderType == OrderType.Langos && item.langosOrder == oType)
            {
                type = item;
            }
        }
        if (type != null)
        {
            orderItems.Remove(type);
            return true;
        }
        return false;
    }
    public bool CheckForOrder(ParekType oType)
    {
        OrderItem type = null;
        foreach (OrderItem item in orderItems)
        {
            if (item.orderType == OrderType.Parek && item.parekOrder == oType)
            {
                type = item;
            }
        }
        if (type != null)
        {
            orderItems.Remove(type);
            return true;
        }
        return false;
    }
    public bool CheckForOrder(ItemType oType)
    {
        OrderItem type = null;
        foreach (OrderItem item in orderItems)
        {
            if (item.orderType == OrderType.Drink && item.drinkOrder == oType)
            {
                type = item;
            }
        }
        if (type != null)
        {
            orderItems.Remove(type);
            return true;
        }
        return false;
    }
}

/// <summary>
/// Only the field that matches orderType is set; the other two keep their enum defaults and the
/// matching code ignores them.
/// </summary>
public class OrderItem
{
    public OrderType orderType;
    public LangosType langosOrder;
    public ParekType parekOrder;
    public ItemType drinkOrder;

}
