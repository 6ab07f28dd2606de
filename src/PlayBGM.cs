using UnityEngine;

public class PlayBgm : MonoBehaviour
{
    [SerializeField]
    StageNmuber m_StageNumber;

    void Start()
    {
        // The stage 1 track is always played, whatever m_StageNumber is set to.
        SoundMgr.GetInstance().PlayBGM(BGMNumbers.STAGE1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void StageBGM()
    {
    }
}
