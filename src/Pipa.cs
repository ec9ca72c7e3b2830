/*
 * Drink tap: handing it an empty Cup starts a timed fill, and Update moves fillStage from 0 to 3
 * by elapsed time and shows the matching visual. Once the cup is full, interacting empty-handed
 * gives the player the filled drink type and resets the tap.
 */
using UnityEngine;

public class Pipa : MonoBehaviour, IInteractable
{
    [SerializeField] private float fillTime = 5f;
    [SerializeField] private ItemType drintType = ItemType.CupBez;
    [SerializeField] private GameObject[] fillStages;
    [SerializeField] private AudioSource audioSource;
    
    /// <summary>
    /// Index into fillStages; 3 means full, so fillStages needs at least four entries.
    /// </summary>
    private int fillStage;

    private bool hasCup;
    private float fillT;
    
    // Start is called before the first frame update
    private void Start()
    {
        foreach (GameObject g in fillStages)
            g.SetActive(false);
    }

    public void Interact()
    {
        // A cup is accepted only when none is already in the tap, and the fill restarts from stage
        // 0.
        if (HoldingManager.instance.heldObjType == ItemType.Cup && !hasCup)
        {
            fillT = 0;
            fillStage = 0;
            turnOnFillStage();

            HoldingManager.instance.DropObj();
            hasCup = true;
            audioSource.Play();
        }
        else if (HoldingManager.instance.heldObj == null && hasCup && fillStage == 3)
        {
            // Pickup requires empty hands and a full cup at stage 3; in any other case nothing
            // happens.
            HoldingManager.instance.HoldNewObj(drintType);
            hasCup = false;
            
            foreach (GameObject g in fillStages)
                g.SetActive(false);
            
            audioSource.Stop();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!hasCup)
            return;
        
        fillT += Time.deltaTime;

        // Thresholds split fillTime into thirds: with 5 seconds, stage 1 starts at about 1.67 s,
        // stage 2 at about 3.33 s and stage 3 at 5 s.
        if (fillT >= fillTime)
            fillStage = 3;
        else if (fillT >= fillTime / 3f * 2f)
            fillStage = 2;
        else if (fillT >= fillTime / 3f * 1f)
            fillStage = 1;
        else
            fillStage = 0;
        
        turnOnFillStage();
    }

    private void turnOnFillStage()
    {
        foreach (GameObject g in fillStages)
            g.SetActive(false);

        fillStages[fillStage].SetActive(true);
    }
}
