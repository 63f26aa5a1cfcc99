using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The start: plays the Unity player's part. It builds the scene, runs the player loop, reads
/// commands from standard input (one a line) and prints what the screen shows.</summary>
public static class Program
{
	private const float Step = 1f / 30f;

	// What the scene's buttons call, and nothing else: no command grants what a purchase would.
	private static readonly string[] Buttons =
	{
		"FisrtStartSceenCamera.langeChButtonOn", "FisrtStartSceenCamera.langSelectButtonOn", "CloudSaveLoadMana.backupButtonON",
		"CloudSaveLoadMana.backupButtonONPHP", "MainGameUI.onClickHeroButton", "MainGameUI.onClickSoldierButton",
		"MainGameUI.onClickTounokakeraButton", "MainGameUI.onClickShopButton", "MainGameUI.onClickListClose", "OptionMana.BUTTON_OptionOpen",
		"OptionMana.BUTTON_Info", "OptionMana.BUTTON_Ouen", "OptionMana.BUTTON_Houkoku", "OptionMana.BUTTON_Close", "HuguaiHoukokuNet.sousin",
		"SnsFunc.tweet", "LeftTopButtonUIMana.BUTTON_BoxRed", "LeftTopButtonUIMana.BUTTON_BoxGoldLV1", "LeftTopButtonUIMana.BUTTON_BoxGoldLV2",
		"LeftTopButtonUIMana.BUTTON_BoxGreen", "LeftTopButtonUIMana.BUTTON_HoutiKidouBonus", "LeftTopButtonUIMana.BUTTON_TimeLimitRanking",
		"ZikkouSkillManager.skillButtonClick", "DougaAdKakuninWindow.BUTTON_Show", "MainParameMana.SkillReset", "KuesutoMana.BUTTON_KuestStart",
		"OptionMana.BUTTON_BGM", "OptionMana.BUTTON_SE", "OptionMana.BUTTON_LVUPButtonTypeCH", "BottomMainListWindowMana.BUTTON_onListSoubiItemHatena",
		"WindowUIMana.onZitouHuinOption", "AutoHuinOpWindow.BUTTON_Close", "OuenWindowC.win1YES", "OuenWindowC.winYES_rebyu",
		"ListShopContentMane.buttonClick2", "GoldItemGetWindow.BUTTON_Open",
	};

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerLoop.speed = 1f;
		Scene.Build();
		PlayerLoop.Frame(Step);
		string line;
		while (!PlayerLoop.quitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Run(line); }
			catch (Exception ex) { Console.WriteLine("error: " + ex.GetBaseException().Message); }
		}
		while (!PlayerLoop.quitting) PlayerLoop.Frame(Step);
		Environment.Exit(0);
		return 0;
	}

	/// <summary>Runs one command of the start.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "tap":
				var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
				Input.Tap(xy.Length == 2 ? new Vector2(xy[0], xy[1]) : new Vector2(Screen.width / 2f, Screen.height / 2f));
				Frames(3);
				break;
			case "click":
				Input.Click(Active(arg));
				Frames(2);
				break;
			case "drag":
				var d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
				// A touch on an open list is over its panel (UIScroll.canvasBSEnter) from the press to the release.
				var panel = UnityEngine.Object.FindObjectOfType<UIScroll>()?.canvasBSEnter;
				panel?.OnPointerEnter(null);
				Input.Drag(new Vector2(d[0], d[1]), new Vector2(d[2], d[3]), 10);
				Frames(13);
				panel?.OnPointerExit(null);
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
				PlayerLoop.Broadcast("OnApplicationPause", true);
				Application.Quit();
				break;
			default:
				throw new Exception("unknown command " + w[0]);
		}
	}

	private static void Frames(int n)
	{
		for (int i = 0; i < n && !PlayerLoop.quitting; i++) PlayerLoop.Frame(Step);
	}

	private static GameObject Active(string name) =>
		PlayerLoop.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || PlayerLoop.PathOf(g).EndsWith("/" + name)))
			?? throw new Exception("no active object named " + name);

	/// <summary>What a Button's onClick in the scene would do: calls one of the Buttons' methods on the scene's instance of its class.</summary>
	private static void Press(string arg)
	{
		string[] p = arg.Split(' ', 2);
		if (!Buttons.Contains(p[0])) throw new Exception(p[0] + " is no button of the scene");
		string[] cm = p[0].Split('.');
		var type = typeof(FirstLoad).Assembly.GetType(cm[0]) ?? throw new Exception("no class " + cm[0]);
		var target = Scene.Get(type);
		var m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == (p.Length > 1 ? 1 : 0))
			?? throw new Exception("no method " + p[0]);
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
