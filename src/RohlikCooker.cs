/*
 * Grill with several spikes. Each RohlikSpike tracks whether it holds a rohlik, times its cooking,
 * and swaps the raw visual for the cooked one once cookTime passes. RohlikCooker copies its
 * cookTime into every spike at Start and ticks them from its own Update. On Interact it places a
 * raw or already cooked rohlik on a free spike, or hands a cooked one to an empty-handed player.
 */
using System;
using UnityEngine;

[Serializable]
public class RohlikSpike
{
    public GameObject uncookedRohlik;
    public GameObject doneRohlik;
    
    [HideInInspector]
    public bool hasRohlik;
    [HideInInspector]
    public bool rohlikIsDone;

    private float cookT;
    [HideInInspector]
    public float cookTime;
    
    // Update is called once per frame
    public void Update()
    {
        // An empty spike neither times nor changes visuals.
        if (!hasRohlik)
            return;

        cookT += Time.deltaTime;

        // Once done, the spike stays done and reapplies the cooked visual every frame until
        // ResetCooking.
        if (cookT >= cookTime)
        {
            rohlikIsDone = true;
            uncookedRohlik.SetActive(false);
            doneRohlik.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the state and hides both visuals; it also empties a spike after its rohlik is taken.
    /// </summary>
    public void ResetCooking()
    {
        rohlikIsDone = false;
        hasRohlik = false;
        cookT = 0;
        uncookedRohlik.SetActive(false);
        doneRohlik.SetActive(false);
    }

    public void StartCooking()
    {
        ResetCooking();
        hasRohlik = true;
        
        uncookedRohlik.SetActive(true);
    }

    /// <summary>
    /// An already cooked rohlik skips timing: cookT is set past cookTime so Update keeps it done.
    /// Unlike StartCooking it does not reset first, and it is called only on a spike with no
    /// rohlik.
    /// </summary>
    public void AddCooked()
    {
        hasRohlik = true;
        rohlikIsDone = true;
        doneRohlik.SetActive(true);
        cookT = 2f * cookTime;
    }
}

public class RohlikCooker : MonoBehaviour, IInteractable
{
    [SerializeField] private float cookTime = 2;
    [SerializeField] private RohlikSpike[] spikes;

    public void Interact()
    {
        // Checks run in order: raw rohlik, then cooked rohlik, then pickup. When every spike is
        // full, the held item stays in hand.
        if (HoldingManager.instance.heldObjType == ItemType.RohlikRaw && HasFreeSpike())
        {
            GetFreeSpike().StartCooking();
            HoldingManager.instance.DropObj();
        }
        else if (HoldingManager.instance.heldObjType == ItemType.RohlikDone && HasFreeSpike())
        {
            GetFreeSpike().AddCooked();
            HoldingManager.instance.DropObj();
        }
        else if (HoldingManager.instance.heldObj == null && HasCookedRohlik())
        {
            HoldingManager.instance.HoldNewObj(ItemType.RohlikDone);
            GetCookedSpike().ResetCooking();
        }
    }

    private bool HasFreeSpike()
    {
        foreach (RohlikSpike r in spikes)
        {
            if (!r.hasRohlik)
                return true;
        }
        
        return false;
    }
    
    private bool HasCookedRohlik()
    {
        foreach (RohlikSpike r in spikes)
        {
            if (r.rohlikIsDone)
                return true;
        }
        
        return false;
    }

    /// <summary>
    /// Returns the last free spike in array order, so spikes fill from the end. It returns null
    /// when none is free, which is why callers check HasFreeSpike first.
    /// </summary>
    private RohlikSpike GetFreeSpike()
    {
        RohlikSpike tempSpike = null;
        
        foreach (RohlikSpike r in spikes)
        {
            if (!r.hasRohlik)
                tempSpike = r;
        }
        
        return tempSpike;
    }
    
    /// <summary>
    /// Likewise, the last done spike in array order is emptied first.
    /// </summary>
    private RohlikSpike GetCookedSpike()
    {
        RohlikSpike tempSpike = null;
        
        foreach (RohlikSpike r in spikes)
        {
            if (r.rohlikIsDone)
                tempSpike = r;
        }
        
        return tempSpike;
    }

    private void Start()
    {
        foreach (RohlikSpike r in spikes)
        {
            r.ResetCooking();
            // Spike cookTime is hidden in the inspector and comes only from this component.
            r.cookTime = cookTime;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        foreach (RohlikSpike r in spikes)
        {
            r.Update();
        }
    }
}
