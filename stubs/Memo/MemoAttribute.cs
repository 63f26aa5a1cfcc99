// Stand-in for the editor plug-in's Memo attribute: an inspector note, nothing at run time.
using System;

public enum MemoColor { Default, Red, Yellow, Green, Blue }

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public sealed class MemoAttribute : Attribute
{
	public MemoAttribute(string text, float height = 1f, MemoColor color = MemoColor.Default) { }
}
