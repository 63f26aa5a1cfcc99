using UnityEngine.Events;

public class TRankTool
{
	// TODO(skeleton) issue 10
	public static int getDayID(double unixTime) { return 0; }
	public static int getDayID(string unixTime) { return 0; }
	public static double getUnixTime(string time) { return 0; }
	public static int getZyuni(int rank, int sum) { return 0; }
	public static void delay(float time, UnityAction func) { }
}
