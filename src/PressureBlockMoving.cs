/*
 * Plays the assigned clip while the object moves faster than a threshold and stops it once the
 * object slows or stops. Speed is measured from the change in position between physics steps.
 */
using UnityEngine;

public class PressureBlockMoving : MonoBehaviour
{
    [SerializeField] private AudioSource soundSource;
    [SerializeField] private AudioClip blockClip;
    private Vector3 lastPosition;
    private float velocityThreshold = 1f;

    private void Start()
    {
        if (soundSource == null)
        {
            Debug.LogWarning("Sound Source is not assigned");
        }
        lastPosition = transform.position;
        soundSource.clip = blockClip;
    }

    private void FixedUpdate()
    {
        // For example, a 0.05 unit move over a 0.02 s step gives 2.5 units/s, which is above the
        // threshold of 1, so the clip plays.
        Vector3 velocity = (transform.position - lastPosition) / Time.deltaTime;
        lastPosition = transform.position;

        if (velocity.magnitude > velocityThreshold)
        {
            PlaySound();
        }
        else
        {
            StopSound();
        }
    }

    private void PlaySound()
    {
        // The isPlaying checks stop Play from restarting the clip on every step.
        if (!soundSource.isPlaying)
        {
            soundSource.Play();
        }
    }

    private void StopSound()
    {
        if (soundSource.isPlaying)
        {
            soundSource.Stop();
        }
    }
}
