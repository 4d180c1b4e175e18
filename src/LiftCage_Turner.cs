using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Turns the gear only while a player inside the trigger holds their own interact key. Other
/// scripts read the state through GetIsOn.
/// </summary>
public class LiftCage_Turner : MonoBehaviour
{
    private bool isOn = false;
    public bool GetIsOn(){
        return isOn;
    }
    private bool playerIsNear;
    private List<Player> playersNear = new List<Player>();
    [SerializeField] private GameObject gear;

    private KeyCode interactKey;//player interact key
        
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerIsNear = true;
            playersNear.Add(collision.gameObject.GetComponent<Player>());
            // Stores the key of the player who entered last, so the most recent arrival controls
            // the cage.
            interactKey = collision.gameObject.GetComponent<Player>().GetInteractKey;
        }
    }
    private void OnTriggerExit2D(Collider2D collision){
        if (collision.gameObject.CompareTag("Player")){
                // The key passes to the last arrival still inside, and a player who leaves while
                // holding it stops the gear.
                playersNear.Remove(collision.gameObject.GetComponent<Player>());
                playerIsNear = playersNear.Count > 0;
                interactKey = playerIsNear ? playersNear[playersNear.Count - 1].GetInteractKey : KeyCode.None;
                isOn = false;
        }
    }
    void Update()
    {

        if (playerIsNear)
        {
            // The lift cage runs while the player holds the interact key
            if (Input.GetKey(interactKey))
            {
                isOn = true;
            }else{
                isOn = false;
            }
        }
        if (isOn){
            // One degree per frame, so the turning speed depends on the frame rate.
            gear.transform.Rotate(0, 0, 1); // Rotate the gear around the Z-axis
        }
    }
}
