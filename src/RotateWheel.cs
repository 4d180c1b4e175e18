/*
 * Lets two players operate a WheelController. On trigger entry, each player is matched by its
 * interact key to the E or Return slot. While a nearby player holds its key, ActivateButton is
 * called every frame. Releasing the key, or both players leaving, calls DeactivateButton.
 */
using UnityEngine;

public class RotateWheel : MonoBehaviour
{
    public WheelController wheelController;
    /// <summary>
    /// Players are told apart only by their interact key, so a player whose key is neither E nor
    /// Return sets no flag and cannot turn the wheel.
    /// </summary>
    private KeyCode player1Key = KeyCode.E;  // Player 1's key
    private KeyCode player2Key = KeyCode.Return;  // Player 2's key
    private bool isPlayer1Near = false;
    private bool isPlayer2Near = false;

    void Update()
    {
        // Because of the else-if order, the release checks are skipped while player 1 holds E. For
        // example, if player 2 releases Return while player 1 keeps holding E, DeactivateButton is
        // not called in that frame.
        if (isPlayer1Near && Input.GetKey(player1Key))
        {
            wheelController.ActivateButton();
        }
        else if (isPlayer2Near && Input.GetKey(player2Key))
        {
            wheelController.ActivateButton();
        }
        else if (isPlayer1Near && Input.GetKeyUp(player1Key))
        {
            wheelController.DeactivateButton();
        }
        else if (isPlayer2Near && Input.GetKeyUp(player2Key))
        {
            wheelController.DeactivateButton();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Player player = collision.gameObject.GetComponent<Player>();
            if (player != null)
            {
                if (player.GetInteractKey == player1Key)
                {
                    isPlayer1Near = true;
                }
                else if (player.GetInteractKey == player2Key)
                {
                    isPlayer2Near = true;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Player player = collision.gameObject.GetComponent<Player>();
            if (player != null)
            {
                if (player.GetInteractKey == player1Key)
                {
                    isPlayer1Near = false;
                }
                else if (player.GetInteractKey == player2Key)
                {
                    isPlayer2Near = false;
                }

                // Deactivation on exit waits until neither player is near, so one player leaving
                // does not stop the other.
                if (!isPlayer1Near && !isPlayer2Near)
                {
                    wheelController.DeactivateButton();
                }
            }
        }
    }
}
