/*
 * Plays the staff credits from a single coroutine. It shows sprites one page at a time through
 * FadeController fade-ins and fade-outs, then fades the credit Image out by hand. Next it moves
 * this object to CameraEndPos, triggers the book's Close animation, fades the screen and changes
 * to the Title scene. Start finds the book Animator, the Image and the FadeController by name or
 * type before starting the coroutine. SetImage advances the page counter and GetSprite maps each
 * page number to a sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StaffCredit : MonoBehaviour
{
    [Header("学科表記あり")]
    [SerializeField]
    private bool isNotation;

    /// <summary>
    /// GetSprite reads up to index 16, so at least 17 sprites are needed. Indexes 5 to 14 are pairs
    /// of plain and notation variants.
    /// </summary>
    [SerializeField]
    private Sprite[] sprites = null;

    private Animator m_BookAnimator;
    private Image m_Image;
    private FadeController m_Fade;
    private int m_ImageCnt = 0;
    /// <summary>
    /// Seconds each page stays up. Pages 1 to 10 use 5.1, and it is lowered to 2.5 before pages 11
    /// and 12.
    /// </summary>
    private float DrawTime = 5.1f;
    private float FadeTime = 1.05f;

    // Start is called before the first frame update
    void Start()
    {
        m_BookAnimator = GameObject.Find("book4").GetComponent<Animator>();
        m_Image = GameObject.Find("Image").GetComponent<Image>();
        m_Fade = FindObjectOfType<FadeController>();

        StartCoroutine("Staffcredit");
    }

    IEnumerator Staffcredit()
    {
        // SetImage raises m_ImageCnt each pass, so this loop shows pages 1 to 10. Each page takes
        // 1.05 + 5.1 + 1.05 = 7.2 seconds, about 72 seconds in all.
        while (m_ImageCnt < 10)
        {
            SetImage();
            m_Fade.IsFadeIn = true;

            yield return new WaitForSeconds(FadeTime);
            yield return new WaitForSeconds(DrawTime);

            m_Fade.IsFadeOut = true;

            yield return new WaitForSeconds(FadeTime);
        }
        
        // Pages 11 and 12 show for 2.5 seconds each. Page 11 fades out normally, but the loop
        // breaks after page 12's display, before any fade-out request, so page 12 stays up for the
        // manual fade below.
        DrawTime = 2.5f;
        while (true)
        {
            SetImage();
            m_Fade.IsFadeIn = true;

            yield return new WaitForSeconds(FadeTime);
            yield return new WaitForSeconds(DrawTime);

            if(m_ImageCnt == 12)
            {
                break;
            }

            m_Fade.IsFadeOut = true;

            yield return new WaitForSeconds(FadeTime);
        }

        float red = m_Image.color.r;
        float green = m_Image.color.g;
        float blue = m_Image.color.b;
        float alpha = m_Image.color.a;

        // Fades alpha over about one second. Clamp01 stops it at exactly 0, which ends the loop.
        while (alpha > 0)
        {
            alpha -= Time.deltaTime / 1f;
            alpha = Mathf.Clamp01(alpha);
            m_Image.color = new Color(red, green, blue, alpha);

            yield return null;
        }

        GameObject CameraEndPos = GameObject.Find("CameraEndPos");

        Vector3 start_pos = transform.position;
        Vector3 end_pos = CameraEndPos.transform.position;

        Quaternion start_qua = transform.rotation;
        Quaternion end_qua = CameraEndPos.transform.rotation;

        float rate = 0;

        while (rate < 1.0f)
        {
            // Rate grows by 0.4 per second, so the move takes about 2.5 seconds. Both Lerp calls
            // clamp t to 0..1, so an overshoot on the last step still lands exactly on
            // CameraEndPos.
            rate += 0.4f * Time.deltaTime;

            transform.position = Vector3.Lerp(start_pos, end_pos, rate);
            transform.rotation = Quaternion.Lerp(start_qua, end_qua, rate);

            yield return null;
        }

        m_BookAnimator.SetTrigger("Close");

        yield return new WaitForSeconds(3);

        // FadePanel is set to transparent black before the controller is reset and asked for a
        // 2-second fade-out. The 2-second wait below matches that FadeTime.
        GameObject.Find("FadePanel").GetComponent<UnityEngine.UI.Image>().color =
            new Color(0, 0, 0, 0);

        m_Fade.ImageReset();
        m_Fade.FadeTime = 2f;
        m_Fade.IsFadeOut = true;

        yield return new WaitForSeconds(2);

        //シーン切替
        SceneMgr.GetInstance().ChangeScene(SceneType.Title);
    }

    /// <summary>
    /// Increments before looking up, so the first call shows page 1, which is sprites[0].
    /// </summary>
    void SetImage()
    {
        //Spriteを切り替える
        ++m_ImageCnt;
        m_Image.sprite = GetSprite(m_ImageCnt);
    }

    /// <summary>
    /// Pages 1 to 5 map to indexes 0 to 4. Pages 6 to 10 pick from a pair, the higher index when
    /// isNotation is set: page 8 gives sprites[10] with it and sprites[9] without. Pages 11 and 12
    /// give 15 and 16, and any other number returns null.
    /// </summary>
    private Sprite GetSprite(int cnt)
    {
        switch (cnt)
        {
            //禪&開発
            case 1:
                return sprites[0];
            //プロデューサー
            case 2:
                return sprites[1];
            //ディレクター
            case 3:
                return sprites[2];
            //ゲームデザイン
            case 4:
                return sprites[3];
            //マップで魅せよう！
            case 5:
                return sprites[4];
            //開発
            case 6:
                return isNotation ? sprites[6] : sprites[5];
            //リーダー
            case 7:
                return isNotation ? sprites[8] : sprites[7];
            //プログラマー
            case 8:
                return isNotation ? sprites[10] : sprites[9];
            //プランナー
            case 9:
                return isNotation ? sprites[12] : sprites[11];
            //デバッガー
            case 10:
                return isNotation ? sprites[14] : sprites[13];
            case 11:
                return sprites[15];
            case 12:
                return sprites[16];

            default:
                return null;
        }
    }
}
