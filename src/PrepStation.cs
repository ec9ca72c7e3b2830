/*
 * Assembly station for two dishes. A finished dough or finished rohlik starts an order, and
 * matching ingredients are layered as children of one container. Picking up empty-handed hands
 * HoldingManager that container plus a type computed from the ingredient flags. A finished dish
 * can also be put back, which rebuilds the container and flags from its stored type. One order at
 * a time lives in isOcupied, orderType and the has* flags, and ResetPrepStation clears them after
 * pickup.
 */
using UnityEngine;

public class PrepStation : MonoBehaviour, IInteractable
{
    [SerializeField] private Transform prepPointLangos;
    [SerializeField] private Transform prepPointParek;
    
    /// <summary>
    /// Besides the tooltip's indices, index 5 is instantiated as the plate at pickup, so each
    /// prefab array needs six entries.
    /// </summary>
    [Tooltip("0=Dough 1=Mayo 2=Cheese 3=Ketchup 4=Empty")]
    [SerializeField] private GameObject[] langosIngredientPrefabs;
    [Tooltip("0=rohlik 1=parek 2=mustard 3=Ketchup 4=Empty")]
    [SerializeField] private GameObject[] parekIngredientPrefabs;

    /// <summary>
    /// Container for the current order; every ingredient and the plate are parented to it, so the
    /// finished dish is a single hierarchy handed over at pickup.
    /// </summary>
    private GameObject empty;

    private bool hasMayo;
    private bool hasCheese;
    /// <summary>
    /// hasKetchup is shared by both dish types; it is cleared on reset, so ketchup from one order
    /// never carries into the next.
    /// </summary>
    private bool hasKetchup;
    
    private bool hasParek;
    private bool hasMustard;
    
    /// <summary>
    /// True while an order sits on the station; it blocks starting or returning a second dish.
    /// </summary>
    private bool isOcupied;

    private enum OrderType {Empty, Parek, Langos}

    private OrderType orderType;

    public void Interact()
    {
        // While an order is on the station, anything held goes to the ingredient adders, which act
        // only on matching items not yet added.
        if (HoldingManager.instance.heldObj != null && isOcupied)
        {
            if (orderType == OrderType.Langos)
            {
                AddIngredientsToLangos();
            }
            else if (orderType == OrderType.Parek)
            {
                AddIngredientsToParek();
            }

        }
        else
        {
            // Starting an order puts the container (index 4) under the prep point, puts the base
            // (index 0) under the container, and consumes the held item.
            if (HoldingManager.instance.heldObjType == ItemType.DoughDone && !isOcupied)
            {
                orderType = OrderType.Langos;
                isOcupied = true;
                empty = Instantiate(langosIngredientPrefabs[4], prepPointLangos.position,  prepPointLangos.rotation, prepPointLangos);
                empty.SetActive(true);
                GameObject dough = Instantiate(langosIngredientPrefabs[0], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
                dough.SetActive(true);
                HoldingManager.instance.DropObj();
                return;
            }
            
            if (HoldingManager.instance.heldObjType == ItemType.RohlikDone && !isOcupied)
            {
                orderType = OrderType.Parek;
                isOcupied = true;
                empty = Instantiate(parekIngredientPrefabs[4], prepPointParek.position, prepPointParek.rotation, prepPointParek);
                empty.SetActive(true);
                GameObject rohlik = Instantiate(parekIngredientPrefabs[0], prepPointParek.position, prepPointParek.rotation, empty.transform);
                rohlik.SetActive(true);
                HoldingManager.instance.DropObj();
                return;
            }

            // Returning a finished dish is allowed only on an empty station, and rebuilds it so
            // more ingredients can be added.
            if (HoldingManager.instance.heldObjType == ItemType.FinalLangos && !isOcupied)
            {
                ReturnLangosToPrep();
                return;
            }
            
            if (HoldingManager.instance.heldObjType == ItemType.FinalParek && !isOcupied)
            {
                ReturnParekToPrep();
                return;
            }

            // Reached with empty hands; with no order on the station nothing happens.
            if (HoldingManager.instance.heldObj == null && isOcupied)
            {
                if (orderType == OrderType.Langos)
                {
                    // The plate uses identity rotation, unlike the ingredients, which take the
                    // prep point's rotation.
                    GameObject plate = Instantiate(langosIngredientPrefabs[5], prepPointLangos.position,  Quaternion.identity, empty.transform);
                    plate.SetActive(true);
                    // The type is computed here, before ResetPrepStation clears the flags it is
                    // read from.
                    HoldingManager.instance.HoldFinalLangos(empty, GetLangosType());
                }
                else if (orderType == OrderType.Parek)
                {
                    GameObject plate = Instantiate(parekIngredientPrefabs[5], prepPointParek.position,  Quaternion.identity, empty.transform);
                    plate.SetActive(true);
                    HoldingManager.instance.HoldFinalParek(empty, GetParekType());
                }
                
                // Reset only drops the station's reference to the container, now held by
                // HoldingManager, and does not destroy it. orderType is left as it was; isOcupied
                // being false is what allows the next order.
                ResetPrepStation();
            }
        }
    }

    private void ResetPrepStation()
    {
        isOcupied = false;
        hasMayo = false;
        hasCheese = false;
        hasKetchup = false;
        hasMustard = false;
        hasParek = false;
        empty = null;
    }

    /// <summary>
    /// Each ingredient is added at most once. A held item that does not match, or is already on the
    /// dish, stays in the player's hand.
    /// </summary>
    private void AddIngredientsToLangos()
    {
        if (HoldingManager.instance.heldObjType == ItemType.Mayo && !hasMayo)
        {
            hasMayo = true;
            GameObject mayo = Instantiate(langosIngredientPrefabs[1], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            mayo.SetActive(true);
            HoldingManager.instance.DropObj();
            return;
        }
        
        if (HoldingManager.instance.heldObjType == ItemType.Cheese && !hasCheese)
        {
            hasCheese = true;
            GameObject cheese = Instantiate(langosIngredientPrefabs[2], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            cheese.SetActive(true);
            HoldingManager.instance.DropObj();
            return;
        }
        
        if (HoldingManager.instance.heldObjType == ItemType.Ketchup && !hasKetchup)
        {
            hasKetchup = true;
            GameObject ketchup = Instantiate(langosIngredientPrefabs[3], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            ketchup.SetActive(true);
            HoldingManager.instance.DropObj();
        }
    }
    
    private void AddIngredientsToParek()
    {
        // Same pattern for the rohlik: sausage, mustard and ketchup, each added at most once.
        if (Holding(ItemType.Parek) && !hasParek)
        {
            hasParek = true;
            GameObject parek = Instantiate(parekIngredientPrefabs[1], prepPointParek.position, prepPointParek.rotation, empty.transform);
            parek.SetActive(true);
            HoldingManager.instance.DropObj();
            return;
        }
        
        if (Holding(ItemType.Mustard) && !hasMustard)
        {
            hasMustard = true;
            GameObject mustard = Instantiate(parekIngredientPrefabs[2], prepPointParek.position, prepPointParek.rotation, empty.transform);
            mustard.SetActive(true);
            HoldingManager.instance.DropObj();
            return;
        }
        
        if (Holding(ItemType.Ketchup) && !hasKetchup)
        {
            hasKetchup = true;
            GameObject ketchup = Instantiate(parekIngredientPrefabs[3], prepPointParek.position, prepPointParek.rotation, empty.transform);
            ketchup.SetActive(true);
            HoldingManager.instance.DropObj();
        }
    }

    private void ReturnLangosToPrep()
    {
        orderType = OrderType.Langos;
        isOcupied = true;
        empty = Instantiate(langosIngredientPrefabs[4], prepPointLangos.position,  prepPointLangos.rotation, prepPointLangos);
        empty.SetActive(true);
        GameObject dough = Instantiate(langosIngredientPrefabs[0], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
        dough.SetActive(true);
        
        // Decodes the returned dish from its integer value: ids 4 to 7 get mayo, 1, 2, 5 and 6 get
        // cheese, and 2, 3, 6 and 7 get ketchup. For example, id 6 rebuilds mayo, cheese and
        // ketchup. Because this follows the enum's integer values, reordering LangosType changes
        // what is rebuilt.
        int id = (int) HoldingManager.instance.finalLangosType;

        if (id >= 4 && id <= 7)
        {
            hasMayo = true;
            GameObject mayo = Instantiate(langosIngredientPrefabs[1], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            mayo.SetActive(true);
        }
        
        if (id == 1 || id == 2 || id == 5 || id == 6)
        {
            hasCheese = true;
            GameObject cheese = Instantiate(langosIngredientPrefabs[2], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            cheese.SetActive(true);
        }
        
        if (id == 2 || id == 3 || id == 6 || id == 7)
        {
            hasKetchup = true;
            GameObject ketchup = Instantiate(langosIngredientPrefabs[3], prepPointLangos.position, prepPointLangos.rotation, empty.transform);
            ketchup.SetActive(true);
        }
        
        HoldingManager.instance.DropObj();
    }
    
    private void ReturnParekToPrep()
    {
        orderType = OrderType.Parek;
        isOcupied = true;
        empty = Instantiate(parekIngredientPrefabs[4], prepPointParek.position,  prepPointParek.rotation, prepPointParek);
        empty.SetActive(true);
        GameObject rohlik = Instantiate(parekIngredientPrefabs[0], prepPointParek.position, prepPointParek.rotation, empty.transform);
        rohlik.SetActive(true);
        
        ParekType type = HoldingManager.instance.finalParekType;

        // Every type except plain Rohlik gets a sausage, and only RohlikPK gets ketchup back.
        // Mustard is never restored, so hasMustard stays false after a return.
        if (type != ParekType.Rohlik)
        {
            hasParek = true;
            GameObject parek = Instantiate(parekIngredientPrefabs[1], prepPointParek.position, prepPointParek.rotation, empty.transform);
            parek.SetActive(true); 
        }
        
        if (type == ParekType.RohlikPK)
        {
            hasKetchup = true;
            GameObject ketchup = Instantiate(parekIngredientPrefabs[3], prepPointParek.position, prepPointParek.rotation, empty.transform);
            ketchup.SetActive(true);
        }
        
        HoldingManager.instance.DropObj();
    }

    /// <summary>
    /// Three flags select one of eight types; for example, mayo and ketchup without cheese gives
    /// LangosMK.
    /// </summary>
    private LangosType GetLangosType()
    {
        if (hasMayo)
        {
            if (hasCheese)
            {
                if (hasKetchup)
                    return LangosType.LangosMChK;
                else
                    return LangosType.LangosMCh;
            }
            else
            {
                if (hasKetchup)
                    return LangosType.LangosMK;
                else
                    return LangosType.LangosM;
            }
        }
        else
        {
            if (hasCheese)
            {
                if (hasKetchup)
                    return LangosType.LangosChK;
                else
                    return LangosType.LangosCh;
            }
            else
            {
                if (hasKetchup)
                    return LangosType.LangosK;
                else
                    return LangosType.Langos;
            }
        }
    }
    
    /// <summary>
    /// Without a sausage the result is plain Rohlik, whatever sauces were added. With one, only
    /// ketchup without mustard gives RohlikPK, and every other combination gives RohlikP.
    /// </summary>
    private ParekType GetParekType()
    {
        if (hasParek)
        {
            if (!hasMustard && hasKetchup) 
                return ParekType.RohlikPK;
            else
                return ParekType.RohlikP;
        }
        else
            return ParekType.Rohlik;
    }

    /// <summary>
    /// Shorthand for comparing the held item type, used by AddIngredientsToParek.
    /// </summary>
    private bool Holding(ItemType item)
    {
        return HoldingManager.instance.heldObjType == item;
    }
}
