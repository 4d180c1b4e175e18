/*
 * Fades a splash sprite to transparent over fadeOutTime seconds, then shows a blinking prompt and
 * loads sceneToLoad on a key press. Start checks that the splash object and its SpriteRenderer are
 * present, then starts the FadeOut coroutine. When the fade ends, FadeOut sets splashFaded and
 * activates the prompt. Until that flag is set, Update does nothing, so input during the fade is
 * ignored. After it, Update pulses the prompt's alpha every frame and loads the scene while any
 * key is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    [SerializeField] private GameObject splashImage;
    [SerializeField] private GameObject pressAnyKeyToStart;
    [SerializeField] private float fadeOutTime = 3f;
    [SerializeField] private string sceneToLoad = "Level1";
    /// <summary>
    /// Set only at the end of FadeOut; it gates everything in Update.
    /// </summary>
    private bool splashFaded = false;

    void Start()
    {
        if (splashImage == null)
        {
            Debug.LogError("Splash Image is not assigned!");
            return;
        }

        SpriteRenderer spriteRenderer = splashImage.GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError("Splash Image does not have a SpriteRenderer component!");
            return;
        }

        StartCoroutine(FadeOut(spriteRenderer));
    }

    IEnumerator FadeOut(SpriteRenderer spriteRenderer)
    {
        Color color = spriteRenderer.color;
        float alpha = color.a;

        if (alpha <= 0f)
        {
            Debug.LogWarning("Image is already fully transparent!");
            yield break;
        }

        // Runs once per frame, because the yield at the end of the loop waits a frame.
        while (alpha > 0f)
        {
            // Alpha drops by 1/fadeOutTime per second: from 1 with fadeOutTime 3, about 3 seconds
            // of frames reach 0.
            alpha -= Time.deltaTime / fadeOutTime;
            // The last step can push alpha below 0, so the value written to the sprite is clamped
            // into 0..1.
            color.a = Mathf.Clamp01(alpha);
            spriteRenderer.color = color;
            yield return null;
        }

        splashFaded = true;
        pressAnyKeyToStart.SetActive(true);
    }


    private void Update()
    {
        if (!splashFaded) return;
        HandlePressAnyKeyFade();
        if (Input.anyKey)
        {
            LoadScene();
        }
    }

    private void HandlePressAnyKeyFade()
    {
        if (pressAnyKeyToStart == null)
        {
            Debug.LogError("Press Any Key To Start is not assigned!");
            return;
        }

        SpriteRenderer spriteRenderer = pressAnyKeyToStart.GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError("Press Any Key To Start does not have a SpriteRenderer component!");
            return;
        }

        Color color = spriteRenderer.color;
        // PingPong sweeps alpha 0→1→0 over two seconds of Time.time, so the prompt blinks once
        // every two seconds.
        color.a = Mathf.PingPong(Time.time, 1);
        spriteRenderer.color = color;
    }

    private void LoadScene()
    {
        if (string.IsNullOrEmpty(sceneToLoad))
        {
            Debug.LogError("Scene to load is not assigned!");
            return;
        }

        SceneManager.LoadScene(sceneToLoad);
    }
}
