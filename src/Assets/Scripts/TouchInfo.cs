// タッチの状態：エンジンのTouchPhaseそのもの（AppTouchがTouch.phaseをそのまま入れる）
global using TouchInfo = UnityEngine.TouchPhase;
