/*
 * Fries dough on a timer. A dough item clicked onto an empty frier is taken from the hand, and
 * Update counts up fryTime while it fries. Clicking again with an empty hand hands the dough back
 * in its current state. The three dough models are created once at Start under FryPosition and are
 * only switched on and off: exactly one shows while frying and none otherwise.
 */
using UnityEngine;

public class Frier : MonoBehaviour, IInteractable
{
    [SerializeField] private Transform FryPosition;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private float goodTime = 3;
    [SerializeField] private float burnTime = 10;

    private bool hasDough;
    private float fryTime;

    private ItemType doughState = ItemType.DoughRaw;

    private GameObject doughRaw;
    private GameObject doughDone;
    private GameObject doughBurn;
    // Start is called before the first frame update
    void Start()
    {
        // Prefab indices 1 to 3 follow the holdItemPrefabs list in HoldingManager, whose tooltip
        // names them raw, done and burnt dough.
        doughRaw = Instantiate(HoldingManager.instance.holdItemPrefabs[1], FryPosition.position, FryPosition.rotation, FryPosition);
        doughDone = Instantiate(HoldingManager.instance.holdItemPrefabs[2], FryPosition.position, FryPosition.rotation, FryPosition);
        doughBurn = Instantiate(HoldingManager.instance.holdItemPrefabs[3], FryPosition.position, FryPosition.rotation, FryPosition);
    }

    public void Interact()
    {
        if (HoldingManager.instance.heldObj != null && !hasDough)
        {
            // Accepts every ItemType from DoughBall through DoughBurn; a fresh ball restarts
            // fryTime at zero, while dough that was already fried keeps its state and fryTime.
            if (HoldingManager.instance.heldObjType >= ItemType.DoughBall && HoldingManager.instance.heldObjType <= ItemType.DoughBurn)
            {
                if (HoldingManager.instance.heldObjType == ItemType.DoughBall)
                {
                    fryTime = 0;
                    doughState = ItemType.DoughRaw;
                }
                else
                {
                    doughState = HoldingManager.instance.heldObjType;
                }

                HoldingManager.instance.DropObj();
                hasDough = true;
                UpdateDoughVisuals();
                audioSource.Play();

            }
        }
        else if (HoldingManager.instance.heldObj == null && hasDough)
        {
            // The hand gets a new object of the current doughState; e.g. with default settings, a
            // piece taken out after 3 seconds comes back as DoughDone.
            HoldingManager.instance.HoldNewObj(doughState);
            hasDough = false;
            audioSource.Stop();
        }

    }

    private void Update()
    {
        if(hasDough == false)
        {
            HideAll();
            return;
        }
        fryTime += Time.deltaTime;
        // Burn is tested first so that it wins once both thresholds have passed; e.g. with
        // goodTime 3 and burnTime 10, 5 seconds gives DoughDone and 10 seconds gives DoughBurn.
        if(fryTime >= burnTime)
        {
            doughState = ItemType.DoughBurn;
        }
        else if (fryTime >= goodTime)
        {
            doughState = ItemType.DoughDone;
        }
        UpdateDoughVisuals();
    }

    void UpdateDoughVisuals()
    {
        HideAll();
        if (doughState == ItemType.DoughRaw)
        {
            doughRaw.SetActive(true);
        }
        else if (doughState == ItemType.DoughDone)
        {
            doughDone.SetActive(true);
        }
        else if (doughState == ItemType.DoughBurn)
        {
            doughBurn.SetActive(true);
        }
    }

    void HideAll()
    {
        doughRaw.SetActive(false);
        doughDone.SetActive(false);
        doughBurn.SetActive(false);
    }

}
