/*
 * Starts and stops three rain objects and a rain sound according to how long the Player's ikActive
 * flag has stayed false or true. LateUpdate counts up one counter for each state and resets the
 * other. It turns Rain01 to Rain03 on or off at set thresholds and steps the sound's volume.
 * isRain is true only while ikActive is false and the first counter has reached 10.
 */
using UnityEngine;

public class RainManager : MonoBehaviour
{
    public bool isRain { get; private set; }
    // Use this for initialization
    float counter;
    float counter2;
    Player m_Player;
    GameObject rain1;
    GameObject rain2;
    GameObject rain3;

    AudioSource rain_sound;
    void Start()
    {

        m_Player = FindObjectOfType<Player>();
        rain1 = GameObject.Find("Rain01");
        rain2 = GameObject.Find("Rain02");
        rain3 = GameObject.Find("Rain03");
        if(GameObject.Find("rain") != null)
        {
            rain_sound = GameObject.Find("rain").GetComponent<AudioSource>();
            rain_sound.volume = 0;
        }
        // Rain starts hidden, and all three named objects must exist in the scene for these calls.
        rain1.SetActive(false);
        rain2.SetActive(false);
        rain3.SetActive(false);
        isRain = false;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The whole update is skipped when no object named Player exists.
        if (GameObject.Find("Player") != null)
        {
            if (m_Player.ikActive == false)
            {
                counter2 = 0;
                // The counter grows by 0.1 per frame, so rain1 starts after about 100 frames of
                // continuous ikActive false, rain2 after 150 and rain3 after 200.
                counter += 0.1f;
                if (counter >= 10f)
                {
                    isRain = true;
                    rain1.SetActive(true);
                    // Once past the threshold, the volume rises by 0.001 each frame and reaches
                    // the 0.05 cap after about 50 frames.
                    SetRainVolume(true);
                }
                if (counter >= 15f)
                {
                    rain2.SetActive(true);
                }
                if (counter >= 20)
                {
                    rain3.SetActive(true);
                }

            }
            if (m_Player.ikActive == true)
            {
                counter = 0;
                // The stop side mirrors this: rain1 turns off after about 50 frames, rain2 and the
                // sound fade after 100, and rain3 after 150.
                counter2 += 0.1f;
                isRain = false;
                if (counter2 >= 5)
                {
                    rain1.SetActive(false);
                }
                if (counter2 >= 10)
                {
                    rain2.SetActive(false);
                    // The volume drops by 0.001 per frame only from a counter of 10 on, so from
                    // 0.05 it reaches 0 about 50 frames later.
                    SetRainVolume(false);
                }
                if (counter2 >= 15)
                {
                    rain3.SetActive(false);
                }

            }
        }

    }

    private void SetRainVolume(bool frag)
    {
        // This uses the same existence test as Start, which fetched rain_sound only when the rain
        // object was there.
        if (GameObject.Find("rain") != null)
        {
            if (frag)
            {
                if (rain_sound.volume < 0.05f)
                {
                    rain_sound.volume += 0.001f;
                }
                else
                {

                }
            }
            else
            {
                if (rain_sound.volume > 0f)
                {
                    rain_sound.volume -= 0.001f;
                }
                else
                {

                }
            }
        }
    }
}
