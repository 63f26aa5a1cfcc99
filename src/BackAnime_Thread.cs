/*
 * Animates a background of fog and cloud sprites that follows this object's vertical position.
 * Start measures a fixed offset for the fog, randomizes each cloud's sprite, transparency, scale,
 * sway and height, and hides the last eleven clouds. Update keeps the fog at that offset while
 * pulsing its scale, reveals hidden clouds one at a time as the object climbs, respawns clouds
 * that drift too far away, and moves every cloud with the object by a fraction that grows with its
 * index. Cloud positions live in kumoPosV3 and are copied to the transforms.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BackAnime_Thread : MonoBehaviour
{
    public Camera gameCamera;

    public Transform fog;
    public Transform fog2;
    private float fogTimeX;
    private float fogTimeY;

    private Vector3 topLeftV;


    /// <summary>
    /// The clouds at the end of kumoSR that start hidden; kumoSR needs at least this many entries.
    /// </summary>
    private int offKumoTimes = 11;

    private Transform[] kumo;

    public SpriteRenderer[] kumoSR;
    public Sprite[] kumoSP;
    private float[] kumoXtime;
    private float[] kumoFirxtX;
    private float[] kumoMaxX;

    /// <summary>
    /// How many of the hidden clouds have been shown so far, at most offKumoTimes.
    /// </summary>
    private int offKumoTimesOnTimes;

    /// <summary>
    /// This object's y from the previous frame, used to get the per-frame movement.
    /// </summary>
    private float tempY;

    private float backSoraTime3;
    private float backSoraTime = 4;

    private float backSoraTime2 = 4;

    private Vector3[] kumoPosV3;

    /// <summary>
    /// The last two sprite indices handed out by getKumoSPNum, which the next pick avoids.
    /// </summary>
    private int parentKumoNum;
    private int parentKumoNum2;
    

    public void init()
    {
        enabled = true;
    }

    private void Start()
    {
        //	一旦歪みをなおす
        Vector3 initPos = transform.position;
        // Moving to y = orthographicSize before the viewport lookup makes topLeftV independent of
        // the current height; Update adds the current y back.
        Vector3 sta = initPos;
        sta.y = gameCamera.orthographicSize;
        transform.position = sta;
        topLeftV = gameCamera.ViewportToWorldPoint(new Vector3(0, 0.5f));
        transform.position = initPos;
        topLeftV.z = 0;

        int maxLen = kumoSR.Length;
        kumo = new Transform[maxLen];
        for (int i = 0; i < maxLen; i++)
        {
            kumo[i] = kumoSR[i].transform;
        }

        kumoXtime = new float[maxLen];
        kumoFirxtX = new float[maxLen];
        kumoMaxX = new float[maxLen];
        kumoPosV3 = new Vector3[maxLen];
        float halfY = transform.position.y;
        tempY = halfY;
        for (int i = 0; i < maxLen; i++)
        {
            // hugou picks the side: x starts 90 to 259 units left or right, then sways by up to
            // kumoMaxX along a sine of kumoXtime.
            int hugou = ((Random.Range(0f, 1f) < 0.5) ? -1 : 1);
            kumoFirxtX[i] = Random.Range(90, 260) * hugou;
            kumoXtime[i] = Random.Range(0f, 100f);
            kumoMaxX[i] = 0 + Random.Range(18f, 36f);

            kumoSR[i].sprite = kumoSP[ getKumoSPNum() ];


            Color ccV = kumoSR[i].color;
            // Later indices subtract from a larger range, so they tend to be more transparent and,
            // below, smaller.
            ccV.a = 1 - Random.Range(0.2f + i * 0.01f, 0.3f + i * 0.05f);
            kumoSR[i].color = ccV;

            Vector3 scaleV = kumo[i].localScale;
            scaleV.x = Random.Range(1.3f, 1.55f) - Random.Range(i * 0.03f, i * 0.08f) * 0.75f;
            scaleV.y = scaleV.x - Random.Range(0, 0.3f);
            kumo[i].localScale = scaleV;

            Vector3 pos = kumo[i].position;
            pos.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];
            // The second Random.value is a fresh roll, so a cloud lands in the lower band half the
            // time and in the wide middle band or the upper band a quarter of the time each.
            if (Random.value < 0.5)
            {
                pos.y = halfY + Random.Range(-300, -400);
            }
            else if (Random.value < 0.5)
            {
                pos.y = halfY + Random.Range(-400, 400);
            }
            else
            {
                pos.y = halfY + Random.Range(300, 400);
            }
            kumo[i].position = pos;
            kumoPosV3[i] = pos;
        }

        for (int i = 0; i < offKumoTimes; i++)
        {
            kumo[maxLen - 1 - i].gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        float _dt = Time.deltaTime;
        float halfY;
        Vector3 initPos;

        initPos = transform.position;
        halfY = initPos.y;
        Vector3 ulPos = topLeftV;
        ulPos.y += halfY;
        fog2.position =
            fog.position = ulPos;

        backSoraTime3 += _dt;
        if (backSoraTime3 > 0.1f)
        {
            Vector3 fogSc = fog.localScale;

            // The fog phases advance at 1.65 and 1.1 times elapsed time, so the x and y scales
            // pulse out of step, each between 1.46 and 1.86; fog2 takes their average less 0.4.
            fogTimeX += backSoraTime3 * 1.5f * 1.1f;
            fogTimeY += backSoraTime3 * 1f * 1.1f;
            fogSc.x = 1.7f + Mathf.Cos(fogTimeX * 0.1f) * 0.2f - 0.1f + 0.06f;
            fogSc.y = 1.7f + Mathf.Sin(fogTimeY * 0.1f) * 0.2f - 0.1f + 0.06f;
            fog.localScale = fogSc;

            Vector3 fogSc2 = fogSc;
            fogSc2.x = fogSc.y * 0.5f + fogSc.x * 0.5f - 0.44f + 0.04f;
            fogSc2.y = fogSc.x * 0.5f + fogSc.y * 0.5f - 0.44f + 0.04f;
            fog2.localScale = fogSc2;
            
            backSoraTime3 = 0.0f;
        }

        backSoraTime += _dt;
        backSoraTime2 += _dt;
        
        
        if (backSoraTime > 0.7f)
        {
            backSoraTime = 0.0f;

            // y4 rises by one per 80 steps of (halfY - 70)/133, e.g. halfY 29330 gives 220, then
            // 250, and 160/80 - 1 = 1; at most one hidden cloud is shown per 0.7 s tick.
            float y = halfY - 70;
            float y2 = y / 133f + 30;
            float y3 = (y2 - 90f) / 80f - 1f;
            int y4 = (int)y3;

            if (y4 > offKumoTimesOnTimes && offKumoTimesOnTimes < offKumoTimes)
            {
                // Hidden clouds are revealed in index order, starting at kumo.Length -
                // offKumoTimes.
                int kumoID = kumo.Length - offKumoTimes + offKumoTimesOnTimes;


                kumo[kumoID].gameObject.SetActive(true);

                Vector3 pos = kumo[kumoID].position;
                pos.y = 0;
                kumo[kumoID].position = pos;

                offKumoTimesOnTimes++;
            }
        }
        

        float halfY2 = halfY;

        if (backSoraTime2 > 0.10f)
        {
            backSoraTime2 = 0.0f;

            for (int i = 0; i < kumo.Length; i++)
            {

                int iT = i;
                // Index-based alpha and scale effects stop growing past index 12.
                if (iT > 12)
                {
                    iT = 12;
                }

                Vector3 pos = kumoPosV3[i];
                // A cloud more than 860 units above or below is respawned 670 to 830 units away on
                // a random side, with new sway and sprite; scale changes half the time, and alpha
                // changes half the time, only for indices above 3.
                if (pos.y < halfY2 - 860 || pos.y > halfY2 + 860)
                {
                    int hugou = ((Random.Range(0f, 1f) < 0.5) ? -1 : 1);
                    float hugou2 = ((Random.Range(0f, 1f) < 0.5) ? -1 : 1);
                    kumoFirxtX[i] = pos.x = Random.Range(70, 330) * hugou2;
                    kumoXtime[i] = Random.Range(0f, 100f);
                    kumoMaxX[i] = 0 + Random.Range(18f, 36f);

                    pos.y = halfY2 + Random.Range(670, 830) * hugou;

                    kumoSR[i].sprite = kumoSP[ getKumoSPNum() ];
                    
                    if (i > 3 && Random.Range(0f, 1f) < 0.5)
                    {
                        Color ccV = kumoSR[i].color;
                        ccV.a = 1 - Random.Range(0.2f + iT * 0.008f, 0.3f + iT * 0.05f);
                        kumoSR[i].color = ccV;
                    }
                    if (Random.Range(0f, 1f) < 0.5)
                    {
                        Vector3 scaleV = kumo[i].localScale;

                        float itt = Random.Range(iT * 0.03f, iT * 0.08f);
                        scaleV.x = Random.Range(1.3f, 1.55f) - itt * 0.75f;
                        scaleV.y = scaleV.x - Random.Range(0, 0.3f);
                        kumo[i].localScale = scaleV;
                    }
                }
                // Sway is recomputed only in this 0.1 s tick, even though kumoXtime advances every
                // frame.
                pos.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];
                kumoPosV3[i] = pos;
            }
        }

        for (int i = 0; i < kumo.Length; i++)
        {
            int iT = i;
            if (iT > 12)
            {
                iT = 12;
            }

            Vector3 pos = kumoPosV3[i];

            //  上へずりあがる
            float keisu = 1.5f - pos.y / 5000f;
            // keisu is 1.5 at y 0 and falls to its floor of 1 at y 2500 and above, so lower clouds
            // follow more strongly.
            if(keisu < 1)
            {
                keisu = 1;
            }

            // The object moved by -gapY since the last frame, and subtracting gapY times a factor
            // moves each cloud the same way by a fraction.
            float gapY = tempY - halfY;
            // hoseiA = 0.03i + 0.0025i², capped at 0.3: index 4 gives 0.16, and from index 7 the
            // cap applies; e.g. a rise of 10 at index 4 and y 0 moves the cloud 10 × 0.36 × 1.5 =
            // 5.4.
            float hoseiA = iT * 0.03f + iT * iT * 0.0025f;
            if(hoseiA > 0.3f)
            {
                hoseiA = 0.3f;
            }
            pos.y = pos.y - gapY * (0.2f + hoseiA) * keisu;

            kumoXtime[i] += _dt * 0.3f;

            kumo[i].position = kumoPosV3[i] = pos;
        }

        tempY = halfY;
    }

    /// <summary>
    /// Picks a random sprite index that differs from the last two picks by retrying recursively,
    /// which relies on kumoSP having at least three sprites; after a retry, the outer call sets
    /// both remembered indices to the result.
    /// </summary>
    private int getKumoSPNum()
    {
        int num = Random.Range(0, kumoSP.Length);
        if(parentKumoNum == num)
        {
            num = getKumoSPNum();
        }
        else if(parentKumoNum2 == num)
        {
            num = getKumoSPNum();
        }
        parentKumoNum2 = parentKumoNum;
        parentKumoNum = num;

        return num;
    }
}
