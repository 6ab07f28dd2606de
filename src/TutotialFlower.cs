using UnityEngine;
public class TutotialFlower : MonoBehaviour
{
    public bool isHit;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter(Collision collision)
    {
        // Any collision sets the flag, which makes TutorialFade fade out and load the next scene.
        isHit = true;
    }

}
