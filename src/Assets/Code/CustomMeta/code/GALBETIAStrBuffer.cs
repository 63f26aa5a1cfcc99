/// <summary>
/// Holds the labels "enemy" and "my" as shared read-only strings.
/// </summary>
public class GALBETIAStrBuffer {

    static public readonly string enemy = "enemy";
    static public readonly string my = "my";
}
