/*
 * Opens a door for a player carrying the golden key. The door object is deactivated, the open
 * sound plays through the audio source tagged AudioManager at volume scale 1.5, and GameManager
 * hides the key icon.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    [SerializeField] GameObject door;

    AudioSource globalAudioSource;

    public AudioClip doorOpenSound;

    void Start()
    {
        globalAudioSource = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            Debug.Log("Player has entered the door");
            if (collision.gameObject.GetComponent<Player>().HasGoldenKey) {
                Debug.Log("Player has the golden key");
                globalAudioSource.PlayOneShot(doorOpenSound, 1.5f);
                GameManager.instance.DeactivateKeyUI();
                door.SetActive(false);
            }
        }
    }
}
