/*
 * Chooses which item a floor drop gives, levels that item up and serves cached per-item parameter
 * objects to the rest of the game. LVUPITEM_GetItemFromFloorLevel first tries fixed picks for
 * special or early floors. Otherwise it draws from the rank-sorted ID list built by getItemRankID,
 * then passes the draw through a long chain of per-item gates that mostly fall back to IDs 1 or 2
 * (29–32 on deep floors). A chosen item is levelled through LVUPITEM_GetItem, which makes
 * allItemUpdate tell the other managers to refresh. GetDataFromIID keeps lvItemParame in step with
 * current levels, and getPara/getPara2 read from it, subtracting the shared static
 * fireSorwdHenkinTimes from item 46's level.
 */
using UnityEngine;
using System;

public class KakeraParameMane : MonoBehaviour
{
	public MainGame mainC;
	public MyManager myManaC;

	public EnemyFloorManager enemyFloorMane;
	public ItemDataMana itemDataMana;
	public ParameMane parameMana;
	/// <summary>
	/// Cache indexed by item ID, allocated on the first GetDataFromIID call. A slot is rebuilt
	/// whenever its stored lv no longer matches the item's current level.
	/// </summary>
	private ItemParame[] lvItemParame;

	/// <summary>
	/// Static, so every instance shares it. It is loaded from storage only when the cache is first
	/// allocated, and getPara/getPara2 subtract it from item 46's level.
	/// </summary>
	[HideInInspector]
	public static int fireSorwdHenkinTimes = 0;
	
	/// <summary>
	/// Allocating the cache is also the point where the stored counter is read, so
	/// fireSorwdHenkinTimes keeps its default 0 until the first data lookup.
	/// </summary>
	ItemParame[] getLvItemParame ()
	{
		if (lvItemParame == null) {
			lvItemParame = new ItemParame[itemDataMana.GetItemTimes ()];
			fireSorwdHenkinTimes = ES2Load.LoadInt (0, "fsHeTi");
		}
		return lvItemParame;
	}

	/// <summary>
	/// Persists under the same key that getLvItemParame reads, then rebuilds item 46's shop text if
	/// that slot is cached, so the displayed value reflects the new offset at once.
	/// </summary>
	public void fireSorwdHenkinFunc (int times)
	{
		fireSorwdHenkinTimes = times;
		ES2Load.Save<int> (fireSorwdHenkinTimes, "fsHeTi");
		
		if (lvItemParame != null) {
			if (lvItemParame [46] != null) {
				lvItemParame [46].SetShopStrData ();
			}
		}
	}
	
	public void gameStart ()
	{
		allItemUpdate ();
	}

	/// <summary>
	/// Display total: the summed item levels plus DataVIro81Wrapper.notGetItemTimes.
	/// </summary>
	public int getItemLv_nkoriItemSum_Hyouziyou ()
	{
		int lvSum = ItemFuncExtends.inst.getItemLvSum ();
		return lvSum + DataVIro81Wrapper.notGetItemTimes;
	}
	
	/// <summary>
	/// Levels the item up first, so data returned with onGetData is rebuilt at the new level.
	/// Without onGetData it returns null. notAllItemUpdate skips the manager refresh.
	/// </summary>
	public ItemParame LVUPITEM_GetItemFromItemID (int itemID, bool onGetData = false, bool notAllItemUpdate = false)
	{
		LVUPITEM_GetItem (itemID, notAllItemUpdate);
		if (onGetData) {
			return GetDataFromIID (itemID);
		}
		return null;
	}

	/// <summary>
	/// Returns every item ID sorted by ascending rank. Capped items get rank -1, and their count
	/// goes to tempLvmaxTimes so callers can skip that leading block. A max of 0 means uncapped.
	/// Example: droprank 1, droprank2 0.2, lv 10 gives 1 + (0.5+0.5)·(1 + 0.2·0.5·10) = 1 + 1·2 =
	/// 3.
	/// </summary>
	public int[] getItemRankID ()
	{
		int dataItemTimes = itemDataMana.GetItemTimes ();
		int[] itemRankID = new int[dataItemTimes];
		float[] itemRank = new float[dataItemTimes];

		float temp = 0;
		int lvmaxTimes = 0;
		for (int i = 0; i < dataItemTimes; i++) {
			int itemID = i;
			
			int lv = ItemFuncExtends.inst.getItemLV (itemID);
			ItemData_DO data = itemDataMana.GetItemData_DO (itemID);
			
			if (data.max <= lv && data.max != 0) {
				itemRankID [i] = itemID;
				itemRank [i] = -1;
				lvmaxTimes++;
			} else {
				float baserank = data.droprank;
				float add_lvup = data.droprank2;
				float rank = baserank + (0.5f + baserank * 0.5f) * (1 + add_lvup * 0.5f * lv);

				if (rank > temp) {
					temp = rank;
				}
				itemRankID [i] = itemID;
				itemRank [i] = rank;
			}
		}
		// Exchange sort over both arrays in step. It keeps the ID at the same index as its rank,
		// so capped items lead as long as computed ranks stay above -1.
		for (int i = 0; i < dataItemTimes; i++) {
			for (int j = i; j < dataItemTimes; j++) {
				if (itemRank [i] > itemRank [j]) {
					float rankTemp = itemRank [j];
					itemRank [j] = itemRank [i];
					itemRank [i] = rankTemp;

					int idTemp = itemRankID [j];
					itemRankID [j] = itemRankID [i];
					itemRankID [i] = idTemp;
				}
			}
		}
		
		// Written here and read right after by LVUPITEM_GetItemFromFloorLevel. Its initial -1
		// marks that no ranking has been computed yet.
		tempLvmaxTimes = lvmaxTimes;
		return itemRankID;
	}

	int tempLvmaxTimes = -1;
	
	/// <summary>
	/// Returns the ItemParame for one drop on the given floor and levels the item up only when get
	/// is true, so false gives a preview. The fixed picks return early. Everything after them
	/// rewrites itemID2 in sequence, so a later block can override an earlier one.
	/// </summary>
	public ItemParame LVUPITEM_GetItemFromFloorLevel (int floor, bool get)
	{
		
		// On half of calls, floors 349/449/549 give 30 (29 at a 40% chance on 449), and floors
		// 749/849 give 32 (31 at a 40% chance on 849). A capped pick falls through to the normal
		// path.
		if (UnityEngine.Random.value < 0.5f) {
			if (floor == 349 || floor == 449 || floor == 549) {
				int itemID = 30;
				if (floor == 449 && UnityEngine.Random.value < 0.4f) {
					itemID = 29;
				}
				
				if (!Tool_ItemMaxCheck (itemID)) {
					if (get) {
						LVUPITEM_GetItem (itemID);
					}
					return GetDataFromIID (itemID);
				}
			}
			
			if (floor == 749 || floor == 849) {
				int itemID = 32;
				if (floor == 849 && UnityEngine.Random.value < 0.4f) {
					itemID = 31;
				}
				if (!Tool_ItemMaxCheck (itemID)) {
					if (get) {
						LVUPITEM_GetItem (itemID);
					}
					return GetDataFromIID (itemID);
				}
			}
		}

		// While item 44 is still level 0, the first 30 floors hand it out directly.
		if (floor <= 29) {
			int lv = GetDataFromIID (44).lv;
			if (lv == 0) {
				int itemID = 44;
				if (!Tool_ItemMaxCheck (itemID)) {
					if (get) {
						LVUPITEM_GetItem (itemID);
					}
					return GetDataFromIID (itemID);
				}
			}
		}
		
		if (floor <= 59) {
			int itemID = 2;
			if (!Tool_ItemMaxCheck (itemID)) {
				if (get) {
					LVUPITEM_GetItem (itemID);
				}
				return GetDataFromIID (itemID);
			}
		}
		
		// Floors 60–79 give 1 on a first run (resetTimes 0) and 2 afterwards. From 5 resets on, it
		// is a 30/70 split between 1 and 2.
		if (floor <= 79) {
			int itemID = 1;
			if (DataVIro81Wrapper.resetTimes != 0) {
				itemID = 2;
			}

			if (DataVIro81Wrapper.resetTimes >= 5) {
				if (UnityEngine.Random.value < 0.3f) {
					itemID = 1;
				} else {
					itemID = 2;
				}
			}
			if (!Tool_ItemMaxCheck (itemID)) {
				if (get) {
					LVUPITEM_GetItem (itemID);
				}
				return GetDataFromIID (itemID);
			}
		}
		
		int dataItemTimes = itemDataMana.GetItemTimes ();
		
		// The rest of the pick treats the floor as 999 on a small roll. Above 549 a failed 0.75%
		// roll still gets the 0.6% roll of the next branch.
		if (floor > 549 && UnityEngine.Random.value < 0.0075f) {
			floor = 999;
		} else if (floor > 349 && UnityEngine.Random.value < 0.006f) {
			floor = 999;
		}

		int[] itemRankID = getItemRankID ();
		if (tempLvmaxTimes == -1) {
			Debug.Log ("error");
		}
		int lvmaxTimes = tempLvmaxTimes;
		// hirosa is the fraction of the non-capped part of the ranking that may be drawn from, and
		// it grows with floor up to 0.9. Example: 58 items, 8 capped, floor 500 with hirosa 0.45
		// gives index 8 + (int)(50·r), r in [0, 0.45], so indexes 8–30. Low-rank items sit at the
		// front.
		float hirosa = (floor * 0.0008f) + UnityEngine.Random.Range (0f, 0.05f);
		if (hirosa > 0.9f) {
			hirosa = 0.9f;
		}

		int itemID2 = itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa))];
		if (itemID2 == 36) {
			if (DataVIro81Wrapper.resetTimes == 0) {
				itemID2 = 2;
			}
		}

		// Once item 1 or 2 reaches level 400, 75% of draws give 36 instead while 36's level is at
		// most 65% of theirs. Example: with lv1 at 400, 36 must be 260 or lower.
		if (itemID2 == 1 || itemID2 == 2) {
			int lv1 = GetDataFromIID (itemID2).lv;
			if (lv1 >= 400) {
				if (UnityEngine.Random.value <= 0.75f) {
					int lvHyaku = GetDataFromIID (36).lv;
					if (lvHyaku <= (lv1 * 0.65f)) {
						itemID2 = 36;
					}
				}
			}
		}

		// vnLv is captured here and reused by the item 54 gate. While 39 is unowned, 85% of draws
		// force it once the floor passes 145 plus a nested random offset. The offset is 0–108,
		// because Unity's int Range excludes its max.
		int vnLv = GetDataFromIID (39).lv;
		if (vnLv == 0) {
			if (UnityEngine.Random.value < 0.85f) {
				if (floor > 145 + UnityEngine.Random.Range (0, UnityEngine.Random.Range (10, 110))) {
					itemID2 = 39;
				}
			}
		}

		// Bumps the floor used by the later threshold tests: 4.5% of draws add 50, 2.5% add 100,
		// 0.5% add 150. hirosa is already fixed by now, so it is unaffected.
		float randS = UnityEngine.Random.value;
		if (randS <= 0.045f) {
			floor += 50;
		} else if (randS <= 0.070) {
			floor += 100;
		} else if (randS <= 0.075) {
			floor += 150;
		}
		// The "penaruti" flags block most rare items. The first is true on 83.6% of draws whatever
		// the floor. The 100 and 50 flags are true unless floor+1 is a multiple of 100 or 50 (e.g.
		// 199, 249). _dake is true only on those multiples of 50.
		bool floorMastD_50_penaruti = UnityEngine.Random.value > 0.164f;
		bool floorMastD_100_penaruti = ((floor + 1) % 100) != 0;
		bool floorMastD_50_penaruti2 = ((floor + 1) % 50) != 0;
		bool floorMastD_50_dake = !floorMastD_50_penaruti2;

		if (itemID2 == 26) {
			int lv26x = GetDataFromIID (itemID2).lv;
			if (
				floorMastD_50_penaruti ||
				floorMastD_100_penaruti ||
            ((lv26x <= 0) && (floor < 500)) ||
            ((lv26x <= 1) && (floor < 1100)) ||
            ((lv26x >= 2) && (floor < 1500)) ||
            ((lv26x >= 2) && (UnityEngine.Random.value > (0.5f + floor * 0.0001f)))
			) {
				// Redraws with a slightly narrowed window. A redraw that lands on 26 again becomes
				// 2.
				itemID2 = (itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * (1f - ((int)(0.06 * 100)) * 0.01f)))]);
				if (itemID2 == 26) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 36) {
			// 36 is redrawn on 20% of multiple-of-50 floors, and always above floor 500.
			if (floorMastD_50_dake && UnityEngine.Random.value < 0.2f) {
				itemID2 = itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * (1f - ((int)(0.06 * 100)) * 0.01f)))];
			} else if (floor > 500) {
				itemID2 = itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * (1f - ((int)(0.06 * 100)) * 0.01f)))];
			}
		}
		
		// Item 47 depends on item 25. Up to level 2 of 25, every draw of 47 is redrawn with a 0.7
		// window.
		if (itemID2 == 47) {
			int lv25 = GetDataFromIID (25).lv;
			if (lv25 <= 2) {
				itemID2 = itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * 0.7f))];
				if (itemID2 == 47) {
					itemID2 = 2;
				}
			} else {
				int lv = GetDataFromIID (itemID2).lv;
				// Off multiple-of-50 floors 47 is always redrawn. Otherwise it is redrawn below
				// floor 110 + 7·lv − 5·lv25 on a roll, e.g. lv 10 and lv25 5 give floor 155 and a
				// 95.5% chance.
				if (
					        floorMastD_50_penaruti2 ||
					        (floor < ((110 + 7 * lv) - lv25 * 5) &&
					        (UnityEngine.Random.value < 0.98f - lv25 * 0.005f))
					) {
					itemID2 = (itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * 0.7f))]);
					if (itemID2 == 47) {
						itemID2 = 2;
					}
				}
				// Each level threshold rolls on its own, so at level 40000 item 47 faces four
				// separate chances of becoming 2.
				if (lv >= 10000) {
					if (UnityEngine.Random.value < 0.3f) {
						itemID2 = 2;
					}
				}
				if (lv >= 20000) {
					if (UnityEngine.Random.value < 0.2f) {
						itemID2 = 2;
					}
				}
				if (lv >= 30000) {
					if (UnityEngine.Random.value < 0.3f) {
						itemID2 = 2;
					}
				}
				if (lv >= 40000) {
					if (UnityEngine.Random.value < 0.3f) {
						itemID2 = 2;
					}
				}
			}
		}
		
		// 56 needs item 47 at level 500 or more and at least 500 times 56's own level, plus floor
		// 200. Off multiple-of-50 floors it also loses 30% of draws.
		if (itemID2 == 56) {
			int lv = GetDataFromIID (itemID2).lv;
			int lv47 = GetDataFromIID (47).lv;
			if (lv47 < 500) {
				itemID2 = 2;
			}
			if (lv47 < (lv * 500)) {
				itemID2 = 2;
			}
			if ((floorMastD_50_penaruti2 && UnityEngine.Random.value < 0.3f) || floor < 200) {
				itemID2 = 2;
			}
		}
		
		// Above level 9, item 4 survives only on a multiple-of-50 floor, after winning the 16.4%
		// roll, and at floor 150 + 40·lv or higher. Example: lv 10 needs floor 550.
		if (itemID2 == 4) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv > 9) {
				if (floorMastD_50_penaruti || floorMastD_50_penaruti2 || floor < (150 + 40 * lv)) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 3) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv >= 15) {
				if (UnityEngine.Random.value < 0.5f) {
					itemID2 = 1;
				}
			}
			if (lv >= 21) {
				if (UnityEngine.Random.value < 0.4f) {
					itemID2 = 1;
				}
			}
			if (lv >= 24) {
				if (UnityEngine.Random.value < 0.7f) {
					itemID2 = 1;
				}
			}
			if (lv >= 27) {
				if (UnityEngine.Random.value < 0.6f) {
					itemID2 = 1;
				}
			}
		} else if (itemID2 == 6) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv > 20) {
				if (floorMastD_50_penaruti || floorMastD_50_penaruti2 || floor < (300)) {
					itemID2 = 1;
				}
			}
			if (lv >= 15) {
				if (UnityEngine.Random.value < 0.5f) {
					itemID2 = 1;
				}
			}
			if (lv >= 18) {
				if (UnityEngine.Random.value < 0.5f) {
					itemID2 = 1;
				}
			}
			if (lv >= 22) {
				if (UnityEngine.Random.value < 0.5f) {
					itemID2 = 1;
				}
			}
			
			
		} else if (itemID2 == 55) {
			int lv = GetDataFromIID (itemID2).lv;
			
			if (lv >= 2) {
				if (UnityEngine.Random.value < 0.3f) {
					itemID2 = 1;
				}
			}
			if (lv >= 4) {
				if (UnityEngine.Random.value < 0.7f) {
					itemID2 = 1;
				}
			}
			if (lv >= 5) {
				if (UnityEngine.Random.value < 0.9f) {
					itemID2 = 1;
				}
			}
			if (lv >= 7) {
				if (UnityEngine.Random.value < 0.9f) {
					itemID2 = 1;
				}
			}
			
			if (floorMastD_50_penaruti2) {
				itemID2 = 1;
			}
			itemID2 = Hosei1OR2 (itemID2);
		} else if (itemID2 == 34 || itemID2 == 35) {
			int lv = GetDataFromIID (itemID2).lv;
			if (floorMastD_50_penaruti || floorMastD_50_penaruti2 || ((lv <= 0) && (floor < 350)) || ((lv >= 1) && (floor < (460 + lv * 40)))) {
				itemID2 = 2;
			} else if (lv >= 2 && UnityEngine.Random.value < 0.3f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 3 && UnityEngine.Random.value < 0.4f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 5 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 10 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 20 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 45 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (floor < 900) {
				if ((lv >= 48) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				} else if ((lv >= 58) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				} else if ((lv >= 68) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				}
			} else if (floor < 1100) {
				if ((lv >= 48) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 58) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 68) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 37 || itemID2 == 38) {
			int lv = GetDataFromIID (itemID2).lv;
			int lv_1 = GetDataFromIID (itemID2 - 3).lv;
			if (lv_1 == 0) {
				itemID2 = 2;
			} else if (floorMastD_50_penaruti || floorMastD_50_penaruti2 || (((lv <= 0) && (floor < 500)) || ((lv >= 1) && (floor < (620 + lv * 46))))) {
				itemID2 = 2;
			} else if (lv >= 2 && UnityEngine.Random.value < 0.4f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 3 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 5 && UnityEngine.Random.value < 0.7f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 10 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 20 && UnityEngine.Random.value < 0.5f - floor * 0.00005f) {
				itemID2 = 2;
			} else if (lv >= 20 && UnityEngine.Random.value < 0.5f) {
				itemID2 = 1;
			} else if (lv >= 25 && UnityEngine.Random.value < 0.25f) {
				itemID2 = 1;
			} else if (lv >= 28 && UnityEngine.Random.value < 0.25f) {
				itemID2 = 1;
			} else if (floor < 1400) {
				if ((lv >= 22) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				} else if ((lv >= 24) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				} else if ((lv >= 26) && (UnityEngine.Random.value < 0.4f)) {
					itemID2 = 2;
				}
			} else if (floor < 1600) {
				if ((lv >= 22) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 24) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 26) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 23) {
			int lv = GetDataFromIID (itemID2).lv;
			if (
               floorMastD_50_penaruti ||
               floorMastD_50_penaruti2 ||
               ((lv <= 0) && (floor < 250)) ||
               ((lv == 1) && (floor < 300)) ||
               ((lv >= 2) && (floor < (350 + lv * 35 + ((lv < 6) ? 0 : 100))))
			) {
				itemID2 = 2;
			} else if (lv >= 91 && UnityEngine.Random.value < 0.8f) {
				itemID2 = 2;
			} else if (lv >= 20 && UnityEngine.Random.value > (0.1f + floor * 0.00006f)) {
				itemID2 = 2;
			} else if ((lv >= 16) && (UnityEngine.Random.value > (0.2f + floor * 0.00008f))) {
				itemID2 = 2;
			} else if ((lv >= 12) && (UnityEngine.Random.value > (0.3f + floor * 0.00010f))) {
				itemID2 = 2;
			} else if ((lv >= 8) && (UnityEngine.Random.value > (0.5f + floor * 0.00010f))) {
				itemID2 = 2;
			} else if ((lv >= 5) && (UnityEngine.Random.value > (0.8f + floor * 0.00010f))) {
				itemID2 = 2;
			} else if (floor < 1000) {
				if ((lv >= 20) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 40) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 60) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				} else if ((lv >= 80) && (UnityEngine.Random.value < 0.3f)) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 25) {
			int lv = GetDataFromIID (itemID2).lv;
			if (
               floorMastD_50_penaruti ||
               floorMastD_50_penaruti2 ||
               (floor < (110 + lv * 90 + lv * lv * 6 + ((lv < 7) ? 0 : 150) + ((lv < 9) ? 0 : (90 + lv * lv * 0.5f))))
			) {
				itemID2 = 2;
			} else if (lv >= 9 && UnityEngine.Random.value < 0.5f) {
				itemID2 = 2;
			}
		} else if (itemID2 == 21 || itemID2 == 22) {
			int lv = GetDataFromIID (itemID2).lv;
			float floor2 = 101 + lv * 36 + ((lv < 3) ? 0 : 100) + ((lv < 5) ? 0 : 70) + ((lv < 10) ? 0 : 90) + ((lv < 25) ? 0 : 80) + ((lv < 35) ? 0 : 80);
			if (floor2 > 1199) {
				floor2 = floor2 * 0.5f + 599.5f;
			}
			if (floor2 > 1499) {
				floor2 = floor2 * 0.5f + 749.5f;
			}
			if (floor2 > 1899) {
				floor2 = floor2 * 0.5f + 949.5f;
			}

			if (
               floorMastD_50_penaruti ||
               floorMastD_100_penaruti ||
				floor < floor2
			) {
				itemID2 = 2;
			} else if (lv >= 25 && UnityEngine.Random.value < 0.3f) {
				itemID2 = 2;
			}
		} else if (itemID2 == 27 || itemID2 == 28) {
			int lv = GetDataFromIID (itemID2).lv;
			float floor2 = (132 + lv * 33 + ((lv < 3) ? 0 : 100) + ((lv < 5) ? 0 : 80) + ((lv < 10) ? 0 : 90) + ((lv < 25) ? 0 : 90) + ((lv < 35) ? 0 : 80));
			if (
               floorMastD_50_penaruti ||
               floorMastD_100_penaruti ||
				floor < floor2
			) {
				itemID2 = 2;
			} else if (lv >= 25 && UnityEngine.Random.value < 0.3f) {
				itemID2 = 2;
			}
		}
		
		// Unowned 48 only needs floor 140. Owned 48 needs a multiple-of-50 floor and floor 240 +
		// 41·lv.
		if (itemID2 == 48) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv >= 1) {
				if (floorMastD_50_penaruti2 || floor < (240 + lv * 41)) {
					itemID2 = 2;
				}
			} else {
				if (floor < 140) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 49) {
			int lv = GetDataFromIID (itemID2).lv;
			if (floorMastD_50_penaruti2 || floor < (230 + lv * 45)) {
				itemID2 = 2;
			}
		} else if (itemID2 == 50) {
			int lv = GetDataFromIID (itemID2).lv;
			if (floorMastD_50_penaruti2 || floor < (210 + lv * 49)) {
				itemID2 = 2;
			}
		} else if (itemID2 == 51) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv >= 1) {
				if (floor < (200 + lv * 35)) {
					itemID2 = 2;
				}
			} else {
				if (floor < (160)) {
					itemID2 = 2;
				}
			}
			if (lv >= 24) {
				if (UnityEngine.Random.value < 0.3f) {
					itemID2 = 2;
				}
			}
			if (lv >= 26) {
				if (UnityEngine.Random.value < 0.3f) {
					itemID2 = 2;
				}
			}
		} else if (itemID2 == 53) {
			int lv = GetDataFromIID (itemID2).lv;
			
			float floor2 = (760 + 5 * lv);
			
			if (floorMastD_50_penaruti || floorMastD_50_penaruti2 || floor < floor2) {
				itemID2 = 2;
			} else if (lv >= 2 && UnityEngine.Random.value < 0.1f) {
				itemID2 = 2;
			} else if (lv >= 3 && UnityEngine.Random.value < 0.3f) {
				itemID2 = 2;
			} else if (lv >= 10 && UnityEngine.Random.value < 0.15f) {
				itemID2 = 1;
			} else if (lv >= 50 && UnityEngine.Random.value < 0.25f) {
				itemID2 = 1;
			} else if (lv >= 80 && UnityEngine.Random.value < 0.25f) {
				itemID2 = 2;
			}
		} else if (itemID2 == 57) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv == 0) {
				if (UnityEngine.Random.value < 0.9f) {
					if (floorMastD_50_penaruti2 || floor < (149)) {
						itemID2 = 2;
					}
				} else {
					if (floor < (225)) {
						itemID2 = 2;
					}
				}
			} else {
				if (floorMastD_100_penaruti || floor < (800f + lv * 200)) {
					itemID2 = 2;
				}
			}
		}
		
		// The threshold 20·lv·(lv−1) − 100 is −100 at level 0 or 1, so it never blocks there.
		// Level 5 needs floor 300.
		if (itemID2 == 33) {
			int lv = GetDataFromIID (itemID2).lv;
			if (floor < (20 * lv * (lv - 1) - 100)) {
				itemID2 = 2;
			}
		} else if (itemID2 == 39) {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv != 0) {
				int hyvmaxup = 0;
				if (lv >= 10) {
					hyvmaxup = 150 + lv * 8;
				}
				if (lv >= 5 && lv < 10) {
					hyvmaxup = 60 + (lv - 5) * 8;
				}
				if (floor < (180 + lv * 36 + hyvmaxup)) {
					itemID2 = 2;
				}
				if (lv >= 10) {
					if (UnityEngine.Random.value < 0.45f) {
						itemID2 = 2;
					}
				}
				if (lv >= 12) {
					if (UnityEngine.Random.value < 0.45f) {
						itemID2 = 2;
					}
				}
				if (lv >= 14) {
					if (UnityEngine.Random.value < 0.45f) {
						itemID2 = 2;
					}
				}
			}
		} else if (itemID2 == 54) {
			if (vnLv <= 14) {
				itemID2 = 2;
			}
			if (vnLv <= 15) {
				if (UnityEngine.Random.value < 0.7f) {
					itemID2 = 1;
				}
			}
			
			int lv = GetDataFromIID (itemID2).lv;
			if (floor < (850 + lv * 80)) {
				itemID2 = 1;
			} else if (floorMastD_100_penaruti) {
				itemID2 = 2;
			} else if (lv >= 1 && UnityEngine.Random.value < 0.40f) {
				itemID2 = 2;
			} else if (lv >= 3 && UnityEngine.Random.value < 0.60f) {
				itemID2 = 2;
			} else if (lv >= 5 && UnityEngine.Random.value < 0.40f) {
				itemID2 = 1;
			} else if (lv >= 6 && UnityEngine.Random.value < 0.90f) {
				itemID2 = 1;
			} else if (lv >= 7 && UnityEngine.Random.value < 0.40f) {
				itemID2 = 2;
			} else if (lv >= 9 && UnityEngine.Random.value < 0.90f) {
				itemID2 = 2;
			}
			
			itemID2 = Hosei1OR2 (itemID2);
		} else if (itemID2 == 40) {
			int lv = GetDataFromIID (itemID2).lv;
			if (floor < (250 + 39 * lv)) {
				itemID2 = 1;
			}
		} else if (itemID2 == 41) {
			int lv40 = GetDataFromIID (40).lv;
			int lv41 = GetDataFromIID (itemID2).lv;
			if (lv40 == 0 || floor < (290 + 190 * lv41)) {
				itemID2 = 1;
			}
			if (lv41 >= 3 && UnityEngine.Random.value < 0.5f) {
				itemID2 = 1;
			}
		} else if (itemID2 == 42) {
			int lv40 = GetDataFromIID (40).lv;
			int lv = GetDataFromIID (itemID2).lv;
			if (lv40 == 0 || floor < (220f + lv * 2.4f)) {
				itemID2 = 1;
			}
			if (lv >= 350 && UnityEngine.Random.value < 0.3f) {
				itemID2 = 2;
			}
			if (lv >= 500 && UnityEngine.Random.value < 0.4f) {
				itemID2 = 2;
			}
			if (lv >= 600 && UnityEngine.Random.value < 0.5f) {
				itemID2 = 2;
			}
		} else if (itemID2 == 43) {
			int lv40 = GetDataFromIID (40).lv;
			int lv42 = GetDataFromIID (42).lv;
			int lv = GetDataFromIID (itemID2).lv;
			if (lv40 == 0 || lv42 == 0 || floor < (320f + lv * 4.6f)) {
				itemID2 = 1;
			}
			if (lv >= 200 && UnityEngine.Random.value < 0.4f) {
				itemID2 = 2;
			}
			if (lv >= 300 && UnityEngine.Random.value < 0.5f) {
				itemID2 = 2;
			}
		} else if (itemID2 == 52) {
			int lv40 = GetDataFromIID (40).lv;
			int lv, lv43 = GetDataFromIID (43).lv;
			lv = GetDataFromIID (itemID2).lv;
			if (lv40 == 0 || lv43 <= 10 || floor < (500f + lv * 12f)) {
				itemID2 = 1;
			}
			if (lv >= 25 && UnityEngine.Random.value < 0.4f) {
				itemID2 = 2;
			}
			if (lv >= 50 && UnityEngine.Random.value < 0.3f) {
				itemID2 = 2;
			}
			if (lv >= 75 && UnityEngine.Random.value < 0.4f) {
				itemID2 = 2;
			}
		}
		
		switch (itemID2) {
		case 10:
		case 12:
		case 14:
		case 16: {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv >= 210)
			{
				if (UnityEngine.Random.value < 0.7f) {
					itemID2 = 2;
				}
			}
		}
			break;
		case 44: {
			int lv = GetDataFromIID (itemID2).lv;
			if (lv >= 1) {
				// Example: lv 10 needs floor 100 + 40 + 50 + 70 = 260.
				if (floor < (100 + lv * 4 + ((lv < 5) ? 0 : 50) + ((lv < 10) ? 0 : 70) + ((lv < 40) ? 0 : 70) + ((lv < 60) ? 0 : 70) + ((lv < 70) ? 0 : 70))) {
					itemID2 = 2;
				}
			}
		}
			break;
		case 45: {
			int lv = GetDataFromIID (itemID2).lv;
			// Example: lv 80 gives 450 + 480 + 100 + 200 = 1230.
			float val = 450 + lv * 6;

			if (lv >= 70) {
				val += 100;
			}
			if (lv >= 80) {
				val += 200;
			}
			if (lv >= 90) {
				val += 200;
			}
			if (floor < val)
			{
				itemID2 = 1;
			}
		}
			break;
		}


		// 31 and 32 are not given at or below floor 599 and drop to 29 and 30.
		if (itemID2 == 31 && floor <= 599) {
			itemID2 = 29;
		}
		if (itemID2 == 32 && floor <= 599) {
			itemID2 = 30;
		}

		// While item 1's level is under half of item 2's, 40% of 2 results become 1.
		if (itemID2 == 2) {
			int lvHyakushou = GetDataFromIID (2).lv;
			int lvHyakushou_可能の性を分別するため = GetDataFromIID (1).lv;
			if (lvHyakushou_可能の性を分別するため < (lvHyakushou * 0.5) && UnityEngine.Random.value <= 0.4f) {
				itemID2 = 1;
			}
		}
		
		
		// On multiple-of-50 floors from 499, 80% of 1/2 results upgrade to 29/30. The rest redraw
		// with a 0.6 window, and that redraw skips the earlier gates.
		if (itemID2 == 1) {
			if (floorMastD_50_dake && (floor >= 499)) {
				if (UnityEngine.Random.value <= 0.8f) {
					itemID2 = 29;
				} else {
					itemID2 = (itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * 0.6f))]);
				}
			}
		} else if (itemID2 == 2) {
			if (floorMastD_50_dake && (floor >= 499)) {
				if (UnityEngine.Random.value <= 0.8f) {
					itemID2 = 30;
				} else {
					itemID2 = (itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * 0.6f))]);
				}
			}
		}
		
		// The redraws above can produce 26 again, so its floor and multiple-of-100 rules are
		// checked once more.
		if (itemID2 == 26) {
			int lv26x = GetDataFromIID (itemID2).lv;
			
			if (
				floorMastD_100_penaruti ||
				((lv26x <= 0) && (floor < 500)) ||
				((lv26x <= 1) && (floor < 1100)) ||
				((lv26x >= 2) && (floor < 1500))
			) {
				itemID2 = (itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa * 0.8f))]);
			}
		}
		
		// Item 46 is never kept. It is replaced by a fresh draw that excludes it.
		if (itemID2 == 46) {
			itemID2 = getItemID_ZyogaiFunc (46, itemRankID, lvmaxTimes, dataItemTimes, floor);
		}
		
		// A capped result falls back to 1 (30%) or 2 (70%).
		if (Tool_ItemMaxCheck (itemID2)) {
			if (UnityEngine.Random.value < 0.3f) {
				itemID2 = 1;
			} else {
				itemID2 = 2;
			}
		}
		
		// These steps run in order. From floor 569, 1/2 become 29/30. From 849 (or 899 on half of
		// draws) those become 31/32.
		if (itemID2 == 1 && floor >= 569) {
			itemID2 = 29;
		}
		if (itemID2 == 2 && floor >= 569) {
			itemID2 = 30;
		}

		if (itemID2 == 1 || itemID2 == 29) {
			if (floor >= ((UnityEngine.Random.value < 0.5f) ? (849 + 50) : 849)) {
				itemID2 = 31;
			}
		}
		if (itemID2 == 2 || itemID2 == 30) {
			if (floor >= ((UnityEngine.Random.value < 0.5f) ? (849 + 50) : 849)) {
				itemID2 = 32;
			}
		}
		// Floors 569 and up were already promoted above, so in practice this applies to floors
		// 199–568.
		if (floor >= 199) {
			if (itemID2 == 1) {
				if (GetDataFromIID (itemID2).lv >= 1000) {
					if (UnityEngine.Random.value < 0.3f) {
						itemID2 = 29;
					}
				}
			} else if (itemID2 == 2) {
				if (GetDataFromIID (itemID2).lv >= 1000) {
					if (UnityEngine.Random.value < 0.3f) {
						itemID2 = 30;
					}
				}
			}
		}
		// The order matters: 31 may fall back to 29 and then 29 to 1 in the same call, and
		// likewise 32 → 30 → 2.
		if (itemID2 == 31) {
			itemID2 = ATKHPItemHosei(itemID2, 29);
		}
		if (itemID2 == 29) {
			itemID2 = ATKHPItemHosei(itemID2, 1);
		}
		if (itemID2 == 32) {
			itemID2 = ATKHPItemHosei(itemID2, 30);
		}
		if (itemID2 == 30) {
			itemID2 = ATKHPItemHosei(itemID2, 2);
		}

		// The promotions above can land on a capped item, so the cap fallback runs again.
		if (Tool_ItemMaxCheck (itemID2)) {
			if (UnityEngine.Random.value < 0.3f) {
				itemID2 = 1;
			} else {
				itemID2 = 2;
			}
		}
		
		if (get) {
			LVUPITEM_GetItem (itemID2);
		}
		return GetDataFromIID (itemID2);
	}
	
	/// <summary>
	/// True only when the item has a nonzero max and its level has reached it. A max of 0 never
	/// counts as capped.
	/// </summary>
	bool Tool_ItemMaxCheck (int itemID)
	{
		int yMax = itemDataMana.GetItemData_DO (itemID).max;
		
		if (yMax != 0 && ItemFuncExtends.inst.getItemLV (itemID) >= yMax) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns t2 instead of itemID from level 15000 up. The else-if chain tries the next threshold
	/// only after a failed roll, so higher levels get a larger total chance.
	/// </summary>
	int ATKHPItemHosei (int itemID, int t2)
	{
		int i1Lv = GetDataFromIID (itemID).lv;
		
		if (i1Lv >= 15000 && UnityEngine.Random.value < 0.85) {
			itemID = t2;
		} else if (i1Lv >= 15100 && UnityEngine.Random.value < 0.5) {
			itemID = t2;
		} else if (i1Lv >= 15250 && UnityEngine.Random.value < 0.4) {
			itemID = t2;
		} else if (i1Lv >= 15500 && UnityEngine.Random.value < 0.3) {
			itemID = t2;
		} else if (i1Lv >= 15750 && UnityEngine.Random.value < 0.25) {
			itemID = t2;
		} else if (i1Lv >= 16000 && UnityEngine.Random.value < 0.4) {
			itemID = t2;
		} else if (i1Lv >= 16500 && UnityEngine.Random.value < 0.3) {
			itemID = t2;
		} else if (i1Lv >= 17000 && UnityEngine.Random.value < 0.8) {
			itemID = t2;
		} else if (i1Lv >= 18000 && UnityEngine.Random.value < 0.6) {
			itemID = t2;
		} else if (i1Lv >= 19000 && UnityEngine.Random.value < 0.7) {
			itemID = t2;
		} else if (i1Lv >= 20000 && UnityEngine.Random.value < 0.9) {
			itemID = t2;
		} else if (i1Lv >= 25000 && UnityEngine.Random.value < 0.9) {
			itemID = t2;
		} else if (i1Lv >= 30000 && UnityEngine.Random.value < 0.9) {
			itemID = t2;
		}
		return itemID;
	}

	/// <summary>
	/// Uses a narrower window than the caller (0.0006 per floor, capped at 0.6) and redraws until
	/// the result differs from zyogaiID.
	/// </summary>
	int getItemID_ZyogaiFunc (int zyogaiID, int[] itemRankID, int lvmaxTimes, int dataItemTimes, int floor)
	{
		float hirosa = (floor * 0.0006f) + UnityEngine.Random.Range (0f, 0.05f);
		if (hirosa > 0.6f) {
			hirosa = 0.6f;
		}
		
		int itemID = 2;
		while (true) {
			itemID = itemRankID [lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range (0f, hirosa))];
			if (itemID != zyogaiID) {
				break;
			}
		}
		return itemID;
	}
	
	/// <summary>
	/// Skipping the refresh leaves the other managers on the old item levels until a later
	/// allItemUpdate.
	/// </summary>
	void LVUPITEM_GetItem (int itemID, bool notAllItemUpdate = false)
	{
		ItemFuncExtends.inst.itemLVUP (itemID);
		if (!notAllItemUpdate) {
			allItemUpdate ();
		}
	}
	
	/// <summary>
	/// Pushes the new item levels to each listed manager in this order.
	/// </summary>
	private void allItemUpdate ()
	{
		myManaC.updateItem ();
		enemyFloorMane.updateItem ();
		parameMana.updateItem ();
		mainC.zikkouSkillManeC.updateItem ();
		mainC.updateItem ();
	}

	public int getItemSyuMaxTimes ()
	{
		return itemDataMana.GetItemTimes ();
	}

	/// <summary>
	/// Evaluates the parameter at absolute level LV. The offset passed is LV − data.lv, e.g.
	/// data.lv 10 and LV 15 give +5. For item 46 the result still has fireSorwdHenkinTimes
	/// subtracted.
	/// </summary>
	public float getPara_LV (int itemID, int LV)
	{
		ItemParame data = GetDataFromIID (itemID);
		int lv = data.lv - LV;
		return getPara (itemID, -lv);
	}

	/// <summary>
	/// samplePlusLV lets callers preview another level without changing the item.
	/// </summary>
	public float getPara (int itemID, int samplePlusLV = 0)
	{
		ItemParame data = GetDataFromIID (itemID);
		
		int lv = data.lv;
		if (itemID == 46) {
			lv -= fireSorwdHenkinTimes;
		}
		if (samplePlusLV != 0) {
			lv += samplePlusLV;
		}
		float para = data.GetParaP1 (lv);
		return para;
	}
	
	public float getPara2_LV (int itemID, int LV)
	{
		ItemParame data = GetDataFromIID (itemID);
		int lv = data.lv - LV;
		return getPara2 (itemID, -lv);
	}
	
	/// <summary>
	/// Same level adjustment as getPara, but evaluates GetParaP2.
	/// </summary>
	public float getPara2 (int itemID, int samplePlusLV = 0)
	{
		ItemParame data = GetDataFromIID (itemID);
		
		int lv = data.lv;
		if (itemID == 46) {
			lv -= fireSorwdHenkinTimes;
		}

		if (samplePlusLV != 0) {
			lv += samplePlusLV;
		}
		float para = data.GetParaP2 (lv);
		return para;
	}

	/// <summary>
	/// An ID of −1 from the list lookup falls back to item 0.
	/// </summary>
	public ItemParame getData (int listContentID)
	{
		int itemID = ItemFuncExtends.inst.getItemID (listContentID);
		if (itemID == -1) {
			itemID = 0;
		}
		return GetDataFromIID (itemID);
	}
	
	/// <summary>
	/// Returns the cached object while its level matches the item's current level. Otherwise it
	/// rebuilds the object with its shop text and stores it, so a level-up is picked up on the next
	/// read.
	/// </summary>
	public ItemParame GetDataFromIID (int itemID)
	{
		if (lvItemParame == null) {
			getLvItemParame ();
		}
		if (lvItemParame [itemID] != null) {
			if (lvItemParame [itemID].lv == ItemFuncExtends.inst.getItemLV (itemID)) {
				return lvItemParame [itemID];
			}
		}
		ItemParame data = new ItemParame (itemID, ItemFuncExtends.inst.getItemLV (itemID), itemDataMana.GetItemData_DO (itemID));

		
		data.SetShopStrData ();
		lvItemParame [itemID] = data;
		return data;
	}

	/// <summary>
	/// Re-splits any 1 or 2 into 2 (75%) or 1 (25%). Other IDs pass through.
	/// </summary>
	public int Hosei1OR2 (int itemID)
	{
		if (itemID == 1 || itemID == 2) {
			if (UnityEngine.Random.value < 0.75f) {
				return 2;
			}
			return 1;
		}
		return itemID;
	}
	
	/// <summary>
	/// Treats the array index as the item ID. It returns true as soon as any capped item's level is
	/// more than 6 above its max, and skips uncapped items.
	/// </summary>
	public bool GetCheckCheat ()
	{
		ItemData_DO[] data = itemDataMana.GetItemData_DO_A ();
		for (int i = 0; i < data.Length; i++) {
			int lv = ItemFuncExtends.inst.getItemLV (i);
			int max = data [i].max;
			if (max == 0) {
				continue;
			} else {
				if (lv <= (max + 6)) {
					continue;
				} else {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Set from outside through setCrystalValue and read by getPara48_49_50_tubo.
	/// </summary>
	private int tCrystal;
	
	public void setCrystalValue (int t)
	{
		tCrystal = t;
	}
	
	/// <summary>
	/// Returns 0 when the item's parameter is effectively zero. Otherwise it returns tCrystal·0.1
	/// capped at that parameter, e.g. tCrystal 150 gives 15, cut to 12 if the parameter is 12.
	/// </summary>
	public float getPara48_49_50_tubo (int itemID)
	{
		float para = getPara (itemID);
		if (para <= 0.00001f) {
			return 0;
		}
		
		float ret;
		ret = tCrystal * 0.1f;
		if (ret > para) {
			ret = para;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Returns an empty string when item 48 gives nothing, so callers can concatenate the three
	/// strings directly.
	/// </summary>
	public string getPara48_hinotybi_str ()
	{
		float para = getPara (48);
		if (para <= 0) {
			return string.Empty;
		}
		
		float ret = getPara48_49_50_tubo (48);
		return L.g ("攻撃力") + " +" + ret + "% ";
	}
	
	public string getPara49_koorinotybi_str ()
	{
		float para = getPara (49);
		if (para <= 0) {
			return string.Empty;
		}
		
		float ret = getPara48_49_50_tubo (49);
		return "HP +" + ret + "% ";
	}
	
	public string getPara50_coin_str ()
	{
		float para = getPara (50);
		if (para <= 0) {
			return string.Empty;
		}
		
		float ret = getPara48_49_50_tubo (50);
		return L.g ("コイン") + " +" + ret + "% ";
	}
}
