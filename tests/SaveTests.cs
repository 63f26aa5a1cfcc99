using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's saves (DataVIro7/13/73/81, DataVIro81Wrapper, PlayerIDMana) on the Easy Save 2 stand-in.
public class SaveTests
{
	/// <summary>A start of the game as far as the saves go: the in-memory data dropped and loaded again from the files.</summary>
	internal static void Start()
	{
		DataVIro7.inst = New<DataVIro7>();
		DataVIro13.inst = New<DataVIro13>();
		DataVIro73.inst = New<DataVIro73>();
		DataVIro81.inst = New<DataVIro81>();
		TestGame.Make<DataVIro81Wrapper>().dataLoad_dataRefactoring();
		DataVIro13.inst.dataLoad_dataRefactoring();
	}

	static T New<T>() => (T)Activator.CreateInstance(typeof(T), true);

	/// <summary>Frames of play, with the delayed saves and backups run as SaveDataVIroMana.Update runs them.</summary>
	internal static void Play(float seconds)
	{
		for (float t = 0f; t < seconds; t += 0.1f)
		{
			PlayerLoop.Frame(0.1f);
			DataVIro7.inst.UPD();
			DataVIro13.inst.UPD();
			DataVIro73.inst.UPD();
			DataVIro81.inst.UPD();
		}
	}

	[Fact]
	public void PlayerIdIsMadeOnceAndStampedInTheSave()
	{
		TestGame.Fresh();
		Start();
		double id = PlayerIDMana.GetID();
		Assert.InRange(id, 1e8, 1e9 - 1);
		Assert.Equal(id, DataVIro81.inst.gei[1]);
		Assert.Equal(id, DataVIro81.inst.bfo25[21]);

		Start();
		Assert.Equal(id, PlayerIDMana.GetID());
	}

	[Fact]
	public void MissingOrDamagedFileIsRestoredFromItsBackup()
	{
		string file = Path.Combine(TestGame.Fresh(), "viroD7");
		Start();
		DataVIro7.inst.coinExp.set(1.5e20);
		DataVIro7.inst.DelaySAVE();
		DataVIro13.inst.volumeA[0] = 2;
		DataVIro13.inst.DelaySAVE();
		Play(1f);
		Start();
		Play(4f); // a good file loaded is copied to bb/ a few seconds later

		ES2.Delete("viroD13?tag=volumeA");// one value lost from its file: read from the backup
		Start();
		Assert.Equal(2, DataVIro13.inst.volumeA[0]);

		File.WriteAllText(file, File.ReadAllText(file).Substring(0, 40));
		Start();
		Assert.Equal(1.5e20, DataVIro7.inst.coinExp.getDouble());

		File.Delete(file);
		Start();
		Assert.Equal(1.5e20, DataVIro7.inst.coinExp.getDouble());
	}

	[Fact]
	public void OldItemLevelsComeToTheirItemsAtTheFirstStart()
	{
		string dir = TestGame.Fresh();
		var lv = new int[300];// the oldest layout: item n's level at n
		lv[10] = 3;
		lv[60] = 2;
		ES2Load.Save(lv, "itemIDLV");
		ES2Load.Save(new[] { 10, 60, -1 }, "getItemID");
		TestGame.Play(dir);
		Assert.Equal(3, ItemFuncExtends.inst.getItemLV(10));
		Assert.Equal(2, ItemFuncExtends.inst.getItemLV(60));
	}

	[Fact]
	public void OldSingleValueKeysAreMovedOnceIntoTheNewFile()
	{
		TestGame.Fresh();
		ES2.Save(12, "bestFloor");
		ES2.Save(50, "crystal");
		ES2.Save(7, "kidouTimes");
		ES2.Save(3600f, "playTime");
		ES2.Save(new double[] { 5, 6, 7, 8 }, "eneD");

		Start();
		Assert.Equal(12, DataVIro81Wrapper.bestFloor);
		Assert.Equal(50, DataVIro81Wrapper.crystalBfo25);
		Assert.Equal(8, DataVIro81Wrapper.kidouTimes);
		Assert.Equal(3600f, DataVIro81Wrapper.playTime);
		Assert.Equal(5, DataVIro81Wrapper.inst.getGEI(16));
		Play(1f);

		Start();
		Assert.False(ES2.Exists("crystal"));
		Assert.False(ES2.Exists("kidouTimes"));
		Assert.Equal(2, DataVIro81.inst.activeData);
		Assert.Equal(12, DataVIro81Wrapper.bestFloor);
		Assert.Equal(50, DataVIro81Wrapper.crystalBfo25);
		Assert.Equal(9, DataVIro81Wrapper.kidouTimes);
	}
}
