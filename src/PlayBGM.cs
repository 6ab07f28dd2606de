using UnityEngine;

public class PlayBgm : MonoBehaviour
{
    [SerializeField]
    StageNmuber m_StageNumber;

    void Start()
    {
        // StageNmuber counts from STAGE1 in the same order as BGMNumbers.
        SoundMgr.GetInstance().PlayBGM(BGMNumbers.STAGE1 + (int)m_StageNumber);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void StageBGM()
    {
    }
}
