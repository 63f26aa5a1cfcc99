/*
 * Drives one pooled unit that walks across a floor, fights the enemies it reaches, climbs at the
 * wall edge to the next floor, gets knocked back, and dies. setData fills every field from a
 * parameter set and activates the object. Update runs a throttled step whose interval depends on
 * speed and on whether the sprite is on screen. FixedUpdate applies gravity, vertical velocity and
 * jump arcs. The static maxEnemyDeadFloor_okFloor is a floor cap shared by every instance: it
 * rises as floor bosses die, and a unit found above it is removed through tukinukeOn and
 * deleteObj.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class My : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances; the first Awake fills it from MainGame.inst.
    /// </summary>
    static MainGame mainC = null;
    EnemyFloorManager enemyFloorMana;
    public bool on = false;
    /// <summary>
    /// Viewport-y bounds used by isOutOfScreen; a margin of 0.1 beyond each screen edge is allowed
    /// before the sprite is hidden.
    /// </summary>
    float negativeMargin = -0.1f;
    float positiveMargin = 1.1f;
    Sprite[] heroGra = null;
    Camera gameCamera = null;
    public int myID;
    /// <summary>
    /// Always ±1. setData sets it from floor parity and each climb flips it. It multiplies
    /// horizontal motion and knockback, and its negation mirrors scale.x.
    /// </summary>
    public int muki = 1;
    /// <summary>
    /// Derived from tempSpeed by setSpeed; it is the world units per second used for walking and
    /// climbing.
    /// </summary>
    public float speed;
    float tempSpeed;

    /// <summary>
    /// A chance compared with Random.value in Attack; it is set only for the mazin variant.
    /// </summary>
    float allAttackKakuritu;//モチモチ
    /// <summary>
    /// The number of incoming hits that cost a charge instead of hp; each absorbed hit decrements
    /// it.
    /// </summary>
    int mutekidame;//モチモチ
    /// <summary>
    /// A chance checked only after a floor boss is killed; when it succeeds, onEnemyWapu moves the
    /// unit straight to the next floor.
    /// </summary>
    float wapuKakuritu;//モチモチ
    /// <summary>
    /// The reference is readonly, but the value is changed in place through set, kakeru, plu and
    /// mainasu.
    /// </summary>
    public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0d);
    public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0d);
    public bool dead;

    /// <summary>
    /// Grows only after a dead unit rests on its floor; it drives sinking, fading and squashing,
    /// and removal happens at 0.7 seconds.
    /// </summary>
    float deadTime = 0f;
    /// <summary>
    /// True while climbing at the wall toward nextFloorY. Walking, enemy checks and FixedUpdate
    /// physics are skipped then.
    /// </summary>
    public bool kaidan = false;
    Effect effectC;
    MyManager myManaC;
    Transform myObjLayerTF;

    public int currentFloorNum;
    /// <summary>
    /// Both heights are refreshed on spawn and on every floor change; climbing ends once y passes
    /// nextFloorY.
    /// </summary>
    float currentFloorY;//足場の高さ
    float nextFloorY;
    /// <summary>
    /// Accumulates step time. Every 5 seconds the position is compared with parentPos, and a unit
    /// that has not moved is removed.
    /// </summary>
    float parentTiem;
    Vector3 parentPos;//ずっと移動しないならバグなので消す

    public Rigidbody2D rigibody2D = null;
    public BoxCollider2D circleCollider2D;
    /// <summary>
    /// Set by setSpeed when the floor is below enemyFloorMana.activeFloorMin. On such floors
    /// movement is faster and the unit keeps walking while airborne.
    /// </summary>
    bool notActiveFloor = false;

    //Animation
    int animeMode = 0;
    float animeTime = 0f;

    /// <summary>
    /// A vertical velocity added in FixedUpdate that decays toward zero; climbing onto an inactive
    /// floor gives it a random upward kick.
    /// </summary>
    float vecDY;
    Enemy[] currentFloorEnemyA;

    //skill spirit
    bool jumpON = false;
    /// <summary>
    /// State for the timed arc: the horizontal distance, the peak height, the start position, the
    /// start time on UpdateMana.TimeSUM, and the duration.
    /// </summary>
    float jumpW;
    float jumpBestH;
    Vector2 jumpTempV2;
    float jumpingTime;
    float jumpTimeM;

    [Header("SkillDoping")]
    bool skillDoping = false;
    /// <summary>
    /// Blink timer and phase for the doping tint; they switch the red channel every 0.3 seconds.
    /// </summary>
    float skillDopingTime = 0f;
    int skillDopingMode = 0;
    //そのたモチモチ
    float item6KaitanSpeed = 1f;
    float skillDopingSpeedBairitu = 1f;

    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Grows by 0.076 per fixed step while above the floor, so the fall speeds up; it resets on
    /// landing.
    /// </summary>
    float airTime;
    float deadColorUpdTime;
    /// <summary>
    /// Real time collected since the last throttled step; Update acts only when it passes the
    /// threshold, then zeroes it.
    /// </summary>
    float updateTime;
    /// <summary>
    /// Mirrors spriteRenderer.enabled. When false, sprite swaps, damage text and effects are
    /// skipped.
    /// </summary>
    bool spriteROn = true;
    /// <summary>
    /// The shared floor cap. A unit above it, or on it when it reaches the wall, is removed by
    /// tukinukeOn. It starts at -99, gameReset sets it to -1, and boss kills and spawns raise it.
    /// </summary>
    static int maxEnemyDeadFloor_okFloor = -99;
    /// <summary>
    /// A public static threshold: reaching it triggers the top-floor logo in tukinukeOn, and any
    /// floor above it also fails the cap checks.
    /// </summary>
    public static int zissouFloor_okFloor = 2200;//5day
    public static void gameReset()
    {
        //最高何フロア到達したか、知るためのステティック
        maxEnemyDeadFloor_okFloor = -1;
    }

    /// <summary>
    /// Decides whether the unit is over the cap. If any non-null floor boss sits on this floor
    /// while this unit's own dead flag is set, or the floor's boss-dead flag is set, it raises the
    /// cap to the next floor and returns false. Otherwise it marks the unit dead, may show the
    /// top-floor logo, deactivates the object and returns true, so callers must stop using it.
    /// </summary>
    bool tukinukeOn()
    {
        foreach (var enemy in enemyFloorMana.enemyObjC[currentFloorNum])
        {
            if (enemy != null && enemy.floorBoss && dead)
            {
                maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
                return false;
            }
        }
        if (enemyFloorMana.enemyFloorBossDeadOn[currentFloorNum])
        {
            maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
            return false;
        }
        dead = true;
        if (currentFloorNum >= zissouFloor_okFloor)
        {
            mainC.topFloorLogo.OnMyTopFloor();
        }
        deleteObj();
        return true;
    }

    /// <summary>
    /// Caches the managers from MainGame; they must exist before any instance wakes.
    /// </summary>
    void Awake()
    {
        if (mainC == null)
        {
            mainC = MainGame.inst;
        }
        enemyFloorMana = mainC.enemyFloorMana;
        effectC = mainC.effectC;
        myManaC = mainC.myMana;
        gameCamera = mainC.gameCamera;
        myObjLayerTF = myManaC.myObjLayer.transform;
    }

    /// <summary>
    /// Re-arms a pooled instance. Sprite choice and id go by precedence: dowahu gives id -9, then
    /// mazin gives -3, then id -1 keeps the base hero sprites and becomes -2 if basaka is set. The
    /// stat block uses its own order (dowahu, basaka, mazin, plain), so both chains must be kept in
    /// mind when adding a variant.
    /// </summary>
    public void setData(Vector3 pos, int currentFloorNum, dataMyPrame param, bool dowahu = false, bool basaka = false,bool mazin=false)
    {
        gameObject.SetActive(true);
        on = true;
        transform.position = pos;
        this.currentFloorNum = currentFloorNum;

        // Raises the shared cap to the spawn floor when the cap is lower, so a freshly placed unit
        // is not removed by the cap checks at once.
        if (maxEnemyDeadFloor_okFloor < currentFloorNum || zissouFloor_okFloor < currentFloorNum)
        {
            //高速道中に倒し損ねた場合に判定する
            maxEnemyDeadFloor_okFloor = currentFloorNum;
        }

        currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(currentFloorNum);
        nextFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum + 1);

        int id = param.id;

        if (dowahu)
        {
            heroGra = mainC.heroGraMane.hero2;
            id = -9;
        }
        else if (mazin)
        {
            heroGra = mainC.heroGraMane.hero3;
            id = -3;
        }
        else if (id == -1)
        {
            heroGra = mainC.heroGraMane.hero;
            if (basaka)
            {
                id = -2;
            }
        }
        else
        {
            heroGra = mainC.heroGraMane.getSoldier(id);
        }
        spriteRenderer.sprite = heroGra[0];
        // Even floors start with muki -1 and odd floors with 1, matching the direction flip made
        // at each climb.
        if (currentFloorNum % 2 == 0)
        {
            muki = -1;
        }
        else
        {
            muki = 1;
        }
        currentFloorEnemyA = enemyFloorMana.GetEnemyA(currentFloorNum);
        myID = id;
        wapuKakuritu = myManaC.item42Wapu;

        Vector3 scale = transform.localScale;
        // The base speed before variant changes; for example, param.speed 100 gives 139.
        tempSpeed = param.speed * 1.34f + 5f;
        if (dowahu)
        {
            hp.set(param.hp);
            atk.set(param.atk);
            tempSpeed *= 0.9f;
            tempSpeed += 150f;
            scale.x = -muki;
            scale.y = 1f;

            spriteRenderer.color = GALBETIAColor.c1111;
        }
        else if (basaka)
        {
            hp.set(param.hp);
            // The basaka variant multiplies hp by 3 and atk by 5, each times the manager's item7
            // factor.
            hp.kakeru(3 * myManaC.item7BaersakaNouryoku);
            atk.set(param.atk);
            atk.kakeru(5 * myManaC.item7BaersakaNouryoku);
            tempSpeed *= 1.35f;
            tempSpeed += 5f;
            scale.x = (1.45f) * -muki;
            scale.y = 1.45f;
            spriteRenderer.color = GALBETIAColor.c1045045;
        }
        else if (mazin)
        {
            hp.set(param.hp);
            hp.kakeru(18 * myManaC.item7BaersakaNouryoku);
            // The mazin variant multiplies hp by 18 times the item7 factor, then adds param.hp
            // scaled by 14 through getKakeru; atk follows the same pattern with 10 and 5.
            hp.plu(param.hp.getKakeru(14));
            atk.set(param.atk);
            atk.kakeru(10 * myManaC.item7BaersakaNouryoku);
            atk.plu(param.atk.getKakeru(5));
            mutekidame = myManaC.item41MazinMukouDame;
            allAttackKakuritu = myManaC.item52allAttackMazin;
            wapuKakuritu += myManaC.item43WapuMazin;

            // The mazin speed is clamped to 190, then reduced: (190 − 25) × 0.7 − 5 = 110.5 at
            // most, with a floor of 70 before the item45 bonus. For example, 72 becomes 27.9,
            // which is raised to 70.
            if (tempSpeed > 190)
            {
                tempSpeed = 190f;
            }
            tempSpeed -= 25;
            tempSpeed *= 0.7f;
            tempSpeed -= 5;
            if (tempSpeed < 70f)
            {
                tempSpeed = 70f;
            }
            tempSpeed += myManaC.item45MazinSpeed;

            scale.x = (1.9f + 0.2f) * -muki;
            scale.y = 1.9f + 0.2f;
            spriteRenderer.color = GALBETIAColor.c1111;
        }
        else
        {
            hp.set(param.hp);
            atk.set(param.atk);
            scale.x = -muki;
            scale.y = 1f;
            spriteRenderer.color = GALBETIAColor.c1111;
        }

        // A negative x scale times muki mirrors the sprite to face the walking direction; the size
        // variants scale both axes.
        transform.localScale = scale;

        // Must run after tempSpeed is final and currentFloorNum is set, because it reads both.
        setSpeed();



        // Clears all motion, death and climb state left over from the previous use of this pooled
        // object.
        vecDY = 0f;
        airTime = 0f;
        jumpON = false;
        deadColorUpdTime = 0f;

        updateTime = 0f;
        dead = false;
        kaidan = false;
        deadTime = 0f;

        spriteROn = (spriteRenderer.enabled = true);

        skillDopingSpeedBairitu = 1f;
        skillDoping = false;

        animeTime = 0f;
        animeMode = 0;
    }

    /// <summary>
    /// Floors below activeFloorMin move at 2.8 times speed with no cap, and mazin gets a further
    /// 250 there. Active floors are capped at 540. For example, tempSpeed 139 with multiplier 1
    /// gives 389.2 on an inactive floor and 139 on an active one.
    /// </summary>
    void setSpeed()
    {
        if (currentFloorNum < enemyFloorMana.activeFloorMin)
        {
            notActiveFloor = true;
            speed = tempSpeed * 2.80f * skillDopingSpeedBairitu;
            if (myID == -3)
            {
                speed += 250f;
            }
        }
        else
        {
            speed = tempSpeed * skillDopingSpeedBairitu;
            if (speed > 540f)
            {
                speed = 540f;
            }
            notActiveFloor = false;
        }
    }
    //キャラ左右移動状態
    void animeLeft()
    {
        animeMode = 0;
    }
    //崖登ったしりもち状態
    void animeUp()
    {
        animeMode = 1;
    }
    //ダメージ跳ね返り状態
    void animeBack()
    {
        animeMode = 2;
    }
    void animeDead()
    {
        animeMode = 3;
    }
    int temp = -1;
    /// <summary>
    /// Frames 0–2 are walking, 3–5 climbing, 6–8 knockback and 9 death, so heroGra needs at least
    /// ten sprites. animeTime advances 3.5 per second of step time. temp keeps the last frame index
    /// so the sprite is reassigned only when it changes.
    /// </summary>
    void animeUpd(float delate)
    {
        int imgNum = 0;
        if (animeMode == 0)
        {
            imgNum = (int)animeTime % 3;
        }
        else if (animeMode == 1)
        {
            imgNum = 3 + (int)animeTime % 3;
        }
        else if (animeMode == 2)
        {
            imgNum = 6 + (int)animeTime % 3;
        }
        else
        {
            imgNum = 9;
        }

        if (spriteROn && temp != imgNum)
        {
            spriteRenderer.sprite = heroGra[imgNum];
            temp = imgNum;
        }

        animeTime += delate * 3.5f;
    }

    /// <summary>
    /// Called at the wall edge. The cap test here uses &gt;=, so reaching the edge of the capped
    /// floor itself removes the unit unless a boss check in tukinukeOn passes. Otherwise it starts
    /// the climb and notifies the floor manager.
    /// </summary>
    void kaidanOn()
    {
        //引っ張って戻すダメージ判定
        if (currentFloorNum >= maxEnemyDeadFloor_okFloor || currentFloorNum >= zissouFloor_okFloor)
        {
            if (tukinukeOn())
            {
                return;
            }
        }

        kaidan = true;
        animeUp();

        enemyFloorMana.myKaidanOn(currentFloorNum);
        item6KaitanSpeed = myManaC.item6KaitanSpeed;
    }

    /// <summary>
    /// Finishes a climb. It advances the floor, refreshes the enemy array and both heights, and
    /// recomputes speed, since the active range may differ. It then flips muki and the sprite.
    /// Inactive floors get a random hop (vecDY 60–100, y +4 to +14); active floors zero the
    /// vertical state and reparent under myObjLayerTF.
    /// </summary>
    void kaidanOff_nextKaidan()
    {
        currentFloorNum++;
        currentFloorEnemyA = enemyFloorMana.GetEnemyA(currentFloorNum);

        currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(currentFloorNum);
        nextFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum + 1);
        setSpeed();

        muki *= -1;

        Vector3 scale = transform.localScale;
        scale.x = scale.x * -1;
        transform.localScale = scale;

        animeLeft();

        kaidan = false;
        if (notActiveFloor)
        {
            vecDY = 60f + Random.value * 40f;
            Vector3 pos = transform.position;
            pos.y += 4f + Random.value * 10f;
            transform.position = pos;
        }
        else
        {
            vecDY = airTime = 0f;
            jumpON = false;
            if (transform.parent != myObjLayerTF)
            {
                transform.parent = myObjLayerTF;
            }
        }
    }

    /// <summary>
    /// Handles a hit from a surviving enemy. Text appears 20 up and 10 behind. With a charge left
    /// in mutekidame the hit costs no hp. A lethal hit gives a short backward arc of about 17–22
    /// units; otherwise the arc is about 61–95 units wide and 27–30 high, with the knockback
    /// frames.
    /// </summary>
    public void MyDamageOn(BigDoubleGALBETIA damage)
    {
        Vector3 pos = transform.position;
        pos.y = pos.y + 20;
        pos.x = pos.x + -muki * 10;
        if (spriteROn)
        {
            effectC.OnDamegeText(damage, pos, 1);
        }

        if (mutekidame <= 0)
        {
            hp.mainasu(damage);
        }
        else
        {
            mutekidame--;
        }

        pos = transform.position;
        if (hp <= 0)
        {
            dead = true;
            // yame ranges from 0.9 to 1.15 and yame2 from 0.97 to 1.045, so the arc lasts about
            // 0.42 to 0.45 seconds.
            float yame = 0.9f + Random.value * 0.25f;
            float yame2 = yame * 0.3f + 0.7f;
            SetJump(-muki * 19f * yame, 20f + Random.value * 3f, 0.43f * yame2);

            animeDead();
        }
        else
        {
            float yame = 0.8f + Random.value * 0.45f;
            float yame2 = yame * 0.3f + 0.7f;
            SetJump(-muki * 76f * yame, 27f + Random.value * 3f, 0.43f * yame2);
            animeBack();

        }
    }
    /// <summary>
    /// Called after this unit killed its target, so the enemy's attack still lands. A survivor of a
    /// floor-boss kill may warp with chance wapuKakuritu; otherwise it makes a small forward hop of
    /// about 22–24 units and 10 high.
    /// </summary>
    public void MyDamageOn_EnemyDead(BigDoubleGALBETIA damage, bool floorBoss)
    {
        Vector3 pos = transform.position;
        pos.y += 40;
        pos.x += -muki * 20;
        if (spriteROn)
        {
            effectC.OnDamegeText(damage, pos, 1);
        }

        if (mutekidame <= 0)
        {
            hp.mainasu(damage);
        }
        else
        {
            mutekidame--;
        }

        pos = transform.position;
        if (hp <= 0)
        {
            dead = true;
            float yame = 0.9f + Random.value * 0.25f;
            float yame2 = yame * 0.3f + 0.7f;
            SetJump(-muki * 19f * yame, 20f + Random.value * 3f, 0.43f * yame2);

            animeDead();
        }
        else if (floorBoss && (Random.value < wapuKakuritu))
        {
            onEnemyWapu();
        }
        else
        {
            float yame = 0.95f + Random.value * 0.1f;
            float yame2 = yame * 0.3f + 0.7f;
            SetJump(muki * 23f * yame, 10, 0.25f * yame2);
        }
    }

    /// <summary>
    /// Reports to the manager before deactivating, so the manager receives the instance while it is
    /// still active.
    /// </summary>
    void deleteObj()
    {
        mainC.myMana.deadMy(myID, this);
        on = false;
        gameObject.SetActive(false);

    }
    /// <summary>
    /// Only viewport y is tested; x is held inside the walls elsewhere.
    /// </summary>
    bool isOutOfScreen()
    {
        var pos = gameCamera.WorldToViewportPoint(transform.position);

        if (pos.y <= negativeMargin || pos.y >= positiveMargin) // 枠外判定
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Records only the arc parameters and its start; JumpUPD computes the position each call from
    /// elapsed time.
    /// </summary>
    public void SetJump(float x, float y, float time)
    {
        jumpON = true;
        jumpTempV2 = transform.position;
        jumpW = x;
        jumpBestH = y;
        jumpTimeM = time;
        jumpingTime = UpdateMana.TimeSUM;
    }

    /// <summary>
    /// For t = elapsed / duration, x uses ease = 1 − 0.6(1−t)² − 0.4(1−t), and y uses u = 0.9t +
    /// 0.1·ease, v = u − u², h = 5v − 4v². At t = 0.5, ease is 0.65 and h is about 1.0, the peak.
    /// At t = 1, h is 0. From t ≥ 1 the arc snaps to its end, clears jumpON and restores walking
    /// frames unless the unit is dead.
    /// </summary>
    void JumpUPD()
    {
        if (jumpON)
        {
            float wanaji = (UpdateMana.TimeSUM - jumpingTime) / jumpTimeM;
            float wanaji2 = wanaji;
            wanaji = 1 - wanaji;
            wanaji = 1 - wanaji * wanaji * 0.6f - wanaji * 0.4f;
            float wanaji3 = wanaji2 * 0.9f + wanaji * 0.1f;
            wanaji3 -= (wanaji3 * wanaji3);
            wanaji3 = wanaji3 * 5 - wanaji3 * wanaji3 * 4;
            if (wanaji2 >= 1)
            {
                wanaji3 = 0f;
                wanaji = 1f;
                if (!dead)
                {
                    animeLeft();
                }
                jumpON = false;
            }

            Vector3 pos = transform.position;
            pos.x = jumpTempV2.x + jumpW * wanaji;

            //壁から出ないように
            if (pos.x < -132)
            {
                pos.x = -132f;
            }
            else if (pos.x > 132)
            {
                pos.x = 132f;
            }

            pos.y = jumpTempV2.y + jumpBestH * wanaji3;
            transform.position = pos;
        }
    }

    /// <summary>
    /// Applies the multiplier at once through setSpeed and resets the blink so it starts from its
    /// first phase.
    /// </summary>
    public void skillDopingOn(float skillDopingSpeedBairitu)
    {
        this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
        skillDoping = true;
        skillDopingTime = skillDopingMode = 0;
        setSpeed();

        spriteRenderer.color = GALBETIAColor.c07111;
    }

    /// <summary>
    /// Resets the multiplier and tint but does not call setSpeed, so speed keeps its value until
    /// the next floor change recomputes it.
    /// </summary>
    public void skillDopingOff()
    {
        skillDopingSpeedBairitu = 1f;
        skillDoping = false;
        spriteRenderer.color = GALBETIAColor.c1111;
    }




    /// <summary>
    /// Warps to the next floor. kaidanOn runs first, then the unit is placed at the next floor's
    /// first enemy position, 25 above nextFloorY and 50 ahead, clamped to ±132.
    /// kaidanOff_nextKaidan must run last because it increments currentFloorNum, which the earlier
    /// lookups use as currentFloorNum + 1.
    /// </summary>
    void onEnemyWapu()
    {
        kaidanOn();
        Vector3 temp = transform.position;
        Vector3 pos = transform.position;
        pos = enemyFloorMana.getEnemyFirstPos(currentFloorNum + 1);
        pos.y = nextFloorY + 25f;
        pos.x += muki * 50f;
        if (pos.x < -132)
        {
            pos.x = -132f;
        }
        else if (pos.x > 132)
        {
            pos.x = 132f;
        }
        transform.position = pos;
        if (spriteROn)
        {
            pos.x -= muki * 7f;
            effectC.OnEneWapu(temp, pos);
        }

        enemyFloorMana.setKousokuActiveFloor(currentFloorNum + 1);
        kaidanOff_nextKaidan();
    }

    /// <summary>
    /// A throttled step. On screen it acts every 0.03 seconds (0.025 above speed 390, 0.022 above
    /// 490). Off screen it acts every 0.122 below 240, 0.09 below 340 and 0.06 above 500, otherwise
    /// 0.09. timaru caps the horizontal step so one late frame cannot jump the unit far.
    /// </summary>
    void Update()
    {
        if (mainC.pouse)
        {
            return;
        }

        updateTime += Time.deltaTime;
        float deltaTime = 0.09f;
        float timaru = 0.1f;
        if (spriteROn)
        {
            deltaTime = 0.03f;
            timaru = 0.07f;
            if (speed > 490)
            {
                deltaTime = 0.022f;
                timaru = 0.044f;
            }
            else if (speed > 390)
            {
                deltaTime = 0.025f;
                timaru = 0.05f;
            }
        }
        else
        {
            //遠くでの遅さを改善するために, 細かくupdateする
            if (speed < 240f)
            {
                deltaTime = 0.122f;
                timaru = 0.13f;
            }
            else if (speed < 340f)
            {
                deltaTime = 0.09f;
                timaru = 0.098f;
            }
            else if (speed > 500)
            {
                deltaTime = 0.06f;
                timaru = 0.068f;
            }
        }

        if (updateTime > deltaTime)
        {
            if (!dead)
            {
                //引っ張って戻すダメージ判定
                if (currentFloorNum > maxEnemyDeadFloor_okFloor || currentFloorNum > zissouFloor_okFloor)
                {
                    if (tukinukeOn())
                    {
                        return;
                    }
                }
            }


            // A dead unit waits until it rests on its floor. Each step y is clamped back to the
            // floor, then lowered by deadTime × 10.5, so the sink depth follows total time rather
            // than adding up. Color fades over 0.6 seconds in 0.08-second updates, y scale shrinks
            // from 0.8, and the unit is removed at 0.7 seconds.
            if (dead)
            {
                Vector3 pos2 = transform.position;
                if (pos2.y < currentFloorY)
                {
                    pos2.y = currentFloorY;
                }
                if (pos2.y == currentFloorY)
                {
                    deadTime += updateTime;
                    pos2.y -= deadTime * 10.5f;
                    transform.position = pos2;

                    deadColorUpdTime += updateTime;
                    if (deadColorUpdTime > 0.08f)
                    {
                        deadColorUpdTime = 0f;
                        SpriteRenderer s = spriteRenderer;
                        Color col = s.color;
                        col.b = col.g = col.r = 1f - deadTime / 0.6f;
                        s.color = col;
                    }
                    Vector3 scale = transform.localScale;
                    scale.y = 0.8f - deadTime / 1.4f;
                    transform.localScale = scale;

                    if (deadTime >= 0.7f)
                    {
                        deleteObj();
                    }
                }
            }
            else if (kaidan)
            {
                Vector3 pos = transform.position;
                if (notActiveFloor)
                {
                    pos.y += speed * updateTime;
                }
                else
                {
                    pos.y += speed * updateTime * 0.6f * item6KaitanSpeed;
                }
                transform.position = pos;
                if (nextFloorY < pos.y)
                {
                    pos.y = nextFloorY + 2f;
                    transform.position = pos;
                    kaidanOff_nextKaidan();
                }
            }
            else if (airTime == 0f && jumpON == false)
            {
                var pos = transform.position;
                float yame = updateTime;
                if (yame > timaru)
                {
                    yame = timaru;
                }
                pos.x += muki * speed * yame;
                if ((129f < pos.x && muki == 1) || (-129f > pos.x && muki == -1))
                {
                    pos.x = 129 * muki - muki * 1f;
                    kaidanOn();
                }
                transform.position = pos;

                if (!kaidan && !dead)
                {
                    foreach (Enemy enemyC in currentFloorEnemyA)
                    {
                        if (enemyC == null || enemyC.gameObject==null)
                        {
                            continue;
                        }
                        if (enemyC.dead || enemyC.startAnime)
                        {
                            continue;
                        }

                        if (enemyC.GetAttackArea(transform.localPosition.x))
                        {
                            Attack(enemyC);
                            break;
                        }
                    }
                }

            }
            else if (notActiveFloor)
            {
                var pos = transform.position;
                float yame = updateTime;
                if (yame > timaru)
                {
                    yame = timaru;
                }
                pos.x += muki * speed * yame;
                if ((129f < pos.x && muki == 1) || (-129f > pos.x && muki == -1))
                {
                    pos.x = 129 * muki - muki * 1f;
                    kaidanOn();
                }
                transform.position = pos;
            }

            // Blinking and the jump update run here only while visible; FixedUpdate advances the
            // jump in every case.
            if (spriteROn)
            {
                if (skillDoping)
                {
                    skillDopingTime += updateTime;
                    if (skillDopingTime > 0.3f)
                    {
                        skillDopingTime = 0f;
                        
                        if (skillDopingMode == 0)
                        {
                            Color col = spriteRenderer.color;
                            col.r = 0.9f;
                            spriteRenderer.color = col;
                            skillDopingMode = 1;
                        }
                        else
                        {
                            Color col = spriteRenderer.color;
                            col.r = 0.7f;
                            spriteRenderer.color = col;
                            skillDopingMode = 0;
                        }
                    }
                }

                //スキル - 鉄球ぶつけて伸び戻り
                if (jumpON)
                {
                    JumpUPD();
                }
            }
            //カメラの外なら　stopSPriteRendererのためにチェック
            bool outScreen = isOutOfScreen();
            // Writes the renderer only when visibility changes.
            if ((spriteROn && outScreen == true) || (!spriteROn && outScreen == false))
            {
                spriteROn = spriteRenderer.enabled = !outScreen;
            }

            //Animation 
            animeUpd(updateTime);

            //親いないやーつらのエレベーター削除 
            parentTiem += updateTime;
            // parentPos starts at zero, so the first check after 5 seconds compares with the
            // origin.
            if (parentTiem > 5f)
            {
                //もし、3cycleでat＿returnしてないやーつ
                if (transform.position != parentPos)
                {
                    parentPos = transform.position;
                }
                else
                {
                    dead = true;
                    deleteObj();
                }
                parentTiem = 0f;
            }

            updateTime = 0f;
        }
    }

    /// <summary>
    /// The cap check runs every fixed step, even while paused or climbing. Gravity adds 0.076 to
    /// airTime per step, so the first falling step drops about 0.652 units, since (1.15 × 0.076 ×
    /// 9.81 + 0.0009) × 0.76 is about 0.652. Landing snaps to the floor and zeroes vecDY.
    /// </summary>
    void FixedUpdate()
    {
        if (currentFloorNum > maxEnemyDeadFloor_okFloor || currentFloorNum > zissouFloor_okFloor)
        {
            if (tukinukeOn())
            {
                return;
            }
        }
        if (kaidan || mainC.pouse)
        {
            return;
        }

        if (jumpON)
        {
            JumpUPD();
            return;
        }

        var pos = transform.position;
        float height = currentFloorY;

        if (height < pos.y)
        {
            float mult = 0.76f;
            airTime += 0.1f * mult;
            pos.y = pos.y - (1.15f * airTime * 9.81f + 0.0009f) * mult;
            if (height > pos.y)
            {
                if (!dead)
                {
                    animeLeft();
                }
                pos.y = height;
                vecDY = airTime = 0f;

            }
            transform.position = pos;
        }
        else
        {
            airTime = 0f;
        }

        if (vecDY != 0f)
        {
            // Each step adds vecDY × 0.03311, so vecDY 80 gives about 2.65. vecDY then decays by
            // 0.969 and moves 0.009 toward zero until it reaches it.
            pos.y = pos.y + vecDY * 0.043f * 0.77f;

            //壁から出ないように
            if (pos.x < -132)
            {
                pos.x = -132f;
            }
            else if (pos.x > 132)
            {
                pos.x = 132f;
            }

            transform.position = pos;
            if (vecDY > 0f)
            {
                vecDY *= 0.969f;
                vecDY -= 0.009f;
                if (vecDY <= 0f)
                {
                    vecDY = 0f;
                }
            }
            else if (vecDY < 0f)
            {
            vecDY *= 0.969f;
            vecDY += 0.009f;
                if (vecDY >= 0f)
                {
                    vecDY = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Acts only on an enemy that is alive and on this floor. The third argument to DamageOn is
    /// true when this unit's hp is at least the enemy's atk. For mazin against enemy 0, with chance
    /// allAttackKakuritu, every other living enemy is hit first, and any kill raises the cap. In
    /// this branch a target kill raises the cap even if the target is not the boss; in the plain
    /// branch only a boss kill does.
    /// </summary>
    void Attack(Enemy currentEnemeyC)
    {
        if (currentEnemeyC.hp > 0)
        {
            if (currentEnemeyC.currentFloorNum != currentFloorNum)
            {
                return;
            }

            BigDoubleGALBETIA enemyAtk = currentEnemeyC.atk;
            BigDoubleGALBETIA sa = enemyAtk - hp;
            int currEnemyNum = currentEnemeyC.enemyNum;

            if (myID == -3 && currEnemyNum == 0 && allAttackKakuritu > Random.value)
            {
                Enemy[] currenEnemyA = enemyFloorMana.enemyObjC[currentFloorNum];
                for (int i = 1; i < currenEnemyA.Length; i++)
                {
                    Enemy enemy = currenEnemyA[i];
                    if (enemy != null && enemy.gameObject!=null && enemy.hp > 0)
                    {
                        bool dead2 = enemy.DamageOn(atk, muki, sa <= 0);
                        if (dead2)
                        {
                            if (maxEnemyDeadFloor_okFloor < currentFloorNum+1)
                            {
                                maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
                            }
                        }

                    }
                }

                bool dead = currentEnemeyC.DamageOn(atk, muki, sa <= 0);
                if (!dead)
                {
                    MyDamageOn(enemyAtk);
                }
                else
                {
                    if (maxEnemyDeadFloor_okFloor < currentFloorNum + 1)
                    {
                        maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
                    }
                    MyDamageOn_EnemyDead(enemyAtk, currentEnemeyC.floorBoss);
                }

                if (spriteROn)
                {
                    // The effect is passed the length of the whole floor array as its count.
                    effectC.OnAllAttack(transform.position, muki, currenEnemyA.Length);
                }
            }
            else
            {
                bool dead = currentEnemeyC.DamageOn(atk, muki, sa <= 0);
                if (!dead)
                {
                    MyDamageOn(enemyAtk);
                }
                else
                {
                    if (currentEnemeyC.floorBoss && maxEnemyDeadFloor_okFloor < currentFloorNum + 1)
                    {
                        maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
                    }

                    MyDamageOn_EnemyDead(enemyAtk, currentEnemeyC.floorBoss);
                }
            }
        }
    }
}
