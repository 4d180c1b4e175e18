/*
 * Drives a lift cage animation from two turners: each frame it checks whether both LiftCage_Turner
 * components report on, moves a 0–1 progress value up or down at a fixed rate and passes it to the
 * Animator's "Progress" float. A cage clip plays while progress sits between the ends, and when
 * progress reaches 1 the cage latches open and queues a lock sound for the next frame. Start only
 * logs warnings for unassigned references.
 */
using UnityEngine;

public class LiftCage_Controller : MonoBehaviour
{
    [SerializeField] private GameObject turner1; // Reference to the first turner GameObject
    [SerializeField] private LiftCage_Turner turner1Interaction; // Reference to LiftCage_Turner script of the first turner
    [SerializeField] private GameObject turner2; // Reference to the second turner GameObject
    [SerializeField] private LiftCage_Turner turner2Interaction; // Reference to LiftCage_Turner script of the second turner
    [SerializeField] private Animator cageAnimator;

    [SerializeField] private AudioSource soundSource;
    [SerializeField] private AudioClip cageClip;
    [SerializeField] private AudioClip lockSound;
    /// <summary>
    /// Progress units per second; at 0.5 a full move from 0 to 1 takes 2 seconds.
    /// </summary>
    private float speed = 0.5f;
    private float animProgress;
    private bool bothTurnersOn;
    private bool isFullyOpen;
    /// <summary>
    /// Set when the cage latches open and consumed at the top of the next Update, so the lock sound
    /// plays a frame after the cage sound is stopped.
    /// </summary>
    private bool playLockSound;

    void Start()
    {
        if (turner1 == null)
        {
            Debug.LogWarning("Turner 1 is not assigned");
        }

        if (turner1Interaction == null)
        {
            Debug.LogWarning("Turner 1 Interaction is not assigned");
        }

        if (turner2 == null)
        {
            Debug.LogWarning("Turner 2 is not assigned");
        }

        if (turner2Interaction == null)
        {
            Debug.LogWarning("Turner 2 Interaction is not assigned");
        }

        if (cageAnimator == null)
        {
            Debug.LogWarning("Cage Animator is not assigned");
        }

        if (soundSource == null)
        {
            Debug.LogWarning("Sound Source is not assigned");
        }

    }

    void Update()
    {   
        if (playLockSound)
        {
            soundSource.PlayOneShot(lockSound);
            playLockSound = false;
        }
        if (turner1Interaction.GetIsOn() && turner2Interaction.GetIsOn())
        {
            bothTurnersOn = true;
        }
        else
        {
            bothTurnersOn = false;
        }

        if (bothTurnersOn)
        {
            // Clamp01 pins progress to [0,1], so the exact ==0 and ==1 checks below can match.
            animProgress = Mathf.Clamp01(animProgress + speed * Time.deltaTime);
        }
        else
        {
            animProgress = Mathf.Clamp01(animProgress - (speed * Time.deltaTime));
        }
        cageAnimator.SetFloat("Progress", animProgress);
        // A new cage clip starts only when none is playing, so clips don't stack; the else branch
        // stops sound once progress is back at 0.
        if (!isFullyOpen && !soundSource.isPlaying)
        {
            if (animProgress > 0 && animProgress < 1)
            {
                soundSource.PlayOneShot(cageClip);
            }
        }
        else if (animProgress == 0)
        {
            soundSource.Stop();
        }

        // isFullyOpen is only ever set true, so this latch and the lock sound happen at most once.
        if (animProgress == 1 && !isFullyOpen) 
        {
            soundSource.Stop();
            isFullyOpen = true;
            cageAnimator.SetBool("isFullyOpen", isFullyOpen);

            playLockSound = true;


        }

    }
}
