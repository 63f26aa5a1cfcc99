using UnityEngine;

/// <summary>
/// Shared read-only Color values; every alpha is 1, so each color is fully opaque.
/// </summary>
public class GALBETIAColor {
    public static readonly Color c07111 = new Color(0.7f, 1f, 1f, 1.0f);
    public static readonly Color c1111 = new Color(1f, 1f, 1f, 1f);
    public static readonly Color c1045045 = new Color(1f, 0.45f, 0.45f, 1f);
    public static readonly Color cFF2D54FF = new Color(1f, 0.26666668f, 0.39215687f, 1f);
}
