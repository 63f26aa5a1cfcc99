/*
 * Drives the game's scene from standard input. Main sets the invariant culture, builds the scene
 * through Scene.Build and runs one frame. It then reads one command a line, echoes it and hands it
 * to Run, printing an exception's base message instead of stopping. Run turns each command into
 * input events, a reflective button press, timed frames or a dump of the screen's texts, then runs
 * a few frames so the game reacts before the next line. Once input ends, frames keep running until
 * PlayerLoop.quitting is set, and then the process exits.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The start: plays the Unity player's part. It builds the scene, runs the player loop, reads
/// commands from standard input (one a line) and prints what the screen shows.</summary>
public static class Program
{
	/// <summary>
	/// The time step of every frame Program runs, a thirtieth of a second, also handed to
	/// PlayerLoop.Run by wait.
	/// </summary>
	private const float Step = 1f / 30f;

	// What the scene's buttons call, each with the object its button sits on (null: its class's own object, a window
	// or the main screen during play), and nothing else: no command grants what a purchase would, nor presses a hidden or switched-off button.
	private static readonly (Func<GameObject> shownOn, string[] methods)[] Buttons =
	{
		(null, new[] { "DougaAdKakuninWindow.BUTTON_Show", "DougaAdKakuninWindow.BUTTON_Close", "GoldItemGetWindow.BUTTON_Open", "ItemGetWindow.BUTTON_Close",
			"GameEndKakuninWindow.BUTTON_endKakuninYES", "GameEndKakuninWindow.BUTTON_endKakuninNO", "AutoHuinOpWindow.BUTTON_Close", "TimeRankingWindow_select.BUTTON_10min", "TimeRankingWindow_select.BUTTON_20min",
			"TimeRankingWindow_select.BUTTON_close", "TimeRankingWindow_housyu.BUTTON_close", "SelectOneWindow_HousyuKakutokuWindow.BUTTON_close",
			"LoguinBonusPlusWindow.BUTTON_Close", "LoguinBonusPlusWindow.BUTTON_Setume", "TitleLangeChWindow.BUTTON_Close",
			"SnsFunc.tweet", "SnsFunc.facebook", "InfoWindow.kougekiryokuSetumeiButtonON",
			"MainGameUI.onClickHeroButton", "MainGameUI.onClickSoldierButton", "ZikkouSkillManager.skillButtonClick", "MainParameMana.SkillReset" }),
		(() => Scene.Get<HuguaiHoukokuNet>().sousinButton.gameObject, new[] { "HuguaiHoukokuNet.sousin" }),
		(() => Scene.Get<MainGameUI>().bottomButton3.gameObject, new[] { "MainGameUI.onClickTounokakeraButton" }),
		(() => Scene.Get<MainGameUI>().bottomButton4.gameObject, new[] { "MainGameUI.onClickShopButton" }),
		(() => Scene.Get<MainGameUI>().shopList, new[] { "OptionMana.optionOuenFromShop" }),
		(() => Scene.Get<OuenWindowC>().win1, new[] { "OuenWindowC.win1YES", "OuenWindowC.win1NO" }),// the review request's three pages
		(() => Scene.Get<OuenWindowC>().winYES, new[] { "OuenWindowC.winYES_rebyu", "OuenWindowC.winYES_atode", "OuenWindowC.winYES_houkoku" }),
		(() => Scene.Get<OuenWindowC>().winNO, new[] { "OuenWindowC.winNO_houkoku", "OuenWindowC.winNO_close" }),
		(() => Scene.Get<SnsFunc>().lineButton, new[] { "SnsFunc.line" }),
		(() => Scene.Get<SnsFunc>().lineSelectWindowBackObj, new[] { "SnsFunc.lineURL", "SnsFunc.lineSS" }),
		(() => Scene.Get<FisrtStartSceenCamera>().langSelectButton, new[] { "FisrtStartSceenCamera.langeChButtonOn" }),
		(() => Scene.Get<TitleLangeChWindow>().gameObject, new[] { "FisrtStartSceenCamera.langSelectButtonOn", "FisrtStartSceenCamera.langWindowCloseButtonOn" }),
		(() => Scene.Get<FisrtStartSceenCamera>().backUpButtonImage.gameObject, new[] { "CloudSaveLoadMana.backupButtonON", "CloudSaveLoadMana.backupButtonONPHP" }),
		(() => Scene.Get<MainGameUI>().mainList, new[] { "MainGameUI.onClickListClose" }),
		(() => Scene.Get<MainGameUI>().gameObject, new[] { "OptionMana.BUTTON_OptionOpen" }),
		(() => Scene.Get<OptionMana>().windowOption, new[] { "OptionMana.BUTTON_Info", "OptionMana.BUTTON_Ouen", "OptionMana.BUTTON_Houkoku", "OptionMana.BUTTON_BGM",
			"OptionMana.BUTTON_SE", "OptionMana.BUTTON_LVUPButtonTypeCH", "OptionMana.BUTTON_Credit", "OptionMana.BUTTON_PrivacyPolicy" }),
		(() => Scene.Get<OptionMana>().optionBack, new[] { "OptionMana.BUTTON_Close" }),
		(() => Scene.Get<LeftTopButtonUIMana>().boxRedObj, new[] { "LeftTopButtonUIMana.BUTTON_BoxRed" }),
		(() => Scene.Get<LeftTopButtonUIMana>().boxGoldLV1Obj, new[] { "LeftTopButtonUIMana.BUTTON_BoxGoldLV1" }),
		(() => Scene.Get<LeftTopButtonUIMana>().boxGoldLV2Obj, new[] { "LeftTopButtonUIMana.BUTTON_BoxGoldLV2" }),
		(() => Scene.Get<LeftTopButtonUIMana>().boxGreenObj, new[] { "LeftTopButtonUIMana.BUTTON_BoxGreen" }),
		(() => Scene.Get<LeftTopButtonUIMana>().houtiKidouBonusObj, new[] { "LeftTopButtonUIMana.BUTTON_HoutiKidouBonus" }),
		(() => Scene.Get<LeftTopButtonUIMana>().timeLimitRankingObj, new[] { "LeftTopButtonUIMana.BUTTON_TimeLimitRanking" }),
		(() => Scene.Get<BottomMainListWindowMana>().itemHatenaBUttonW.gameObject, new[] { "BottomMainListWindowMana.BUTTON_onListSoubiItemHatena" }),
		(() => Scene.Get<BottomMainListWindowMana>().lvupbairituButtonW.gameObject, new[] { "BottomMainListWindowMana.BUTTON_lvupbairitu" }),
		(() => Scene.Get<KuesutoMana>().kuestStartWindow, new[] { "KuesutoMana.BUTTON_KuestStart" }),
		(() => Scene.Get<TopInfoUITextMana>().huinText.gameObject, new[] { "WindowUIMana.onZitouHuinOption" }),
		(() => Scene.Get<MassageWindow>().gameObject, new[] { "WindowUIMana.messegeWindowClose" }),
		(() => Scene.Get<MassageWindow>().noButtonObj, new[] { "WindowUIMana.messegeWindowNo" }),
		(() => Scene.Get<GoldItemGetWindow>().gameObject, new[] { "WindowUIMana.goldTakarabakoWindowClose" }),
		(() => Scene.Get<CommonPopWindow>().gameObject, new[] { "WindowUIMana.houtiCoinWindowKyouseiClose" }),
		(() => Scene.Get<AutoHuinOpWindow>().gameObject, new[] { "WindowUIMana.autoHuinOptionClose" }),
	};

	public static int Main(string[] args)
	{
		// New threads and this one both use the invariant culture, so float.Parse, int.Parse and
		// text formatting read and write "1.5" the same on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerLoop.speed = 1f;
		Scene.Build();
		// One frame runs before the first command is read, so the first tap or screen already
		// follows a frame of the built scene.
		PlayerLoop.Frame(Step);
		string line;
		// Reading stops at end of input or as soon as PlayerLoop.quitting is set, so lines after
		// that are never run.
		while (!PlayerLoop.quitting && (line = Console.ReadLine()) != null)
		{
			// Only a space followed by # starts a comment: "tap 10 20 # centre" becomes "tap 10
			// 20", while a # with no space before it stays in the command.
			line = line.Split(" #")[0].Trim();// a comment may follow a command
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// The echo marks which command the following output lines belong to.
			Console.WriteLine("> " + line);
			// GetBaseException unwraps the reflection wrapper that Press's Invoke adds, so the
			// game's own message is printed, and the loop goes on with the next line.
			try { Run(line); }
			catch (Exception ex) { Console.WriteLine("error: " + ex.GetBaseException().Message); }
		}
		while (!PlayerLoop.quitting) PlayerLoop.Frame(Step);
		// Reached only after quitting is set; the exit code is 0 even when commands failed.
		Environment.Exit(0);
		return 0;
	}

	/// <summary>Runs one command of the start.</summary>
	public static void Run(string line)
	{
		// With a limit of two parts, the first word is the command and the rest stays whole: "type
		// Name hello world" gives "type" and "Name hello world".
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "tap":
				var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
				// Exactly two numbers tap that point; any other count, such as a bare "tap", taps
				// the screen's centre, and a non-number throws a FormatException.
				Input.Tap(xy.Length == 2 ? new Vector2(xy[0], xy[1]) : new Vector2(Screen.width / 2f, Screen.height / 2f));
				Frames(3);
				break;
			case "click":
				string[] cn = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// An optional second word picks the n-th match counted from 0, so "click row 2"
				// clicks the third active object named row.
				Input.Click(Active(cn[0], cn.Length > 1 ? int.Parse(cn[1]) : 0));
				Frames(2);
				break;
			case "drag":
				// Four numbers are needed, start x and y then end x and y; fewer throws when they
				// are read.
				var d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
				// A touch on an open list is over its panel (UIScroll.canvasBSEnter) from the press to the release.
				var panel = UnityEngine.Object.FindObjectOfType<UIScroll>()?.canvasBSEnter;
				// When no UIScroll exists, panel is null and both pointer calls are skipped.
				panel?.OnPointerEnter(null);
				// The finally block calls OnPointerExit even if the drag or its frames throw, so
				// the panel does not stay entered for later commands.
				try { Input.Drag(new Vector2(d[0], d[1]), new Vector2(d[2], d[3]), 10); Frames(13); }
				finally { panel?.OnPointerExit(null); }
				break;
			case "type":
				string[] nt = arg.Split(' ', 2);
				(Active(nt[0]).GetComponent<UnityEngine.UI.InputField>() ?? throw new Exception(nt[0] + " is no input field")).text = nt.Length > 1 ? nt[1] : "";
				Frames(1);
				break;
			case "press":
				Press(arg);
				Frames(1);
				break;
			case "wait":
				PlayerLoop.Run(float.Parse(arg), Step);
				break;
			case "back":
				Input.Back();
				Frames(2);
				break;
			case "screen":
				foreach (var (path, text) in ScreenTexts()) Console.WriteLine(path + ": " + text.Replace("\n", "\\n"));
				break;
			case "quit":
				// Pause handlers get true before Application.Quit is called, in that order.
				PlayerLoop.Broadcast("OnApplicationPause", true);
				Application.Quit();
				break;
			default:
				// Thrown to Main, which prints it and reads on.
				throw new Exception("unknown command " + w[0]);
		}
	}

	private static void Frames(int n)
	{
		// A run of frames stops early once quitting is set.
		for (int i = 0; i < n && !PlayerLoop.quitting; i++) PlayerLoop.Frame(Step);
	}

	/// <summary>The n-th active object named name (or ending in that path), in the order the screen command lists them: a list's n-th row.</summary>
	private static GameObject Active(string name, int n = 0) =>
		PlayerLoop.AllObjects().Where(g => g.activeInHierarchy && (g.name == name || PlayerLoop.PathOf(g).EndsWith("/" + name))).ElementAtOrDefault(n)
			?? throw new Exception("no active object named " + name + (n > 0 ? " " + n : ""));

	/// <summary>What a Button's onClick in the scene would do: calls one of the Buttons' methods on the scene's instance of its class, while its button is shown and on.</summary>
	private static void Press(string arg)
	{
		string[] p = arg.Split(' ', 2);
		// FirstOrDefault on the tuple array returns a default tuple whose methods is null when no
		// entry lists the name; the next line checks exactly that.
		var button = Buttons.FirstOrDefault(b => b.methods.Contains(p[0]));
		if (button.methods == null) throw new Exception(p[0] + " is no button of the scene");
		string[] cm = p[0].Split('.');
		var type = typeof(FirstLoad).Assembly.GetType(cm[0]) ?? throw new Exception("no class " + cm[0]);
		var target = Scene.Get(type);
		// An entry without shownOn checks the target component's own object.
		var shown = button.shownOn?.Invoke() ?? target.gameObject;
		if (!shown.activeInHierarchy) throw new Exception(p[0] + "'s button is not shown");
		// Objects without a Selectable pass; only a Selectable with interactable false is refused.
		if (shown.GetComponent<UnityEngine.UI.Selectable>() is { interactable: false }) throw new Exception(p[0] + "'s button is off");
		// The argument's presence picks the overload: with an argument only one-parameter methods
		// match, without one only parameterless ones.
		var m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == (p.Length > 1 ? 1 : 0))
			?? throw new Exception("no method " + p[0]);
		// The argument is converted to the parameter's type, so "Cls.SetLevel 3" passes the int 3
		// when the parameter is an int.
		m.Invoke(target, p.Length > 1 ? new[] { Convert.ChangeType(p[1], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null);
	}

	/// <summary>Every active text on the screen with its object's path.</summary>
	public static (string path, string text)[] ScreenTexts() =>
		PlayerLoop.AllObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents<Component>().Select(c => (g, c)))
			.Where(x => x.c is UnityEngine.UI.Text t ? t.enabled && !string.IsNullOrEmpty(t.text) : x.c is TMPro.TMP_Text m && m.enabled && !string.IsNullOrEmpty(m.text))
			.Select(x => (PlayerLoop.PathOf(x.g), x.c is UnityEngine.UI.Text t ? t.text : ((TMPro.TMP_Text)x.c).text))
			.ToArray();
}
