/*
 * Reports through IsWithinRange whether at least one Player-tagged collider is inside this
 * object's trigger.
 */
using UnityEngine;

public class WithinRangeEnableSound : MonoBehaviour
{
    public bool IsWithinRange
    {
        get { return isWithinRange; }
    }

    private bool isWithinRange = false;
    /// <summary>
    /// Counts overlapping Player colliders, so one of several leaving does not clear the flag.
    /// </summary>
    private int playerCount = 0;
    void OnTriggerEnter2D(Collider2D other)
    {
       
        if (other.CompareTag("Player"))
        {
            playerCount++;
            isWithinRange = true;
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerCount--;
            if (playerCount <= 0)
            {
                // Resets a negative count to 0 if exits ever outnumber enters.
                playerCount = 0; 
                isWithinRange = false;
            }
        }
    }
}
