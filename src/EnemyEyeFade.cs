/*
 * Controls the red emission of an enemy eye mesh through a single intensity value that starts at
 * its inspector setting. While hidden, intensity drains at speed per second and the renderer
 * switches off at zero. While visible, the renderer stays on and intensity drains once to zero,
 * jumps back to its starting value through FlashEye, then holds there until VisibleEyeOff clears
 * the zero flag. Emission is rewritten every frame as red times intensity.
 */
using UnityEngine;

public class EnemyEyeFade : MonoBehaviour
{
    public float speed;
    public float intensity;

    public bool visible;

    bool intensityZeroCheck;

    float intensityOriginal;

    //色
    Color alpha = new Color(0.0f, 0.0f, 0.0f, 0.01f);

    //メッシュレンダラー取得
    public GameObject enemyMesh;
    Renderer enemyEyeRenderer;

    // Start is called before the first frame update
    void Start()
    {
        //可視化フラグの初期化
        visible = false;

        //反映光初期化
        intensityZeroCheck = false;

        //ボスのメッシュレンダラー取得
        enemyEyeRenderer = enemyMesh.GetComponent<SkinnedMeshRenderer>();

        // intensityOriginal is the ceiling for the clamp and the value FlashEye restores. With
        // intensity 5 and speed 2 a full drain takes 2.5 s.
        intensityOriginal = intensity;
    }

    // Update is called once per frame
    void Update()
    {
        //可視化していないなら
        if (visible == false)
        {
            //目のマテリアルアップデート
            eyeFadeUpdate();
        }
        else
        {
            //メッシュレンダラー有効化
            enemyEyeRenderer.enabled = true;

            //発光強度0以下なら
            if (IsIntensityGreaterZero() == false)
            {
                //発光強度0以下になったことを記録する
                intensityZeroCheck = true;

                //目を発光させる
                FlashEye();
            }

            //発光強度0じゃないなら
            else if (intensityZeroCheck == false)
            {
                //目のマテリアルアップデート
                eyeFadeUpdate();
            }
            enemyEyeRenderer.material.EnableKeyword("_EMISSION");

            //新しい発光色の設定
            enemyEyeRenderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * intensity );
        }
    }

    /// <summary>
    /// 目可視化ON
    /// </summary>
    public void VisibleEyeOn()
    {
        visible = true;
    }

    /// <summary>
    /// 目可視化Off
    /// </summary>
    public void VisibleEyeOff()
    {
        visible = false;
        // Clearing the zero flag lets the next visible period drain once more before flashing
        // again.
        intensityZeroCheck = false;
    }

    /// <summary>
    /// 目マテリアルアップデート
    /// </summary>
    void eyeFadeUpdate()
    {
        //目のマテリアル発光強度-時間と係数
        //発光強度が0より大きいなら
        if(IsIntensityGreaterZero() == true)
        {
            intensity -= speed * Time.deltaTime;
            intensity = Mathf.Clamp(intensity, 0, intensityOriginal);

            //メッシュレンダラー有効化
            enemyEyeRenderer.enabled = true;
        }
        else
        {
            //それ以下なら強度０にしてメッシュレンダラー切る
            intensity = 0;

            enemyEyeRenderer.enabled = false;
        }

        //発光
        enemyEyeRenderer.material.EnableKeyword("_EMISSION");

        //新しい発光色の設定
        enemyEyeRenderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * intensity);
    }


    ///<summary>
    ///目マテリアル点灯
    ///ボスミサイル発射時に呼び出すように使う
    ///</summary>
    public void FlashEye()
    {
        //目マテリアルの発光強度戻し用変数に発光強度を代入
        intensity = intensityOriginal;
    }

    /// <summary>
    /// 発光強度が0より大きいか判定する
    /// </summary>
    public bool IsIntensityGreaterZero()
    {
        // The test is strictly greater, so the clamp's exact zero counts as empty and the else
        // branch turns the renderer off on the next frame.
        return intensity > 0;
    }

    /// <summary>
    /// 発光強度リセット
    /// </summary>
    public void IntensityReset()
    {
        intensity = 0;

        // If the eye is visible, the next Update finds zero intensity and flashes it back to full.
        enemyEyeRenderer.enabled = false;
    }
}
