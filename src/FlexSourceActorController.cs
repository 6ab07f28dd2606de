using UnityEngine;

//FlexCteationToolのFlexSourceActorをアクティブを切り替えるスクリプト
public class FlexSourceActorController : MonoBehaviour
{
    GameObject flex;

    // Start is called before the first frame update
    void Start()
    {
        //FlexSourceを探知
        flex = GameObject.Find("FlexSourceActor");
        // Removes this controller after 8 seconds; flex keeps whatever active state it had then.
        Destroy(this.gameObject, 8);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // Throws if no FlexSourceActor was found at Start.
            flex.SetActive(!flex.activeSelf);
        }
    }
}
