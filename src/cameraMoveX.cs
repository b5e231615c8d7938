/*
 * Places the camera for the chosen movement direction and, while the game runs, follows the player
 * at a fixed offset after all Update calls. Start and rePosition pick one of four preset positions
 * from PlayerMoveX.movementDirection, and rotateCamera turns the view by quarter turns. LateUpdate
 * also moves two background objects back ahead once the camera has left them far behind.
 */
using UnityEngine;

public class cameraMoveX : MonoBehaviour
{
    public GameObject bubble;
    public GameObject bigBubble;
    public float speed = 5.0f;
    float initialSpeed = 5.0f;
    public float maxSpeed = 10f;
    float unitSpeed = 1.0f;
    public float increaseSpeedDiff = 0.001f;

    public Vector3 initialPositionCameara = new Vector3(0f, 0f, 0f);
    public Vector3 initialPositionCamearaDown = new Vector3(0f, 0f, 0f);
    public Vector3 initialPositionCamearaRight = new Vector3(0f, 0f, 0f);
    public Vector3 initialPositionCamearaUP = new Vector3(0f, 0f, 0f);

    void Start()
    {
        switch (PlayerMoveX.movementDirection)
        {
            case (int) Direction.Right:
                transform.position = initialPositionCameara;
                break;
            case (int) Direction.Down:
                transform.position = initialPositionCamearaDown;
                break;
            case (int) Direction.Left:
                transform.position = initialPositionCamearaRight;
                break;
            case (int) Direction.Up:
                transform.position = initialPositionCamearaUP;
                break;
        }

        // Kept so rePosition can restore speed.
        initialSpeed = speed;
    }

    void LateUpdate()
    {
        if (PlayerMoveX.GameStatus == (int) Status.Running)
        {
            if (bubble)
            {
                // Once the camera is more than 230 units past the bubble, the bubble jumps to 30
                // units ahead; the big bubble uses 100 and 50.
                if (transform.position.x - bubble.transform.position.x > 230)
                {
                    bubble.transform.position = new Vector3(transform.position.x + 30, bubble.transform.position.y,
                        bubble.transform.position.z);
                }
            }

            if (bigBubble)
            {
                if (transform.position.x - bigBubble.transform.position.x > 100)
                {
                    bigBubble.transform.position = new Vector3(transform.position.x + 50, bigBubble.transform.position.y,
                        bigBubble.transform.position.z);
                }
            }

            // Uses the initialPositionCameara offset whichever preset placed the camera, and runs
            // in LateUpdate so the player has already moved this frame.
            transform.position = PlayerMoveX.instance.transform.position + initialPositionCameara;
        }
    }


    public void rePosition()
    {
        speed = initialSpeed;
        switch (PlayerMoveX.movementDirection)
        {
            case (int) Direction.Right:
                transform.position = initialPositionCameara;
                break;
            case (int) Direction.Down:
                transform.position = initialPositionCamearaDown;
                break;
            case (int) Direction.Left:
                transform.position = initialPositionCamearaRight;
                break;
            case (int) Direction.Up:
                transform.position = initialPositionCamearaUP;
                break;
        }
    }

    public void rotateCamera()
    {
        // Left (2) gives a yaw of 180 degrees; the x tilt is kept and the z roll is reset to 0.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, PlayerMoveX.movementDirection * 90, 0);
    }
}
