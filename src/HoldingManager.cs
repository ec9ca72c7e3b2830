/*
 * Owns what the player carries. A single instance, set in Awake so other scripts can use it from
 * their Start, stores the held Transform, its ItemType and, for finished dishes, the exact
 * variant. Update moves the held object to where the mouse ray meets holdPlane. DropObj notifies
 * OnItemDrop listeners and then destroys the object.
 */
using UnityEngine;

public class HoldingManager : MonoBehaviour
{
    [SerializeField] private Transform holdPlane;
    [Tooltip("0 = DoughBall 1 = DoughRaw 2 = DoughDone 3 = DoughBurn " +
        "4 = Cheese 5 = Mayo 6 = ketchup 7 = parek 8 = rohlikRaw 9 = rohlikHole 10 = rohlikDone " +
        "11 = cup 12 = bez 13 = mal 14 = piv 15 = Mustard")]
    public GameObject[] holdItemPrefabs;
    [HideInInspector]
    public Transform heldObj;

    [HideInInspector]
    public ItemType heldObjType;

    [HideInInspector]
    public LangosType finalLangosType;
    [HideInInspector]
    public ParekType finalParekType;

    public System.EventHandler OnItemDrop;

    public static HoldingManager instance;
    private void Awake()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        if (heldObj == null)
            return;

        Plane plane = new Plane(holdPlane.transform.up, holdPlane.transform.position);
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        float distance;
        plane.Raycast(ray, out distance);

        // The point lies where the ray crosses the plane through holdPlane's position,
        // perpendicular to its up axis.
        Vector3 intersectionPoint = ray.origin + ray.direction * distance;

        // Перемещаем объект на плоскости в направлении взгляда
        heldObj.position = intersectionPoint;

    }

    public void HoldNewObj(ItemType itemType)
    {
        if (heldObj != null)
            return;

        // The prefab is chosen by the numeric value of itemType, so the array order must match the
        // ItemType enum, as the tooltip lists it.
        GameObject obj = Instantiate(holdItemPrefabs[(int)itemType]);
        heldObj = obj.transform;
        heldObjType = itemType;
    }

    /// <summary>
    /// Returns true only when the hand was empty and a new object was created; holding the same
    /// type drops that object, and holding another type changes nothing, and both of these return
    /// false.
    /// </summary>
    public bool HoldOrReturnObj(ItemType itemType)
    {
        if (heldObj == null)
        {
            HoldNewObj(itemType);
            return true;
        }
        else
        {
            if (heldObjType == itemType)
            {
                DropObj();
                return false;
            }
            return false;
        }
    }

    public void HoldFinalLangos(GameObject finalServe, LangosType langosType)
    {
        // Unparenting lets Update move the dish freely instead of with its old parent.
        finalServe.transform.parent = null;
        heldObj = finalServe.transform;
        heldObjType = ItemType.FinalLangos;
        finalLangosType = langosType;
    }
    public void HoldFinalParek(GameObject finalServe, ParekType parekType)
    {
        finalServe.transform.parent = null;
        heldObj = finalServe.transform;
        heldObjType = ItemType.FinalParek;
        finalParekType = parekType;

        Debug.Log(finalParekType);
    }

    public void DropObj()
    {
        // The event fires before the hand is cleared, so listeners can still read the heldObjType
        // of the item being dropped; it also fires when nothing is held.
        OnItemDrop?.Invoke(this, System.EventArgs.Empty);
        
        if (heldObj == null)
            return;

        Destroy(heldObj.gameObject);

        heldObj = null;
        heldObjType = ItemType.other;
    }

    public void LockHodling()
    {

    }
    public void UnlockHolding()
    {

    }

}
