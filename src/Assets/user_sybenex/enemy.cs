/*
 * Runs one enemy's life. setData picks the floor, facing, sprite, attack range, gauge layout and
 * stats. Update is throttled and plays the rising entry and the shrinking death, and it turns the
 * renderer off while off screen; FixedUpdate bounces the sprite child. DamageOn lowers hp, redraws
 * the gauge and adds bounce, and at zero hp it shows coin and item effects and notifies the floor
 * manager. kaihukuTimeFunc runs on a caller's delta, regenerates hp and blinks the tint. The
 * object destroys itself when the shrink ends, and it reports to the floor manager unless
 * deadAnimeStartFromDead began it.
 */
using System;
using UnityEngine;

public class Enemy: MonoBehaviour
{
    public bool startAnime;//statアニメ
    public bool dead;//たおされてdead
    public bool spriteROn = true;//SpriterRendererのenabledがtrue
    private Transform TF;
    public Transform spTF;
    public Transform gaugeBack;
    public Transform gauge;
    /// <summary>
    /// Shared by all enemies, and filled from MainGame.inst only when the first enemy wakes.
    /// </summary>
    private static MainGame mainC;
    private EnemyFloorManager enemyFloorMana;
    private Effect effectC;
    public SpriteRenderer spriteRenderer;
    private Camera gameCamera;
    /// <summary>
    /// A viewport y at or below this, or at or above positiveMargin, counts as off screen; x is
    /// never checked.
    /// </summary>
    private float negativeMargin = -0.1f;
    //画面下
    private float positiveMargin = 1.1f;
    //画面上
    private bool takarabako = false;
    private int getItemTimes = 0;
    private int getGoldItemTimes = 0;
    //以下スクリプトからも変更あり(静的な値を使うため)
    public int currentFloorNum = 0;//themaSkillman等から使用
    public int enemyNum = 0;//themaSkillman等から使用
    public bool floorBoss = false;
    public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0);
    public readonly BigDoubleGALBETIA hpm = new BigDoubleGALBETIA(0);
    public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0);
    private float currentFloorY = 0;
    public BoxCollider2D boxCollider2d;

    private float h = 0;
    /// <summary>
    /// Only y is used, as the upward bounce speed of spTF: DamageOn adds to it and FixedUpdate
    /// decays it.
    /// </summary>
    Vector3 VecD = new Vector3();
    float tempAttackX;
    float tempAttackW05;
    /// <summary>
    /// Open interval tempAttackX ± tempAttackW05, both set in setData; before that both are 0, so
    /// every x returns false.
    /// </summary>
    public bool GetAttackArea(float localX){
        if (tempAttackX - tempAttackW05 < localX && localX < tempAttackX + tempAttackW05){
            return true;
        }else{
            return false;
        }
    }

    void Awake(){
        if(mainC == null){
            mainC = MainGame.inst;
        }        
        enemyFloorMana = mainC.enemyFloorMana;
        effectC = mainC.effectC;
        gameCamera = mainC.gameCamera;
        TF = transform;
        startAnime = true;
    }
    //まだ出現してないただの子(出現したときにsetDataで動作更新あり)
    public void setData(
            int currentFloorNum,int enemyNum,bool floorBoss,
            double thp,//初期値は存在価HPちょっと高い、ステージ遷移では中ボスは高いHP
            double tatk,
            float baisokuOAnime,bool takarabako,
            int getItemTimes,int getGoldItemTimes)
    {
        this.currentFloorNum = currentFloorNum;
        this.enemyNum = enemyNum;
        this.floorBoss = floorBoss;
        currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum );
        this.takarabako = takarabako;
        this.getItemTimes = getItemTimes;
        this.getGoldItemTimes = getGoldItemTimes;
        int muki = 1;

        // Odd floors face -1 and negate the current spTF scale rather than set a fixed one.
        if (currentFloorNum % 2 == 1){
            Vector3 spScale = spTF.localScale;
            spScale.x = spScale.x * -1;
            spTF.localScale = spScale;
            muki = -1;
        }
        if (!takarabako){
            spriteRenderer.sprite = mainC.enemyGraMane.getSprite(currentFloorNum, enemyNum);
        }else{
            spriteRenderer.sprite = mainC.enemyGraMane.getTakarabakoSprite();
        }

        float w = spriteRenderer.bounds.size.x;
        h = spriteRenderer.bounds.size.y;

        // Half-width of the attack area: width × 0.77, clamped to 58–74, then halved; a 100-wide
        // sprite gives 77, clamped to 74, half-width 37.
        tempAttackW05 = w;
        tempAttackW05 = tempAttackW05 * 0.77f;
        if (tempAttackW05 > 74){
            tempAttackW05 = 74;
        }else if (tempAttackW05 < 58){
            tempAttackW05 = 58;
        }
        tempAttackW05 = tempAttackW05 * 0.5f;

        tempAttackX = TF.localPosition.x;
        // The attack centre moves against the facing by w minus the half-width, at most 5; w 100
        // gives 63, capped to 5, so muki 1 shifts it 5 left.
        float offset = w - tempAttackW05;
        if (offset > 5){
            offset = 5;
        }
        if (offset > 0){
            tempAttackX = tempAttackX - muki * offset;
        }

        Vector3 gbScale = gaugeBack.localScale;
        // Bar scale is w × 0.1, softened above 6 and above 8 and capped at 10; w 100 gives 10,
        // then 8, which is not above 8, so 8.
        gbScale.x = w * 0.125f * 0.8f;
        if (gbScale.x > 6){
            gbScale.x = gbScale.x * 0.5f + 3;
            if(gbScale.x > 8){
                gbScale.x = gbScale.x * 0.5f + 4;
                if (gbScale.x > 10){
                    gbScale.x = 10;
                }
            }

        }
        gaugeBack.localScale = gbScale;
        Vector3 gbPos = gaugeBack.localPosition;
        gbPos.x = gbScale.x * (-5) * 0.8f;

        float temph = h;
        if (temph > 100){
            temph = 100;
        }
        // Capped height plus 65, halved, plus 10 to 20 at random; h 100 gives 82.5 plus the
        // jitter.
        gbPos.y = (temph+65) * 0.5f + UnityEngine.Random.Range(10f, 20f);
        gaugeBack.localPosition = gbPos;

        hp.set(thp);
        hpm.set(hp);
        atk.set(tatk);

        statAnimeBaisoku = baisokuOAnime;

    }
    bool skillOugonka;
    float skillOugonkaTime;
    int skillOugonkaMode;
    /// <summary>
    /// Lowers blue to 0.65; kaihukuTimeFunc then blinks it between 0.9 and 0.65 every 0.2 s while
    /// visible, and skillOugonkaOff restores 1.
    /// </summary>
    public void skillOugonkaOn(){
        skillOugonka = true;
        skillOugonkaTime = skillOugonkaMode = 0;
        Color cc = spriteRenderer.color;
        cc.b = 0.65f;
        spriteRenderer.color = cc;
    }
    public void skillOugonkaOff(){
        skillOugonka = false;
        Color cc = spriteRenderer.color;
        cc.b = 1f;
        spriteRenderer.color = cc;
    }
    /// <summary>
    /// A y scale of 0 lets the start animation grow it back to 1.
    /// </summary>
    void Start(){
        Vector3 tempc = this.transform.localScale;
        tempc.y = 0;
        this.transform.localScale = tempc;

    }
    /// <summary>
    /// Returns true only for the hit that takes hp to 0 or below; damage text shows only while
    /// visible, and the gauge ratio is clamped at 0.
    /// </summary>
    public bool DamageOn(BigDoubleGALBETIA damage,int muki,bool myDead){
        if(spriteROn){
            Vector3 pos = this.transform.position;
            float tempHH=h;
            if (tempHH > 100){
                tempHH = 100;
            }
            pos.y += (tempHH + 60) * 0.5f - UnityEngine.Random.Range(5f,10f);
            pos.x += UnityEngine.Random.Range(-10f,10f);
            effectC.OnDamegeText(damage,pos,0);
        }

        hp.mainasu(damage);
        Vector3 gaugeV = gauge.localScale;
        gaugeV.x = (float)BigDoubleGALBETIA.GetWariai(hp,hpm);
        if (gaugeV.x < 0){
            gaugeV.x =0;
        }
        gauge.localScale = gaugeV;

        // Each hit adds 140 to the bounce speed, and any excess above 140 is damped to a tenth: a
        // hit at 100 gives 240, then 150.
        VecD.y += 140;
        if (VecD.y > 140){
            VecD.y = VecD.y * 0.1f + 126;
        }


        // Death sets a fixed bounce of 200. Effects show only while visible, and myDead true skips
        // the notification. The cleared flag makes deleteObj call deleteEnemy.
        if (hp <= 0){
            jmpTime = 0;
            VecD.y = 200;
            if(spriteROn){
                effectC.OnGetCoin(this.transform.position,enemyFloorMana.getCoin(currentFloorNum,enemyNum,takarabako,true,true),takarabako);
                if(getItemTimes != 0){
                    effectC.OnGetItem(this.transform.position,getItemTimes);
                }
                if(getGoldItemTimes != 0){
                    effectC.OnGetGoldItem(this.transform.position,getItemTimes+1);
                }
            }
            if(!myDead){
                enemyFloorMana.deadEnemyAndNotDeadMy(currentFloorNum,enemyNum);
            }
            dead = true;
            deadAnimeStartFromDeadOn = false;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Starts the same death animation without effects; the flag makes deleteObj skip deleteEnemy.
    /// </summary>
    public void deadAnimeStartFromDead(){
        jmpTime = 0;
        VecD.y = 200;
        dead = true;
        deadAnimeStartFromDeadOn = true;
    }
    private bool deadAnimeStartFromDeadOn;

    private void deleteObj(){
        if(!deadAnimeStartFromDeadOn){
            enemyFloorMana.deleteEnemy(currentFloorNum,enemyNum,spriteROn,takarabako);

        }
        GameObject.Destroy(this.gameObject);
    }
    private float kaihukuTime;
    bool isOutOfScreen(){
        Vector3 screenPoint = gameCamera.WorldToViewportPoint(TF.position);
        if (screenPoint.y <= negativeMargin || screenPoint.y >= positiveMargin)
        {
            return true;
        }else{
            return false;
        }
    }
    /// <summary>
    /// True only after the start animation, while alive, with VecD.y + jmpTime exactly 0, so no
    /// bounce or fall is in progress.
    /// </summary>
    bool enableOk(){
        if (!startAnime && !dead){
            if(VecD.y + jmpTime == 0){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Disables the component when idle, then still syncs visibility, which Update cannot do while
    /// disabled.
    /// </summary>
    public void setEnebleFlase(){
        if (enableOk()){
            this.enabled = false;
        }
        bool ok = isOutOfScreen();
        // Writes only when the renderer's state disagrees with the screen test; spriteROn mirrors
        // the renderer.
        if (spriteRenderer.enabled && ok || !spriteRenderer.enabled && !ok){
            spriteRenderer.enabled = spriteROn = ! ok;
        }
    }
    public void setEnebleTrue(){
        this.enabled = true;
    }

    /// <summary>
    /// Once hp has differed from hpm for more than 3 s, it heals hpm × 0.1 × elapsed/3 and caps at
    /// hpm, so 3.3 s heals 0.11 of max. A full hp resets the timer.
    /// </summary>
    public void kaihukuTimeFunc(float deltaTime){
        if (startAnime || dead){
            return;
        }

        kaihukuTime += deltaTime;
        if (hp != hpm){
            if(kaihukuTime > 3){
                kaihukuTime = kaihukuTime / 3;
                hp.plu(hpm * (0.1d * kaihukuTime));
                if (hp > hpm){
                    hp.set(hpm);
                }
                Vector3 gs = gauge.localScale;
                gs.x = (float)BigDoubleGALBETIA.GetWariai(hp, hpm);
                gauge.localScale = gs;
                kaihukuTime = 0;
            }
        }else{
            kaihukuTime = 0;
        }
        if (spriteROn){
            if (skillOugonka){
                skillOugonkaTime += deltaTime;
                if (skillOugonkaTime > 0.2f){
                    skillOugonkaTime = 0;
                    if(skillOugonkaMode == 0){
                        Color cc = spriteRenderer.color;
                        cc.b = 0.9f;
                        spriteRenderer.color = cc;
                        skillOugonkaMode = 1;
                    }else{
                        Color cc = spriteRenderer.color;
                        cc.b = 0.65f;
                        spriteRenderer.color = cc;
                        skillOugonkaMode = 0;
                    }
                }
            }
        }
    }
    private float statAnimeTime;
    private float jmpTime;
    float statAnimeBaisoku = 1;
    private float updateTime;
    private void Update ()
    {
        if (mainC.pouse){
            return;
        }
        updateTime += Time.deltaTime;
        // Steps run every 0.03 s while visible and every 0.122 s while hidden, each using all the
        // accumulated time.
        float updateTimeOK = 0.122f;
        if(spriteROn){
            updateTimeOK = 0.03f;
        }
        if(updateTime > updateTimeOK){
            // Rises 15 units and grows y scale 1.6 per second, both times statAnimeBaisoku, and
            // snaps to the floor Y when scale reaches 1 or scaled time passes 0.67 s; at baisoku 1
            // the scale gets there after 0.625 s.
            if (startAnime){
                statAnimeTime += updateTime * statAnimeBaisoku;

                Vector3 localPosition = TF.position;
                localPosition.y += 15 * updateTime * statAnimeBaisoku;
                if (localPosition.y > currentFloorY){
                    localPosition.y = currentFloorY;
                }
                Vector3 localScale = TF.localScale;
                localScale.y += 1.6f * updateTime * statAnimeBaisoku;
                if (localScale.y >= 1) {
                    startAnime = false;
                    localPosition.y = currentFloorY;
                    localScale.y = 1;
                }else{
                    if (statAnimeTime > 0.67f){
                        startAnime = false;
                        localPosition.y = currentFloorY;
                        localScale.y = 1;
                    }
                }
                TF.localScale = localScale;
                TF.position = localPosition;
            }else if (dead){

                // Shrinks y by 2.5 per second, copies it to x with x's sign, sets r, g and b to
                // the new x, and destroys the object below 0.01, about 0.4 s from full size.
                Vector3 localScale = TF.localScale;
                localScale.y -= 2.5f * updateTime;
                if(localScale.x < 0){
                    localScale.x = localScale.y * -1;
                }else {
                    localScale.x = localScale.y;
                }
                Color cc = spriteRenderer.color;
                cc.r = cc.g = cc.b = localScale.x;
                spriteRenderer.color = cc;

                TF.localScale = localScale;
                if (localScale.y < 0.01){
                    deleteObj();
                }
            }

            bool ok = isOutOfScreen();
            if (spriteRenderer.enabled && ok || !spriteRenderer.enabled && !ok){
                spriteRenderer.enabled = spriteROn = ! ok;
            }

            updateTime = 0;
        }
    }
    private void FixedUpdate(){
        if (startAnime || mainC.pouse) {
            return;
        }

        Vector3 localPosition = spTF.localPosition;

        // Falling: jmpTime grows 0.1 per step, and each step drops 1.15 × 9.81 × jmpTime; landing
        // clamps to 0 and clears both bounce speed and jmpTime.
        if (0 < localPosition.y){
            jmpTime += 0.1f;
            localPosition.y -= 1.15f * jmpTime * 9.81f;
            if (0 > localPosition.y){
                localPosition.y = 0;
                VecD.y= jmpTime = 0;
            }
            spTF.localPosition = localPosition;
        }
        if (dead || VecD.y == 0) {
            return;
        }

        // Rising adds VecD.y × 0.043 per step, so 140 lifts 6.02 on the first step.
        localPosition.y += VecD.y * 0.043f;
        spTF.localPosition = localPosition;

        // Speed decays by 3.5% and then 0.01 per step toward 0 from either sign, stopping at
        // exactly 0.
        if (VecD.y > 0){
            VecD.y = VecD.y * 0.965f;
            VecD.y=VecD.y - 0.01f;
            if (VecD.y <= 0){
                VecD.y = 0;
            }
        }else if (VecD.y < 0){
            VecD.y = VecD.y * 0.965f;
            VecD.y=VecD.y + 0.01f;
            if (VecD.y >= 0){
                VecD.y = 0;
            }
        }

    }

}
