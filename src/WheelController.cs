/*
 * Turns a hinge motor on the wheel and plays globalAudioSource while a button is pressed.
 * ActivateButton frees the wheel's rotation and starts the motor. DeactivateButton only clears the
 * flag, and the next Update then stops the motor, freezes rotation and stops the sound.
 */
using UnityEngine;

public class WheelController : MonoBehaviour
{
    public GameObject wheel;
    private HingeJoint2D wheelHinge;
    private bool isBeingPressed = false;
    public AudioSource globalAudioSource;

    private void Start()
    {
        wheelHinge = wheel.GetComponent<HingeJoint2D>();
    }

    private void Update()
    {
        if (!isBeingPressed)
        {
            wheelHinge.useMotor = false;
            // Done every frame while not pressed, so the wheel stays locked in place rather than
            // coasting.
            wheel.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            if (globalAudioSource.isPlaying)
            {
                globalAudioSource.Stop();
            }
        }
    }

    public void ActivateButton()

    {
        isBeingPressed = true;
        UpdateWheelMotion();


        if (!globalAudioSource.isPlaying)
        {
            globalAudioSource.Play();
        }
    }

    public void DeactivateButton()
    {
        isBeingPressed = false;
    }

    private void UpdateWheelMotion()
    {
        wheel.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        JointMotor2D motor = wheelHinge.motor;
        motor.motorSpeed = 1000f;
        motor.maxMotorTorque = 10000f;
        wheelHinge.useMotor = true;
        // JointMotor2D is a struct, so the edited copy has to be assigned back to the hinge before
        // it takes effect.
        wheelHinge.motor = motor;
    }
}
