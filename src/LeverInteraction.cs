using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeverInteraction : MonoBehaviour
{
    public Animator animator;

    AudioSource globalAudioSource; // Reference to the audio source

    public AudioClip leverSound;


    // a bool that can be set to true and read to determine if the lever is on
    private bool isOn = false;
    public bool GetIsOn()
    {
        return isOn;
    }

    /// <summary>
    /// Tracks every player inside the trigger, so either one can use their own interact key.
    /// </summary>
    private List<GameObject> playersNear = new List<GameObject>();

    public bool autoSwitchOff = true;

    private void OnTriggerEnter2D(Collider2D collision)
    {


        if (collision.gameObject.tag == "Player")
        {
            playersNear.Add(collision.gameObject);
            Debug.Log("Player is near the lever");
        }
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playersNear.Remove(collision.gameObject);
            Debug.Log("Player is not near the lever");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        globalAudioSource = GameObject.Find("AudioManager").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first matching key press in a frame toggles the lever; break stops a second
        // player from undoing it in the same frame.
        foreach(GameObject player in playersNear) {
            if (Input.GetKeyDown(player.GetComponent<Player>().GetInteractKey))
            {
                Debug.Log("Player has interacted with the lever");
                isOn = !isOn;
                globalAudioSource.PlayOneShot(leverSound);
                animator.SetBool("isOn", isOn);
                // With autoSwitchOff set, both levers must be held on within 0.7 s of each other
                // for LeverController to see them on together.
                if (autoSwitchOff && isOn)
                {
                    // switch the lever off again after 0.7 seconds, counted from this switch
                    StopAllCoroutines();
                    StartCoroutine(SwitchOffDelay());

                }
                break;
            }
        }
    }

    IEnumerator SwitchOffDelay()
    {
        yield return new WaitForSeconds(0.7f);
        // The check stops a lever that was already switched off by hand from being reset again.
        if (isOn)
        {
            isOn = false;
            animator.SetBool("isOn", isOn);
            Debug.Log("Lever switched off automatically");
        }
        
    }

}
