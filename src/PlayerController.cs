/*
 * Drives the player from keyboard axes plus an on-screen joystick, jump button and fire button.
 * Each physics step it walks (unless crouching or firing), jumps, fires, crouches and checks for
 * ladders, and the facing direction decides which of the two fire components is enabled. Bolt and
 * enemy hits reduce GameManager's shared health and start a flashing invincibility window. Zero
 * health, a deadly floor or an expired timer calls Respawn, whose single coroutine spends a life
 * and either returns to the last checkpoint or ends in game over. Game over and level end both
 * save the high score, pause music and freeze time.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;


 

public class PlayerController : MonoBehaviour

{

    private FireWithPooling rightFire;

    private LeftFireWithPooling leftFire;

 

    [SerializeField]

    private float walkSpeed = .1f;

    [SerializeField]

    private float jumpSpeed = 7f;

    /// <summary>
    /// Divisor for the per-step slowdown after jump is released; with the defaults that is 7 / 80 =
    /// 0.0875 velocity units a step.
    /// </summary>
    [SerializeField]

    private float feedback = 80F;

    public float flashLength = .1f;

    /// <summary>
    /// Static and shared by all instances; Start finds each one in the scene, and the input
    /// handlers need all three present.
    /// </summary>
    protected static Joystick joystick = null;

    protected static JoyButton joybutton = null;

    protected static JoyFireButton joyFireButton = null;

    private BoxCollider m_Collider;

    [SerializeField]

    private bool Crouching;

    private Vector3 movement;

    private Vector3 jumpVector;

    private static Rigidbody rb;

    private Collider coll;

    [SerializeField]

    private bool pressedJump = false;

    [SerializeField]

    private bool pressedFire = false;

    [SerializeField]

    private bool isGrounded;

    [SerializeField]

    private bool onLadder = false;

    private LayerMask layLadder;

    private static Animator anim;

    private float distToGround;

    [Header("Invincibility")]

    public float invincibilityLength;

    private float invincibilityCounter;

    public SkinnedMeshRenderer playerRenderer;

    public Transform hat;

    private MeshRenderer meshHat;

    [Header("InvinRespwDead")]

    private float flashCounter;

    private bool isRespawning;

    private Vector3 respawnPoint;

    public float respawnLength;

    public GameObject PanelDieRespawn;

    private WaitForSeconds delay;

    public int menuSceneNum = 1;

    public SceneFader sceneFader;

    private HingeJoint hinge;

    public bool swing = false;

    public bool connesso = false;

    [SerializeField]

    private GameObject uiGameOver;

    [SerializeField]

    private GameObject uiEndLevel01;

    [SerializeField]

    private Camera mainCamera;

    AudioSource masterAudio;

    public static bool GameIsInPause = false;

    [SerializeField]

    private Text textTime;

    [SerializeField]

    private AudioClip gameOverAudio;

    [SerializeField]

    private AudioSource audioSoucePlayer;

    //Colllider

    private float m_start_x = 1f;

    private float m_start_y = 2.587152f;

    private float m_start_z = 0.4311683f;

    /// <summary>
    /// Crouch size: only the height drops, from about 2.59 to 2, compared with the standing size
    /// above.
    /// </summary>
    private float m_ScaleX = 1f;

    private float m_ScaleY = 2f;

    private float m_ScaleZ = 0.4311683f;

 

    private void Awake()

    {

        rightFire = this.gameObject.GetComponent<FireWithPooling>();

        leftFire = this.gameObject.GetComponent<LeftFireWithPooling>();

        // Replaces any inspector value with the SkinnedMeshRenderer on the second child.
        playerRenderer = this.gameObject.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();

        meshHat = hat.transform.GetChild(0).GetComponent<MeshRenderer>();

    }

    void Start()

    {

        masterAudio = mainCamera.GetComponent<AudioSource>();

 

        audioSoucePlayer = GetComponent<AudioSource>();

 

        // Mask for layer 10 only; the ladder raycasts ignore every other layer.
        layLadder = 1 << 10;

        joystick = FindObjectOfType(typeof(Joystick)) as Joystick;

        joybutton = FindObjectOfType(typeof(JoyButton)) as JoyButton;

        joyFireButton = FindObjectOfType(typeof(JoyFireButton)) as JoyFireButton;

        m_Collider = GetComponent<BoxCollider>();

        rb = GetComponent<Rigidbody>();

        coll = gameObject.GetComponent<Collider>();

 

        anim = GetComponent<Animator>();

        // Half the collider's world height; CheckGrounded's ray length is a seventh of it.
        distToGround = coll.bounds.extents.y;

        respawnPoint = transform.position;

        // Built once from respawnLength, so later changes to respawnLength do not alter the death
        // pause.
        delay = new WaitForSeconds(respawnLength);

    }

 

    void Update()

    {

        // While invincible, toggles body and hat every flashLength seconds; invincibilityLength 1
        // with flashLength 0.1 gives about ten toggles.
        if (invincibilityCounter > 0)

        {

            invincibilityCounter -= Time.deltaTime;

            flashCounter -= Time.deltaTime;

 

            if (flashCounter <= 0)

            {

                meshHat.enabled= !meshHat.enabled;

                playerRenderer.enabled = !playerRenderer.enabled;

                flashCounter = flashLength;

            }

 

            if (invincibilityCounter <= 0)

            {

                playerRenderer.enabled = true;

                meshHat.enabled = true;

            }

        }

 

        // A negative minute count means time ran out: the clock is reset to 2:35, the end-time
        // sound is flagged, and the player dies as if from damage.
        if (GameManager.Minuts < 0)

        {

            textTime.color = Color.white;

            TimeLeftScript.playAudioEndTime = true;

            GameManager.Minuts = 2;

            GameManager.Seconds = 35;

            Respawn();

        }

    }

 

    void FixedUpdate()

    {

        // Crouching and pressedFire come from the previous step's CrouchingAndLadder and
        // FireHandler, so walking stops one step after crouch or fire starts.
        if (!Crouching && !pressedFire)

        {

            WalkHandler();

        }

 

        JumpHandler();

        FireHandler();

 

        CrouchingAndLadder();

 

        Ray rayLeft = new Ray(transform.position, transform.right);

        Ray rayRight = new Ray(transform.position, -transform.right);

        // A hit on layer 10 by either 0.5-unit ray along the local right axis sets onLadder; a
        // miss by both clears the ladder animation at once.
        if (Physics.Raycast(rayLeft, .5f, layLadder.value) || Physics.Raycast(rayRight, .5f, layLadder.value))

        {

            onLadder = true;

        }

        else

        {

            onLadder = false;

            anim.SetBool("IsOnLadder", false);

        }

 

        Debug.DrawRay(transform.position, transform.right * .5f, Color.green);

        Debug.DrawRay(transform.position, -transform.right * .5f, Color.red);

    }

 

    void WalkHandler()

    {

        // Clears x and z velocity but keeps gravity's y, since horizontal motion goes through
        // MovePosition instead.
        rb.velocity = new Vector3(0, rb.velocity.y, 0);

        // In FixedUpdate, deltaTime is the fixed step; for example 0.1 × 0.02 = 0.002 units per
        // unit of input.
        float moveSpeed = walkSpeed * Time.deltaTime;

        float inputH = Input.GetAxis("Horizontal");

 

        if (!pressedFire)

        {

 

            // Keyboard and joystick values add, so full input on both moves twice as far.
            movement = new Vector3((inputH + joystick.Horizontal) * moveSpeed, 0, 0);

            rb.MovePosition(transform.position + movement);

        }

        else

        {

            movement = Vector3.zero;

        }

 

        // The walk animation needs the joystick past 0.2, but turning needs only 0.1, so small
        // tilts turn without it; hanging from a hinge also suppresses it.
        if (inputH != 0 || joystick.Horizontal > 0.2f || joystick.Horizontal < -0.2f)

        {

            if(!connesso)

                anim.SetBool("IsWalking", true);

        }

        else

        {

            anim.SetBool("IsWalking", false);

        }

 

        // Turning left swaps rightFire off and leftFire on only when rightFire was on; either way
        // the body faces -90 on Y. The right branch mirrors this.
        if (inputH < 0 || joystick.Horizontal < -0.1f)

        {

            if (rightFire.enabled)

            {

                rightFire.enabled = false;

                leftFire.enabled = true;

                transform.localEulerAngles = new Vector3(0, -90, 0);

            }

            else

            {

                transform.localEulerAngles = new Vector3(0, -90, 0);

            }

        }

        else if (inputH > 0 || joystick.Horizontal > 0.1f)

        {

            if (!rightFire.enabled)

            {

                leftFire.enabled = false;

                rightFire.enabled = true;

                transform.localEulerAngles = new Vector3(0, 90, 0);

            }

            else

            {

                transform.localEulerAngles = new Vector3(0, 90, 0);

            }

        }

    }

 

    private void OnTriggerStay(Collider other)

    {

        if (other.gameObject.CompareTag("Ladder"))

        {

            Ladder();

        }

    }

 

    private void OnTriggerEnter(Collider other)

    {

        // Bolts take 100 health. Outside invincibility, a hit either respawns at zero health or
        // starts the flashing window.
        if (other.gameObject.CompareTag("Bolt"))

        {

            if (invincibilityCounter <= 0)

            {

                GameManager.instance.Health -= 100;

                GameManager.instance.healthBar.fillAmount = GameManager.instance.Health / GameManager.instance.Starthealth;

                if (GameManager.instance.Health <= 0)

                    Respawn();

                else

                {

                    invincibilityCounter = invincibilityLength;

                    playerRenderer.enabled = false;

                    if (meshHat.enabled)

                    {

                        meshHat.enabled = false;

                    }

                    flashCounter = flashLength;

                }

            }

        }

 

        if (other.gameObject.CompareTag("CheckPoint"))

        {

            // The checkpoint is deactivated so it is taken only once.
            respawnPoint = other.transform.position;

            other.gameObject.SetActive(false);

        }

 

        if (other.gameObject.CompareTag("EndLevel"))

            EndLevel01();

    }

 

    internal void Ladder()

    {

        float inputV = Input.GetAxis("Vertical");

 

        // && binds tighter than ||, so keyboard up climbs even when the ladder rays miss, while
        // the joystick also needs onLadder.
        if (inputV > 0 || joystick.Vertical > 0.2f && onLadder)

        {

            anim.SetBool("IsOnLadder", true);

            // Climbs at 4.5 up; with no up input, a small 0.199 upward velocity is set instead.
            rb.velocity = new Vector3(0, 0.5f * 9, 0);

        }

        else

        {

            rb.velocity = new Vector3(0, 0.199f, 0);

        }

 

        // Runs after the first block, so its -4.5 descent overrides the velocity set there.
        if (inputV < 0 || joystick.Vertical < -0.2f && onLadder)

        {

            anim.SetBool("IsCrouching", false);

            rb.velocity = new Vector3(0, -0.5f * 9, 0);

            anim.SetBool("IsOnLadder", true);

        }

    }

    private void CrouchingAndLadder()

    {

        float inputV = Input.GetAxis("Vertical");

        if (inputV > 0 || joystick.Vertical > 0.2f)

        {

        }

        else

        {

            anim.SetBool("IsOnLadder", false);

        }

 

        // Down input shrinks the box collider and sets Crouching, which stops walking next step;
        // this also runs while on a ladder.
        if (inputV < 0 || joystick.Vertical < -0.2f)

        {

            m_Collider.size = new Vector3(m_ScaleX, m_ScaleY, m_ScaleZ);

            anim.SetBool("IsCrouching", true);

            Crouching = true;

        }

        else

        {

            m_Collider.size = new Vector3(m_start_x, m_start_y, m_start_z);

            anim.SetBool("IsCrouching", false);

            Crouching = false;

        }

    }

 

    void FireHandler()

    {

        // Holding LeftControl or the on-screen fire button keeps pressedFire true, which stops
        // walking in the next step.
        if (joyFireButton.pressedFire  ||  Input.GetKeyDown(KeyCode.LeftControl ) || Input.GetKey(KeyCode.LeftControl))

        {

            pressedFire = true;

            anim.SetBool("IsFire", true);

        }

 

        else

        {

            pressedFire = false;

            anim.SetBool("IsFire", false);

        }

    }

 

    void JumpHandler()

    {

        float inputJ = Input.GetAxis("Jump");

 

        bool checkGround = CheckGrounded();

 

        if ((inputJ > 0 || joybutton.Pressed))

        {

            // pressedJump stays set until the jump input is released, so holding jump adds
            // jumpSpeed only once per grounded press.
            if (!pressedJump && checkGround)

            {

                pressedJump = true;

 

                jumpVector = new Vector3(0, jumpSpeed, 0);

                rb.velocity += jumpVector;

            }

        }

        else

        {

            // While jump is released, trims jumpVector / feedback from velocity every step that
            // velocity is nonzero; before any jump, jumpVector is zero.
            if(rb.velocity != Vector3.zero)

                rb.velocity -= jumpVector / feedback;

 

            pressedJump = false;

        }

 

        if ((inputJ != 0 || joybutton.Pressed))

        {

            // A fresh jump press while hanging and not grounded leaves pressedJump false, so the
            // hinge is destroyed and the player lets go.
            if (connesso)

            {

                if(!pressedJump)

                {

                    swing = true;

                    if (swing)

                    {

                        Destroy(hinge);

                        connesso = false;

                    }

                }

            }

            anim.SetBool("IsJumping", true);

        }

        else

        {

            if(!connesso)

                swing = false;

            anim.SetBool("IsJumping", false);

        }

    }

 

    bool CheckGrounded()

    {

        Debug.DrawRay(transform.position, (-Vector3.up + new Vector3(-.5f, .5f, .5f)) / 4, Color.yellow);

        Debug.DrawRay(transform.position, (-Vector3.up + new Vector3(.5f, .5f, .5f)) / 4, Color.red);

 

        // Casts two short rays angled down and toward +z, one leaning +x and one -x; their length
        // is distToGround / 7 + 0.0001, about 0.186 for a half-height of 1.3.
        isGrounded = Physics.Raycast(transform.position, -Vector3.up + new Vector3(.5f, .5f, .5f)  , distToGround / 7 + 0.0001f) ||

                    Physics.Raycast(transform.position, -Vector3.up + new Vector3(-.5f, .5f, .5f), distToGround / 7 + 0.0001f);

        return isGrounded;

    }

 

    public void Respawn()

    {

        // The isRespawning guard lets overlapping deaths (bolt, enemy, deadly floor, timer) start
        // only one coroutine.
        if (!isRespawning)

        {

            StartCoroutine("RespawnCo");

        }

    }

 

    public IEnumerator RespawnCo()

    {

        isRespawning = true;

        anim.SetBool("IsWalking", false);

        anim.SetBool("IsJumping", false);

        anim.SetBool("IsFire", false);

        anim.SetBool("IsDying", true);

        PanelDieRespawn.SetActive(true);

        if (connesso && hinge != null)

        {

            Destroy(hinge);

            connesso = false;

        }

        yield return delay;

 

        // With LifePlayer 2, deaths leave 1 and then 0 and still respawn; the third death reaches
        // -1 and goes to game over.
        GameManager.LifePlayer -= 1;

 

        // isRespawning is cleared only in this branch, so after game over no further respawn
        // starts.
        if (GameManager.LifePlayer >= 0)

        {

            anim.SetBool("IsDying", false);

            PanelDieRespawn.SetActive(false);

            sceneFader.FadeToTransparent();

            isRespawning = false;

            // Moves through the Rigidbody to the last checkpoint, or to the start position if no
            // checkpoint was touched.
            rb.position = respawnPoint;

            GameManager.instance.textLife.text = string.Format("x{0}", GameManager.LifePlayer.ToString("00"));

            GameManager.instance.Health = GameManager.instance.Starthealth;

            GameManager.instance.healthBar.fillAmount = GameManager.instance.Health / GameManager.instance.Starthealth;

            invincibilityCounter = invincibilityLength;

            playerRenderer.enabled = false;

 

            if (meshHat.enabled)

            {

                meshHat.enabled = false;

            }

 

            flashCounter = flashLength;

        }

 

        else

        {

            //ECCO LA GAME OVER

            GameOver();

        }

    }

 

    private void GameOver()

    {

        Save();

        audioSoucePlayer.PlayOneShot(gameOverAudio);

        masterAudio.Pause();

        PanelDieRespawn.SetActive(false);

        uiGameOver.SetActive(true);

        // A time scale of 0 stops FixedUpdate and any deltaTime-based motion.
        Time.timeScale = 0f;

        GameIsInPause = true;

    }

 

    private void EndLevel01()

    {

        Save();

        // Follows the same steps as GameOver with the same clip, but shows the end-level panel and
        // leaves the death panel as it is.
        audioSoucePlayer.PlayOneShot(gameOverAudio);

        masterAudio.Pause();

        uiEndLevel01.SetActive(true);

        Time.timeScale = 0f;

        GameIsInPause = true;

 

    }

 

    private void OnCollisionEnter(Collision collision)

    {

        // Enemy contact takes 20; with Starthealth 100, for example, the fifth unprotected hit
        // reaches 0 and respawns.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))

        {

            if (invincibilityCounter <= 0)

            {

                GameManager.instance.Health -= 20;

                GameManager.instance.healthBar.fillAmount = GameManager.instance.Health / GameManager.instance.Starthealth;

                if (GameManager.instance.Health <= 0)

                    Respawn();

                else

                {

                    invincibilityCounter = invincibilityLength;

                    playerRenderer.enabled = false;

                    if (meshHat.enabled)

                    {

                        meshHat.enabled = false;

                    }

                    flashCounter = flashLength;

                }

            }

        }

 

        if (collision.gameObject.layer == LayerMask.NameToLayer("FloorDead"))

        {

            if (!isRespawning)

            {

                Respawn();

            }

        }

 

        if (collision.gameObject.layer == LayerMask.NameToLayer("Interactive"))

        {

            // Adds one HingeJoint to the first Interactive body touched; while hinge is set, later
            // contacts only refresh the swing state.
            if (hinge == null)

            {

                hinge = this.gameObject.AddComponent<HingeJoint>();

                GetComponent<HingeJoint>().connectedBody = collision.rigidbody;

            }

 

            anim.SetBool("IsSwing", true);

            connesso = true;

        }

 

        if (collision.gameObject.layer == LayerMask.NameToLayer("OneUp"))

        {

            // Adds a life, updates the HUD and deactivates the pickup so it counts once.
            GameManager.LifePlayer += 1;

            GameManager.instance.textLife.text = string.Format("x{0}", GameManager.LifePlayer.ToString("00"));

            collision.gameObject.SetActive(false);

        }

    }

 

    private void OnCollisionStay(Collision collision)

    {

        if (collision.gameObject.layer == LayerMask.NameToLayer("Platform"))

        {

            // Parenting to the platform carries the player with it until OnCollisionExit
            // unparents. The isGrounded flip changes only the field, which CheckGrounded reassigns
            // each step.
            isGrounded = !isGrounded;

            this.gameObject.transform.parent = collision.gameObject.transform;

        }

    }

 

    private void OnCollisionExit(Collision collision)

    {

        if (collision.gameObject.layer == LayerMask.NameToLayer("Platform"))

        {

            this.gameObject.transform.parent = null;

        }

 

        if (collision.gameObject.layer == LayerMask.NameToLayer("Interactive"))

        {

            anim.SetBool("IsSwing", false);

        }

    }

 

    public void Save()

    {

        PlayerPrefs.SetInt("HiScore", GameManager.HiScore);

    }

}
