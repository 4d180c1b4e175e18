using UnityEngine;

public class Chest : MonoBehaviour
{
    [SerializeField] int coinsToCollect = 3;

    bool isOpened = false;

    /// <summary>
    /// The first player to enter opens the chest; from then on the GameManager counts the coins still
    /// to collect before the end.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player") && !isOpened) {
            isOpened = true;
            Debug.Log("Player has opened the chest");
            GameManager.instance.ChestHasBeenOpened = true;
            GameManager.instance.CoinsToCollectToEnd = coinsToCollect;
        }
    }
}
