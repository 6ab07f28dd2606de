using UnityEngine;
using UnityEngine.SceneManagement;

enum CameraMoveState
{
    POINT1 = 0,//移動1
    POINT2,  //移動2
    POINT3, //移動3
}

public class TitleCamera : MonoBehaviour
{
    [SerializeField]
    private float movecounter;

    [SerializeField]
    [Header("CameraPosition1の所に移動する速さ")]
    private float moveSpeed;
    [SerializeField]
    [Header("CameraPosition2の所に移動する速さ")]
    private float moveSpeed2;
    [SerializeField]
    [Header("最後の所に移動する速さ")]
    private float moveSpeed3;
    [SerializeField]
    [Header("CameraPosition1の所に回転する速さ")]
    private float rotationSpeed;

    [Space(10)]
    [Header("回転する向き")]
    public Vector3 r_CameraPosition;

    private  GameObject m_CameraPosition;
    private  GameObject m_CameraPosition2;
    private  GameObject m_CameraPosition3;

    private Vector3 v_CameraPosition;
    private Vector3 v_CameraPosition2;
    private Vector3 v_CameraPosition3;

    private bool isCamera;
    public bool isbooltitle;
    public bool isbookanimation;
    public bool isbookfadeout;

    private PressStartButton m_PressStartButton;
    private PushSound m_PushSound;
    CameraMoveState m_CameraMoveState;

    private float rate1;
    private float rate2;
    private float rate3;
    private float rotationRate;

    // Start is called before the first frame update
    void Start()
    {
        this.m_CameraPosition = GameObject.Find("CameraPosition1");
        this.m_CameraPosition2 = GameObject.Find("CameraPosition2");
        this.m_CameraPosition3 = GameObject.Find("CameraPosition3");
        this.m_PressStartButton = FindObjectOfType <PressStartButton>();
        this.m_PushSound = FindObjectOfType<PushSound>();
        this.m_CameraMoveState = CameraMoveState.POINT1;
    }

    // Update is called once per frame
    void Update()
    {
        v_CameraPosition = m_CameraPosition.transform.position;
        v_CameraPosition2 = m_CameraPosition2.transform.position;
        v_CameraPosition3 = m_CameraPosition3.transform.position;

        switch (m_CameraMoveState)
        {
            case CameraMoveState.POINT1:
                Point1();
                break;
            case CameraMoveState.POINT2:
                Point2();
                break;
            case CameraMoveState.POINT3:
                Point3();
                break;
            default:break;
        }
    }
#if true
    void CameraMove()
    {
        if (m_PressStartButton.moveIn == true)
        {
            this.isCamera = true;
        }
    }

    void Point1()
    {
        if (m_PushSound.pushCheck == true)
        {
            this.CameraMove();
            this.movecounter += 0.1f * Time.deltaTime;
            if (this.isCamera == true)
            {
                this.rate1 += this.moveSpeed * Time.deltaTime;
                this.rotationRate += this.rotationSpeed * Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, this.v_CameraPosition, rate1);
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(this.r_CameraPosition), rotationRate);
            }

            if (this.movecounter >= 0.4f)
            {
                this.isbookanimation = true;
            }

            if (this.movecounter >= 0.5f)
            {
                this.movecounter = 0;
                this.isbookfadeout = true;
                this.m_CameraMoveState = CameraMoveState.POINT2;
            }

            if (this.movecounter >= 1.1f)
            {
                this.isbooltitle = true;
            }
        }
    }

    void Point2()
    {
        this.movecounter += 0.1f * Time.deltaTime;
        this.rate2 += this.moveSpeed2 * Time.deltaTime;
        transform.position = Vector3.Slerp(transform.position, this.v_CameraPosition2, rate2);

        if (this.movecounter >= 0.15f)
        {
            this.movecounter = 0;
            this.m_CameraMoveState = CameraMoveState.POINT3;
        }
    }

    void Point3()
    {
        this.rate3 += this.moveSpeed3 * Time.deltaTime;
        transform.position = Vector3.Slerp(transform.position, this.v_CameraPosition3, rate3);
    }
#endif

}
