using UnityEngine;
using System.Collections;

public class KillZones : MonoBehaviour
{
    [SerializeField]
    GameObject respawnPoint;
    [SerializeField] 
    private GameObject respawnIconPrefab;
    AudioSource globalAudioSource;

    private bool isRespawning = false;

    void Start()
    {
        globalAudioSource = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioSource>();
        // The respawn point is always looked up by tag at Start, so whatever was assigned in the
        // Inspector is replaced.
        respawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
        if(respawnPoint == null)
        {
            Debug.LogWarning("Respawn Point not found");
        }

        if(respawnIconPrefab == null)
        {
            Debug.LogWarning("Respawn Icon Prefab not found");
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player")) // replace "Player" with your player's tag
        {
            // The isRespawning flag stops a second death from being counted while the first
            // respawn is still pending, for example when touching several kill zones.
            if (other.GetComponent<Player>().isRespawning == false) {
                other.GetComponent<Player>().PlayDeathSound();
                Vector3 deathPoint = other.transform.position;
                // Print out the position of the player when they die
                Debug.Log("Player position at death: " + deathPoint);

                GameObject icon = Instantiate(respawnIconPrefab, deathPoint, Quaternion.identity);
                icon.transform.position = deathPoint;

                icon.GetComponent<RespawnIcon>().SetRespawning(true);

                // The flag is set before the coroutine starts and cleared only when it ends,
                // covering the whole 2 second delay.
                other.GetComponent<Player>().isRespawning = true;

                // Start co-routine to respawn player
                StartCoroutine(RespawnPlayer(other.gameObject));
            }
        }
    }

    /// <summary>
    /// Player control and physics are turned off for the delay so the body neither falls nor moves,
    /// then both are restored at the respawn point.
    /// </summary>
    IEnumerator RespawnPlayer(GameObject player)
    {
        // Disable player controls instead of destroying the GameObject
        Player playerMovement = player.GetComponent<Player>();
        if (playerMovement != null)
        {
            playerMovement.enabled = false;
        }
        
        // Disable player physics
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            // Being kinematic stops gravity from acting; velocity is set to zero as well so no
            // leftover motion carries on.
            rb.isKinematic = true; // Make the Rigidbody2D kinematic to disable physics
            rb.velocity = Vector2.zero; // Stop any current movement
        }
        

        // Wait some time to simulate respawn delay
        yield return new WaitForSeconds(2);

        // Move player to respawn point
        player.transform.position = respawnPoint.transform.position;

        // Re-enable player control
        if (playerMovement != null)
        {
            playerMovement.enabled = true;
        }
        
        // Re-enable player physics (rigidbody2d)
        if (rb != null)
        {
            rb.isKinematic = false; // Reset the Rigidbody2D to non-kinematic to re-enable physics
        }

        player.GetComponent<Player>().isRespawning = false;
    }
}
