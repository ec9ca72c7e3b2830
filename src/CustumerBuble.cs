/*
 * Shows an Order as speech bubbles. After hiding everything from the last call, it picks the
 * bubble prepared for the order's item count. It then fills the first bubleImages slots with the
 * items and moves each slot to its matching point.
 */
using UnityEngine;

public class CustumerBuble : MonoBehaviour
{
    [SerializeField] BubleImage[] bubleImages;
    [SerializeField] GameObject[] bubles;

    [SerializeField] BubleImagePoints[] imagePoints;

    // Start is called before the first frame update
    void Start()
    {
        HideBubles();
    }

    public void ShowOrder(Order order)
    {
        HideBubles();
        if (order.orderItems.Count == 0)
            return;
        // Because this is indexed by count - 1, bubles and imagePoints need an entry for every
        // possible order size.
        bubles[order.orderItems.Count - 1].SetActive(true);

        for (int i = 0; i < order.orderItems.Count; i++)
        {
            bubleImages[i].ShowOrderItem(order.orderItems[i]);
            bubleImages[i].transform.position = imagePoints[order.orderItems.Count - 1].points[i].position;
        }


    }
    public void HideBubles()
    {
        foreach (GameObject buble in bubles)
        {
            buble.SetActive(false);
        }
        foreach (BubleImage item in bubleImages)
        {
            item.ResetAll();
        }
    }

}

[System.Serializable]
public class BubleImagePoints
{
    public Transform[] points;
}
