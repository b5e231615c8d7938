/*
 * Lets a power-up collect itself. Each frame while the game runs, it checks whether the player is
 * within 2 units in both x and z, applies its effect and destroys itself. Type 2 adds a shield
 * charge that PlayerMoveX spends on hits. Type 3 adds 5 points and starts or extends PlayerMoveX's
 * dash toward a stop x; other values are destroyed on contact with no effect. Unparented power-ups
 * left far behind the camera are destroyed in any game state.
 */
using UnityEngine;

public class PowerType : MonoBehaviour
{
    public int powerType;


    void Start()
    {
    }

    void Update()
    {
        // Only unparented objects expire, such as those freed by PowerManager.reset; this runs
        // before the Running test.
        if (transform.parent == null)
        {
            if (Camera.main.transform.position.x - transform.position.x > 24)
            {
                DestroyImmediate(gameObject);
                return;
            }
        }

        if (PlayerMoveX.GameStatus != (int) Status.Running) return;
        var distance = PlayerMoveX.instance.transform.position.x - transform.position.x;
        if (distance < 0)
            distance *= -1;
        // Separate x and z tests make the pickup area a 4 by 4 square rather than a circle.
        if (distance < 2)
        {
            distance = PlayerMoveX.instance.transform.position.z - transform.position.z;
            if (distance < 0)
                distance *= -1;
            if (distance < 2)
            {
                if (powerType == 2)
                {
                    PlayerMoveX.instance.shieldOn++;
                    ScoreVelrinorManager.instance.shieldsCount++;
                    AudioManager.instance.shieldCollectedSound.Play();
                    if (PlayerMoveX.instance.shieldRend != null)
                    {
                        if (!PlayerMoveX.instance.shieldRend.activeSelf)
                        {
                            PlayerMoveX.instance.shieldRend.SetActive(true);
                            PlayerMoveX.instance.shieldRend.transform.localScale = new Vector3(2.2f, 2.2f, 1);
                        }
                    }
                }
                else if (powerType == 3)
                {
                    if (ScoreVelrinorManager.instance)
                        ScoreVelrinorManager.instance.AddScore(5);
                    // dashLeft is true when the camera is more than 2 units ahead of the player in
                    // x.
                    if (Camera.main.transform.position.x - PlayerMoveX.instance.transform.position.x > 2)
                    {
                        PlayerMoveX.instance.dashLeft = true;
                    }
                    else
                    {
                        PlayerMoveX.instance.dashLeft = false;
                    }

                    ScoreVelrinorManager.instance.dashCount++;
                    if (!PlayerMoveX.instance.dashOn)
                    {
                        PlayerMoveX.instance.dashOn = true;
                        if (PlayerMoveX.instance.dashRend != null)
                        {
                            if (!PlayerMoveX.instance.dashRend.activeSelf)
                            {
                                PlayerMoveX.instance.dashRend.SetActive(true);
                            }
                        }

                        // A new dash ends 25 units, five of the 5-unit lane spacings from
                        // RestartGame, past the x of the player's lane.
                        if (PlayerMoveX.instance.transform.parent != null)
                        {
                            PlayerMoveX.instance.dashStopCounter =
                                PlayerMoveX.instance.transform.parent.position.x + 25;
                        }
                        else
                        {
                            // Without a parent, x is truncated to a multiple of 5: x 37.3 gives
                            // 35, so the stop x is 60.
                            var realX = (int) (PlayerMoveX.instance.transform.position.x / 5) * 5;
                            PlayerMoveX.instance.dashStopCounter = realX + 25;
                            PlayerMoveX.instance.transform.parent = null;
                        }
                    }
                    else
                    {
                        // Another dash picked up while one runs pushes the stop x 25 further.
                        PlayerMoveX.instance.dashStopCounter += 25;
                    }

                    if (PathsManager.instance != null && PathsManager.instance.paths != null)
                    {
                        foreach (var path in PathsManager.instance.paths)
                        {
                            // Only a lane whose x equals the stop x exactly is emptied of its
                            // children; its path renderer is parented back.
                            if (path.transform.position.x ==
                                PlayerMoveX.instance.dashStopCounter)
                            {
                                path.transform.DetachChildren();
                                path.pthrenderer.transform.SetParent(path.transform);
                                break;
                            }
                        }
                    }
                }

                DestroyImmediate(gameObject);
                return;
            }
        }
    }
}
