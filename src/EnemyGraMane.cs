/*
 * Builds lookup tables that decide which enemy appears on each block of five floors, and hands out
 * that enemy's sprites. Start fills the tables from the dataEnemy rows. It preloads every "_b"
 * sprite and leaves the "_a" slots empty. getSprite maps a floor to a row index through
 * monListIDFromFloor. Boss floors pick a sprite by the row's mode; other floors pick a random "_a"
 * sprite. setSprite fills an "_a" slot the first time it is drawn, so Start must run before
 * getSprite.
 */
using UnityEngine;

public class EnemyGraMane : MonoBehaviour
{
    public DataEnemy dataEnemy;

    Sprite takarabako;
    int[] monIDFromListID;
    int[] monListIDFromFloor;
    int[] modeFromFloor;
    Sprite[][] enemyGraDataA;
    Sprite[][] enemyGraDataB;

    void Start()
    {
        // 600 entries, one per block of five floors; getSprite indexes it with floor / 5.
        int floorMax = 60 * 10;
        monListIDFromFloor = new int[floorMax];
        modeFromFloor = new int[floorMax];
        int paraCount = dataEnemy.param.Count;
        enemyGraDataA = new Sprite[paraCount][];
        enemyGraDataB = new Sprite[paraCount][];
        monIDFromListID = new int[paraCount];
        //敵グラフィックの設定と、どの敵をどこで出すかのセッティング
        for (int i = 0; i < 100; i++)
        {
            // Row 13 is the default for the first 100 blocks, until a row claims one of them
            // below.
            monListIDFromFloor[i] = 13;
        }
        for (int i = 0; i < paraCount; i++)
        {
            int monID = dataEnemy.param[i].ID;
            monIDFromListID[i] = monID;
            int aImeges = dataEnemy.param[i].a;
            int bImeges = dataEnemy.param[i].b;
            string mode = dataEnemy.param[i].Mode;
            if (mode == "b")
            {
                // Indexed by row, not by floor. Any Mode other than these three keeps the default
                // 0.
                modeFromFloor[i] = 0;
            }
            else if (mode == "rb")
            {
                modeFromFloor[i] = 1;
            }
            else if (mode == "big")
            {
                modeFromFloor[i] = 2;
            }
            // The "_a" arrays start as null slots and are filled on demand by setSprite.
            enemyGraDataA[i] = new Sprite[aImeges];
            enemyGraDataB[i] = new Sprite[bImeges];
            //通常表示の敵は初期では読み込まずに重い。
            //中ボス表示の敵は先に読み込む
            string spriteName;
            for (int n = 0; n < bImeges; n++)
            {
                spriteName = GALBETIATemp.fStr64.CA("SpritesPacker/m").Append(monID).Append("_b").Append(n + 1).ToString();
                enemyGraDataB[i][n] = GetSprite(spriteName);
            }

            //決められた階で出る敵
            int[] every = new int[2] { dataEnemy.param[i].Every1, dataEnemy.param[i].Every2 };
            for (int e = 0; e < 2; e++)
            {
                int f = every[e];
                if (f == -1) { break; }
                // Turns a one-based floor into a block index, e.g. 10 / 5 - 1 = 1, which covers
                // floors 5–9.
                f /= 5;
                f--;//0ベースに変更
                // Repeats the row every 20 blocks below 80, e.g. f = 1 gives blocks 1, 21, 41 and
                // 61.
                for (int w = f; w < 80; w += 20)
                {
                    monListIDFromFloor[w] = i;
                }
            }
        }
        //特定の階のみ出る敵
        for (int i = 0; i < paraCount; i++)
        {
            int kotei1 = dataEnemy.param[i].Kotei1;
            if (kotei1 == -1) { continue; }
            kotei1 /= 5;
            kotei1--; //0ベースに変更
            // Runs after all Every assignments, so a fixed floor overrides them; a later row wins
            // on the same block.
            monListIDFromFloor[kotei1] = i;
            int kotei2 = dataEnemy.param[i].Kotei2;
            if (kotei2 == -1) { continue; }
            kotei2 /= 5;
            kotei2--; //0ベースに変更
            monListIDFromFloor[kotei2] = i;
        }
        //100以上の設定
        for (int i = 80; i < floorMax; i++)
        {
            // Blocks from 80 on repeat blocks 60–79 in order, e.g. block 85 copies block 65.
            monListIDFromFloor[i] = monListIDFromFloor[60 + (i % 20)];  //60は100を指しターン20。
        }

        takarabako = GetSprite("SpritesPacker/mon_takarabako");
    }

    public void setSprite(int mlID, int r)
    {
        int id = monIDFromListID[mlID];
        // Builds the path "SpritesPacker/m{ID}_a{r+1}", where r is the zero-based slot.
        string spriteName = GALBETIATemp.fStr64.CA("SpritesPacker/m").Append(id).Append("_a").Append(r + 1).ToString();
        enemyGraDataA[mlID][r] = GetSprite(spriteName);
    }
    public Sprite getSprite(int floor, int eneNum)
    {
        // Floor is zero-based here, so floors 4, 9, 14 and so on are boss floors.
        if ((floor + 1) % 5 == 0)
        {//ボス
            floor /= 5;
            int mlID = monListIDFromFloor[floor];
            if (modeFromFloor[mlID] == 0)
            {//時計回り
                // Mode 0 counts down from the last "_b" sprite, so eneNum 0 gets the last one.
                int rR = enemyGraDataB[mlID].Length - 1;
                return enemyGraDataB[mlID][rR - eneNum];
            }
            else if (modeFromFloor[mlID] == 1)
            {
                // Random.Range with ints excludes the upper bound, so r is always a valid index.
                int r = Random.Range(0, enemyGraDataB[mlID].Length);
                return enemyGraDataB[mlID][r];
            }
            else
            {
                int r = Random.Range(0, enemyGraDataA[mlID].Length);
                if (enemyGraDataA[mlID][r] == null)
                {
                    setSprite(mlID, r);
                }
                return enemyGraDataA[mlID][r];
            }
        }
        else
        {
            floor /= 5;
            int mlID = monListIDFromFloor[floor];
            int r = Random.Range(0, enemyGraDataA[mlID].Length);
            if (enemyGraDataA[mlID][r] == null)
            {
                setSprite(mlID, r);
            }
            return enemyGraDataA[mlID][r];
        }
    }
    public Sprite getTakarabakoSprite()
    {
        return takarabako;
    }

    Sprite GetSprite(string fileNamespriteName)
    {
        // Loads a prefab from Resources and returns the sprite on its SpriteRenderer.
        GameObject prefab = Resources.Load(fileNamespriteName) as GameObject;
        SpriteRenderer sri = prefab.GetComponent<SpriteRenderer>();
        return sri.sprite;
    }
}
