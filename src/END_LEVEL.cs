/*
 * Ends a level once both players stand in its trigger. A black sprite fades in over two seconds,
 * every object tagged Player is moved to the linked spawn point, and the sprite fades out again.
 * The trigger callbacks keep playerCount, and Update reads it to start the sequence.
 */
using System.Collections;
using UnityEngine;

public class END_LEVEL : MonoBehaviour
{
    [SerializeField] private GameObject linkedDoorSpawnPoint;
    [SerializeField] private GameObject blackScreen;

    public int playerCount;

    private SpriteRenderer blackScreenRenderer;

    /// <summary>
    /// The black screen starts fully transparent and inactive, so the fade-in begins from alpha 0.
    /// </summary>
    void Start()
    {
        blackScreenRenderer = blackScreen.GetComponent<SpriteRenderer>();
        Color color = blackScreenRenderer.color;
        color.a = 0f;
        blackScreenRenderer.color = color;
        blackScreen.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            playerCount++;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // The count is reset while the players are still inside, so their exits after the teleport
        // must not take it below 0.
        if (other.CompareTag("Player") && playerCount > 0)
        {
            playerCount--;
        }
    }

    void Update()
    {
        // Resetting the count to 0 right after starting the coroutine keeps the next frame from
        // starting a second sequence.
        if (playerCount == 2)
        {
            blackScreen.SetActive(true);
            StartCoroutine(FadeAndTeleport());
            playerCount = 0;
        }
    }

    IEnumerator FadeAndTeleport()
    {
        // Players are teleported only after the fade-in finishes, so the jump happens behind a
        // fully black screen.
        yield return StartCoroutine(FadeToBlack(2f));

        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            player.transform.position = linkedDoorSpawnPoint.transform.position;
        }

        yield return StartCoroutine(FadeToClear(2f));

        blackScreen.SetActive(false);
    }

    IEnumerator FadeToBlack(float duration)
    {
        float elapsedTime = 0f;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            // Alpha rises with elapsed time, for example 0.5 after one second of a two-second
            // fade. Clamp01 holds the last step at 1 when elapsed time overshoots the duration.
            float alpha = Mathf.Clamp01(elapsedTime / duration);
            Color color = blackScreenRenderer.color;
            color.a = alpha;
            blackScreenRenderer.color = color;
            yield return null;
        }
    }

    IEnumerator FadeToClear(float duration)
    {
        float elapsedTime = 0f;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            float alpha = Mathf.Clamp01(elapsedTime / duration);
            Color color = blackScreenRenderer.color;
            color.a = 1f - alpha;
            blackScreenRenderer.color = color;
            yield return null;
        }
    }
}
