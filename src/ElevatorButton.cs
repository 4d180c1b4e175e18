/*
 * Drives an elevator from a pressure plate. A player entering the plate's trigger sets the
 * elevator's Rigidbody2D moving up at 5, and the last player leaving sets it moving down at 5.
 * FixedUpdate holds the elevator between its starting height and the top anchor, zeroing vertical
 * speed there and marking it Stopped. Update spins the gear and plays or stops the sound according
 * to that shared state.
 */
using UnityEngine;

public class ElevatorButton : MonoBehaviour
{
    public GameObject elevator;
    private Rigidbody2D rb; 
    private float startPos;

    [SerializeField] private GameObject topAnchor;
    [SerializeField] private GameObject rotatingGear;
    // -- Audio --
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip elevatorSound;

    // -- Elevators Plate Anim --
    [SerializeField] private Animator anim;

    /// <summary>
    /// Counts the players on the plate, so the elevator descends only when the last one leaves. For
    /// example, two players enter and one leaves: the count is 1 and the elevator keeps rising.
    /// </summary>
    private int objectsOnPlate;

    // Create an enum for the states, Moving Up, Moving Down, and Stop
    private enum ElevatorState
    {
        MovingUp,
        MovingDown,
        Stopped
    }

    private ElevatorState state;


    void Start()
    {
        rb = elevator.GetComponent<Rigidbody2D>();
        startPos = elevator.transform.position.y;
        state = ElevatorState.Stopped;

        anim.GetComponent<Animator>();
    }
    
    void Update()
    {
        switch (state)
        {
            case ElevatorState.MovingUp:
                rotatingGear.transform.Rotate(0, 0, 1);
                // The clip is restarted only after the previous one has ended, so the sound
                // repeats back to back while the elevator moves.
                if (!audioSource.isPlaying) {
                    audioSource.PlayOneShot(elevatorSound);
                }
                break;
            case ElevatorState.MovingDown:
                rotatingGear.transform.Rotate(0, 0, -1);
                if (!audioSource.isPlaying) {
                    audioSource.PlayOneShot(elevatorSound);
                }
                break;
            case ElevatorState.Stopped:
                rotatingGear.transform.Rotate(0, 0, 0);
                audioSource.Stop();
                break;
            default:
                break;
        }
    }

    void FixedUpdate()
    {
        // Overshooting either limit snaps the elevator back onto it. It then rests at the top or
        // at its start height until a trigger gives it a new velocity.
        if(elevator.transform.position.y > topAnchor.transform.position.y)
        {
            rb.velocity = new Vector2(rb.velocity.x, 0);
            state = ElevatorState.Stopped;
            elevator.transform.position = new Vector2(elevator.transform.position.x, topAnchor.transform.position.y);
        }
        if(elevator.transform.position.y < startPos)
        {
            rb.velocity = new Vector2(rb.velocity.x, 0);
            state = ElevatorState.Stopped;
            elevator.transform.position = new Vector2(elevator.transform.position.x, startPos);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            objectsOnPlate++;
            rb.velocity = new Vector2(rb.velocity.x, 5);
            state = ElevatorState.MovingUp;
            anim.SetBool("isPlayerOnTop", true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            objectsOnPlate--;
            if (objectsOnPlate <= 0) {
                rb.velocity = new Vector2(rb.velocity.x, -5);
                state = ElevatorState.MovingDown;
                // Resetting to 0 keeps an extra exit event from driving the count below zero.
                objectsOnPlate = 0;
                anim.SetBool("isPlayerOnTop", false);
            }
        }
    }
}
