/*
 * When a player enters its trigger, the food plays the eat sound on the assigned audio source and
 * destroys itself.
 */
using UnityEngine;

public class EatFood : MonoBehaviour
{
    public AudioSource globalAudioSource;
    public AudioClip eatSound;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Player has eaten the food");
            globalAudioSource.PlayOneShot(eatSound);
            Destroy(gameObject);
        }
    }
}
