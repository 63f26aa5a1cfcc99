/*
 * Runs the game's per-frame update: each frame it adds the frame time to the shared TimeSUM, then
 * calls UPD on the four managers in a fixed order.
 */
using UnityEngine;

// 毎フレームの更新をまとめて呼ぶ（ゲーム本体の順番：ゲーム全体→兵士・勇者→敵→フロア表示）
public class UpdateMana : MonoBehaviour {
    //プレイ中の経過時間（ジャンプの待ち時間などに使う）
    public static float TimeSUM;

    public MainGame mainC;
    public MyManager myManager;
    public EnemyFloorManager enemyFloorManager;
    public FloorMana floorMana;

    void Update() {
        TimeSUM += Time.deltaTime;
        mainC.UPD();
        myManager.UPD();
        enemyFloorManager.UPD();
        floorMana.UPD();
    }
}
