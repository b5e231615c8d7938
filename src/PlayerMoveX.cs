/*
 * Moves the player along x on each physics step at a base speed that creeps up to 6, plus a dash
 * boost started by input. Update turns input into the tapped flag, and FixedUpdate consumes it,
 * building the boost over a moveCounter window. The sign of accerate selects the mode: positive
 * gives a tap dash, negative applies the boost while the button is held. The static GameStatus and
 * instance are read by lanes, powers and the camera. endGame plays the death effects and calls
 * GameManager, while RestartGame lines up the lanes, parents the player to the second one and
 * resets the camera, fruit and power managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMoveX : MonoBehaviour
{
    public static PlayerMoveX instance;

    public GameObject startButton;
    public GameObject restartButton;


    void Awake()
    {
        // Set in Awake so other scripts can reach it from their Start onward.
        instance = this;
        actualSpeed = speed;
    }


    public float speed = 2.0f;
    public float accerate = 5.0f;
    public bool adjustGameOn;
    public float actualSpeed = 2.0f;
    public bool tapped = true;

    void Start()
    {
        slowCamera = false;
        GameStatus = (int) Status.Ready;
        if (taptrail)
        {
            taptrail.Pause();
            taptrail.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Static game state shared with other scripts; it holds Status values cast to int.
    /// </summary>
    public static int GameStatus = (int) Status.Ready;
    int moveCounter;
    public static float XDistance = 7.75f;
    public int c_steps = 10;

    void Update()
    {
        if (GameStatus == (int) Status.Running)
        {
            // With a positive accerate, only a fresh press sets tapped and nothing here clears it,
            // so the press stays latched until FixedUpdate consumes it. With a negative accerate,
            // tapped follows the held button each frame.
            if (InputController.UserButtonPressedDown || (accerate < 0 && InputController.UserButtonPressedContinous))
            {
                tapped = true;
            }
            else if (accerate < 0)
            {
                tapped = false;
            }

            // Grows per frame, so the climb to the cap of 6 depends on frame rate.
            speed += 0.0003f;
            if (speed > 6f)
                speed = 6f;
        }
        else
        {
            tapped = false;
        }
    }

    void FixedUpdate()
    {
        if (GameStatus == (int) Status.Paused)
        {
            if (InputController.UserButtonPressedDown)
            {
                GameStatus = (int) Status.Running;
            }
        }
        else if (GameStatus == (int) Status.Ready && deathType != (int) ObstacleType.Gap)
        {
            // After a non-gap death the player slides back in -x, faster each step because
            // deathCounter grows by one per step.
            transform.position =
                new Vector3(transform.position.x - 2.0f * Time.fixedDeltaTime * deathCounter, transform.position.y,
                    transform.position.z);
            deathCounter++;
        }
        else if (GameStatus == (int) Status.Running)
        {
            // && binds tighter than ||: a positive accerate needs the previous window to have run
            // out, while a negative accerate applies on every tapped step.
            if (tapped && moveCounter <= 0 && accerate > 0 || tapped && accerate < 0)
            {
                slowCamera = false;
                Jump();
                dashOnSpeed = accerate;
            }
            else
            {
                // Profile for accerate 5: Jump sets moveCounter to 20 and dashOnSpeed to 5. Counts
                // 19 to 16 add 5 each, reaching 25; counts 15 to 5 hold; counts 4 to 1 subtract,
                // back to 5; at 0 the boost is cleared.
                moveCounter--;
                // The idle animation and normal trail return on the last step of the window.
                if (accerate > 0 && moveCounter == 1)
                {
                    if (PenguinAnimation.instance)
                        PenguinAnimation.instance.PlayIdleAnimation();
                    if (taptrail)
                    {
                        taptrail.Pause();
                        taptrail.gameObject.SetActive(false);
                    }

                    if (normaltrail)
                    {
                        normaltrail.gameObject.SetActive(true);
                        normaltrail.Play();
                    }
                }


                if (moveCounter > 0)
                {
                    if ((moveCounter > 15 && accerate > 0) || (moveCounter > 35 && accerate < 0))
                    {
                        dashOnSpeed += accerate;
                    }
                    else if ((moveCounter < 5 && accerate > 0) || (moveCounter < 5 && accerate < 0))
                    {
                        dashOnSpeed -= accerate;
                    }
                }

                // Keeps the boost from crossing zero against the sign of accerate.
                if (dashOnSpeed < 0 && accerate > 0)
                {
                    dashOnSpeed = 0;
                }
                else if (dashOnSpeed > 0 && accerate < 0)
                {
                    dashOnSpeed = 0;
                }

                if (moveCounter <= 0)
                {
                    moveCounter = 0;
                    dashOnSpeed = 0;
                }
            }

            // Cleared after each step, so one latched press starts at most one dash.
            tapped = false;
            transform.position = new Vector3(
                transform.position.x + (speed + dashOnSpeed) * Time.fixedDeltaTime,
                transform.position.y,
                transform.position.z);

            // A shielded hit takes one shield.
            if (destroyShield)
            {
                // The flag is consumed one shield at a time, and the shield visual hides once the
                // count reaches 0.
                destroyShield = false;
                shieldOn--;
                if (AudioManager.instance != null)
                    AudioManager.instance.shieldDroppedSound.Play();
                if (shieldOn <= 0 && shieldRend != null)
                    shieldRend.SetActive(false);
            }

            // The dash power ends once the player passes its target x.
            if (dashOn && transform.position.x > dashStopCounter)
            {
                dashOn = false;
                if (dashRend != null)
                    dashRend.SetActive(false);
            }
        }
    }

    public int deathType;
    public int deathCounter;

    public cameraMoveX cameraour;
    public ParticleSystem hitParticle;
    public ParticleSystem normaltrail;
    public ParticleSystem taptrail;
    public ParticleSystem shockDeath;
    public GameObject normalAnimObject;
    public GameObject hitAnimObject;

    void Jump()
    {
        // A positive accerate opens a 20-step window. A negative one leaves it at 0, so in that
        // mode the boost lasts only on tapped steps.
        moveCounter = accerate > 0 ? 20 : 0;
        if (AudioManager.instance != null)
            AudioManager.instance.dashSound.Play();
        if (PenguinAnimation.instance)
            PenguinAnimation.instance.PlayJumpAnimation();
        if (taptrail)
        {
            taptrail.gameObject.SetActive(true);
            taptrail.Play();
        }

        if (normaltrail)
        {
            normaltrail.Pause();
            normaltrail.gameObject.SetActive(false);
        }
    }


    public static bool slowCamera;

    /// <summary>
    /// Starts the run with an immediate dash. slowCamera stays true until FixedUpdate starts the
    /// next dash.
    /// </summary>
    public void startGame()
    {
        slowCamera = true;
        moveCounter = 0;
        GameStatus = (int) Status.Running;
        Jump();
    }

    public void endGame()
    {
        // Status.Ready also starts the slide-back in FixedUpdate, unless the death was on a gap.
        GameStatus = (int) Status.Ready;
        if (normalAnimObject)
            normalAnimObject.SetActive(false);
        if (hitAnimObject)
            hitAnimObject.SetActive(true);

        if (taptrail)
        {
            taptrail.Pause();
            taptrail.gameObject.SetActive(false);
        }

        if (normaltrail)
        {
            normaltrail.Pause();
            normaltrail.gameObject.SetActive(false);
        }

        // Gap deaths get the shock effect and electric sound; other deaths get the hit particles
        // and hit sound.
        if (shockDeath && deathType == (int) ObstacleType.Gap)
        {
            shockDeath.gameObject.SetActive(true);
            shockDeath.Play();
        }


        if (hitParticle && deathType != (int) ObstacleType.Gap)
        {
            hitParticle.gameObject.SetActive(true);
            hitParticle.Play();
        }

        GameManager.instance.GameOver(true);

        if (AudioManager.instance != null)
        {
            if (deathType != (int) ObstacleType.Gap)
                AudioManager.instance.gameOverHitSound.Play();
            else
                AudioManager.instance.ElectricHitSound.Play();
        }

        shieldRend.SetActive(false);
    }

    public void RestartGame()
    {
        // Running is set before the lanes and the player are moved.
        GameStatus = (int) Status.Running;
        moveCounter = 0;
        dashOn = false;
        dashStopCounter = 0;
        shieldOn = 0;
        destroyShield = false;
        if (dashRend != null)
            dashRend.SetActive(false);
        if (shieldRend != null)
            shieldRend.SetActive(false);

        if (PathsManager.instance != null && PathsManager.instance.paths != null)
        {
            var counter = 0;
            foreach (var path in PathsManager.instance.paths)
            {
                // Lanes are laid out 5 units apart from x 0, at z 0. DetachChildren frees anything
                // parented to a lane, such as spawned obstacles, and then only the path renderer
                // is parented back.
                path.transform.position = new Vector3(counter * 5, path.transform.position.y, 0);
                path.transform.DetachChildren();
                path.pthrenderer.transform.SetParent(path.transform);
                counter++;
            }
        }

        // The player starts on the second lane (x 5) and is parented to it, so it rides that
        // lane's z movement; this needs at least two lanes.
        transform.position =
            new Vector3(PathsManager.instance.paths[1].transform.position.x, transform.position.y, 0);
        if (PathsManager.instance != null && PathsManager.instance.paths != null)
            transform.SetParent(PathsManager.instance.paths[1].transform);
        if (cameraour != null)
        {
            cameraour.rePosition();
        }

        if (FruitsManager.instance != null)
            FruitsManager.instance.reset();
        if (PowerManager.instance != null)
            PowerManager.instance.reset();
    }

    public static int movementDirection;

    /// <summary>
    /// Turns the camera to match the new direction, then restarts the run.
    /// </summary>
    public void setMovement(int dir)
    {
        movementDirection = dir;
        if (cameraour != null)
        {
            cameraour.rotateCamera();
        }

        RestartGame();
    }

    private int destroyShieldCounter = -1;
    public int shieldOn;
    public bool destroyShield;

    public GameObject dashRend;
    public GameObject shieldRend;
    public float dashOnSpeed;
    public bool dashLeft;
    public bool dashOn;
    public float dashStopCounter;
}
