/*
 * Animates one UI raindrop at a random spot. It pops in with a grow-and-shrink animation, then
 * creeps down at random while slowly evaporating. Touching drops merge into the larger one, and a
 * drop reaching 0.7 falls straight down until it leaves the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RainDrop : MonoBehaviour
{
    private RectTransform m_RectTransform;
    public float Size
    {
        get; private set;
    }

    bool m_isMove = false;
    private float DropStartSize = 0.7f;
    // Start is called before the first frame update
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        // The drop is placed within ±380 horizontally and ±200 vertically; Size is drawn from
        // 0.1–0.4, and scale starts at zero.
        m_RectTransform.anchoredPosition = new Vector2(Random.Range(-380.0f, 380.0f), Random.Range(-200.0f, 200.0f));
        Size = Random.Range(0.1f, 0.4f);
        m_RectTransform.localScale = new Vector3(0, 0, 1);
        StartCoroutine("Spawn");
    }

    // Update is called once per frame
    void Update()
    {
        // A drop at or above 0.7 falls 10 units per frame and is removed below -250; smaller drops
        // shrink by 0.05 per second once spawned.
        if(Size >= DropStartSize)
        {
            m_RectTransform.anchoredPosition -= new Vector2(0, 10.0f);
            if(m_RectTransform.anchoredPosition.y < -250.0f)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (m_isMove)
            {
                Size -= 0.05f * Time.deltaTime;
                m_RectTransform.localScale = new Vector3(Size, Size, 1);
                if (Size <= 0)
                {
                    Destroy(this.gameObject);
                }
            }

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The smaller drop removes itself and the larger absorbs its size, capped at 0.7. Two
        // equal drops both absorb, since neither is strictly larger.
        if (collision.gameObject.GetComponent<RainDrop>().Size > Size)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Size += collision.gameObject.GetComponent<RainDrop>().Size;
            if(Size > DropStartSize)
            {
                Size = DropStartSize;
                m_isMove = false;
            }
            m_RectTransform.localScale = new Vector3(Size, Size, 1);
        }
    }

    private IEnumerator Spawn()
    {
        float spawnStep = 0.3f;
        // Overshoots then settles. For example, with Size 0.25 the scale goes 0, 0.3, 0.6, then
        // back to 0.3 and 0.0, and finally snaps to 0.25.
        while(m_RectTransform.localScale.x < Size + spawnStep)
        {
            m_RectTransform.localScale += new Vector3(spawnStep, spawnStep, 1);
            yield return null;
        }
        while(m_RectTransform.localScale.x> Size)
        {
            m_RectTransform.localScale -= new Vector3(spawnStep, spawnStep, 1);
            yield return null;
        }
        m_RectTransform.localScale = new Vector3(Size, Size, 1);
        m_isMove = true;
        StartCoroutine("MoveLottery");
    }

    private IEnumerator MoveLottery()
    {
        while(Size < DropStartSize)
        {
            // Every half second, the chance to move is Size/0.7; a 0.35 drop moves about half the
            // time, by 3.5 units down.
            if(Random.Range(0.0f,DropStartSize) <= Size)
            {
                Move();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    private void Move()
    {
        m_RectTransform.anchoredPosition += new Vector2(0, Size * (-10));
    }

}
