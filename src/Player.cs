using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance per player. Key bindings are serialized so each player can have its own set.
/// </summary>
public class Player : MonoBehaviour
{
    public float speed = 5f;
    public float jumpForce = 10f;
    public Rigidbody2D rb;
    public Transform groundCheck;
    public float groundCheckRadius = 0.2f;
    [HideInInspector] public bool isGrounded;
    [SerializeField] private KeyCode moveLeft = KeyCode.A;
    [SerializeField] private KeyCode moveRight = KeyCode.D;
    [SerializeField] private KeyCode jump = KeyCode.Space;
    [SerializeField] private KeyCode climb = KeyCode.W;
    [SerializeField] private KeyCode climbDown = KeyCode.S;
    [SerializeField] private KeyCode interact = KeyCode.E;
    public LayerMask groundLayer;

    private bool isNearLadder;
    /// <summary>
    /// True while the player is not on the ladder. Horizontal input is only accepted when it is
    /// true.
    /// </summary>
    private bool canMoveHorizontally;
    private bool isClimbing;
    [SerializeField] private Animator animator;
    [SerializeField] private AudioSource playerAudioManager; // Reference to the Audio Manager
    public AudioClip pickupSound;
    public AudioClip jumpSound;
    public AudioClip deathSound;
    public AudioClip landSound;
    public AudioClip ladderSound;
    public bool isRespawning = false;
    private bool wasInAir;
    
    //Nastavení zvuků, které hraje hráč
    public void PlayPickupSound()
    {
        playerAudioManager.PlayOneShot(pickupSound);
    }
    public void PlayJumpSound(){
        playerAudioManager.PlayOneShot(jumpSound);
    }
    public void PlayDeathSound()
    {
        playerAudioManager.PlayOneShot(deathSound);
        // Each death sound also counts as one death in the GameManager totals.
        GameManager.instance.IncrementTotalDeaths();
    }
    private float moveInput; // Move the player left and right
    public static Player instance;
    private bool hasGoldenKey = false;
    //Díky geteru se hodnota nastaví v MovingPlatform skriptu
    public KeyCode GetInteractKey{
        get {return interact;}
    }
    //Díky geteru se hodnota nastaví v MovingLevelEndUI skriptu

    public bool HasGoldenKey{
        get{ return hasGoldenKey;}
    }

    private void Start()
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody2D>();
        }
    }

    void Update()
    {
        //Kolize se zemí
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
        
        //Skok
        if (Input.GetKeyDown(jump) && isGrounded)
        {
            PlayJumpSound();
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            // Cleared here so the landing sound only plays after a fall that Update has seen while
            // the player is airborne.
            wasInAir = false;
        }
        //Animator, zda je hráč ve vzduchu či ne
        if (!isClimbing)
        {
            if (!isGrounded)
            {
                animator.SetBool("falling", true);
                wasInAir = true;
            }
            else{
                animator.SetBool("falling", false);
                if (wasInAir){
                    // Landing sound plays at a quarter volume.
                    playerAudioManager.PlayOneShot(landSound, 0.25f);
                    wasInAir = false;
                }
            }
        }
    }
    void FixedUpdate(){
    // Kontrola, zda je instance Rigidbody2D vytvořena
        if (rb == null)
        {
            return;
        }
        // Reset every step; pressing left and right together, or being on the ladder, leaves it at
        // 0.
        moveInput = 0f; // Need to be 0 if the player is not moving
        bool isKeyRightPressed = Input.GetKey(moveRight);
        bool isKeyLeftPressed = Input.GetKey(moveLeft);

        if (isKeyRightPressed && !isKeyLeftPressed && canMoveHorizontally){ 
            moveInput = 1f;
        }
        else if (isKeyLeftPressed && !isKeyRightPressed && canMoveHorizontally){
            moveInput = -1f;
        }

        //Movement of the player
        if (moveInput != 0)
        {
            rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
            animator.SetFloat("speed", Mathf.Abs(moveInput));
        }
        //Climb
        else if (isNearLadder && Input.GetKey(climb))
        {
            // Only starts the clip when nothing else is playing. The ladder sound shares this
            // source with jump and pickup sounds.
            if (!playerAudioManager.isPlaying){
                playerAudioManager.PlayOneShot(ladderSound, 1.1f); // +10%  
            }
            rb.velocity = new Vector2(0, speed); // Climb up
            // Gravity stays at zero until the player exits the ladder trigger, where it is set
            // back to 2.5.
            rb.gravityScale = 0f; // Disable gravity
            animator.SetFloat("speed", Mathf.Abs(speed));
            animator.SetBool("isClimbing", true);
            isClimbing = true;
            canMoveHorizontally = false;
        }
        else if (isNearLadder && Input.GetKey(climbDown))
        {
            if (!playerAudioManager.isPlaying){
                playerAudioManager.PlayOneShot(ladderSound, 1.1f); // +10% 
            }
            rb.velocity = new Vector2(0, -speed); // Climb down
            rb.gravityScale = 0f; // Disable gravity
            animator.SetFloat("speed", Mathf.Abs(speed));
            animator.SetBool("isClimbing", true);
            isClimbing = true;
            canMoveHorizontally = false;
        }
        else
        {
            if (isClimbing){
                //Stop playing climbing sound if player leaves ladder
            playerAudioManager.Stop();
            // Stops the climb velocity. The line below then keeps vertical speed at 0 while
            // gravity is still off.
            rb.velocity = new Vector2(0, 0);
            }
            
            // Re-enables horizontal input once neither climb key is held, even while the player is
            // still on the ladder.
            canMoveHorizontally = true;
            rb.velocity = new Vector2(0, rb.velocity.y);
            animator.SetFloat("speed", Mathf.Abs(0));
        }
        
        // Flip the player sprite based on the move direction
        if (moveInput > 0)
        {
            // Flips by resetting the whole local scale, so any other scale on this object is
            // overwritten.
            transform.localScale = new Vector3(1, 1, 1); // Facing right
        }
        else if (moveInput < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1); // Facing left
        }
    }
    private void OnDrawGizmos()
    {
        //Pomáhá ke vizualizaci, zda skákání mezi blokem je, či není umožněno
        Gizmos.color = Color.red;
        // Throws in the editor if groundCheck is not assigned.
        Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
    }

    private void OnTriggerEnter2D(Collider2D other)
{
        //Pokud se jedná o zlatý klíč, zahraje se zvuk sebrání předmětu, klíč je nastaven v barvě v UI a zlatý klíč je zničen
        if (other.CompareTag("GoldenKey")){
            
            PlayPickupSound();
            hasGoldenKey = true;
            GameManager.instance.ActivateKeyUI();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("Ladder"))
        {
            isNearLadder = true; // Player is near a ladder
        }

        if (other.CompareTag("GoldCoin")){
            // Coins are counted in the GameManager, not on the player, so both players add to one
            // total.
            GameManager.instance.IncrementTotalCoins();
            Destroy(other.gameObject);
        }
        if (other.CompareTag("Sandwich")){
            // The sandwich is not destroyed, so it triggers again each time a player enters it.
            GameManager.instance.ActivateSandwhichUI();
            
        }
}
    private void OnTriggerExit2D(Collider2D other)
    {
        //Pokud hráč opustí žebřík, přestane lézt a gravitace se obnoví
        if (other.CompareTag("Ladder"))
        {
            // Stops every clip on the shared source, not just the ladder sound.
            playerAudioManager.Stop();
            isNearLadder = false; // Player is no longer near a ladder
            isClimbing = false; // Reset climbing state
            animator.SetBool("isClimbing", false);
            // Must match the Rigidbody2D's normal gravity scale, because the original value is not
            // saved before climbing.
            rb.gravityScale = 2.5f; // Enable gravity

        }
    }
}
