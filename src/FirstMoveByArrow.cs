/*
 * Turns the object while arrow keys are held. Up and down pitch it about the local x axis at half
 * of m_speed, and left and right yaw it about the local y axis at the full m_speed. Each step is
 * scaled by Time.deltaTime, so the speed is in degrees per second.
 */
using UnityEngine;

public class FirstMoveByArrow : MonoBehaviour
{
    public float m_speed=10f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Vector3.left is the negative x axis, so a positive angle here tilts the opposite way
            // from rotating about Vector3.right.
            gameObject.transform.Rotate(Vector3.left, Time.deltaTime * m_speed/2);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            gameObject.transform.Rotate(Vector3.left, -Time.deltaTime * m_speed/2);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            gameObject.transform.Rotate(Vector3.up, -Time.deltaTime * m_speed);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            gameObject.transform.Rotate(Vector3.up, Time.deltaTime * m_speed);
        }
    }
}
