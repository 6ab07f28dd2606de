using UnityEngine;
using UnityEngine.UI;

public class BookTitle : MonoBehaviour
{
    [SerializeField, Header("回転する速さ")]
    private float rotationSpeed;
    public Vector3 r_BookRotation;
    private RectTransform rectTransform;
    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // rotationSpeed is the Slerp fraction per frame. For example, 0.1 closes 10% of the
        // remaining angle each frame, and 1 snaps.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(r_BookRotation), rotationSpeed);
    }
}
