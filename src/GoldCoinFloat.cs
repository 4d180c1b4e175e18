using UnityEngine;

public class GoldCoinFloat : MonoBehaviour
{

    [SerializeField] private GameObject topAnchor; // Reference to the top anchor GameObject
    [SerializeField] private GameObject bottomAnchor; // Reference to the bottom anchor GameObject
    [SerializeField] private GameObject pickupEffect; // Reference to the pickup effect GameObject
    [SerializeField] private float speed = 1f; // Speed of the back-and-forth movement

    private float startTimeOffset; // Offset for lerping position between the anchors

    void Start() {
        // Calculate the initial position along the path
        float initialPosition = (transform.position.y - bottomAnchor.transform.position.y) / (topAnchor.transform.position.y - bottomAnchor.transform.position.y);
        // Set the start time offset based on the initial position
        startTimeOffset = Mathf.Lerp(0f, 1f, initialPosition); // Lerp between 0 and 1, so it starts at the proper position
    }

    void Update() {
        // Calculate the position along the path using PingPong
        float t = Mathf.PingPong(Time.time * speed + startTimeOffset, 1f); // Calculate 't' value for lerping
    
        // Implement animation curve
        float smoothT = SmoothStep(t); // Apply custom animation curve

        // Calculate the target position between the anchors using the animation curve
        transform.position = Vector3.Lerp(bottomAnchor.transform.position, topAnchor.transform.position, smoothT); // Lerp between positions
    }


    /// <summary>
    /// Zero slope at 0 and 1 slows the coin near each anchor; t=0.25 gives 0.15625.
    /// </summary>
    float SmoothStep(float t) {
        // Apply an easing function for a smooth animation
        return t * t * (3f - 2f * t);
    }

    
    void OnTriggerEnter2D(Collider2D collision) {
        // Check if the collider is the Player
        if (collision.gameObject.CompareTag("Player")) { // Check for collision with the Player
        
            // Treasure Pickup! - Move the pickup effect to the coin's position
            // Set the position of the pickup effect GameObject
            pickupEffect.transform.position = new Vector3
            (transform.position.x, transform.position.y, pickupEffect.transform.position.z);

            pickupEffect.SetActive(true); // Activate the pickup effect

            // Destroy this gold coin game object
            Destroy(gameObject); // Destroy the gold coin GameObject



        }
    }
}
