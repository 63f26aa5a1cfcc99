/*
 * Shows a damage number as up to 12 digit sprites that pop in, rise and then vanish. SetCount
 * places the digits, sets their sprites and color, and enables the component. Update then runs in
 * steps of just over 0.05s of real time: it applies a short scale pop, moves the whole number up,
 * and eases lagging digits up to the root height. When the cubic timer runs out, it hides the
 * digits and returns to the pool.
 */
using UnityEngine;

public class DamegeText : PoolObjMana<DamegeText>
{
    public SpriteRenderer PNum1_19;
    public float baisoku=1f;
    SpriteRenderer[] num19;
    float updTime, time;
    int uptTimes;
    float tx, tl;
    int len;

    protected override void Init()
    {
        // Fixed pool of 12 digit sprites, created once. Rising sortingOrder lets later digits draw
        // over earlier ones.
        num19 = new SpriteRenderer[12];
        for (int i=0;i<12;i++) {
            var num = GameObject.Instantiate(PNum1_19, transform);
            num.sortingOrder = 20+i;
            num19[i] = num;
        }
    }

    void Update()
    {
        updTime += Time.deltaTime;
        if (updTime>0.05) {
            // The animation speed multiplier scales elapsed time. The number ends once time³ ≥
            // 1/9.5, at about t≈0.472 when baisoku is 1.
            time += updTime*baisoku;
            float x = 1f - 9.5f * time*time * time;
            if (x<=0) {
                // Digits are enabled from index 0 upward, so the first disabled one marks the end
                // of the used range.
                foreach (var numSR in num19) {
                    if (!numSR.enabled) { break; }
                    numSR.enabled = false;
                }
                enabled = false;
                ReturnPool();
                return;
            }

            
            Vector3 pos = transform.position;
            // Pop sequence over the first three steps: scale 1.25 with x jitter, then 1.1 with
            // jitter, then back to 1.
            if (uptTimes <= 2) {
                if (uptTimes == 1) {
                    pos.x = tx + Random.Range(-2f, 2f);
                    Vector3 ls = transform.localScale;
                    ls.x = ls.y = 1.1f;
                    transform.localScale = ls;
                } else if (uptTimes == 2) {
                    transform.localScale =Vector3.one;
                } else {
                    pos.x = tx + Random.Range(-2f, 2f);
                    Vector3 ls = transform.localScale;
                    ls.x = ls.y = 1.25f;
                    transform.localScale = ls;
                }
                ++uptTimes;
            }
            // Rises 10.5 units per second of stepped time.
            pos.y += 10.5f * updTime;
            transform.position = pos;
            // Digits below the root rise at (len−i)×5 units per second, so earlier digits catch up
            // faster. They are clamped so they never sit above the root.
            for (int i=0;i<len-1;i++) {
                if (num19[i]!=null) {
                    Vector3 pos2 = num19[i].transform.position;
                    pos2.y -= transform.position.y;
                    if (pos2.y<0) {
                        pos2.y = pos2.y + (len - i) * updTime * 5f;
                    }else if (pos2.y>0) {
                        pos2.y = 0f;
                    }

                    pos2.y += transform.position.y;
                    num19[i].transform.position = pos2;
                }
            }
            updTime = 0f;
        }
    }

    public void SetCount(int[] intA,Sprite[] num,Color c,Vector2 pos,float[] zureX,float scale,int fontNum = 0,float baisoku=1f)
    {
        transform.localScale = GALBETIATemp.v3_111;
        Vector3 pos2 = transform.position;
        pos2.x = pos.x;
        pos2.y = pos.y;
        this.baisoku = baisoku;
        updTime = 0;
        len = intA.Length;
        // The number is shifted left by 5 units per digit, and tx stores that x as the base for
        // the jitter.
        pos2.x -= 5*len;
        transform.position = pos2;
        tx = pos2.x;
        // For len 3, add is 2.6. The first digit starts 7.8 lower and each digit climbs 2.6, so
        // the last digit sits at the given y.
        float add = 3.5f-len*0.3f;
        if (len>2) {
            pos2.y -=(len-0)*add;
        }
        // Digits are laid out right to left from x+7×len. Each step subtracts the width entry of
        // the previous digit's value, and the first digit uses entry 0.
        pos2.x += 12* len;
        int oldNumber =0;
        for (int i=0;i<len;i++) {
            SpriteRenderer number = num19[i];


            int atai = intA[i];
            // Values are clamped to 0..39 to stay inside the sprite table.
            if (atai>39) {atai = 39; }

            pos2.x -= zureX[oldNumber];

            number.transform.setLocalScale(scale);
            if (len>2) {
                pos2.y += add;
            }
            number.enabled = true;
            number.transform.position = pos2;
            if (atai<0) { atai = 0; }
            number.sprite = num[atai];
            number.color = c;

            oldNumber = atai;
        }

        //縮小拡大

        Vector3 vs = transform.localScale;
        tl = vs.x;
        // The number starts at 1.4× scale, and Update's pop steps bring it back down.
        vs.x = vs.y =tl*1.4f;
        transform.localScale = vs;
        updTime = 0f;
        time = 0f;
        uptTimes = 0;
        enabled = true;
    }
}
