// Stand-in for the FastString plug-in (a reusable string builder): hands on to StringBuilder.
using System.Text;

public class FastString
{
	private readonly StringBuilder sb;

	public FastString(int capacity) { sb = new StringBuilder(capacity); }

	public FastString Clear() { sb.Clear(); return this; }

	public FastString Append(string s) { sb.Append(s); return this; }

	public FastString Append(int i) { sb.Append(i); return this; }

	public FastString Append(float f) { sb.Append(f); return this; }

	public FastString Append(double d) { sb.Append(d); return this; }

	public FastString Append(char c) { sb.Append(c); return this; }

	public override string ToString() => sb.ToString();
}
