/*
 * Builds and runs the per-floor enemy system of a vertical tower where floors sit 128 units apart.
 * firstInit and then firstInit2 must run first: they allocate the per-floor tables, copy the first
 * 1300 floors of stats from dataFloor and extrapolate the rest by formula. Each frame, UPD
 * advances respawn timers between activeFloorMin and activeFloorMax, calls makeEnemy when a slot's
 * timer reaches 4.5, pays coins held in 25 delayed slots, and animates the newest floor growing
 * in. deleteEnemy pays the coin reward and records item and gold drops, which enemyDropItemSet
 * rolls per floor into DataVIro13.inst.enemyDropItemInfo. gameReset clears all of this for a new
 * run.
 */
using UnityEngine;

public class EnemyFloorManager : MonoBehaviour {

	public MainGame mainC;
	public MyManager myMana;
	public MainGameUI mainGaUIC;
	public MainParameMana mainParaMana;
	public KakeraParameMane kakeraParaMana;
	public Camera gameCamera;

	public AudioMana seC;
	public Save2Mana save2Mana;
	public FloorMana floorMana;

	/// <summary>
	/// Per-floor flag that is true while any slot on the floor is live. ManaCollider1 recomputes it
	/// for the active range, and it is cleared below activeFloorMin.
	/// </summary>
	[HideInInspector]
	public bool[] floorOnEnemy;//敵が存在する階
	/// <summary>
	/// Respawn timer per [floor][slot]. A dead slot accumulates time in UPD and spawns once the
	/// timer reaches 4.5; makeEnemy then resets it to a small random value.
	/// </summary>
	private float[][] enemyTime;
	public bool[][] enemyObjOn;//敵グループがいるかいないか
	public bool[] enemyFloorBossDeadOn;//ボスが倒されたか
	/// <summary>
	/// Indexed [floor][slot]. An entry is meaningful only while the matching enemyObjOn flag is
	/// true, because entries of killed or destroyed enemies are not nulled.
	/// </summary>
	public Enemy[][] enemyObjC;//Enemyスクリプト
	public Enemy PEneC;//Enemyプレハブ
	/// <summary>
	/// Row = enemy count on the floor minus 1, column = slot. Each row ends at 90, so the last
	/// slot, which is the boss, always stands at |x| = 90.
	/// </summary>
	int[][] setPos = new int[][]{
		new int[]{90},
		new int[]{0,90},
		new int[]{-50,20,90},
		new int[]{-75,-20,35,90},
		new int[]{-90,-45,0,45,90}
	};

	public GameObject PDropItem;
	public GameObject PDropGoldItem;

	private GameObject enemyObjLayer;

	//Enemyスクリプトの変数をここから設定する
	public DataFloor dataFloor;
	/// <summary>
	/// Enemies per floor. Because it selects a setPos row, every value must be between 1 and 5.
	/// </summary>
	public int[] floatEnemyTimes;//エネミー数
	private double[] dataFloorBaseHP;//Enemyスクリプトの変数をここから設定する用
	private double[] dataFloorBaseATK;//Enemyスクリプトの変数をここから設定する用
	private double[] dataFloorBaseCoin;//Enemyスクリプトの変数をここから設定する用
	private double[] dataFloorBaseHpSc;//Enemyスクリプトの変数をここから設定する用
	private double[] dataFloorBaseAtkSc;//Enemyスクリプトの変数をここから設定する用
	/// <summary>
	/// Floors below this index come from dataFloor. Floors from here up to floorMaxTimes - 1 are
	/// extrapolated in firstInit2.
	/// </summary>
	private const int floorMaxTimes_dataFloorCount = 1300;
	[HideInInspector]
	public const int floorMaxTimes = 2405;
	[HideInInspector]
	public int activeFloorMax;//現在の総階数
	[HideInInspector]
	public int activeFloorMin;//現在の総階数
	/// <summary>
	/// activeFloorNotOn is the floor whose grow-in animation is running; it trails activeFloorMax
	/// one floor at a time. activeFloorNotOn2 remembers the max for which the sound already played.
	/// The third field is the fast-animation threshold.
	/// </summary>
	private int activeFloorNotOn,activeFloorNotOn2,activeFloorNotOnKousokuHantei;//現在の総階数

	[HideInInspector]
	public GameObject[] floorA;//現在の総階数
	[HideInInspector]
	public GameObject[] floorNumA;//現在
	private bool skillOugonka;
	private double skillOugonkaBairitu;
	/// <summary>
	/// When setAutoActiveFloorMin is positive, the minimum follows activeFloorMax minus it.
	/// Otherwise setactiveFloorMin, the last requested minimum before clamping, is re-applied
	/// whenever it differs from the current minimum.
	/// </summary>
	private int setAutoActiveFloorMin;
	private int setactiveFloorMin;

	/// <summary>
	/// Returns the live slot array for the floor, so stale entries whose enemyObjOn flag is false
	/// are included.
	/// </summary>
	public Enemy[] GetEnemyA(int floor){
		return enemyObjC[floor];
	}

	/// <summary>
	/// Multipliers derived from kakeraParaMana levels, read as percentages. A value of 30 gives 1.3
	/// for bonuses and 0.7 for the reductions (20, 27, 28).
	/// </summary>
	float item5Coin = 1f;
	float item18TakarabakoRitu = 1f;
	float item19TakarabakoCoin = 1f;
	float item20KaihukuDeley = 1f;
	float item27EnemyHpDown = 1f;
	float item28EnemyATKDown = 1f;
	float item50TuboCoin = 1f;
	/// <summary>
	/// Must be re-run after parameter levels change, because getCoin, makeEnemy and UPD read only
	/// these cached factors.
	/// </summary>
	public void updateItem(){
		item5Coin = 1f + kakeraParaMana.getPara(5) * 0.01f;
		item18TakarabakoRitu = 1f + kakeraParaMana.getPara(18) * 0.01f;
		item19TakarabakoCoin = 1f + kakeraParaMana.getPara(19) * 0.01f;
		item20KaihukuDeley = 1f - kakeraParaMana.getPara(20) * 0.01f;
		item27EnemyHpDown = 1f - kakeraParaMana.getPara(27) * 0.01f;
		item28EnemyATKDown = 1f - kakeraParaMana.getPara(28) * 0.01f;
		item50TuboCoin = 1f + kakeraParaMana.getPara48_49_50_tubo(50) * 0.01f;
	}
	/// <summary>
	/// Refreshes only the slot-50 coin factor, leaving the others as last computed.
	/// </summary>
	public void updateItem50_whenCrystalCh(){
		item50TuboCoin = 1f + kakeraParaMana.getPara48_49_50_tubo(50) * 0.01f;
	}

	/// <summary>
	/// Allocates the stat tables that firstInit2 fills, so this must run before firstInit2.
	/// </summary>
	public void firstInit(){
		floatEnemyTimes = new int[floorMaxTimes];
		floorOnEnemy = new bool[floorMaxTimes];
		dataFloorBaseHP = new double[floorMaxTimes];
		dataFloorBaseATK = new double[floorMaxTimes];
		dataFloorBaseCoin = new double[floorMaxTimes];
		dataFloorBaseHpSc = new double[floorMaxTimes];
		dataFloorBaseAtkSc = new double[floorMaxTimes];
	}

	public void firstInit2(){
		// Empty parent object for every spawned enemy, which keeps them out of the scene root.
		enemyObjLayer = new GameObject();
		enemyObjLayer.name = "enemyObj";
		floorMana.FirstInit2FromEneFloorMana();

		enemyTime = new float[floorMaxTimes][];
		enemyObjOn = new bool[floorMaxTimes][];
		enemyFloorBossDeadOn = new bool[floorMaxTimes];
		enemyObjC = new Enemy[floorMaxTimes][];

		//変数をここから設定する
		for(int i=0; i<floorMaxTimes_dataFloorCount; i++){
			// dataFloor.param must hold at least 1300 entries, or this loop indexes past its end.
			floatEnemyTimes[i] = dataFloor.param[i].EnemyTimes;
			dataFloorBaseHP[i] = dataFloor.param[i].BaseHP;
			dataFloorBaseATK[i] = dataFloor.param[i].BaseATK;
			dataFloorBaseCoin[i] = dataFloor.param[i].BaseCoin;
			dataFloorBaseHpSc[i] = dataFloor.param[i].BaseHpSc;
			dataFloorBaseAtkSc[i] = dataFloor.param[i].BaseAtkSc;
		}
		{
			// atkSc is the ATK/HP ratio and coinSc the coin/HP ratio. Both shrink floor by floor
			// below so that ATK and coins grow more slowly than HP.
			double atkSc = 0.005025;
			double coinSc = 2.93e-19;
			for(int i=floorMaxTimes_dataFloorCount; i<floorMaxTimes; i++){
				// Repeats the enemy-count pattern of the floor 50 below, so extrapolated floors
				// cycle with period 50.
				floatEnemyTimes[i] = floatEnemyTimes[i-50];

				// For i = 1300: delta 0, stateAddPower1 0, stateAddPower2 = 300/500 = 0. Both step
				// up as floors rise, raising the growth bonus.
				double delta = i - floorMaxTimes_dataFloorCount;
				int stateAddPower1 = (int)(delta/100);
				int stateAddPower2 = (int)((i-1000)/500);

				double difHPsc = 0.05825;
				double stgPost = difHPsc + (stateAddPower1 * 0.005 + stateAddPower2 * 0.0012);
				// True for even indices. For i = 1300 this gives stgPost = 0.05825 + 0.01 =
				// 0.06825.
				if((i + 1) % 2 == 1){
					stgPost += 0.01;
				}
				if(i >= 2000 ){
					stgPost += 0.01 + stateAddPower2 * 0.005;
				}
				if(i >= 2500 ){
					stgPost += 0.01 + stateAddPower2 *0.01;
				}

				// Small bonuses for the floor just before each multiple of 5 and each multiple of
				// 10.
				if((i + 1) % 5 == 4){
					stgPost += 0.01;
				}
				if((i + 1) % 10 == 9){
					stgPost += 0.015;
				}


				// Floors whose 1-based number is a multiple of 5 get the large boss jump.
				// Multiples of 10 also take the next bonus, so both stack, and multiples of 50,
				// 100 and 500 stack further.
				if((i + 1) % 5 == 0){
					stgPost += 0.99 + delta *0.000038 + stateAddPower1 * 0.04 + stateAddPower2 * 0.11;
				}
				if((i + 1) % 10 == 0){
					stgPost += 1.08 + delta *0.000038 + stateAddPower1 * 0.041 + stateAddPower2 * 0.11;
				}
				if((i + 1) % 50 == 0){
					stgPost += 3.45 + delta * 0.0038;
				}
				if((i + 1) % 100 == 0){
					stgPost += 5.75 + delta * 0.003;
				}
				if((i + 1) % 500 == 0){
					stgPost += 0.1 + delta * 0.00002;
				}
				if((i + 1) % 95 == 0){
					stgPost += 0.5;
				}

				// Extra bumps at fixed 1-based floors near the end of each thousand (940, 960,
				// 980, 990, 995).
				if((i + 1) % 1000 >= 940){
					if((i + 1) % 1000 == 940){
						stgPost += 0.8;
					}
					if((i + 1) % 1000 == 960){
						stgPost += 0.6;
					}
					if((i + 1) % 1000 == 980){
						stgPost += 0.6;
					}
					if((i + 1) % 1000 == 990){
						stgPost += 0.8;
					}
					if((i + 1) % 1000 ==995){
						stgPost += 0.6;
					}
				}



				// HP compounds from the floor below. For i = 1300 the multiplier is 1.152 +
				// 0.06825 * 0.71 ≈ 1.2, so HP rises about 20%.
				double hp = dataFloorBaseHP[i] = dataFloorBaseHP[i-1] * (1.1519999504089355 + stgPost * 0.71);//階によるHPアップ値
				dataFloorBaseATK[i] = hp * atkSc;

				if(i < 2000)
					atkSc *= 0.999;//階が高くなると敵HP/敵攻撃力が大きくなるように
				else
					atkSc *= 0.9992;//2000階後半用


				// Every fifth floor re-anchors coins to its HP. The floors between grow 11% each
				// from the previous floor.
				if((i + 1) % 5 == 0 ){
					dataFloorBaseCoin[i] = hp * coinSc;
				}else{
					dataFloorBaseCoin[i] = dataFloorBaseCoin[i-1] * 1.11;
				}

				// coinSc decays faster on floors with a large stgPost, so boss-floor HP jumps do
				// not carry over fully into coins.
				if(i < 2000){
					coinSc *= 0.985 - stgPost * 0.045;
				}else if(i<2400){
					coinSc *= 0.98 - stgPost * 0.046;
				}else{
					coinSc *= 0.98 - stgPost * 0.048;
				}

				//Enemyスクリプトの変数をここから設定する	階による体力と攻撃力の上がり具合↓
				dataFloorBaseHpSc[i] = 2.0 + stgPost * 0.3;
				dataFloorBaseAtkSc[i] = 1.0 + stgPost * 0.13;

			}

		}

		// Sizes each floor's slot arrays from its enemy count, for both table and extrapolated
		// floors.
		for(int i=0; i<floorMaxTimes; i++){
			int enemyAMax = floatEnemyTimes[i];
			enemyTime[i] = new float[enemyAMax];
			enemyObjOn[i] = new bool[enemyAMax];
			enemyObjC[i] = new Enemy[enemyAMax];
			for(int n=0; n<enemyAMax; n++){
				enemyObjOn[i][n] = false;
				// Starting at 4.4 to 4.45, just under the 4.5 spawn threshold, makes the first 0.2
				// s spawn tick in UPD fill each active slot almost at once.
				enemyTime[i][n] = Random.Range(4.4f,4.45f);
			}
		}

	}

	// Use this for initialization
	void Start () {
		// Regenerates and saves the drop table only when the array exists and its first 152
		// entries are all zero. A null array makes the flag false here.
		bool dropItemInfoAllZero = true;
		for(int i=0; i<152; i++){
			if(DataVIro13.inst.enemyDropItemInfo == null || DataVIro13.inst.enemyDropItemInfo[i]!=0){
				dropItemInfoAllZero = false;
				break;
			}
		}
		if(dropItemInfoAllZero){
			enemyDropItemSet(true);
		}
		// Floor object arrays are created here, so anything reading floorA or floorNumA must run
		// after Start.
		floorA = new GameObject[floorMaxTimes];
		floorNumA = new GameObject[floorMaxTimes];
		mainC.pouse = false;

	}

	/// <summary>
	/// Floor y position in world units, e.g. floor 3 → 384. The variant below also calls
	/// floorMana.SetFloor for that floor first.
	/// </summary>
	public float GetFloorY_EnemyOrMySetFloor_NotSetFloorData(int floor){
		return 128 * floor;
	}
	public float GetFloorY_EnemyOrMySetFloor(int floor){
		floorMana.SetFloor(floor);
		return 128 * floor;
	}

	/// <summary>
	/// Keeps the maximum in GEI slot 15 without saving. Lower values are ignored.
	/// </summary>
	public void setBestDropGetFloor(int t){
		int bestDropGetFloor = (int)DataVIro81Wrapper.inst.getGEI(15);
		if(bestDropGetFloor < t){
			bestDropGetFloor = t;
			DataVIro81Wrapper.inst.setGEI_NotSave(15,bestDropGetFloor);
		}
	}


	/// <summary>
	/// floor is 0-based and converted to 1-based. True for 1-based floors 100, 150, 200 and so on,
	/// i.e. indices 99, 149; index 49 (floor 50) is false.
	/// </summary>
	bool getEnemyDropGoldItem(int floor){
		bool retVal = false;
		floor++;
		if(floor == 100){
			retVal = true;
		}else if(100 <= floor && floor % 50 == 0){
			retVal = true;
		}
		return retVal;
	}
	/// <summary>
	/// Returns the smallest 0-based gold index strictly above floor. Index 98 → 99; index 99 → 100
	/// + 49 + 1 = 150, minus 150 % 50, minus 1 = 149; index 120 → 171 - 21 - 1 = 149.
	/// </summary>
	public int getEnemyDropGoldItemNextFloor(int floor){
		int retVal = 0;
		floor++;
		if(floor < 99){
			retVal = 99;
		}else{
			retVal = floor + 49;
			retVal = retVal + 1;
			retVal -= retVal % 50;
			retVal--;
		}
		return retVal;
	}

	/// <summary>
	/// Each table entry is the number of items the floor's boss carries (0 = none). makeEnemy shows
	/// that many icons, and deleteEnemy grants that many.
	/// </summary>
	void enemyDropItemSet(bool saveON){
		// Drop-rate multiplier, e.g. parameter 23 at level 20 → 1.2. It is applied to the random
		// floors from 200 upward.
		float dropRituBairitu = 1 + kakeraParaMana.getPara(23) * 0.01f;



		// Appends single-character markers to errorCheckStr169 as each stage is passed, and length
		// details to errorCheckStr174.
		mainParaMana.errorCheckStr169 += "a";
		var enemyDropItemInfo = DataVIro13.inst.enemyDropItemInfo;
		mainParaMana.errorCheckStr169  += "b";
		mainParaMana.errorCheckStr174 = "A";
		if(enemyDropItemInfo == null){
			mainParaMana.errorCheckStr169  += "A";
		}
		if(enemyDropItemInfo != null && enemyDropItemInfo.Length == 0){
			mainParaMana.errorCheckStr169  += "B";
		}
		if(enemyDropItemInfo != null && enemyDropItemInfo.Length != floorMaxTimes){
			mainParaMana.errorCheckStr169 += "C";
			mainParaMana.errorCheckStr174 += "fMT:"+floorMaxTimes;
			mainParaMana.errorCheckStr174 += "eDIILen:"+enemyDropItemInfo.Length;
		}



		// The array is replaced when missing or sized differently from floorMaxTimes, so every
		// index used below exists.
		if(enemyDropItemInfo == null || enemyDropItemInfo.Length != floorMaxTimes){
			DataVIro13.inst.enemyDropItemInfo = new int[floorMaxTimes];
			enemyDropItemInfo = DataVIro13.inst.enemyDropItemInfo;
		}
		// The whole table is zeroed, so nothing from the previous roll survives.
		for(int i = 0; i < floorMaxTimes; i++){
			enemyDropItemInfo[i] = 0;
		}
		#region settei
		int resetTimes = DataVIro81Wrapper.resetTimes;
		mainParaMana.errorCheckStr174 += "R:"+resetTimes;
		// The first two resets use fixed early drop floors. Later resets roll below.
		if(resetTimes == 0){
			enemyDropItemInfo[49] = 1;
			enemyDropItemInfo[69] = 1;
		}else if(resetTimes == 1){
			enemyDropItemInfo[19] = 1;
			enemyDropItemInfo[39] = 1;
			enemyDropItemInfo[69] = 1;
		}else{
			mainParaMana.errorCheckStr174 += "E";
			int atkItemLv = kakeraParaMana.GetDataFromIID(2).lv;
			mainParaMana.errorCheckStr174 += "1";
			bool earlyDropOn = true;

			// Each clause draws its own Random.value, so higher attack-item levels give several
			// independent chances to skip the early drop.
			if(( atkItemLv >= 100 && Random.value <= 0.28f) || (atkItemLv >= 150 && Random.value <= 0.34f) || (atkItemLv >= 200 && Random.value <= 0.38f) || (atkItemLv >= 250 && Random.value <= 0.5f)){
				earlyDropOn = false;
			}
			if(earlyDropOn){


				float random4_10 = Random.value;
				float random = Random.value;
				// For resetTimes 10 the first branch has 0.5 + 0.35 = 0.85 chance. From 15 upward
				// it exceeds 1 and is always taken.
				if(resetTimes >= 10 && random4_10 < 0.5f + resetTimes * 0.035f){
					if(random < 0.2f){
						enemyDropItemInfo[79] = 1;
					}else{
						enemyDropItemInfo[69] = 1;
					}
				}else if(random < 0.045f){
					enemyDropItemInfo[39] = 1;
				}else if(random < 0.255f){
					enemyDropItemInfo[49] = 1;
				}else if(random < 0.29f){
					enemyDropItemInfo[39] = 1;
					enemyDropItemInfo[69] = 1;
				}else if(random < 0.4f){
					enemyDropItemInfo[49] = 1;
					enemyDropItemInfo[69] = 1;
				}else if(random < 0.47f){//6
					enemyDropItemInfo[49] = 1;
					enemyDropItemInfo[79] = 1;
				}else{
					enemyDropItemInfo[69] = 1;
				}
			}

		}

		mainParaMana.errorCheckStr169 += "c";

		// Fixed drops at indices 99 and 149. Random.Range with int arguments excludes the upper
		// bound, so index 119 or 129 is picked, and one of 159, 169 or 179.
		enemyDropItemInfo[99] = 1;
		enemyDropItemInfo[119 + Random.Range(0,2) * 10] = 1;
		enemyDropItemInfo[149] = 1;
		enemyDropItemInfo[159 + Random.Range(0,3) * 10] = 1;
		mainParaMana.errorCheckStr169 += "d";
		// Index 169 is added only while item 39 has level 0.
		var  kakera39Data = mainC.mainParaMana.kakeraParaMana.GetDataFromIID(39);
		if(kakera39Data.lv == 0){
			enemyDropItemInfo[169] = 1;
		}
		int bestDropGetFloor = (int)DataVIro81Wrapper.inst.getGEI(15);
		int ryouYokushitaDropFloor = 0;
		mainParaMana.errorCheckStr169 += "e";
		// Visits indices 199, 209, … up to 2399, clearing each before rolling it.
		for(int i = 200; i < floorMaxTimes; i += 10){
			enemyDropItemInfo[i-1] = 0;
			// Base chance grows with height and is compressed in stages. For i = 1000: 0.3832 →
			// 0.3465 → 0.2983.
			float wariai = 0.12f + i/3800f;
			if(wariai > 0.2f){
				wariai = wariai * 0.8f + 0.040000003f;
			}
			if(wariai > 0.25f){
				wariai = wariai * 0.5f + 0.125f;
			}
			if(wariai > 0.35f){
				wariai = wariai * 0.5f + 0.175f;
			}

			//ドロアップ上昇 basemaxまで
			wariai *= dropRituBairitu;
			// After the parameter multiplier, the chance never exceeds 42%.
			if(wariai >= 0.42f){//drropmax
				wariai = 0.42f;
			}
			if(Random.value < wariai){
				enemyDropItemInfo[i-1] = 1;
				ryouYokushitaDropFloor++;
			}

			// Every multiple of 50 always drops. Multiples of 100 the player has not yet reached
			// get 2, 3 or 4 items (4 on multiples of 500, 2 at 200).
			if(i % 50 == 0){
				enemyDropItemInfo[i-1] = 1;
				if(i % 100 == 0){
					if(bestDropGetFloor + 1 <  i ){
						if(i == 200){
							enemyDropItemInfo[i-1] = 2;
						}else if(i % 500 == 0){
							enemyDropItemInfo[i-1] = 4;
						}else{
							enemyDropItemInfo[i-1] = 3;
						}
					}else{
						// Floors already reached roll again: 25% for 2 items, otherwise a separate
						// 22% roll for 3 items on multiples of 500.
						if(Random.value < 0.25f){
							enemyDropItemInfo[i-1] = 2;
						}else if(Random.value < 0.22f && i % 500 == 0){
							enemyDropItemInfo[i-1] = 3;
						}
					}

				}
			}

			// Evens out each hundred. ryouYokushitaDropFloor counts random successes since the
			// previous check; the first window spans i = 200 to 300. Zero successes add one or two
			// floors 10 or 20 away from the midpoint i - 51, and one success adds the midpoint.
			if(i % 100 == 0 && 300 <= i){
				if(ryouYokushitaDropFloor == 0){
					enemyDropItemInfo[i -1 -50 + Random.Range(1,3)* 10] = 1;
					enemyDropItemInfo[i -1 -50 - Random.Range(1,3)* 10] = 1;
				}else if(ryouYokushitaDropFloor == 1){
					enemyDropItemInfo[i -1 -50] = 1;
				}else if(ryouYokushitaDropFloor > 5){
					// More than five successes wipe the window except the midpoint and re-place up
					// to six drops 10 to 40 floors around it. Picks can coincide, so fewer than
					// six distinct floors may result.
					enemyDropItemInfo[i -1 -90] = 0;
					enemyDropItemInfo[i -1 -80] = 0;
					enemyDropItemInfo[i -1 -70] = 0;
					enemyDropItemInfo[i -1 -60] = 0;
					enemyDropItemInfo[i -1 -40] = 0;
					enemyDropItemInfo[i -1 -30] = 0;
					enemyDropItemInfo[i -1 -20] = 0;
					enemyDropItemInfo[i -1 -10] = 0;
					enemyDropItemInfo[i -1 -50 + Random.Range(1,5)* 10] = 1;
					enemyDropItemInfo[i -1 -50 - Random.Range(1,5)* 10] = 1;
					enemyDropItemInfo[i -1 -50 + Random.Range(1,5)* 10] = 1;
					enemyDropItemInfo[i -1 -50 - Random.Range(1,5)* 10] = 1;
					enemyDropItemInfo[i -1 -50 + Random.Range(1,5)* 10] = 1;
					enemyDropItemInfo[i -1 -50 - Random.Range(1,5)* 10] = 1;//6
				}
				ryouYokushitaDropFloor = 0;
			}
		}
		#endregion
		mainParaMana.errorCheckStr169 += "f";
		// The table is written back because it may have been replaced above. It is saved only when
		// saveON is set; gameReset passes false.
		DataVIro13.inst.enemyDropItemInfo = enemyDropItemInfo;

		if(saveON)
			DataVIro13.inst.SAVE();
	}

	/// <summary>
	/// Opens the tower up to the saved best floor and re-applies the minimum-floor rule against
	/// that new maximum.
	/// </summary>
	public void gameStart(){
		activeFloorNotOn2 = activeFloorNotOn = activeFloorMax = DataVIro81Wrapper.bestFloor;
		if(0 < setAutoActiveFloorMin){
			activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
		}else if(activeFloorMin != setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}

		floorMana.SetFloorFast(20);
		// floorA[0] must already hold an object with children named rightKabe and bottomKabe.
		// Transform.Find returns null otherwise, and .gameObject would throw.
		Destroy(floorA[0].transform.Find("rightKabe").gameObject);
		Destroy(floorA[0].transform.Find("bottomKabe").gameObject);
	}
	/// <summary>
	/// The order matters: live enemies are destroyed before the flags are reset, and resetgetitem
	/// is summed from the old drop table before enemyDropItemSet rolls a new one.
	/// </summary>
	public void gameReset(){//カメラが画面外に行く前。//firstresetでもここを利用
		mainParaMana.errorCheckStr169 += "g1";

		// Destroys every live enemy below the old maximum and clears its flag.
		for(int i = 0; i < activeFloorMax; i++){
			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n] == true){
					if(enemyObjC[i][n] != null && enemyObjC[i][n].gameObject != null){
						Destroy(enemyObjC[i][n].gameObject);
					}
					enemyObjOn[i][n] = false;
				}
			}
		}

		mainParaMana.errorCheckStr169 += "g2";

		// Repeats the sweep below activeFloorMin and also clears floorOnEnemy there.
		for(int i = 0; i < activeFloorMin; i++){
			floorOnEnemy[i] = false;
			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n] == true){
					if(enemyObjC[i][n] != null && enemyObjC[i][n].gameObject != null){
						Destroy(enemyObjC[i][n].gameObject);
					}
					enemyObjOn[i][n] = false;
				}
			}
		}
		// Pending delayed coins are discarded, not paid.
		for(int i=0; i<25; i++){
			if(delayCoin[i] == null){
				delayCoin[i] = new BigDoubleGALBETIA(0d);
			}
			delayCoin[i].set(0d);
			delayCoinTime[i] = 0;
		}

		mainParaMana.errorCheckStr169 += "g3";

		for(int i = 0; i < enemyFloorBossDeadOn.Length; i++){
			enemyFloorBossDeadOn[i] = false;
		}
		// Both the animation trackers and the maximum jump straight to the best floor, so no
		// grow-in animation replays after a reset.
		activeFloorNotOn2 = activeFloorNotOn = activeFloorMax = DataVIro81Wrapper.bestFloor;
		activeFloorMin = 0;
		mainGaUIC.setHuinTimes(activeFloorMin);
		// Collapses every floor above 0 to zero height, stopping at the first floor that was never
		// created.
		for(int i = 1; i < floorMaxTimes; i++){
			if(floorA[i] == null){
				break;
			}
			Vector3 vec = floorA[i].transform.localScale;
			vec.y = 0;
			floorA[i].transform.localScale = vec;
			floorNumA[i].transform.localScale = vec;
		}
		{
			int resetgetitem = 0;
			// Every timer restarts just below the 4.5 spawn threshold.
			for(int i=0; i < floorMaxTimes; i ++){
				int enemyAMax = floatEnemyTimes[i];
				for(int n=0; n < enemyAMax; n ++){
					enemyObjOn[i][n] = false;
					enemyTime[i][n] = Random.Range(4.4f,4.5f);
				}
				// Counts the items granted this run: the drop counts on floors up to the last one
				// whose boss paid out.
				if(i <= DataVIro81Wrapper.getItemBestFloor){
					resetgetitem += DataVIro13.inst.enemyDropItemInfo[i];
				}
			}

			mainParaMana.errorCheckStr169 += "g4";


			DataVIro81Wrapper.getItemBestFloor = 0;

			mainParaMana.errorCheckStr169 += "1";

			// Adds the run counters (slots 16 and 18) into the lifetime counters (17 and 19), then
			// zeroes the run counters.
			DataVIro81Wrapper.inst.setGEI_NotSave(17,DataVIro81Wrapper.inst.getGEI(16) + DataVIro81Wrapper.inst.getGEI(17));
			mainParaMana.errorCheckStr169 += "2";
			DataVIro81Wrapper.inst.setGEI_NotSave(16, 0);//全階倒した敵数
			mainParaMana.errorCheckStr169 += "3";
			DataVIro81Wrapper.inst.setGEI_NotSave(19,DataVIro81Wrapper.inst.getGEI(18) + DataVIro81Wrapper.inst.getGEI(19));
			mainParaMana.errorCheckStr169 += "4";
			DataVIro81Wrapper.inst.setGEI_NotSave(18, 0);//全階の出た敵の数
			mainParaMana.errorCheckStr169 += "5";
			enemyDropItemSet(false);
			mainParaMana.errorCheckStr169 += "6";
			// Restarting startTime makes enemies spawned in the next 3 s use the fast 12× start
			// animation.
			startTime = 0f;
			{
				int equipCount = (int)DataVIro81Wrapper.inst.getGEI(14);
				mainParaMana.errorCheckStr169 += "7";
				// -1 in slot 14 means no running total yet, so it is rebuilt from kakeraParaMana.
				// Otherwise this run's items are added.
				if(equipCount == -1){
					equipCount = kakeraParaMana.getItemLv_nkoriItemSum_Hyouziyou();
				}else{
					equipCount += resetgetitem;
				}
				mainParaMana.errorCheckStr169 += "8";
				DataVIro81Wrapper.inst.setGEI_NotSave(14, equipCount);
				mainParaMana.errorCheckStr169 += "g5";

			}
		}
	}

	/// <summary>
	/// Floor is clamped into 0..2404. If refBigDouble is given, it is reset to the base coin,
	/// scaled and returned, instead of a new object being allocated.
	/// </summary>
	public BigDoubleGALBETIA getCoin(int floor,int eneNum,bool takarabako = false,bool itemBouns = true, bool skill = true,BigDoubleGALBETIA refBigDouble = null){
		if(floorMaxTimes <= floor){
			floor = 2404;
		}
		if(floor < 0){
			floor = 0;
		}
		if(floor > dataFloorBaseCoin.Length -1 ){
			floor = dataFloorBaseCoin.Length -1;
		}

		double BaseCoin = dataFloorBaseCoin[floor];
		double eneNumBairitu;
		// Later slots pay more: 1, 1.1, 1.24, 1.38, then 1.52 for slot 4 and any other value.
		if(eneNum == 0){
			eneNumBairitu = 1d;
		}else if(eneNum == 1){
			eneNumBairitu = 1.1d;
		}else if(eneNum == 2){
			eneNumBairitu = 1.24d;
		}else if(eneNum == 3){
			eneNumBairitu = 1.38d;
		}else{
			eneNumBairitu = 1.52d;
		}
		double skillBairitu = 1d;
		// The skill multiplier applies only while the skill is on and the caller passes skill =
		// true.
		if(skillOugonka){
			if(skill)
				skillBairitu = skillOugonkaBairitu;
		}
		double addBairitu = item5Coin * item50TuboCoin;
		if(itemBouns == false){
			addBairitu = 1d;
		}
		BigDoubleGALBETIA retCoin = (refBigDouble == null)?new BigDoubleGALBETIA(BaseCoin):refBigDouble;
		if(refBigDouble != null){
			refBigDouble.set(BaseCoin);
		}
		retCoin.kakeru(eneNumBairitu * skillBairitu );
		retCoin.kakeru(addBairitu);
		// Example: base 100, slot 2, item factors 1.3 and 1 → 100 × 1.24 × 1.3 = 161.2. With
		// takarabako and item19 at 1 the result is 1612.
		if(takarabako == true){
			retCoin.kakeru(10d * item19TakarabakoCoin);
		}

		return retCoin;
	}

	/// <summary>
	/// Odd floors keep the setPos x and even floors mirror it. Floor 2 with 3 enemies gives x = 50,
	/// y = 246.
	/// </summary>
	public Vector2 getEnemyFirstPos(int floor){
		int enemyNum = floatEnemyTimes[floor];
		int k = 1;
		if(floor % 2 == 1)//左から
			k = -1;
		Vector2 vec = new Vector2(setPos[enemyNum-1][0],128 * floor - 10);
		vec.x = vec.x * -k;
		return vec;
	}

	/// <summary>
	/// Respawn timers restart higher on low floors (2.8–3 on floor 0, 1.2–1.6 on floor 1) than on
	/// floor 2 and up (0–0.5), so those floors refill sooner.
	/// </summary>
	void makeEnemy(int floor,int eneNum,bool firstMake = false){
		if(2 <= floor){
			enemyTime[floor][eneNum] = Random.Range(0f,0.5f);
		}else if(floor == 1){
			enemyTime[floor][eneNum] = Random.Range(1.2f,1.6f);
		}else{
			enemyTime[floor][eneNum] = Random.Range(2.8f,3f);
		}
		DataVIro81Wrapper.inst.setGEI_Add_NotSave(18);//全階の出た敵の数
		//0が出てからずれる
		int enemyNum = floatEnemyTimes[floor];
		int k = 1;
		if(floor % 2 == 1)//左から
			k = -1;
		Vector2 vec = new Vector2(setPos[enemyNum-1][eneNum],128 * floor - 10);
		vec.x = vec.x * -k;
		Enemy enemyObj = Instantiate(PEneC ,vec,Quaternion.identity,enemyObjLayer.transform);
		enemyObj.name = GALBETIAStrBuffer.enemy;

		// Item icons appear only on the floor's last slot, when the table has a count there and
		// the floor lies beyond the last floor whose items were granted.
		bool m = (DataVIro13.inst.enemyDropItemInfo[floor] != 0 && enemyNum - 1 == eneNum && DataVIro81Wrapper.getItemBestFloor < floor);
		int getItemTimes = 0;
		if(m){
			var all = getItemTimes = DataVIro13.inst.enemyDropItemInfo[floor];

			// Spacing narrows as the count rises. For all = 3: spacing 19, centring 2 × 9 + 2 =
			// 20, so the icons sit at 6, 25 and 44 units from the enemy, mirrored by k.
			int ItemHyoujiHabahaba = 13 + (3 - (all - 1)) * 6;//all2=18  all3=12 all4=6
			int GetImageOytiHanniHabahaba = (all - 1) * (ItemHyoujiHabahaba / 2) + all -1;
			if(all == 2){
				ItemHyoujiHabahaba -= 4;//18-4=14
				GetImageOytiHanniHabahaba+=8;//7+7+8=22
			}

			for(int i=0; i < all; i ++){
				Vector2 vecItem;
				vecItem = vec;
				vecItem.x = vecItem.x - (26f + i * ItemHyoujiHabahaba - GetImageOytiHanniHabahaba) *k;
				var aa=Instantiate(PDropItem,vecItem,Quaternion.identity,enemyObj.transform);
				var aaItemPos = aa.transform.localPosition;
				// Zeroing the local y keeps the icons level with their enemy parent.
				aaItemPos.y = 0;
				aa.transform.localPosition = aaItemPos;
			}
		}
		// Gold icons use the same last-slot and not-yet-granted rules as deleteEnemy and need
		// gameResetVarInt of at least 152. Otherwise mGold is cleared and goldIntData stays 0.
		bool mGold = (enemyNum - 1 == eneNum && DataVIro81Wrapper.getGoldItemBestSumFloor < floor && getEnemyDropGoldItem(floor));
		int goldIntData = 0;
		if(mGold){
			if(DataVIro81Wrapper.gameResetVarInt >= 152){
				Vector2 vecItem;
				vecItem = vec;
				vecItem.x = vecItem.x + (-26f)*k;
				var aa=Instantiate(PDropGoldItem,vecItem,Quaternion.identity,enemyObj.transform);
				var aaItemPos = aa.transform.localPosition;
				aaItemPos.y = 0;
				aa.transform.localPosition = aaItemPos;
				goldIntData = 1;
			}else{
				mGold = false;
			}
		}
		//EnemyDataSet
		double baseHP_forScByLevelUp = dataFloorBaseHP[floor] * dataFloorBaseHpSc[floor];
		double baseATK_forScByLevelUp = dataFloorBaseATK[floor] * dataFloorBaseAtkSc[floor];
		double hpScalByEnemyNum;//敵番号によるHPスケール
		double atkScalByEnemyNum;//敵番号によるATKスケール
		if(eneNum == 0){
			hpScalByEnemyNum = atkScalByEnemyNum = 1d;
		}else if(eneNum == 1){
			hpScalByEnemyNum = 1.08d;
			atkScalByEnemyNum = 1.02d;
		}else if(eneNum == 2){
			hpScalByEnemyNum = 1.14d;
			atkScalByEnemyNum = 1.06d;
		}else if(eneNum == 3){
			hpScalByEnemyNum = 1.22d;
			atkScalByEnemyNum = 1.1d;
		}else{
			hpScalByEnemyNum = 1.35d;
			atkScalByEnemyNum = 1.2d;//5
		}
		if(m){
			hpScalByEnemyNum *= 1.30;//　伝説の宝箱　通常敵　
			atkScalByEnemyNum *= 1.15;//　伝説の宝箱　通常敵　
		}
		hpScalByEnemyNum *= item27EnemyHpDown;
		atkScalByEnemyNum *= item28EnemyATKDown;
		// Chest chance is 0.0025 + 0.0175 × item18, e.g. 2% at factor 1 and 2.875% at 1.5.
		bool takarabako = (0.0025f + 0.0175f * item18TakarabakoRitu <= Random.value) ? false:true;
		// Never a chest on floors below index 25 or on boss floors (1-based multiples of 5).
		if((floor + 1) % 5 == 0 || floor < 25){//5の倍数の時ボス　100 200 300 400
			takarabako = false;
		}

		// Spawn animation speed: 12× during the first 3 s after a reset, 6× for the first fill of
		// a newly opened top floor, otherwise 1×.
		float startAnimeBaisoku = 1;
		if(startTime < 3f){
			startAnimeBaisoku = 12f;
		}else if(firstMake){
			startAnimeBaisoku = 6f;
		}

		enemyObj.setData(floor,eneNum,(enemyNum - 1 == eneNum),baseHP_forScByLevelUp * hpScalByEnemyNum,baseATK_forScByLevelUp * atkScalByEnemyNum,startAnimeBaisoku,takarabako,getItemTimes,goldIntData);
		if(skillOugonka){
			enemyObj.skillOugonkaOn();
		}

		// Registers the enemy, so UPD stops advancing this slot's timer and instead forwards
		// recovery time to the enemy.
		enemyObjC[floor][eneNum] = enemyObj;
		enemyObjOn[floor][eneNum] = true;
	}

	/// <summary>
	/// Always counts the kill and pays the coin. For the last slot it also marks the boss dead and
	/// grants any pending item and gold rewards once per floor.
	/// </summary>
	public void deleteEnemy(int floor,int eneNum,bool spriteROn,bool takarabako){

		enemyObjOn[floor][eneNum] = false;

		int enemyNum = floatEnemyTimes[floor];
		bool isBoss = false;
		if(enemyNum - 1 == eneNum){
			isBoss = true;
		}
		if(isBoss){
			enemyFloorBossDeadOn[floor] = true;
		}

		DataVIro81Wrapper.inst.setGEI_Add_NotSave(16);//全階倒した敵数

		BigDoubleGALBETIA fromEnemyC_coin = getCoin(floor,eneNum,takarabako);
		if(isBoss){
			bool resaveON = false;
			// Grants one item entry per count, each tagged with the floor index, then advances
			// getItemBestFloor so the same floor cannot pay again.
			if(DataVIro81Wrapper.getItemBestFloor < floor &&  DataVIro13.inst.enemyDropItemInfo[floor] != 0){
				int all = DataVIro13.inst.enemyDropItemInfo[floor];
				int[] itemNumA = new int[all];
				for(int i=0; i < all; i ++){
					itemNumA[i] = floor;
				}
				mainParaMana.setNotGetItem(itemNumA,false,false);
				DataVIro81Wrapper.getItemBestFloor = floor;
				resaveON = true;
			}
			if(getEnemyDropGoldItem(floor) && DataVIro81Wrapper.getGoldItemBestSumFloor < floor && DataVIro81Wrapper.gameResetVarInt >= 152){
				DataVIro81Wrapper.getGoldItemBestSumFloor = floor;
				mainParaMana.setNotGetGlodItem();
				int tuboGikoritu = (int)DataVIro81Wrapper.inst.getGEI(23);
				// -1 in slot 23 is read as 0 before the increment, so the first gold reward stores
				// 1.
				if(tuboGikoritu == -1){
					tuboGikoritu = 0;
				}
				tuboGikoritu += 1;
				DataVIro81Wrapper.inst.setGEI_NotSave(23, tuboGikoritu);
				resaveON = true;
			}
			// A delayed save is made only when a reward was recorded.
			if(resaveON){
					DataVIro81.inst.DelaySAVE(0.3f);
			}
		}


		// Coins are paid at once when spriteROn is set. Otherwise they are held in the first free
		// delay slot for 0.7 s, and paid at once if all 25 slots are busy.
		if(spriteROn){
			mainParaMana.addCoinP(fromEnemyC_coin);
		}else{
			bool nokoriZeroBBexist = false;
			for(int i=0; i<25; i++){
				if(delayCoinTime[i] == 0){
					if(delayCoin[i] == null){
						delayCoin[i] = new BigDoubleGALBETIA(0d);
					}
					delayCoin[i].set(fromEnemyC_coin);
					delayCoinTime[i] = 0.7f;
					nokoriZeroBBexist = true;
					break;
				}
			}
			if(nokoriZeroBBexist == false){
				mainParaMana.addCoinP(fromEnemyC_coin);
			}
		}
	}
	/// <summary>
	/// Killing the boss of the top active floor (activeFloorMax - 1) raises the max by one, opening
	/// the next floor. Floors lower down leave it unchanged.
	/// </summary>
	public void deadEnemyAndNotDeadMy(int floor,int eneNum){
		if(activeFloorMax <= floor + 2 && floatEnemyTimes[floor] - 1 == eneNum){
			activeFloorMax = floor + 2;
			if(0 < setAutoActiveFloorMin){
				activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
			}else if(activeFloorMin != setactiveFloorMin){
				activeFloorMinOn(setactiveFloorMin);
			}
		}
	}
	/// <summary>
	/// Reaching a floor opens up to two floors above it, and only ever raises the max.
	/// </summary>
	public void myKaidanOn(int floor){
		if(activeFloorMax < floor+2){
			activeFloorMax = floor+2;
			if(0 < setAutoActiveFloorMin){
				activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
			}else if(activeFloorMin != setactiveFloorMin){
				activeFloorMinOn(setactiveFloorMin);
			}
		}
	}

	public void setKousokuActiveFloor(int t){
		activeFloorNotOnKousokuHantei = t;
	}
	/// <summary>
	/// Applies the skill to every live enemy in the active range. Enemies spawned later pick it up
	/// in makeEnemy.
	/// </summary>
	public void skillOugonkaOnFunc(double skillOugonkaBairitu){
		this.skillOugonkaBairitu = skillOugonkaBairitu;
		skillOugonka = true;
		for(int i = activeFloorMin; i < activeFloorMax; i++){
			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n] == true){
					enemyObjC[i][n].skillOugonkaOn();
				}
			}
		}
	}
	public void skillOugonkaOffFunc(){
		skillOugonka = false;
		for(int i = activeFloorMin; i < activeFloorMax; i++){
			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n] == true){
					enemyObjC[i][n].skillOugonkaOff();
				}
			}
		}
	}
	public void updateActiveFloorMinAutoSet(){
		if(0 < setAutoActiveFloorMin){
			activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
		}else if(activeFloorMin != setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}
	}
	/// <summary>
	/// A positive sa makes the minimum trail the maximum by sa floors. Zero or less falls back to
	/// the fixed requested minimum.
	/// </summary>
	public void activeFloorMinAutoSet(int sa){
		setAutoActiveFloorMin = sa;
		if(0 < setAutoActiveFloorMin){
			activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
		}else if(activeFloorMin != setactiveFloorMin){
			activeFloorMinOn(setactiveFloorMin);
		}
	}
	/// <summary>
	/// The minimum is capped at bestFloor - 5 (never below 0) and never lowers; only gameReset
	/// returns it to 0. With bestFloor 30, a request of 40 becomes 25.
	/// </summary>
	public void activeFloorMinOn(int min){
		setactiveFloorMin = min;
		int maxkaihiCap = DataVIro81Wrapper.bestFloor - 5;
		if(maxkaihiCap < 0){
			maxkaihiCap = 0;
		}
		if(min > maxkaihiCap){
			min = maxkaihiCap;
		}

		if(activeFloorMin > maxkaihiCap){
			activeFloorMin = maxkaihiCap;
		}
		if(min < activeFloorMin){
			return;
		}
		activeFloorMin = min;
		mainGaUIC.setHuinTimes(min);
		// Retires every floor below the new minimum. Enemies with spriteROn play their death
		// animation; the rest are destroyed at once. Either way the slot stops being tracked.
		for(int i = 0; i < activeFloorMin; i++){
			floorOnEnemy[i] = false;
			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n] == true){
					if(!enemyObjC[i][n].spriteROn){
						Destroy(enemyObjC[i][n].gameObject);
						enemyObjOn[i][n] = false;
					}else{
						enemyObjC[i][n].enabled = true;
						enemyObjC[i][n].deadAnimeStartFromDead();
						enemyObjOn[i][n] = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Refreshes floorOnEnemy for the active range from the live flags.
	/// </summary>
	public void ManaCollider1(){
		for(int i = activeFloorMin; i < activeFloorMax ; i ++){

			bool existEnemyByFloorOn = false;

			int enemyAMax = floatEnemyTimes[i];
			for(int n=0; n < enemyAMax; n++){
				if(enemyObjOn[i][n]){
					existEnemyByFloorOn = true;
					break;
				}
			}
			floorOnEnemy[i] = existEnemyByFloorOn;
		}
	}

	/// <summary>
	/// myFloorTiems is indexed by floor and must cover activeFloorMax. A zero entry disables the
	/// floor's live enemies, and any other value enables them.
	/// </summary>
	public void ManaCollider3(int[] myFloorTiems){
		for(int i = activeFloorMin; i < activeFloorMax; i++){
			int enemyAMax = floatEnemyTimes[i];
			if(myFloorTiems[i] == 0){
				for(int n=0; n < enemyAMax; n++){
					if(enemyObjOn[i][n] == true){
						enemyObjC[i][n].setEnebleFlase();
					}
				}
			}else{
				for(int n=0; n < enemyAMax; n++){
					if(enemyObjOn[i][n] == true){
						enemyObjC[i][n].setEnebleTrue();
					}
				}
			}
		}
	}
	/// <summary>
	/// Delayed coin slots. A time of 0 marks a free slot that deleteEnemy may reuse.
	/// </summary>
	private BigDoubleGALBETIA[] delayCoin = new BigDoubleGALBETIA[25];
	private float[] delayCoinTime = new float[25];
	private float startTime;
	private float seisanTime;
	private float delayCoinUpdateTime;
	private float floorAnimeTime;
	/// <summary>
	/// Step of the floor grow-in animation, 0–15. Any higher value finishes the floor.
	/// </summary>
	private float floorAnimeMode;
	private int notMakeFloorTimes;
	/// <summary>
	/// Does nothing until the game has started and while paused. It then runs three jobs, each on
	/// its own accumulated timer.
	/// </summary>
	public void UPD(){

		if(mainC.gameStartOn == false || mainC.pouse == true){
			return;
		}
		startTime += Time.deltaTime;
		delayCoinUpdateTime += Time.deltaTime;
		// Checked about every 0.1 s; each pending slot loses the whole elapsed time and pays out
		// once it reaches 0.
		if(0.1f < delayCoinUpdateTime){
			for(int i=0; i<25; i++){
				if(delayCoinTime[i] != 0){
					delayCoinTime[i] -= delayCoinUpdateTime;
					if(delayCoinTime[i] <= 0){
						delayCoinTime[i] = 0;
						mainParaMana.addCoinP(delayCoin[i]);
					}
				}
			}
			delayCoinUpdateTime = 0;
		}


		seisanTime += Time.deltaTime;
		// Spawn tick about every 0.2 s. Dead slots accumulate the elapsed time; a dead slot at 0.3
		// needs about 21 ticks to reach 4.5.
		if(seisanTime > 0.2f){//これ以下にすると　遅い　5MAXだと　25回のfor文遅くなる
			for(int i = activeFloorMin; i < activeFloorMax; i ++){
				int enemyAMax = floatEnemyTimes[i];
				for(int n=0; n < enemyAMax; n++){
					if(enemyObjOn[i][n] == false){
						enemyTime[i][n] += seisanTime;
					}else{
						// Live enemies receive recovery time instead, scaled by item20 (0.7 at
						// level 30, which slows recovery).
						enemyObjC[i][n].kaihukuTimeFunc(seisanTime * item20KaihukuDeley);
					}
					if(enemyTime[i][n] >= 4.5){
						// The top floor uses the first-fill animation while its grow-in is still
						// in progress.
						if(i == activeFloorMax - 1 && activeFloorNotOn != activeFloorMax){
								makeEnemy(i,n,true);
						}else{
							makeEnemy(i,n);
						}
					}
				}
			}
			seisanTime = 0;
		}
		// Animates floors one at a time until activeFloorNotOn catches up with activeFloorMax,
		// playing the sound once per new maximum.
		if(activeFloorNotOn != activeFloorMax){
			if(activeFloorNotOn2 != activeFloorMax){
				seC.touZouka();
				activeFloorNotOn2 = activeFloorMax;
			}

			float scaleSpeedBairitu = Time.deltaTime * 9.5f;

		// Floors at or below the fast threshold animate 1.5× faster and skip straight to step 4.
		if(activeFloorNotOn <= activeFloorNotOnKousokuHantei)
		{

			scaleSpeedBairitu = scaleSpeedBairitu * 1.5f;
			if(4f > floorAnimeMode)
				floorAnimeMode = 4f;
		}
			// A missing floor object leaves activeFloorNotOn unchanged, so the animation waits
			// until the object exists.
			if(floorA[activeFloorNotOn] != null ){
				var transFloor = floorA[activeFloorNotOn].transform;
				var transNum = floorNumA[activeFloorNotOn].transform;
				Vector3 scale1_floor = transFloor.localScale;
				float makeS = -1;
				float mul = 1;
				float plus = 0;
				float makeS_sub = 0;
				// Each step moves y from plus linearly by makeS_sub, up when mul = 1 and down when
				// mul = -1. Mode 0 runs y from 0 to 0.2 in about 16 ms (rate 9.5 × 1.3 / 0.2 ≈ 62
				// per second). Later steps overshoot and settle, producing a bounce.
				if(floorAnimeMode == 0){
					makeS = 1.3f;
					mul = 1;
					plus = 0;
					makeS_sub = 0.2f;
				}else if(floorAnimeMode == 1){
					makeS = 1.1f;
					mul = 1;
					plus = 0.2f;
					makeS_sub = 0.2f;
				}else if(floorAnimeMode == 2){
					makeS = 0.95f;
					mul = 1;
					plus = 0.4f;
					makeS_sub = 0.2f;
				}else if(floorAnimeMode == 3){
					makeS = 0.8f;
					mul = 1;
					plus = 0.6f;
					makeS_sub = 0.2f;
				}else if(floorAnimeMode == 4){
					makeS = 0.7f;
					mul = 1;
					plus = 0.8f;
					makeS_sub = 0.1f;
				}else if(floorAnimeMode == 5){
					makeS = 0.6f;
					mul = 1;
					plus = 0.9f;
					makeS_sub = 0.1f;
				}else if(floorAnimeMode == 6){
					makeS = 0.58f;
					mul = 1;
					plus = 1f;
					makeS_sub = 0.15f;
				}else if(floorAnimeMode == 7){
					makeS = 0.5f;
					mul = 1;
					plus = 1.15f;
					makeS_sub = 0.15f;
				}else if(floorAnimeMode == 8){
					makeS = 0.3f;
					mul = 1;
					plus = 1.4f;
					makeS_sub = 0.1f;
				}else if(floorAnimeMode == 9){
					makeS = 0.5f;
					mul = -1;
					plus = 1.3f;
					makeS_sub = 0.15f;
				}else if(floorAnimeMode == 10){
					makeS = 0.65f;
					mul = -1;
					plus = 1.15f;
					makeS_sub = 0.15f;
				}else if(floorAnimeMode == 11){
					makeS = 0.55f;
					mul = -1;
					plus = 1f;
					makeS_sub = 0.1f;
				}else if(floorAnimeMode == 12){
					makeS = 0.4f;
					mul = -1;
					plus = 0.9f;
					makeS_sub = 0.05f;
				}else if(floorAnimeMode == 13){
					makeS = 0.5f;
					mul = 1;
					plus = 0.85f;
					makeS_sub = 0.15f;
				}else if(floorAnimeMode == 14){
					makeS = 0.5f;
					mul = 1;
					plus = 1f;
					makeS_sub = 0.05f;
				}else if(floorAnimeMode == 15){
					makeS = 0.4f;
					mul = -1;
					plus = 1.05f;
					makeS_sub = 0.05f;
				}else{
					// Past the last step the floor snaps to full height and the next floor begins.
					scale1_floor.y = 1;
					floorAnimeTime = floorAnimeMode = 0;
					activeFloorNotOn++;
				}
				if(makeS != -1){
					floorAnimeTime += scaleSpeedBairitu * (makeS / makeS_sub);
					scale1_floor.y = plus + mul * floorAnimeTime * makeS_sub;
					// Height is kept within 0–1.2, so step 8 (1.4 + up to 0.1) is held at 1.2.
					if(scale1_floor.y > 1.2f){
						scale1_floor.y = 1.2f;
					}
					if(scale1_floor.y < 0){
						scale1_floor.y = 0;
					}
					if(floorAnimeTime >= 1){

						floorAnimeTime = 0;
						floorAnimeMode += 1;
					}
				}
				// The floor-number object is scaled together with its floor.
				transFloor.localScale = scale1_floor;
				transNum.localScale = scale1_floor;
			}
		}



	}
}
