/*
 * Moves the player each frame with a CharacterController: joystick direction times speed and a
 * product of boost factors, plus a vertical speed driven by jumps, gravity and gliding. While
 * carried by a cannon platform the player just follows it, and while dead Update does nothing.
 * hit, Revive and ResetFromPause switch between alive and dead, with the level data notified on
 * death and the last grounded position kept for revives.
 */
using UnityEngine;

// Voulpy : deplacement au joystick, saut au touchpad, planeur (mouette), nitro, mort / resurrection.
public class PlayerController : MonoBehaviour
{
    public float speed = 6f;
    public float jumpSpeed = 9f;
    public float gravity = 25f;
    public float bounceSpeed = 7f;
    public float glideFallSpeed = 1.5f;
    public float speedBoostFactor = 1.3f;
    public float groundBoostFactor = 1.5f;
    public float groundBoostTime = 3f;
    public float protectTime = 1.5f;

    public ETCJoystick joystick;
    public ETCTouchPad jumpPad;
    public Animator animator;
    public GameObject seagull;

    /// <summary>
    /// dead blocks Update and further hits until Revive or ResetFromPause clears it.
    /// </summary>
    public bool dead;
    public bool activeGrounder;

    private CharacterController controller;
    private Transform myTransform;
    private LevelDataScript levelData;
    private MissionsLevelScript missions;
    private CameraFollowScript cameraFollow;
    private GliderScript gliderScript;
    private NitroScript nitroScript;
    private ShieldPlayerScript shieldScript;

    private Vector3 startPos;
    private Quaternion startRot;
    /// <summary>
    /// Position after the last frame that ended on the ground; Revive puts the player here.
    /// </summary>
    private Vector3 lastGround;
    private float verticalSpeed;
    private bool jumpHeld;
    private bool speedBoost;
    private bool groundBoost;
    /// <summary>
    /// Time.time until which CheckHit reports false, set by Revive.
    /// </summary>
    private float protectUntil;

    private bool forceJump;
    private Transform forcePlatform;
    private Vector3 forceOffset;

    void Awake()
    {
        myTransform = transform;
        controller = GetComponent<CharacterController>();
        gliderScript = GetComponent<GliderScript>();
        nitroScript = GetComponent<NitroScript>();
        shieldScript = GetComponent<ShieldPlayerScript>();
        ShieldPlayerScript.active = false;
        animator = GetComponentInChildren<Animator>();

        joystick = GameObject.Find("Joystick").GetComponent<ETCJoystick>();
        jumpPad = GameObject.Find("jump").GetComponent<ETCTouchPad>();

        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
        cameraFollow = GameObject.Find("Main Camera").GetComponent<CameraFollowScript>();

        // Voulpy est pose au point de depart dans la scene
        startPos = myTransform.position;
        startRot = myTransform.rotation;
        lastGround = startPos;
    }

    void Update()
    {
        if (dead)
            return;

        // la plateforme du canon a disparu : Voulpy retombe
        if (forceJump && !forcePlatform.gameObject.activeInHierarchy)
            StopForceJump();

        // porte par la plateforme du canon : pas de controle
        if (forceJump)
        {
            myTransform.position = forcePlatform.position + forceOffset;
            return;
        }

        bool grounded = controller.isGrounded;

        // le touchpad : appui = saut, relache = fin du planeur
        bool pressed = jumpPad.isPressed;
        // Only the frame the pad goes down counts, and only on ground, so holding the pad never
        // jumps again on landing.
        if (pressed && !jumpHeld && grounded)
        {
            verticalSpeed = jumpSpeed;
            grounded = false;
            missions.CountJump();
        }
        jumpHeld = pressed;

        Vector3 move = new Vector3(joystick.axis.x, 0, joystick.axis.y);
        // Caps diagonal input: axis (1, 1) has length about 1.41 and is scaled back to 1, so
        // diagonals are not faster.
        if (move.magnitude > 1)
            move = move.normalized;
        bool moving = move.magnitude > 0.1f;

        // Factors multiply: with both boosts and speed 6, the ground speed is 6 × 1.3 × 1.5 = 11.7
        // units per second.
        float factor = 1f;
        if (speedBoost)
            factor *= speedBoostFactor;
        if (groundBoost)
            factor *= groundBoostFactor;

        if (levelData.nitro && moving)
        {
            nitroScript.UseNitro();
            factor *= nitroScript.GetSpeed();
        }
        else
        {
            nitroScript.StopUsingNitro();
        }

        // Gliding needs the pad held while falling in the air, the planeur bonus owned and glide
        // time left; otherwise the glider is stopped each frame.
        bool glide = !grounded && pressed && verticalSpeed < 0 && levelData.planeur && gliderScript.CanUseGlider();
        if (glide)
        {
            gliderScript.UseGlider();
            factor *= gliderScript.GetSpeed();
        }
        else
        {
            gliderScript.StopUsingGlider();
        }

        // A small downward speed on the ground keeps the controller pressing into the floor so
        // isGrounded stays true, instead of gravity building up while standing.
        if (grounded && verticalSpeed < 0)
            verticalSpeed = -1f;
        verticalSpeed -= gravity * Time.deltaTime;
        // With gravity 25 the fall speed is capped at 1.5 while gliding, so the player sinks
        // slowly.
        if (glide && verticalSpeed < -glideFallSpeed)
            verticalSpeed = -glideFallSpeed;

        if (moving)
            myTransform.rotation = Quaternion.LookRotation(move);

        controller.Move((move * speed * factor + Vector3.up * verticalSpeed) * Time.deltaTime);

        // Grounding is read again after Move, since isGrounded reflects the last Move call.
        grounded = controller.isGrounded;
        if (grounded)
            lastGround = myTransform.position;

        animator.SetBool("walk", moving && grounded);
        animator.SetBool("jump", !grounded);
    }

    // true tant que le joueur peut etre touche
    public bool CheckHit()
    {
        // False while dead and for protectTime seconds after a revive, e.g. a revive at 10 s gives
        // no hit until 11.5 s.
        return !dead && Time.time >= protectUntil;
    }

    public void hit(bool trap, string by)
    {
        if (dead)
            return;

        // Traps ignore the shield; other hits only spend it and leave the player alive.
        if (!trap && ShieldPlayerScript.active)
        {
            shieldScript.RemoveShield();
            return;
        }

        print("Voulpy killed by " + by);
        dead = true;
        forceJump = false;
        StopUsingGlider();
        StopUsingNitro();
        animator.SetBool("walk", false);
        animator.SetBool("jump", false);
        animator.SetBool("die", true);
        levelData.PlayerDie();
    }

    // Resurrection la ou il est tombe (derniere position au sol)
    public void Revive()
    {
        // Vertical speed is cleared so a fall in progress does not continue after the revive.
        myTransform.position = lastGround;
        verticalSpeed = 0;
        dead = false;
        protectUntil = Time.time + protectTime;
        animator.SetBool("die", false);
    }

    public void jump_on_enemy()
    {
        verticalSpeed = bounceSpeed;
        animator.SetBool("jump", true);
    }

    public void SpeedBoost()
    {
        speedBoost = true;
    }

    public void BoostGroundSpeed()
    {
        groundBoost = true;
        // Restarting the timer makes each call give a full groundBoostTime, 3 s by default,
        // counted from that moment.
        CancelInvoke("StopGroundBoost");
        Invoke("StopGroundBoost", groundBoostTime);
    }

    void StopGroundBoost()
    {
        groundBoost = false;
    }

    public void ForceTeleport(Vector3 pos, Vector3 camPos)
    {
        myTransform.position = pos;
        verticalSpeed = 0;
        cameraFollow.ChangeCameraPosition(camPos);
    }

    public void ForceJump(Vector3 pos, Transform platform)
    {
        StopUsingGlider();
        myTransform.position = pos;
        verticalSpeed = 0;
        forcePlatform = platform;
        // Offset from the platform, reapplied every Update while forceJump is set.
        forceOffset = pos - platform.position;
        forceJump = true;
        animator.SetBool("walk", false);
        animator.SetBool("jump", true);
    }

    public void StopForceJump()
    {
        forceJump = false;
        forcePlatform = null;
    }

    public void CancelCamMod()
    {
        cameraFollow.change_camera(CameraFollowScript.cam_modifier.front, 0, myTransform.position);
    }

    public void SeagullOn()
    {
        seagull.SetActive(true);
    }

    public void StopUsingGlider()
    {
        gliderScript.StopUsingGlider();
        // plus de temps de vol : la mouette s'en va
        if (!gliderScript.CanUseGlider())
            seagull.SetActive(false);
    }

    public void StopUsingNitro()
    {
        nitroScript.StopUsingNitro();
    }

    // Retour au point de depart (rejouer depuis la pause ou recommencer apres la mort)
    public void ResetFromPause()
    {
        // Cancels the pending ground boost end so an old timer cannot affect the new run, then
        // clears every movement state back to the scene start.
        CancelInvoke("StopGroundBoost");
        StopUsingGlider();
        StopUsingNitro();
        StopForceJump();

        myTransform.position = startPos;
        myTransform.rotation = startRot;
        lastGround = startPos;
        verticalSpeed = 0;
        dead = false;
        speedBoost = false;
        groundBoost = false;

        animator.SetBool("die", false);
        missions.ResetJump();
    }
}
