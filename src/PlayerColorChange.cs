/*
 * Tints the material of the object named Circle.001 according to the Player's ColorCount. Start
 * enables the emission keyword. Each Update sets a fixed blue emission and, for counts 1 and 2,
 * moves the base colour 3% per frame toward a darker blue.
 */
using UnityEngine;
using DG.Tweening;


public class PlayerColorChange : MonoBehaviour {
    private Renderer playerMesh;//プレイヤーのメッシュレンダラー
    private Player m_Player;
    private Color originColor;//最初の色
    private Color playerColor;//現在のプレイヤーの色相
    Color ppp = new Color(1f, 1f, 0);
    // Use this for initialization
    void Start()
    {
        m_Player = FindObjectOfType<Player>();
        // GameObject.Find needs an active object with this exact name, and reading
        // renderer.material gives this renderer its own material instance.
        playerMesh = GameObject.Find("Circle.001").GetComponent<Renderer>();//マテリアルを取ってくる
        playerMesh.material.EnableKeyword("_EMISSION");//エミッションを利用可能にする
        originColor = playerMesh.material.color;
        playerColor = new Color(0.008098f, 0.0014f, 0.16666f);//色を変えてみる

    }

    // Update is called once per frame
    void Update()
    {
        playerMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f));
        switch (m_Player.ColorCount)
        {
            case 0:

                break;

            case 1:
                // A lerp of 0.03 closes 3% of the remaining gap per frame, so about 60 frames
                // cover roughly 84% of the way. Count 0 and any other count leave the colour as it
                // is.
                playerMesh.material.color = Color.Lerp(playerMesh.material.color, new Color(0.0f, 0.0f, 0.7f), 0.03f);
                break;
            case 2:
                playerMesh.material.color = Color.Lerp(playerMesh.material.color, new Color(0f, 0f, 0.4f), 0.03f);
                break;
        }
    }
    private void ColorSet()
    {
    }
}
