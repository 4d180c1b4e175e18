/*
 * Opens the level exit when both linked levers are on. Each frame it reads both LeverInteraction
 * states, and when both are on it swaps the door to its open sprite and activates the end-level
 * object. Start only logs warnings for unassigned references.
 */
using UnityEngine;

public class LeverController : MonoBehaviour
{
    [SerializeField] GameObject lever1;
    [SerializeField] LeverInteraction lever1Interaction;

    [SerializeField] GameObject lever2;
    [SerializeField] LeverInteraction lever2Interaction;

    [SerializeField] GameObject endLevel;
    [SerializeField] GameObject door;
    private SpriteRenderer doorSpriteRenderer;
    [SerializeField] Sprite doorOpenSprite;

    private bool bothLeversOn = false;
    void Start()
    {
        if(lever1 == null)
        {
            Debug.LogWarning("Lever 1 is not assigned");
        }

        if(lever1Interaction == null)
        {
            Debug.LogWarning("Lever 1 Interaction is not assigned");
        }

        if(lever2 == null)
        {
            Debug.LogWarning("Lever 2 is not assigned");
        }

        if(lever2Interaction == null)
        {
            Debug.LogWarning("Lever 2 Interaction is not assigned");
        }

        if(door == null)
        {
            Debug.LogWarning("Door is not assigned");
        }

        doorSpriteRenderer = door.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(lever1Interaction.GetIsOn() && lever2Interaction.GetIsOn())
        {
            bothLeversOn = true;
        }
        else
        {
            bothLeversOn = false;
        }

        // Nothing reverts the sprite or the end-level object, so the exit stays open even if a
        // lever later switches off.
        if(bothLeversOn)
        {
            doorSpriteRenderer.sprite = doorOpenSprite;
            endLevel.SetActive(true);
        }
    }
}
