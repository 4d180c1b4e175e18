/*
 * Moves an obstacle down to targetY's height and back up to its starting height in an endless
 * coroutine. It pauses 0.5 s at the bottom and 2 s at the top. A sound plays on each arrival at
 * the bottom, but only while the linked WithinRangeEnableSound reports IsWithinRange, which Update
 * copies into playSound every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KillObstacle : MonoBehaviour
{
    [SerializeField] private float speed = 5f;
    [SerializeField] private GameObject targetY;
    private float originalY;
    [SerializeField] private float updateRate = 0.1f; // Time interval for position updates

    [SerializeField] private GameObject withinRangeObject;

    // Audio
    [SerializeField] private AudioSource obstacleAudioSource; 
    [SerializeField] private AudioClip obstacleAudioClip; 
    private bool playSound;

    void Start()
    {
        originalY = transform.position.y;
        StartCoroutine(MoveObstacle());
    }

    void Update()
    {
        if (withinRangeObject.GetComponent<WithinRangeEnableSound>().IsWithinRange) {
            playSound = true;
        }else {
            playSound = false;
        }
    }
    

    IEnumerator MoveObstacle()
    {
        // Both endpoints are captured once, using the current x and z. The bottom height is
        // targetY's height at this moment, although the loop test below reads targetY again on
        // every pass.
        Vector3 startPosition = new Vector3(transform.position.x, originalY, transform.position.z);
        Vector3 targetPosition = new Vector3(transform.position.x, targetY.transform.position.y, transform.position.z);

        while (true)
        {
            while (transform.position.y > targetY.transform.position.y)
            {
                // Each step covers speed * Time.deltaTime, but steps are spaced updateRate apart.
                // With speed 5 at 60 frames per second, that is about 0.083 units every 0.1 s.
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
                yield return new WaitForSeconds(updateRate);
            }

            // Play the sound when the object has moved to the target position
            if (playSound) {
                obstacleAudioSource.PlayOneShot(obstacleAudioClip);
            }

            yield return new WaitForSeconds(0.5f);

            while (transform.position.y < originalY)
            {
                transform.position = Vector3.MoveTowards(transform.position, startPosition, speed * Time.deltaTime);
                yield return new WaitForSeconds(updateRate);
            }
            
            yield return new WaitForSeconds(2);
        }
    }
}
