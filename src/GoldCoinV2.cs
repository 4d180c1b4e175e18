/*
 * Collected by physical collision with a player. The coin moves its pickup effect object to its
 * own x and y, keeping the effect's z. It then shows the effect, adds a coin through GameManager
 * and destroys itself.
 */
using UnityEngine;

public class GoldCoinV2 : MonoBehaviour
{

    [SerializeField] GameObject pickupEffect;

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Move the pickup effect to the coin and show it
            pickupEffect.transform.position = new Vector3(transform.position.x, transform.position.y, pickupEffect.transform.position.z);
            pickupEffect.SetActive(true);
            
            GameManager.instance.IncrementTotalCoins();
            Destroy(gameObject);
        }
    }
   

}
