/*
 * Drives one lane of the scrolling course. Each lane slides along z at its own random speed and
 * awards a point once the player has passed it in x. Between recyclings it drops blockers and gaps
 * from pools built once in Start. reposition recycles the lane by advancing index by the lane
 * count, clearing the pools and sometimes turning it into a lane with a single moving obstacle.
 * billBoardLogic marks the lane whose index + 1 equals a past best or average score. Nothing moves
 * unless PlayerMoveX.GameStatus is Running, and PlayerMoveX.instance is dereferenced in that
 * state.
 */
using UnityEngine;

public class PathsMoveX : MonoBehaviour
{
    /// <summary>
    /// index + 1 is the score compared in billBoardLogic; it grows by the lane count on every
    /// reposition.
    /// </summary>
    public int index;
    public bool forwardDirection = true;
    public SpriteRenderer billBoard;
    public GameObject pthrenderer;
    public bool playerCrossed;
    public  Renderer rend;
    Material mtrl;

    public float speed = 2.0f;
    /// <summary>
    /// Shared by all lanes: every random lane speed falls between these bounds, and they also scale
    /// the spawn delay in FixedUpdate.
    /// </summary>
    public static float minspeed = 7.0f;
    public static float maxspeed = 15.0f;

    void Start()
    {
        // The float overload gives 0 to 800 with the defaults; divided by 100 and shifted by 7,
        // that is a speed from 7 to 15.
        speed = Random.Range(0.0f, (maxspeed - minspeed) * 100) / 100.0f + minspeed;
        blockAnim = transform.GetComponentInChildren<Animation>();
        // actualSpeed keeps this starting value, and FixedUpdate copies it back into speed on
        // every running step.
        actualSpeed = speed;
        if (rend)
        {
            mtrl = rend.material;
        }

        // Sets the billboard's local z 2.2 short of the world z of the camera's bottom-left
        // viewport corner, taken at a depth equal to the billboard's world x; the next check caps
        // it at 8.9.
        billBoard.gameObject.transform.localPosition = new Vector3(
            billBoard.gameObject.transform.localPosition.x,
            billBoard.gameObject.transform.localPosition.y,
            Camera.main.ViewportToWorldPoint(new Vector3(0, 0, billBoard.gameObject.transform.position.x))
                .z - 2.2f);
        if (billBoard.gameObject.transform.localPosition.z > 8.9f)
        {
            billBoard.gameObject.transform.localPosition = new Vector3(
                billBoard.gameObject.transform.localPosition.x,
                billBoard.gameObject.transform.localPosition.y,
                8.9f);
        }

        billBoardLogic();
        playerCrossed = false;

        // Both pools get 10 objects up front, at z 20 and inactive. FixedUpdate reuses free slots
        // instead of instantiating, so at most 10 blockers and 10 gaps can be active on this lane
        // at once.
        obstacleObjects = new ObstacleScript[10];
        gapObjects = new ObstacleScript[10];
        for (var i = 0; i < 10; i++)
        {
            var prefab = Resources.Load("Obstacle") as GameObject;
            var newObj = Instantiate(prefab, new Vector3(transform.position.x,
                transform.position.y + 0.75f, 20), transform.rotation) as GameObject;
            obstacleObjects[i] = newObj.GetComponent<ObstacleScript>();
            obstacleObjects[i].forwarddirection = forwardDirection;
            obstacleObjects[i].type = (int) ObstacleType.Blocker;
            obstacleObjects[i].changeSprite();
            obstacleObjects[i].gameObject.SetActive(false);

            prefab = Resources.Load("Gap") as GameObject;
            newObj = Instantiate(prefab, new Vector3(transform.position.x,
                transform.position.y + 0.75f, 20), transform.rotation) as GameObject;
            gapObjects[i] = newObj.GetComponent<ObstacleScript>();
            gapObjects[i].forwarddirection = forwardDirection;
            gapObjects[i].type = (int) ObstacleType.Gap;
            gapObjects[i].gameObject.SetActive(false);
        }

        // One moving obstacle per lane, shown only on the lanes reposition picks for it.
        var movingPrefab = Resources.Load("MovingObstacle") as GameObject;
        var movingObj = Instantiate(movingPrefab, new Vector3(transform.position.x,
            transform.position.y + 0.75f, 20), transform.rotation) as GameObject;
        movingObstacle = movingObj.GetComponent<ObstacleScript>();
        movingObstacle.forwarddirection = forwardDirection;
        movingObstacle.type = (int) ObstacleType.TrophyMovingObstacle;
        movingObstacle.gameObject.SetActive(false);
    }

    public Transform obstacle;
    public Animation blockAnim;
    public bool onlyMovingObstacle;
    public ObstacleScript[] obstacleObjects;
    public ObstacleScript[] gapObjects;
    public ObstacleScript movingObstacle;
    float actualSpeed;
    /// <summary>
    /// Lane z at the last spawn attempt that passed the distance check; the next spawn needs the
    /// lane to have moved at least 3 units from it.
    /// </summary>
    float lastCreatedZ;
    /// <summary>
    /// Post-decremented before the check, so the first spawn attempt comes on the 71st running
    /// fixed step.
    /// </summary>
    int counterz = 70;

    void FixedUpdate()
    {
        if (PlayerMoveX.GameStatus == (int) Status.Running)
        {
            // While an adjustment runs the lane is frozen: only the path renderer is pinned to z
            // 0, and there is no movement, scoring or spawning.
            if (PlayerMoveX.instance.adjustGameOn)
            {
                if (pthrenderer)
                {
                    pthrenderer.transform.position = new Vector3(pthrenderer.transform.position.x,
                        pthrenderer.transform.position.y, 0);
                }

                return;
            }

            // Restores the Start speed on each step, so a value written to speed elsewhere lasts
            // only until the next running step.
            speed = actualSpeed;

            // Forward lanes move toward negative z and the others toward positive z, both by speed
            // units per second.
            if (forwardDirection)
                transform.position = new Vector3(transform.position.x, transform.position.y,
                    transform.position.z - speed * Time.fixedDeltaTime);
            else
                transform.position = new Vector3(transform.position.x, transform.position.y,
                    transform.position.z + speed * Time.fixedDeltaTime);
            // Scores once per lane cycle, when the lane's x plus 0.4 is behind the player's x;
            // playerCrossed stays true until reposition clears it.
            if (!playerCrossed)
                if (transform.position.x + 0.4f < PlayerMoveX.instance.transform.position.x)
                {
                    ScoreVelrinorManager.instance.AddScore();
                    playerCrossed = true;
                }

            if (!onlyMovingObstacle)
            {
                // The branch runs on the step where counterz was 0. The delay is redrawn at its
                // end even if the distance check fails.
                if (counterz-- == 0)
                {
                    // Absolute distance moved since the last spawn; with diff under 3, nothing
                    // spawns this time.
                    var diff = transform.position.z - lastCreatedZ;
                    if (diff < 0)
                        diff *= -1;
                    if (diff >= 3)
                    {
                        // Spawn z is +12 for forward lanes, which move toward -z, and -12 for the
                        // others.
                        var z = -12.0f;
                        if (forwardDirection)
                            z = 12.0f;

                        var emptyObstacleIndex = indexEmptyObstacle();
                        var emptyGapIndex = indexEmptyGap();
                        // Random.Range(0, 5) returns 0 to 4, so a blocker is chosen 2 times in 5
                        // when a blocker slot is free; otherwise a free gap slot is used. If both
                        // pools are full nothing spawns, but lastCreatedZ still updates.
                        if (emptyObstacleIndex != -1 && Random.Range(0, 5) <= 1)
                        {
                            obstacleObjects[emptyObstacleIndex].gameObject.SetActive(true);
                            obstacleObjects[emptyObstacleIndex].transform.position = new Vector3(transform.position.x,
                                transform.position.y + 0.75f, z);
                            obstacleObjects[emptyObstacleIndex].transform.rotation = transform.rotation;
                            // SetParent keeps the world position here, so the blocker then travels
                            // with the lane.
                            obstacleObjects[emptyObstacleIndex].gameObject.transform.SetParent(transform);
                            obstacleObjects[emptyObstacleIndex].forwarddirection = forwardDirection;
                            obstacleObjects[emptyObstacleIndex].type = (int) ObstacleType.Blocker;
                            obstacleObjects[emptyObstacleIndex].changeSprite();
                        }
                        else if (emptyGapIndex != -1)
                        {
                            gapObjects[emptyGapIndex].gameObject.SetActive(true);
                            gapObjects[emptyGapIndex].transform.position = new Vector3(transform.position.x,
                                transform.position.y + 0.75f, z);
                            gapObjects[emptyGapIndex].transform.rotation = transform.rotation;
                            gapObjects[emptyGapIndex].gameObject.transform.SetParent(transform);
                            gapObjects[emptyGapIndex].forwarddirection = forwardDirection;
                            gapObjects[emptyGapIndex].type = (int) ObstacleType.Gap;
                            // Gaps on backward lanes get a further -180 degree turn about y.
                            if (!forwardDirection)
                                gapObjects[emptyGapIndex].transform.Rotate(0, -180, 0);
                        }

                        lastCreatedZ = transform.position.z;
                    }

                    // The next delay is 0 to 94 steps plus a base that shrinks as speed rises:
                    // speed 7 gives (int)(30 * 15 / 7) = 64, and speed 15 gives 30, so faster
                    // lanes spawn more often.
                    counterz = Random.Range(0, 95) + (int) (30 * (maxspeed - speed + minspeed) / minspeed);
                }
            }
        }

        // Runs in every game state, keeping the path renderer's world z at 0 while the lane itself
        // moves in z.
        if (pthrenderer)
        {
            pthrenderer.transform.position = new Vector3(pthrenderer.transform.position.x,
                pthrenderer.transform.position.y, 0);
        }
    }

    public void reposition()
    {
        // The lane jumps ahead by the lane count; with 6 lanes, index 2 becomes 8.
        index += PathsManager.instance.paths.Length;
        playerCrossed = false;
        billBoardLogic();
        onlyMovingObstacle = false;
        speed = Random.Range(0.0f, (maxspeed - minspeed) * 100) / 100.0f + minspeed;

        // clear all those objects...
        for (var i = 0; i < obstacleObjects.Length; i++)
        {
            // Both pools are indexed with obstacleObjects.Length, and both hold 10 slots from
            // Start.
            obstacleObjects[i].gameObject.SetActive(false);
            gapObjects[i].gameObject.SetActive(false);
        }

        movingObstacle.gameObject.SetActive(false);

        // for every fifth path, there would be a chance of a single moving obstacle path
        if (index % 5 == 0 && index > 0 && Random.Range(0, 3) == 0)
        {
            // Reached for index 5, 10, 15 and so on, with a 1 in 3 chance from Random.Range(0, 3)
            // == 0. onlyMovingObstacle then keeps FixedUpdate from spawning blockers and gaps on
            // this lane.
            onlyMovingObstacle = true;
            // The int overload excludes 13, so z is an integer from -12 to 12. The obstacle's own
            // direction is a coin flip, independent of the lane.
            var z = Random.Range(-12, 13);
            movingObstacle.gameObject.SetActive(true);
            movingObstacle.transform.position =
                new Vector3(transform.position.x, transform.position.y + 0.75f, z);
            movingObstacle.transform.rotation = transform.rotation;
            movingObstacle.gameObject.transform.SetParent(transform);
            movingObstacle.forwarddirection = Random.Range(0, 2) == 0;
            movingObstacle.type = (int) ObstacleType.TrophyMovingObstacle;
            movingObstacle.changeSprite();
        }
    }

    /// <summary>
    /// Hides the billboard, then shows at most one marker, picked in the order of the branches
    /// below. A marker shows only where index + 1 equals that score, the score is above 5 and the
    /// marker has not yet been shown on this lane.
    /// </summary>
    public void billBoardLogic()
    {
        billBoard.gameObject.SetActive(false);
        // Each average is 0 when no games were counted, which also keeps it under the threshold of
        // 5.
        var avgToday = Game.dayTotalGamesPlayed > 0 ? Game.dayTotalScore / Game.dayTotalGamesPlayed : 0;
        var avgSession = Game.sessionTotalGamesPlayed > 0 ? Game.sessionTotalScore / Game.sessionTotalGamesPlayed : 0;
        var avgAllTime = Game.gamesPlayed > 0 ? Game.allTimeTotalScore / Game.gamesPlayed : 0;

        // No billboard if game just started
        if (Game.highScore == 0)
            return;

        // All time high
        if (index + 1 == Game.highScore && !allTimeHighScoreShown && Game.highScore > 5)
        {
            // The all-time best also marks the day and session bests as shown, and the day best
            // marks the session best, so this lane will not show those lower markers later.
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.allTimeBest;
            allTimeHighScoreShown = true;
            dayHighScoreShown = true;
            sessionHighScoreShown = true;
        }
        // today's high
        else if (index + 1 == Game.dayBestScore && !dayHighScoreShown && Game.dayBestScore > 5)
        {
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.todayBest;
            dayHighScoreShown = true;
            sessionHighScoreShown = true;
        }
        // session high
        else if (index + 1 == Game.sessionBestScore && !sessionHighScoreShown && Game.sessionBestScore > 5)
        {
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.sessionBest;
            sessionHighScoreShown = true;
        }
        // all time avg score
        else if (index + 1 == avgAllTime && !allTimeAvgScoreShown && avgAllTime > 5)
        {
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.allTimeAvg;
            allTimeAvgScoreShown = true;
        }
        // today's avg score
        else if (index + 1 == avgToday && !dayAvgScoreShown && avgToday > 5)
        {
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.dayAvg;
            dayAvgScoreShown = true;
        }
        // session avg
        else if (index + 1 == avgSession && !sessionAvgScoreShown && avgSession > 5)
        {
            billBoard.gameObject.SetActive(true);
            billBoard.sprite = PathsManager.instance.sessionAvg;
            sessionAvgScoreShown = true;
        }
    }

    /// <summary>
    /// Per-lane flags that nothing in this class clears, so each marker appears at most once per
    /// lane object.
    /// </summary>
    bool allTimeHighScoreShown;
    bool dayHighScoreShown;
    bool sessionHighScoreShown;
    bool allTimeAvgScoreShown;
    bool dayAvgScoreShown;
    bool sessionAvgScoreShown;

    /// <summary>
    /// Returns the first slot whose own active flag is off, or -1 when all are active.
    /// </summary>
    public int indexEmptyObstacle()
    {
        for (var i = 0; i < obstacleObjects.Length; i++)
        {
            if (!obstacleObjects[i].gameObject.activeSelf)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Same search over the gap pool; -1 means every gap is in use.
    /// </summary>
    public int indexEmptyGap()
    {
        for (var i = 0; i < gapObjects.Length; i++)
        {
            if (!gapObjects[i].gameObject.activeSelf)
                return i;
        }

        return -1;
    }
}
