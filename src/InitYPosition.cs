/*
 * On start, moves the object to world height PosY and keeps its x and z, using its RectTransform
 * when it has one.
 */
using UnityEngine;

public class InitYPosition : MonoBehaviour
{
    public float PosY = 0.05f;

    private void Start()
    {
        RectTransform t = GetComponent<RectTransform>();
        if (t != null)
            t.position = new Vector3(t.position.x, PosY, t.position.z);
        else
            transform.position = new Vector3(transform.position.x, PosY, transform.position.z);
    }
}
