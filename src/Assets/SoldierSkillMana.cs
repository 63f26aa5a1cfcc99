/*
 * Builds per-soldier skill lists from `excelMy2` rows, turning each skill name into its 1-based
 * position in `skillNameA`, and parses saved skill levels into a dictionary keyed by soldier ID.
 * `dataLoad_dataRefactoring` must run before `GetSkillMaxTimes`, `GetList` or `GetLV`, which read
 * what it builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierSkillMana : MonoBehaviour
{
	public Excel_My2 excelMy2;

	private Dictionary<int, List<int>> soldierSkillLVList;

	private MY2Data[] soldierData2A;

	private string[] skillNameA = new string[]
	{
		"ATK",
		"HP",
		"クリティカル",
		"突撃",
		"ノックバック",
		"ノックバック2",
		"回復",
		"回復2",
		"コイン",
		"範囲HP",
		"範囲ATK"
	};

	private bool dataLoad_dataRefactoringOK;

	/// <summary>
	/// The row read is one past the soldier ID.
	/// </summary>
	private Excel_My2.Param GetMy2Data(int soldierID)
	{
		return this.excelMy2.param[soldierID + 1];
	}

	public void dataLoad_dataRefactoring()
	{
		this.soldierSkillLVList = GALBETIAArray.DictIntLInt_FromStr(DataVIro7.inst.solSkillLVStr);
		// Sized by row count but indexed by each row's `ID`, so an ID with no row leaves a null
		// slot. Rows with a negative ID are skipped.
		this.soldierData2A = new MY2Data[this.excelMy2.param.Count];
		for (int i = 0; i < this.soldierData2A.Length; i++)
		{
			Excel_My2.Param param = this.excelMy2.param[i];
			int iD = param.ID;
			if (iD >= 0)
			{
				MY2Data mY2Data = new MY2Data();
				this.soldierData2A[iD] = mY2Data;
				mY2Data.type = param.Type;
				// Skill1 and Skill2 are always added, even as -1 or -2. From Skill3 on, adding
				// stops at the first value below 1. Example: Skill3 "ATK" gives 1 and is added;
				// Skill4 empty gives -1, so Skill5–7 are ignored.
				mY2Data.skillList.Add(this.GetSkillNum(param.Skill1));
				mY2Data.skillList.Add(this.GetSkillNum(param.Skill2));
				int skillNum;
				if ((skillNum = this.GetSkillNum(param.Skill3)) >= 1)
				{
					mY2Data.skillList.Add(skillNum);
					if ((skillNum = this.GetSkillNum(param.Skill4)) >= 1)
					{
						mY2Data.skillList.Add(skillNum);
						if ((skillNum = this.GetSkillNum(param.Skill5)) >= 1)
						{
							mY2Data.skillList.Add(skillNum);
							if ((skillNum = this.GetSkillNum(param.Skill6)) >= 1)
							{
								mY2Data.skillList.Add(skillNum);
								if ((skillNum = this.GetSkillNum(param.Skill7)) >= 1)
								{
									mY2Data.skillList.Add(skillNum);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// An empty name gives -1, a known name its index plus 1 (for example "HP" gives 2), and
	/// anything else, null included, gives -2.
	/// </summary>
	public int GetSkillNum(string skillName)
	{
		if (skillName == string.Empty)
		{
			return -1;
		}
		for (int i = 0; i < this.skillNameA.Length; i++)
		{
			if (this.skillNameA[i] == skillName)
			{
				return i + 1;
			}
		}
		Debug.LogError("不明なスキルが設定");
		return -2;
	}

	public int GetSkillMaxTimes(int soldierID)
	{
		return this.soldierData2A[soldierID].skillList.Count;
	}

	public List<int> GetList(int soldierID)
	{
		if (this.soldierSkillLVList.ContainsKey(soldierID))
		{
			return this.soldierSkillLVList[soldierID];
		}
		return null;
	}

	/// <summary>
	/// Returns 0 when the soldier has no level list or `skillID` is past its end.
	/// </summary>
	public int GetLV(int soldierID, int skillID)
	{
		if (this.soldierSkillLVList.ContainsKey(soldierID))
		{
			List<int> list = this.soldierSkillLVList[soldierID];
			if (list != null && skillID < list.Count)
			{
				return list[skillID];
			}
		}
		return 0;
	}
}
