using UnityEngine;

public class shmMovement : MonoBehaviour
{
    public Vector3 moveDirection = Vector3.up;
    public float distance = 5f;
    public float movementSpeed = 5f; // Specifies movement speed

    void Start()
    {
    }

    void Update()
    {
        // Speed follows cos(Time.time), so the object swings back and forth along moveDirection with
        // a period of about 6.28 seconds.
        transform.position = transform.position + moveDirection * (distance * Mathf.Cos(Time.time)) * movementSpeed *
            Time.deltaTime;
    }
}
