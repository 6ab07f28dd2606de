/*
 * Component with empty Start and Update, adding no behavior.
 */
using UnityEngine;

public class IKHand : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

}
