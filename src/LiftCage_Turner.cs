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
    [SerializeField] private GameObject gear;

    private KeyCode interactKey;//player interact key
        
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerIsNear = true;
            // Stores the key of the player who entered last, so the most recent arrival controls
            // the cage.
            interactKey = collision.gameObject.GetComponent<Player>().GetInteractKey;
        }
    }
    private void OnTriggerExit2D(Collider2D collision){
        if (collision.gameObject.CompareTag("Player")){
                playerIsNear = false;
                // Any player leaving clears the key and the near flag, even if another player is
                // still inside.
                interactKey = KeyCode.None;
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
        // isOn is only updated while a player is near, so leaving while the key is held keeps the
        // gear turning.
        if (isOn){
            // One degree per frame, so the turning speed depends on the frame rate.
            gear.transform.Rotate(0, 0, 1); // Rotate the gear around the Z-axis
        }
    }
}
