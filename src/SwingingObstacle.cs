/*
 * Keeps a pendulum swinging by adding torque each time its rotation passes through zero, pushing
 * in the direction of travel. It also plays a swoosh at that moment if the player is within range.
 */
using UnityEngine;

public class SwingingObstacle : MonoBehaviour
{
    public Rigidbody2D rb;
    public float torqueAmount = 10f;
    [SerializeField] private float swooshPlayerDistance = 100f;

    private float lastAngle;
    private bool crossedZero;
    public AudioSource swooshSound;

    void Start()
    {
        if (swooshSound == null)
        {
            Debug.LogWarning("Swoosh sound is not assigned");
        }
    }

    void Update()
    {
       
    }

    void FixedUpdate()
    {
        float currentAngle = transform.eulerAngles.z;

        // eulerAngles.z runs from 0 to 360. Mapping it to -180..180 lets the sign show which side
        // of rest the pendulum is on; for example, 350 becomes -10.
        if (currentAngle > 180f)
        {
            currentAngle -= 360f;
        }

        // A sign change between steps means the rest angle was crossed. For example, going from -5
        // to 4 adds positive torque.
        if (lastAngle < 0 && currentAngle > 0)
        {
            crossedZero = true;
        }
        else if (lastAngle > 0 && currentAngle < 0)
        {
            crossedZero = true;
        }

        if (crossedZero)
        {
            if (lastAngle < 0 && currentAngle > 0)
            {
                rb.AddTorque(torqueAmount);
            }
            else if (lastAngle > 0 && currentAngle < 0)
            {
                rb.AddTorque(-torqueAmount);
            }
            crossedZero = false;  // Reset the flag

            // The player is looked up by tag at each crossing, and the distance is measured to the
            // audio source's position.
            if (swooshSound != null && Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, swooshSound.transform.position) < swooshPlayerDistance)
            {
                swooshSound.Play();
            }
        }

        lastAngle = currentAngle;
    }
}
