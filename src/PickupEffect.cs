using System.Collections;
using UnityEngine;

public class PickupEffect : MonoBehaviour
{
    private AudioSource globalAudioSource;
    public AudioClip pickupSound;
    private Animator animator;

    /// <summary>
    /// Plays the sound and animation as soon as the effect spawns, then removes the parent object
    /// after a delay.
    /// </summary>
    private void Start()
    {
        // Find the GameObject with the AudioManager tag and get its AudioSource component
        globalAudioSource = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioSource>();

        animator = GetComponent<Animator>();
        if (globalAudioSource == null)
        {
            Debug.LogError("No AudioManager found in the scene.");
        }
        else
        {
            Debug.Log("Player has picked up the item");
            // Play the pickup sound using the PlayOneShot method
            globalAudioSource.PlayOneShot(pickupSound);
        }
        if (animator == null)
        {
            Debug.LogError("No Animator component found on the GameObject.");
        }
        else
        {
            // Play the CoinPickup animation
            animator.Play("CoinPickup");
        }
        // Started even when the Animator is missing, so the parent is still destroyed.
        StartCoroutine(WaitForAnimation());
    }

    private IEnumerator WaitForAnimation()
    {
        // Wait for 1 second
        yield return new WaitForSeconds(1f);

        // Destroy the parent object
        if (transform.parent != null)
        {
            // Destroying the parent also destroys this object and stops the coroutine.
            Destroy(transform.parent.gameObject);
        }
        else
        {
            Debug.LogWarning("No parent object to destroy.");
        }
    }
}
