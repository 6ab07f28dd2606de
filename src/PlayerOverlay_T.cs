/*
 * Fades a UI Image that tracks m_target on screen: it turns transparent while the player holds the
 * girl and runs, and opaque again when they stop. Each frame LastFade picks a mode from which
 * camera objects exist: the boss fades when DirectionCamera is in the scene, a plain fade-out when
 * PlayerCamera is gone, and the tutorial FadeIn/FadeOut pair otherwise. Only alpha changes;
 * SetColor rewrites it together with the RGB captured once in Start. isOverlay records that the
 * image has fully faded while running.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerOverlay_T : MonoBehaviour {

    private bool isOverlay;

    // アルファ値を制御するための変数
    private float red;//赤
    private float green; //緑
    private float blue; //青
    private float alpha; //アルファ値
    public float fadeSpeed;//フェードスピード
    public float noactivespeed; //フェードがなくなるときの速さ
    public float pospla_x; //ワールド座標上のプレイヤーに対するオブジェクトのxを取得
    public float pospla_y; //ワールド座標上のプレイヤーに対するオブジェクトのyを取得
    public Transform m_target;//プレイヤーのオブジェクトを代入する変数
    public Vector3 m_ofsset;//オブジェクトの座標を取得する変数
    RectTransform m_RectTransform;//UIを使用するのでRectTransform
    Image m_Image; //透明度を変えて暗くするので透明度を取得するためのimage
    PlayerTutorialH m_Player;//プレイヤーのスクリプトを使用するための変数
    DirectionCamera m_DirectionCamera;//カメラディレクションが使われたか否かを取得

    // Use this for initialization
    void Start () {
        //RectTransformを取得
        m_RectTransform = GetComponent<RectTransform>();
        //Imageを取得
        m_Image = GetComponent<Image>();
        //プレイヤーのスクリプトを取得
        m_Player = FindObjectOfType<PlayerTutorialH>();
        //色 赤を取得
        red = m_Image.color.r;
        //色 緑を取得
        green = m_Image.color.g;
        //色 青を取得
        blue = m_Image.color.b;
        //アルファを取得
        alpha = m_Image.color.a;
        //ディレクションカメラを取得
        m_DirectionCamera =FindObjectOfType<DirectionCamera>();
    }
  
    // Update is called once per frame
    void Update () {
        LastFade();
    }

    private void LateUpdate()
    {
        //ガールがどこにいるかを描画
        if (GameObject.Find("PlayerCamera") != null)//PlayerCameraオブジェクトが存在しているとき
        {
            // A z of zero or less in camera space means the target is behind the camera, so the
            // image is hidden and the reposition below is skipped.
            if (Camera.main.transform.InverseTransformPoint(m_target.position).z <= 0)//カメラからみたプレイヤーの座標
            {
                //見えなくする
                m_Image.enabled = false;
                return;
            }
            else
            {
                //見えるようにする
                m_Image.enabled = true;
            }
       
        }
        // The screen position updates only while the player holds the girl, is not running and has
        // no stick input; otherwise the image stays where it was last placed.
        if (m_Player.ikActive == true && m_Player.playerRunChack == false && m_Player.L_stickX ==0&&m_Player.L_stickY ==0)//ぎゅっとしているときかつ、走ていないかつ、L_stickXとYが0だったら
          {
               m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);//女の子の座標に対するオブジェクトの座標
          }
    }

    /// <summary>
    /// FadeIn and FadeOut both run every frame, so their steps add up: holding and running from
    /// alpha 1 with fadeSpeed 0.05 loses 0.1 per frame and reaches 0 in about 10 frames, after
    /// which isOverlay stops FadeIn's share.
    /// </summary>
    void FadeIn()//チュートリアルのぎゅっとしているとき
    {
        //走っているとき
        if(m_Player.playerRunChack == true && m_Player.ikActive == true)//走っているときかつぎゅっとしているとき
        {
            if (isOverlay == false)//覆われていないときかつ
            {
                //だんだん透明にする
                alpha -= fadeSpeed;
            }
            //フェードスピード流す
            SetColor();
            //フェードがなくなったとき
            if (alpha <= 0)
            {
                //覆われたことをトリガー
                isOverlay = true;
            }
        }
        else if(m_Player.playerRunChack == false && m_Player.ikActive == true)//走っていないときかつぎゅうっとしているとき
        {
            // SetColor runs before the change in this branch, so the image shows the previous
            // frame's alpha.
            SetColor();
            if (alpha >= 1)
            {
                alpha = alpha;
            }
            else
            {
                alpha += fadeSpeed;
            }
        }
        else if(m_Player.ikActive == false )
        {
          
            // After release, alpha falls at noactivespeed instead of fadeSpeed until it reaches 0
            // or less.
            SetColor();
           
            if (alpha <= 0f)//アルファが0以下(もう見えない)だったとき
            {
                //ちゃんと見えなくする
                alpha = alpha;
             
            }
            else
            {
                //だんだん見えなくする
                alpha -= noactivespeed;
            }
        }
    }

    void FadeOut()//チュートリアルのぎゅっとしているとき
    {
        //走っていないとき
        if (m_Player.playerRunChack == false && m_Player.ikActive == true )//走っていないときかつ、ぎゅゅっとしているとき
        {
            // isOverlay gates this increase, so FadeOut adds its step only after a full fade; the
            // flag clears once alpha reaches 1.
            if (isOverlay == true)//覆われていたとき
            {
                //だんだん見えてくる
                alpha += fadeSpeed;
            }
            //見えてくるスピード流す
            SetColor();
            if (alpha >= 1)//見えるようになったら
            {
                //覆われていないことにして
                isOverlay = false;
            }
        }
        else if (m_Player.playerRunChack == true && m_Player.ikActive == true)//走っているときかつ、ぎゅうっとしているとき
        {        
            SetColor();
           
            //アルファ値が0のとき
            if (alpha <= 0)
            {
                //ちゃんとフェードをなくしておく
                alpha = alpha;
            }
            else
            {
                //だんだん透明にする
                alpha -= fadeSpeed;
            }
        }
    }

    /// <summary>
    /// Works like FadeIn, but while IsDirectionBetween is true the image fades out at noactivespeed
    /// as if the girl were released.
    /// </summary>
    void BossFadeIn()//ディレクションカメラが再生されているときのフェードイン
    {
        //ぎゅっとして走っているとき
        if (m_Player.playerRunChack == true && m_Player.ikActive == true && m_DirectionCamera.IsDirectionBetween == false)
        {
            if (isOverlay == false)//カーテンと被っていないとき
            {
                //だんだん透明にする
                alpha -= fadeSpeed;
            }
            SetColor();
            //フェードがなくなったとき
            if (alpha <= 0)//フェードオーバーのアルファが0以下のとき
            {
                isOverlay = true;
            }
        }
        else if (m_Player.playerRunChack == false && m_Player.ikActive == true && m_DirectionCamera.IsDirectionBetween == false)//ぎゅっとして走っていないとき
        {
            SetColor();
            if (alpha >= 1)//フェードオーバーのアルファが1のとき
            {
                alpha = alpha;
            }
            else
            {
                //だんだん溶けてくる
                alpha += fadeSpeed;
            }
        }
        else if (m_Player.ikActive == false || m_DirectionCamera.IsDirectionBetween == true)//ぎゅっとされていないとき
        {
            SetColor();
            if (alpha <= 0)//フェードオーバーのアルファが0以下のとき
            {
                alpha = alpha;
            }
            else
            {
                //だんだん溶け出す
                alpha -= noactivespeed;
            }
        }
    }

    /// <summary>
    /// Mirrors FadeOut with the extra IsDirectionBetween check; while a direction is playing it
    /// changes nothing.
    /// </summary>
    void BossFadeOut()//カメラディレクションが再生されているあいだに動く
    {
        if (m_Player.playerRunChack == false && m_Player.ikActive == true && m_DirectionCamera.IsDirectionBetween == false)//ぎゅっとしていて走ていないときに
        {
            if (isOverlay == true)//カーテンと被っていたら
            {
                //だんだん見えてくる
                alpha += fadeSpeed;
            }
            SetColor();
            if (alpha >= 1)//アルファ値が1以上だったら
            {
                //カーテンと被っていないことにする
                isOverlay = false;
            }
        }
        else if (m_Player.playerRunChack == true && m_Player.ikActive == true && m_DirectionCamera.IsDirectionBetween == false)//ぎゅっとして、走っているとき
        {
            SetColor();
            if (alpha <= 0)//アルファ値が0以下になったら
            {
                //なくなった状態
                alpha = alpha;
            }
            else
            {
                //だんだん見えなくする
                alpha -= fadeSpeed;
            }
        }
    }

    /// <summary>
    /// Fades the image out at noactivespeed whatever the player is doing.
    /// </summary>
    void Stage2GoalFade()//ステージ2のゴールのカーテンフェード
    {
        SetColor();
        if (alpha <= 0)
        {
            alpha = alpha;
        }
        else
        {
            alpha -= noactivespeed;
        }
    }

    void LastFade()//一番最後に再生されるUIのフェードイン
    {
        // DirectionCamera takes precedence; only without it does a missing PlayerCamera select the
        // goal fade.
        if(GameObject.Find("DirectionCamera") != null)
        {
            // It may have been inactive when Start looked for it.
            m_DirectionCamera = GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>();
            BossFadeIn();
            BossFadeOut();
        }
        else if(GameObject.Find("PlayerCamera") == null)
        {
            Stage2GoalFade();
        }
        else
        {
            FadeIn();
            FadeOut();
        }
    }
    /// <summary>
    /// Rebuilds the colour from the saved RGB and the current alpha; alpha itself is never clamped
    /// here.
    /// </summary>
    void SetColor()//アルファ値を流す関数
    {
        m_Image.color = new Color(red, green, blue, alpha);
    }
}
