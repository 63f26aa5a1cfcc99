public class PlayerIDMana
{
	// TODO(skeleton) issue 4
	public static double GetID() { return 0; }
	public static int GetSaveCheckID() { return 0; }
	public static string GetOutID() { return string.Empty; }
}
