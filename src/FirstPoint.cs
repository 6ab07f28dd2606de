/*
 * Pins this object to its Start position by rewriting that position every frame.
 */
using UnityEngine;

public class FirstPoint : MonoBehaviour
{
    private Vector3 position;

    private void Start()
    {
        position = transform.position;
    }

    private void Update()
    {
        transform.position = position;
    }
}
