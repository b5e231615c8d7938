/*
 * Spawns power-ups on a random frame countdown while the game runs. Each time the counter runs
 * out, a Dash or Shield prefab, chosen 50/50, appears just beyond the last lane. Spawned objects
 * are parented to this manager, so reset can let go of them all at once and restart the countdown.
 */
using System;
using UnityEngine;

public class PowerManager : MonoBehaviour
{
    public static PowerManager instance;
    public float createCounter;
    public int minValue = 300;
    public int maxValue = 4000;
    public int scoreValue = 10;

    public static int powerInUse = 1;

    void Start()
    {
        instance = this;
        // The int overload gives 300 to 3999 with the defaults. The counter drops once per Update,
        // so the real delay depends on frame rate.
        createCounter = UnityEngine.Random.Range(minValue, maxValue);
        powerInUse = 1;
    }

    void Update()
    {
        if (PlayerMoveX.GameStatus == (int) Status.Running)
        {
            // Post-decremented: spawns on the frame the counter is at or below 0, then redraws it.
            if (createCounter-- <= 0)
            {
                createCounter = UnityEngine.Random.Range(minValue, maxValue);
                if (PathsManager.instance != null && PathsManager.instance.paths != null)
                {
                    // Placed 2.5 past the last lane's x and 0.75 above it, at z -2, 0 or 2 from
                    // Random.Range(0, 3) * 2 - 2.
                    var prefab = Resources.Load(UnityEngine.Random.Range(0, 2) == 0 ? "Dash" : "Shield") as
                        GameObject;
                    var newObj =
                        Instantiate(prefab,
                            new Vector3(
                                PathsManager.instance.paths[PathsManager.instance.paths.Length - 1].transform.position
                                    .x + 2.5f,
                                PathsManager.instance.paths[PathsManager.instance.paths.Length - 1].transform.position
                                    .y + 0.75f, UnityEngine.Random.Range(0, 3) * 2 - 2), transform.rotation) as
                            GameObject;
                    newObj.transform.SetParent(transform);
                }
            }
        }
    }

    public void reset()
    {
        // Detached power-ups are left for PowerType to destroy once the camera is 24 units past
        // them.
        transform.DetachChildren();
        createCounter = UnityEngine.Random.Range(minValue, maxValue);
        powerInUse = 1;
    }
}
