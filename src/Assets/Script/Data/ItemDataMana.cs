/*
 * Builds a lookup array of ItemData_DO indexed by item id from dataItem rows, then adds sale-gold
 * fields from item_GetOP rows to the entries with matching ids. The array is built lazily by the
 * first getter call. ItemParame takes one entry and a level and derives display values: GetParaP1
 * computes the main value, GetParaP2 a second one, and SetShopStrData fills name, description and
 * formatted parameter text.
 */
using UnityEngine;

public class ItemDataMana : MonoBehaviour
{
	//すべてのアイテムデータを確認する
	public DataItem dataItem;

	//アイテムドロップ
	public Excel_item_GetOP item_GetOP;

	/// <summary>
	/// Length is the largest id plus one; slots for ids with no dataItem row stay null.
	/// </summary>
	private ItemData_DO[] itemDataA;

	bool isInit = false;

	/// <summary>
	/// Array length, not row count: ids 0, 1 and 5 give 6.
	/// </summary>
	int itemTimes = 0;
	/// <summary>
	/// First pass finds the largest id, starting from 0, so an empty table still yields length 1.
	/// Rows with negative ids are skipped. With duplicate ids the later row wins. The second pass
	/// expects each non-negative item_GetOP ID to already have an entry.
	/// </summary>
	void ItemDataInit() {
        if (isInit) {
			return;
		}
		isInit = true;

		var param = dataItem.param;
		int index = 0;
		for(int i = 0;i < param.Count; i++) {
			if(index < param[i].id) {
				index = param[i].id;
            }
        }
		index++;
		itemDataA = new ItemData_DO[index];

		for (int i = 0; i < param.Count; i++) {
			var p = param[i];
            if (p.id < 0) {
				continue;
            }
			var ite = new ItemData_DO();
			ite.SetDataItem1(p);
			itemDataA[p.id] = ite;
        }

		var itemget = item_GetOP.param;
		for(int i = 0;i < itemget.Count; i++) {
			var pp = itemget[i];
            if (pp.ID < 0) {
				continue;
            }
			itemDataA[pp.ID].SetDataItem2(pp);
        }

		itemTimes = index;
    }

	public int GetItemTimes() {
        if (!isInit) {
			ItemDataInit();
        }
		return itemTimes;
	}

	/// <summary>
	/// Only forces initialization and returns nothing.
	/// </summary>
	public void GetItemData() {
        if (!isInit) {
			ItemDataInit();
        }
	}

	public ItemData_DO[] GetItemData_DO_A() {
        if (!isInit) {
			ItemDataInit();
        }
		return itemDataA;
    }

	/// <summary>
	/// itemID must lie in 0 to GetItemTimes()-1.
	/// </summary>
	public ItemData_DO GetItemData_DO(int itemID) {
		if (!isInit) {
			ItemDataInit();
		}
		return itemDataA[itemID];
	}
}

public class ItemParame {

	public int itemID;
	public int lv;

	public int lvmax;
	public int limitLine;
	public int sort;

	public float i1;
	public float limitI1;
	public float i2;

	public string name;
	public string setumei;
	public string paraStr;
	public string paraFrontStr;
	public string paraAfter;

	public float para;
	public float para2;

	/// <summary>
	/// Copies growth settings only; name, setumei and paraStr stay unset until SetShopStrData runs.
	/// </summary>
	public ItemParame(int itemID,int lv, ItemData_DO itemData_DO ) {
		this.itemID = itemID;
		this.lv = lv;
		lvmax = itemData_DO.max;
		i1 = itemData_DO.plusPara;
		i2 = itemData_DO.plusPara2;
		limitI1 = itemData_DO.plusLimitPara;
		limitLine = (int)itemData_DO.plusLimitLine;
		paraFrontStr = itemData_DO.parameMaeStr;
		paraAfter = itemData_DO.prameAfterStr;
		sort = itemData_DO.sort;
	}

	public void SetShopStrData() {
		// Changes the lv field itself, so each call subtracts again.
		if (itemID == (int)eObject.Item.ID46) {
			lv -= KakeraParameMane.fireSorwdHenkinTimes;
		}

		string name;
		string setumei;
		string paraStr;
		name = L.g_item("con" + itemID + "name") + " " + lv + "LV";
		setumei = L.g_item("con" + itemID + "setu");
		// "[0]" is a placeholder later replaced by the computed value; the front text is included
		// only when non-empty.
		paraStr = (paraFrontStr != string.Empty ? L.g(paraFrontStr) : string.Empty) + "[0]" + paraAfter;

		float para = GetParaP1(lv);
		para2 = GetParaP2(lv);

		// Uses L.Tani for the listed ids, for whole values of at least 1000, or for values above
		// 10,000,000; otherwise the raw float text is used, e.g. 12.5.
		bool isInt = false;
		if (itemID == (int)eObject.Item.ID1 || itemID == (int)eObject.Item.ID2 || (itemID >= (int)eObject.Item.ID29 && itemID <= (int)eObject.Item.ID32)) {
			isInt = true;
		}  else if (itemID == (int)eObject.Item.ID36) {
			isInt = true;
		}  else if (itemID == (int)eObject.Item.ID46) {
			isInt = true;
		}
		if (!isInt) {
			if (para >= 1000 && para % 1f == 0) {
				isInt = true;
			} else if (para > 10000000) {
				isInt = true;
			}
		}
		if (!isInt) {
			paraStr = paraStr.Replace("[0]", "" + para) + string.Empty;
		} else {
			paraStr = paraStr.Replace("[0]", "" + L.Tani(para)) + string.Empty;
		}
		if (itemID == (int)eObject.Item.ID46) {
			paraStr = "+" + L.Tani(para2) + "%\n" + paraStr;
		}

		this.name = name;
		this.setumei = setumei;
		this.para = para;
		this.paraStr = paraStr;
	}



	/// <summary>
	/// lv is capped at lvmax unless lvmax is 0. With limitLine set, growth is i1 per level up to
	/// limitLine and limitI1 after: i1=2, limitLine=10, limitI1=1, lv=15 gives 20+5=25. Without it,
	/// each level adds i2 more than the last: i1=3, i2=2, lv=4 gives 12+12=24.
	/// </summary>
	public float GetParaP1(int lv) {
		if(lvmax!=0 && lv > lvmax) {
			lv = lvmax;
        }
		float para = 0;

		if(limitLine != 0) {
			if(lv < limitLine) {
				para = i1 * lv;
			} else {
				para = i1 * limitLine + limitI1 * (lv - limitLine);
			}
		} else {
			para = i1 * lv + lv * (lv - 1f) * 0.5f * i2;
		}

		if (itemID == (int)eObject.Item.ID1 || itemID == (int)eObject.Item.ID2 || (itemID >= (int)eObject.Item.ID29 && itemID <= (int)eObject.Item.ID32)) {
			if(itemID == (int)eObject.Item.ID1 || itemID == (int)eObject.Item.ID2) {
				// Levels 1 to 18 take fixed values in place of the formula; higher levels keep the
				// formula result.
				if (lv == 1) {
					para = 30f;
				} else if (lv == 2) {
					para = 65f;
				} else if (lv == 3) {
					para = 100f;
				} else if (lv == 4) {
					para = 140f;
				} else if (lv == 5) {
					para = 185f;
				} else if (lv == 6) {
					para = 230f;
				} else if (lv == 7) {
					para = 280f;
				} else if (lv == 8) {
					para = 330f;
				} else if (lv == 9) {
					para = 385f;
				} else if (lv == 10) {
					para = 460f;
				} else if (lv == 11) {
					para = 535f;
				} else if (lv == 12) {
					para = 610f;
				} else if (lv == 13) {
					para = 690f;
				} else if (lv == 14) {
					para = 770f;
				} else if (lv == 15) {
					para = 850f;
				} else if (lv == 16) {
					para = 935f;
				} else if (lv == 17) {
					para = 1030f;
				} else if (lv == 18) {
					para = 1130f;
				}

				// Each step tests the already reduced value, so one value can pass several steps:
				// 60000 becomes 55800, then 54756.
				if (para > 25000) {
					para = para * 0.88f + 3000;
				}
				if (para > 50000) {
					para = para * 0.82f + 9000;
				}
				if (para > 100000) {
					para = para * 0.76f + 24000;
				}
				if (para > 500000) {
					para = para * 0.7f + 150000;
				}
				if (para > 1000000) {
					para = para * 0.6f + 400000;
				}
				if (para > 10000000) {
					para = para * 0.6f + 4000000;
				}
				if (para > 100000000) {
					para = para * 0.6f + 40000000;
				}
			}else {
				if (para > 25000) {
					para = para * 0.88f + 3000;
				}
				if (para > 50000) {
					para = para * 0.825f + 8250;
				}
				if (para > 100000) {
					para = para * 0.77f + 23000;
				}
				if (para > 500000) {
					para = para * 0.715f + 137500;
				}
				if (para > 1000000) {
					para = para * 0.63f + 370000;

				}
				if (para > 10000000) {
					para = para * 0.64f + 3600000;
				}
				if (para > 100000000) {
					para = para * 0.65f + 35000000;
				}
			}
			// Floors and then rounds down to a multiple of 5: 54756 becomes 54755.
			para = Mathf.Floor(para);
			para -= para % 5;
		} else if (itemID == (int)eObject.Item.ID21 || itemID == (int)eObject.Item.ID22) {
			// Both steps can apply: 100 at lv 80 becomes 82.5, then 81.25.
			if (lv > 45) {
				para = 32.5f + (para) * 0.5f;
			}
			if (lv > 75) {
				para = 40f + (para) * 0.5f;
			}
		} else if (itemID == (int)eObject.Item.ID36) {
			// Multiplies by 4 for each threshold reached, so lv 100 gives ×64.
			if (lv >= 10) {
				para = para * 4;
			}
			if (lv >= 50) {
				para = para * 4;
			}
			if (lv >= 100) {
				para = para * 4;
			}
			if (lv >= 500) {
				para = para * 4;
			}
			if (lv >= 1000) {
				para = para * 4;
			}
			if (lv >= 5000) {
				para = para * 4;
			}
			if (lv >= 10000) {
				para = para * 4;
			}
			if (lv >= 50000) {
				para = para * 4;
			}
			if (lv >= 100000) {
				para = para * 4;
			}
		} else if (itemID == (int)eObject.Item.ID46) {
			// Ignores the data fields: lv 3 gives 120+6=126.
			para = (40 * lv + lv * (lv - 1) * 0.5f * 2f);
		}

		return para;
	}

	/// <summary>
	/// Nonzero only for ID46, at 5 per level after the lvmax cap; lv 3 gives 15.
	/// </summary>
	public float GetParaP2(int lv) {
		if(lvmax!=0 && lv > lvmax)
        {
			lv = lvmax;
        }
		float para = 0;
		if (itemID == (int)eObject.Item.ID46) {
			para = (lv * 5);
		}
		return para;
	}

    /// <summary>
    /// Evaluates at lvmax instead of lv and prints values only when lvmax is nonzero. It reads name
    /// and paraStr, so SetShopStrData must run first.
    /// </summary>
    public string DebugLogStrOut()
	{
		var ss = string.Empty;
		ss += "ID:" + itemID + " " + name + string.Empty;
		// Adds a second tab after short prefixes to keep columns aligned.
		if(ss.Length <= 14) {
			ss += "\t";
        }
		var lv = lvmax;
		ss += "\tMax:<color=#CA4>" + lv + "</color> ";
		if (lv != 0) {
			ss += "値1:<color=#CA4>" + GetParaP1(lv) + "</color> ";
			ss += "値2:<color=#CA4>" + GetParaP2(lv) + "</color> ";
		}
		ss += "説明上の値(1LV):<color=#CA4>" + paraStr + "</color> ";
		return ss;
    }
}

public class ItemData_DO
{
	public int ID;
	public float droprank;
	public float droprank2;

	public float plusPara;
	public float plusPara2;

	public float plusLimitPara;
	public float plusLimitLine;

	public int max;

	public string parameMaeStr;
	public string prameAfterStr;

	public int sort;

	// 売却金額用(遠征用)
	public int BoxGold1;
	public int BoxGold1_GetLV;
	public float BoxGold2_Min;
	public float BoxGold2_Max;

	/// <summary>
	/// Copies fields from a dataItem row; SetDataItem2 adds the item_GetOP fields afterwards.
	/// </summary>
	public void SetDataItem1(DataItem.Param param) {
		ID = param.id;
		droprank = param.droprank;
		droprank2 = param.droprank2;

		plusPara = param.plusPara;
		plusPara2 = param.plusPara2;

		plusLimitPara = param.plusLimitPara;
		plusLimitLine = param.plusLimitLine;

		max = param.max;

		parameMaeStr = param.parameMaeStr;
		prameAfterStr = param.prameAfterStr;

		sort = param.sort;
		if(DebugMana.inst.isDebugLogGameInit) {
			Debug();
		}
    }

	public void SetDataItem2(Excel_item_GetOP.Param param) {
		BoxGold1 = param.BoxGold1;
		BoxGold1_GetLV = param.BoxGold1_GetLV;
		BoxGold2_Min = param.BoxGold2_Min;
		BoxGold2_Max = param.BoxGold2_Max;
	}

	/// <summary>
	/// Builds a level-1 ItemParame and runs SetShopStrData on it; the object is not kept.
	/// </summary>
	public void Debug() {
		var item = new ItemParame(ID, 1, this);
		item.SetShopStrData();
    }
}
