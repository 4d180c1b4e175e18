using System.Collections;
using UnityEngine;

public class RespawnIcon : MonoBehaviour
{
    [SerializeField] private Animator animator;
    /// <summary>
    /// Stored by SetRespawning but never read; the animator flag is always set to true in Start.
    /// </summary>
    private bool isRespawning;

    public void SetRespawning(bool respawning)
    {
        isRespawning = respawning;
    }
    private void Start()
    {
        animator.SetBool("isRespawning", true);
        StartCoroutine(DestroyIcon());
    }

    private IEnumerator DestroyIcon()
    {
        // Wait for the length of the animation
        yield return new WaitForSeconds(2f); // Adjust the duration based on your animation length

        // Destroy the icon object
        Destroy(gameObject);
    }
}
