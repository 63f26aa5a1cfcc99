/*
 * Pairs an integer type with skillList, an integer list that starts empty.
 */
using System.Collections.Generic;

public class MY2Data
{
	public int type;

	public List<int> skillList = new List<int>();
}
