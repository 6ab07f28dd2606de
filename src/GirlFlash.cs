/*
 * Pulses a blue emission on the object named Mesh. count is the phase: 0 holds intensity at zero,
 * 1 ramps up at upSpeed until it passes intensityLimit, and 2 ramps down at downSpeed back to
 * zero. The switch methods, or the R key, start a pulse from the current intensity.
 */
using UnityEngine;

public class GirlFlash : MonoBehaviour
{
    public float upSpeed;
    public float downSpeed;

    private float intensity;
    public float intensityLimit;

    Renderer girlMesh;
    Color girlColor;

    int count;

    // Start is called before the first frame update
    void Start()
    {
        girlMesh = GameObject.Find("Mesh").GetComponent<Renderer>();

        girlMesh.material.EnableKeyword("_EMISSION");

        //色の初期値
        girlColor = new Color(0.008098f, 0.0014f, 0.16666f);
    }

    // Update is called once per frame
    void Update()
    {
        // The colour is applied before this frame's phase step, so the material shows the previous
        // frame's intensity.
        girlMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f) * intensity);

        switch (count)
        {
            case 0:
                intensity = 0;
                break;

            case 1:
                intensity += upSpeed * Time.deltaTime;
                if (intensity > intensityLimit)
                {
                    // Intensity can overshoot the limit by one frame's step. With upSpeed 20 and
                    // limit 10 the rise takes about 0.5 s.
                    count++;
                }
                break;

            case 2:
                intensity -= downSpeed * Time.deltaTime;
                if(intensity <= 0)
                {
                    count = 0;
                }
                break;
        }


        if (Input.GetKeyDown(KeyCode.R))
        {
            GirlFlashSwitch();
        }
    }

    public void GirlFlashSwitch()
    {
        count = 1;
        intensityLimit = 10;
    }

    public void GFDE()
    {
        count = 1;
        intensityLimit = 20;
    }


    public void GirlFlashSwitchOld()
    {
        count = 1;
        intensityLimit = 10;
    }

    public void GFDEOld()
    {
        count = 1;
        intensityLimit = 10;
    }
}
