using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// L (the language's number units) and the back key.
public class LanguageTests
{
	static L StartL(SystemLanguage system)
	{
		Application.systemLanguage = system;
		return TestGame.Make<L>();
	}

	static void Back()
	{
		Input.Back();
		// One frame, so the key press is read.
		PlayerLoop.Frame(0.1f);
	}

	[Fact]
	public void NumbersAreWrittenWithTheUnitsOfTheLanguage()
	{
		TestGame.Fresh();
		SaveTests.Start();
		StartL(SystemLanguage.Japanese);
		Assert.Equal("9999", L.Tani(9999));
		Assert.Equal("1万", L.Tani(10000));
		Assert.Equal("9999万9999", L.Tani(99999999));
		// Japanese uses groups of four digits: a middle group keeps its zeros ("0005"), and an
		// all-zero last group is dropped.
		Assert.Equal("1億0005万", L.Tani(100050000));
		Assert.Equal("1a5000京", L.Tani(new BigDoubleGALBETIA(1.5e20)));
		Assert.Equal("2.5", L.Tani(2.5f));
		// TaniA lists digits lowest first; in the Japanese units 10 marks 万 and 11 marks 億.
		Assert.Equal(new[] { 9, 9, 9, 9, 10, 9, 9, 9, 9 }, L.TaniA(new BigDoubleGALBETIA(99999999)));
		Assert.Equal(new[] { 11, 1 }, L.TaniA(new BigDoubleGALBETIA(1e8)));

		StartL(SystemLanguage.English);
		Assert.Equal("999", L.Tani(999));
		// English uses groups of three digits, with a letter marking each group.
		Assert.Equal("1K234", L.Tani(1234));
		Assert.Equal("12K005", L.Tani(12005));
		Assert.Equal("1a", L.Tani(1e15));
		Assert.Equal(new[] { 4, 3, 2, 10, 1 }, L.TaniA(new BigDoubleGALBETIA(1234)));
		Assert.Equal(new[] { 5, 0, 0, 10, 2, 1 }, L.TaniA(new BigDoubleGALBETIA(12005)));
		var z = new BigDoubleGALBETIA().set(new double[] { 1, 90, 91 });
		Assert.Equal("1z", L.Tani(z));
		Assert.Equal(new[] { 39, 1 }, L.TaniASprit(L.TaniA(z)));
		var aa = new BigDoubleGALBETIA().set(new double[] { 1, 93, 94 });
		Assert.Equal("1aa", L.Tani(aa));
		Assert.Equal(new[] { 14, 14, 1 }, L.TaniASprit(L.TaniA(aa)));
	}

	[Fact]
	public void BackKeyRunsTheTopWindowsFunction()
	{
		TestGame.Fresh();
		SaveTests.Start();
		StartL(SystemLanguage.Japanese);
		((IList)typeof(AndroidEscapeFunc).GetField("funcList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		TestGame.Make<AudioMana>().sound = TestGame.Make<AudioSource>();
		TestGame.Make<AndroidEscapeFunc>();
		var log = new List<string>();
		GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c");
		AndroidEscapeFunc.AddEscapeFunc(a, () => log.Add("a"));
		AndroidEscapeFunc.AddEscapeFunc(b, () => log.Add("b"));
		AndroidEscapeFunc.AddEscapeFunc(a, () => log.Add("a2"));
		AndroidEscapeFunc.AddEscapeFunc(c, null);

		Back();
		// c is on top with a null function, so Back does nothing.
		Assert.Empty(log);
		AndroidEscapeFunc.RemoveEscapeFunc(c);
		Back();
		AndroidEscapeFunc.RemoveEscapeFunc(a);
		Back();
		// After c is removed, a's later function is on top; once a is removed, b's function runs.
		Assert.Equal(new[] { "a2", "b" }, log);
	}
}
