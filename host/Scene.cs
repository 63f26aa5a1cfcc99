using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds the scene the game's scripts expect (the Unity scene itself is missing): the
/// game's managers and windows under an inactive root, their fields filled by a small reflective
/// wiring plus the explicit lines below where the code needs more; then it activates the root.</summary>
public static class Scene
{
	/// <summary>
	/// title holds the title-side objects, game the play-side ones. prefabs stays inactive even
	/// after root wakes, so templates kept there never run.
	/// </summary>
	private static GameObject root, title, game, prefabs;
	private static Camera gameCamera;
	/// <summary>
	/// One shared component per type. Parts made by Part or Make for one field are never registered
	/// here.
	/// </summary>
	private static readonly Dictionary<Type, Component> instances = new Dictionary<Type, Component>();
	/// <summary>
	/// Every game component added waits here until Wire fills its fields. Wire can add more, so the
	/// queue is drained until nothing new appears.
	/// </summary>
	private static readonly Queue<Component> unwired = new Queue<Component>();

	// Managers and windows outside FirstLoad's game object: they wake on the title screen.
	private static readonly HashSet<string> TitleSide = new HashSet<string>
	{
		"FirstLoad", "FisrtStartSceenCamera", "TitlePopWindow", "TitleLangeChWindow", "GameEndKakuninWindow",
		"ScreenTranslationOverRideWall", "InitInstMana", "AwakeInitMana", "AllLoadingScreen", "SelectOneWindow_HousyuKakutokuWindow",
		"SaveDataVIroMana", "DataVIro81Wrapper", "StaticMana", "DebugMana", "LoadBackCanvas", "UnityIAP_Mediator", "L", "AudioMana",
		"CloudSaveLoadMana", "CloudSaveLoadViewMana", "GP_SavedGames_GALBETIA", "GP_SineIn_GALBETIA", "IOS_iCloud_GALBETIA",
		"DataStrSaveLoad", "SavePHP", "LoadPHP", "SarberInfo", "AdsMana", "WWWMana", "GetTIME", "GetMIDMana", "GetNIDMana",
		"UNM_AppUpd_AppNew_Mess", "OverloadWindowMana", "CommonPopWindow", "IcoGraMana", "ServerPlayer181", "GetKakinSerber",
		"ScreenRate", "BackAnime_Thread", "ThreedSyori", "PlayService_GALBETIA",
	};

	// Prefabs the code instantiates: kept under an inactive holder, as assets are.
	private static readonly HashSet<string> PrefabFields = new HashSet<string>
	{
		"PFloor", "PEneC", "PDropItem", "PDropGoldItem", "PMyC", "PNum1_19", "PGetItem", "PGetGoldItem",
		"Num1P", "GetCoinP", "GetItemP", "GeteColdItemP", "content",
	};

	// Types with one object per field that holds them, not one for the whole scene.
	private static readonly HashSet<string> PerField = new HashSet<string> { "Syoukan", "Wapu", "LoguinBonusPlusDayPanalOne" };

	// Rows, prefab parts and the list base class: no scene object of their own.
	private static readonly HashSet<string> NotInScene = new HashSet<string>
	{
		"Enemy", "My", "FloorMatome", "FloorNum", "DamegeText", "GetCoin", "GetItem", "UIScrollContent", "HeroListContent",
		"SoldierListContent", "ShopListContent", "KakeraListContent", "InfoItem", "LoguinBonusPlusDayPanalOne", "Syoukan", "Wapu",
		"UIScroll", "ButtonScript", "ButtonScriptEnter", "ButtonScriptUpDownClick", "ButtonScriptUpDownExit", "ButtonW",
		"ExtendsListContentMane", "FirstL", "FirstL_TMP", "ConsoleProRemoteServer", "DropItemAnim", "BlueSuisyouAnime_Crystal_Takarabako",
		"ES2Load", "NoTouchHantei",
	};

	// Lengths of the arrays the code indexes (Type.field); other arrays start empty.
	private static readonly Dictionary<string, int> ArrayLength = new Dictionary<string, int>
	{
		["DougaAdKakuninWindow.textList"] = 7, ["OptionMana.labeTMPList"] = 12, ["OuenWindowC.textLabelList1"] = 3,
		["OuenWindowC.textLabelList2"] = 3, ["OuenWindowC.textLabelList3"] = 4, ["Syoukan.syoukanSp"] = 10, ["Wapu.syoukanSp"] = 10,
		["SkillTounokakeraGraMan.skill"] = 13, ["SkillTounokakeraGraMan.item"] = 58, ["SkillTounokakeraGraMan.shop"] = 8,
		["FloorMana.numSp"] = 10, ["FisrtStartSceenCamera.kumoSP"] = 3,
		["BackAnime_Thread.kumoSR"] = 14, ["MainTuchCheck.skillButtonList"] = 4, ["ZikkouSkillManager.skillTimeText"] = 4, ["BackAnime_Thread.kumoSP"] = 3, ["HeroGraMane.hero"] = 11, ["HeroGraMane.hero2"] = 11,
		["HeroGraMane.hero3"] = 11,
	};

	// Windows and marks the game opens itself: inactive at the start.
	private static readonly string[] StartInactive =
	{
		"TitlePopWindow", "TitleLangeChWindow", "GameEndKakuninWindow", "CommonPopWindow", "LoadBackCanvas", "AllLoadingScreen",
		"SelectOneWindow_HousyuKakutokuWindow", "ItemGetWindow", "GoldItemGetWindow", "DougaAdKakuninWindow", "MassageWindow",
		"AutoHuinOpWindow", "LoguinBonusPlusWindow", "TimeRankingWindow_housyu", "TimeRankingWindow_select",
		"OuenWindowC", "CloudSaveLoadViewMana",
	};

	/// <summary>
	/// root stays inactive while everything is added, so no Awake or OnEnable runs before fields
	/// are filled. Everything wakes at the final SetActive.
	/// </summary>
	public static GameObject Build()
	{
		instances.Clear();
		unwired.Clear();
		root = new GameObject("Scene");
		root.SetActive(false);
		title = Child(root, "Title");
		game = Child(root, "Game");
		prefabs = Child(root, "Prefabs");
		prefabs.SetActive(false);
		gameCamera = Child(title, "GameCamera").AddComponent<Camera>();
		// An orthographic size of half the screen height makes one world unit equal one pixel.
		gameCamera.orthographicSize = Screen.height / 2f;
		Child(title, "EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		// The camera's own scripts sit on its object: GameCamera moves it, CamrraScriptExt measures its view.
		foreach (var t in new[] { typeof(GameCamera), typeof(CamrraScriptExt) }) unwired.Enqueue(instances[t] = gameCamera.gameObject.AddComponent(t));

		// Every manager and window of the game: one object each, those the others' Awake needs first.
		foreach (var t in new[] { typeof(InitInstMana), typeof(SaveDataVIroMana), typeof(AudioMana), typeof(L) }) Get(t);
		// Types already made above are returned by Get unchanged; all other game MonoBehaviours
		// get one object each.
		foreach (var t in typeof(FirstLoad).Assembly.GetTypes())
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && t.Assembly == typeof(FirstLoad).Assembly && !NotInScene.Contains(t.Name))
				Get(t);
		Get<InitInstMana>().gameObject.name = "InitMana";

		// FirstLoad's own objects: the game (inactive until START) and the loading canvas with its six children.
		var firstLoad = Get<FirstLoad>();
		// Fields set from here until the wiring keep their value, since Wire fills only null
		// fields and empty arrays or lists. What the wiring itself makes (maskRT, content, the
		// rows' parts) is arranged after it.
		firstLoad.game = game;
		firstLoad.loadCanmpas = Child(title, "loadCanvas");
		for (int i = 0; i < 6; i++) Child(firstLoad.loadCanmpas, "loadCanvas" + i);
		firstLoad.loadCamera = Child(title, "loadCamera").AddComponent<Camera>();
		// The order matters: index 0 is the hero list, 1 soldier, 2 shop, 3 kakera, as the row
		// setup below relies on.
		var lists = new ExtendsListContentMane[] { Get<ListHeroContentMane>(), Get<ListSoldierContentMane>(), Get<ListShopContentMane>(), Get<ListKakeraContentMane>() };
		foreach (var list in lists)
		{
			var scroll = Child(list.gameObject, "uiScroll").AddComponent<UIScroll>();
			scroll.listContentMane = list;
			list.uiScrollC = scroll;
			// UIScroll is in NotInScene, so Get never queues it; it is queued here to be wired.
			unwired.Enqueue(scroll);
		}
		var titleCam = Get<FisrtStartSceenCamera>();
		// Twelve clouds, each a child SpriteRenderer with a blank sprite; the field keeps their
		// transforms.
		titleCam.kumo = Enumerable.Range(0, 12).Select(i => Make(typeof(SpriteRenderer), titleCam, "kumo" + i, false)).Cast<SpriteRenderer>().Select(r => r.transform).ToArray();
		// The glyphs of the damage numbers, looked up by name (Effect.firstInit2).
		var effect = Get<Effect>();
		// 10 digits, 4 j-glyphs, K M B T, then 26 e-glyphs: 44 sprites, with digits at indices 0
		// to 9.
		effect.num1List = Enumerable.Range(0, 10).Select(i => "Num1_" + i).Concat(Enumerable.Range(1, 4).Select(i => "Num1_j" + i))
			.Concat(new[] { "Num1_K", "Num1_M", "Num1_B", "Num1_T" }).Concat(Enumerable.Range(1, 26).Select(i => "Num1_e" + i)).Select(Blank).ToList();
		effect.num2NList = Enumerable.Range(0, 45).Select(i => Blank("Num2_" + i)).ToList();
		// One scale per shop sprite; ArrayLength gives SkillTounokakeraGraMan.shop 8 entries.
		Get<SkillTounokakeraGraMan>().shopScale = Enumerable.Repeat(1f, 8).ToArray();
		// The Info page's item cells (a normal and a small one) and their mask share one grid under the page (InfoWindow.infoSetItem).
		var info = Get<InfoWindow>();
		var grid = Child(info.gameObject, "items");
		info.infoItemObj = Part(typeof(InfoItem), grid, "infoItemObj").gameObject;
		info.infoItemMiniObj = Part(typeof(InfoItem), grid, "infoItemMiniObj").gameObject;
		info.maskObj = Child(grid, "mask");
		Get<OptionMana>().windowHoukoku = Get<HuguaiHoukokuNet>().gameObject;// the bug report's window is its own
		Get<MainGame>().mainUIRT = (RectTransform)Get<MainGameUI>().transform;// the main canvas carries the game's UI

		while (unwired.Count > 0) Wire(unwired.Dequeue());

		// Each list shows as many rows as its window's height holds, and each row only its own parts:
		// hero rows, soldier rows (a hero row with a spawn bar), shop rows.
		for (int i = 0; i < lists.Length; i++)
		{
			lists[i].uiScrollC.maskRT.sizeDelta = new Vector2(Screen.width, 900f);
			var row = lists[i].uiScrollC.content;
			// e.g. the soldier list (i = 1) shows the hero parts and the spawn bar; the shop list
			// (i = 2) shows only shop parts.
			row.heroListContent.gameObject.SetActive(i < 2);
			row.soldierListContent.gameObject.SetActive(i == 1);
			row.shopListContent.gameObject.SetActive(i == 2);
			row.itemListContent.gameObject.SetActive(i == 3);
			var h = row.heroListContent;// a hero row's parts and its +10/+100 sit in its hero group, a skill row's in its skill group
			foreach (var part in new Component[] { h.textHP, h.textATK, h.textSPEED, h.textPHP, h.textPATK, h.textPSPEED, h.buttonLVUP10, h.buttonLVUP100 }) part.transform.SetParent(h.hero.transform, false);
			foreach (var part in new Component[] { h.textSetumei, h.textZyouken, h.textGenzai }) part.transform.SetParent(h.skill.transform, false);
			foreach (var (part, button) in new (Component, Component)[] { (h.buttonCLVUP10, h.buttonLVUP10), (h.textLVUP10, h.buttonLVUP10), (h.buttonCLVUP100, h.buttonLVUP100), (h.textLVUP100, h.buttonLVUP100) })
				part.transform.SetParent(button.transform, false);
			var s = row.shopListContent;// the real-money button, which the game hides
			foreach (var part in new Component[] { s.buttonCKounyu2, s.textKounyu2Cost, s.textKounyu2Title }) part.transform.SetParent(s.buttonKounyuu2Obj.transform, false);
		}
		// The floor prefab's walls, which the first floor loses (EnemyFloorManager.gameStart).
		var floor = Get<FloorMana>().PFloor.gameObject;
		Child(floor, "rightKabe");
		Child(floor, "bottomKabe");

		// Comes after the wiring, which loads dataMy. It makes 11 sprites per param entry, e.g. 20
		// entries give 220.
		Get<HeroGraMane>().soldierInspectorDirect = Enumerable.Range(0, Get<ParameMane>().dataMy.param.Count * 11).Select(i => Blank("soldier" + i)).ToArray();
		// Where the windows' parts sit: the bottom menu's lists, the options window, the debug overlay.
		var ui = Get<MainGameUI>();
		foreach (var list in new[] { ui.listHeroContentMane.gameObject, ui.listSoldierContentMana.gameObject, ui.kakeraList, ui.shopList })
			Inactive(list, ui.mainList);
		// The shop and kakera list managers move under their windows, so hiding a window hides its
		// list.
		Get<ListShopContentMane>().transform.SetParent(ui.shopList.transform, false);
		Get<ListKakeraContentMane>().transform.SetParent(ui.kakeraList.transform, false);
		Inactive(ui.mainList, null);
		var bottom = Get<BottomMainListWindowMana>();// the list's ? and its level-up multiplier sit on the list window
		foreach (var button in new[] { bottom.itemHatenaBUttonW, bottom.lvupbairituButtonW }) button.transform.SetParent(ui.mainList.transform, false);
		var option = Get<OptionMana>();
		// optionBack sits under game, with OptionMana and its windows under it, so hiding
		// optionBack hides the whole options window.
		option.optionBack.transform.SetParent(game.transform, false);
		option.transform.SetParent(option.optionBack.transform, false);
		foreach (var label in option.labeTMPList.Append(option.lvupButtonText)) label.transform.SetParent(option.windowOption.transform, false);
		Get<SnsFunc>().transform.SetParent(option.windowOuen.transform, false);
		option.windowHoukoku.transform.SetParent(option.transform, false);
		info.transform.SetParent(option.windowInfo.transform, false);
		// Every options window starts hidden; the game opens them itself.
		foreach (var w in new[] { option.optionBack, option.windowOption, option.windowCredit, option.windowInfo, option.windowOuen, option.windowHoukoku, option.wallBackObj, option.bottomMenuBlackWall })
			Inactive(w, null);
		// The main canvas spans the screen.
		var mainGame = Get<MainGame>();
		mainGame.mainUIRT.sizeDelta = new Vector2(Screen.width, Screen.height);
		Get<TutorialManager>().mainUIRT = mainGame.mainUIRT;
		// The backdrops that block a tap on the game, shared with the windows that raise them.
		var touch = Get<MainTuchCheck>();
		// One object in three fields: the touch check, SnsFunc and OptionMana all see the same
		// backdrop.
		touch.optionWindow = Get<SnsFunc>().optionBackObj = option.optionBack;
		Inactive(touch.uiWallBackObj = Get<WindowUIMana>().wallBackObj, null);
		// The LoadBackCanvas object starts inactive (StartInactive).
		touch.kakinLoadBackObj = Get<LoadBackCanvas>().gameObject;
		// What the pop-ups' buttons do when pressed.
		var pop = Get<CommonPopWindow>();
		// Find looks up the child Make named after the field, so these lines run after the wiring.
		// A missing child throws.
		OnClick(pop, "button1", pop.BUTTON_button1);
		OnClick(pop, "button2", pop.BUTTON_button2);
		OnClick(pop, "close", pop.BUTTON_close);
		var titlePop = Get<TitlePopWindow>();
		OnClick(titlePop, "b1", titlePop.b1ButtonON);
		OnClick(titlePop, "b2", titlePop.b2ButtonON);
		OnClick(titlePop, "c1", titlePop.c1ButtonON);
		// The title's texts and buttons are on the loading canvas, which goes when the game starts.
		foreach (var part in new Component[] { titleCam.startText, titleCam.startLoadImage, titleCam.imageA, titleCam.imageB, titleCam.backUpButtonImage, titleCam.backUpButtonText,
			titleCam.loadCanvasGroup, titleCam.langSelectButton.transform })
			part.transform.SetParent(firstLoad.loadCanmpas.transform, false);
		// The language button's image and text sit under the button, so they hide with it.
		foreach (var part in new Component[] { titleCam.langeChButtonImage, titleCam.langeChButtonText }) part.transform.SetParent(titleCam.langSelectButton.transform, false);
		Get<TitleLangeChWindow>().transform.SetParent(titleCam.backWallObj.transform, false);// the language window shows over its backdrop
		Get<DebugFPS>().transform.SetParent(Get<DebugMana>().transform.Find("FPSObj"), false);
		// A disabled component still gets Awake when root wakes, but no Start or Update until
		// something enables it.
		Get<GameCamera>().enabled = false;
		Get<BackAnime_Thread>().enabled = false;
		// First throws unless every StartInactive name is a type made above.
		foreach (var name in StartInactive) instances.First(p => p.Key.Name == name).Value.gameObject.SetActive(false);
		// Hides the language window too, which was placed under this backdrop.
		Get<FisrtStartSceenCamera>().backWallObj.SetActive(false);
		var sns = Get<SnsFunc>();
		foreach (var part in new[] { sns.lineSelectWindowText1, sns.lineSelectWindowText2 }) part.transform.SetParent(sns.lineSelectWindowBackObj.transform, false);
		sns.lineSelectWindowBackObj.SetActive(false);// LINE's choice of URL or screenshot, opened by its button
		// The pages of the video window and the review request, each with its own texts.
		var douga = Get<DougaAdKakuninWindow>();
		// Indices 4 and 5 rely on ArrayLength giving textList 7 entries.
		foreach (var part in new[] { douga.textList[4].transform, douga.textList[5].transform, douga.AoiSuisyouHousyuIco.transform }) part.SetParent(douga.aoiSuisyouObj.transform, false);
		var ouen = Get<OuenWindowC>();
		// The pages hold 3, 3+2 and 4 texts, as ArrayLength sizes the label lists.
		foreach (var (page, parts) in new[] { (ouen.win1, ouen.textLabelList1), (ouen.winYES, ouen.textLabelList2.Append(ouen.yesSetumei).Append(ouen.atodeText).ToArray()), (ouen.winNO, ouen.textLabelList3) })
			foreach (var part in parts) part.transform.SetParent(page.transform, false);
		var kuest = Get<KuesutoMana>();
		kuest.kuestText.transform.SetParent(kuest.kuestStartWindow.transform, false);
		kuest.kuestStartWindow.SetActive(false);
		// Hidden at start, so the Buttons table refuses these until the game shows them.
		Get<LeftTopButtonUIMana>().boxGreenObj.SetActive(false);
		Get<LeftTopButtonUIMana>().timeLimitRankingObj.SetActive(false);
		// The top bar's lower edge, 120 px under the top of the screen: a double tap above it jumps to the top floor.
		Get<TopInfoUIMana>().jumpLineRT.position = new Vector3(Screen.width / 2f, Screen.height - 120f);
		Get<TopFloorLogo>().logo.SetActive(false);

		// Wakes every active object at once, with all fields already filled.
		root.SetActive(true);
		return root;
	}

	public static T Get<T>() where T : Component => (T)Get(typeof(T));

	/// <summary>The scene's one object of a type, made on demand.</summary>
	public static Component Get(Type t)
	{
		if (instances.TryGetValue(t, out var c)) return c;
		// The object is named after its class, so click and screen paths find managers by class
		// name.
		var go = Child(TitleSide.Contains(t.Name) ? title : game, t.Name);
		c = go.AddComponent(t);
		// Registered before wiring, so a field pointing back at this type gets this same object.
		instances[t] = c;
		unwired.Enqueue(c);
		return c;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		// worldPositionStays false puts the new object at its parent's local origin.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	private static void OnClick(Component owner, string button, UnityEngine.Events.UnityAction action) =>
		owner.transform.Find(button).GetComponent<Button>().onClick.AddListener(action);

	private static void Inactive(GameObject go, GameObject parent)
	{
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(false);
	}

	/// <summary>
	/// A sprite with only its name set; code that looks glyphs up by name finds them by it.
	/// </summary>
	private static Sprite Blank(string name) => new Sprite { name = name };

	private static bool IsGame(Type t) => t.Assembly == typeof(FirstLoad).Assembly;

	/// <summary>Fills every null Object field (public or [SerializeField]) of a game component.</summary>
	private static void Wire(Component c)
	{
		// Under the prefab holder, Make leaves shared managers null instead of linking templates
		// to scene objects.
		bool inPrefab = IsUnder(c.transform, prefabs.transform);
		// Walks the game's own base classes and stops at the first engine type. DeclaredOnly reads
		// each field once.
		for (var t = c.GetType(); t != null && IsGame(t); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields Unity would serialize: public or [SerializeField]. Readonly fields
				// are never set.
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
				var ft = f.FieldType;
				if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
				{
					// An array the component already filled is kept.
					if (f.GetValue(c) is Array a && a.Length > 0) continue;
					// A Type.field missing from ArrayLength gets an empty array. e.g.
					// FloorMana.numSp gets ten objects named numSp0 to numSp9.
					ArrayLength.TryGetValue(t.Name + "." + f.Name, out int n);
					var arr = Array.CreateInstance(ft.GetElementType(), n);
					for (int i = 0; i < n; i++) arr.SetValue(Make(ft.GetElementType(), c, f.Name + i, inPrefab), i);
					f.SetValue(c, arr);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
				{
					// As with arrays: a non-empty list is kept, and the length comes from
					// ArrayLength or is 0.
					if (f.GetValue(c) is System.Collections.IList l && l.Count > 0) continue;
					ArrayLength.TryGetValue(t.Name + "." + f.Name, out int n);
					var list = (System.Collections.IList)Activator.CreateInstance(ft);
					for (int i = 0; i < n; i++) list.Add(Make(ft.GetGenericArguments()[0], c, f.Name + i, inPrefab));
					f.SetValue(c, list);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && (f.GetValue(c) as UnityEngine.Object) == null)
					f.SetValue(c, Make(ft, c, f.Name, inPrefab));
			}
	}

	private static bool IsUnder(Transform t, Transform parent)
	{
		for (; t != null; t = t.parent) if (t == parent) return true;
		return false;
	}

	private static UnityEngine.Object Make(Type t, Component owner, string name, bool inPrefab)
	{
		// GameObject fields named in PrefabFields go under the inactive holder; all others become
		// children of the owner.
		if (t == typeof(GameObject)) return Child(PrefabFields.Contains(name) ? prefabs : owner.gameObject, name);
		if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(owner.gameObject, name).transform;
		if (t == typeof(Sprite)) return Blank(name);
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		// Every Camera field shares the one game camera.
		if (t == typeof(Camera)) return gameCamera;
		// Data assets come from DataTables.Load<T>.
		if (typeof(ScriptableObject).IsAssignableFrom(t))
			return (UnityEngine.Object)typeof(DataTables).GetMethod(nameof(DataTables.Load)).MakeGenericMethod(t).Invoke(null, null);
		// The order matters: a PrefabFields name wins over the type's shared object. Selectables
		// from the game fall through and get their own child.
		if (IsGame(t) && !typeof(Selectable).IsAssignableFrom(t))
		{
			if (PrefabFields.Contains(name)) return Part(t, prefabs, name);
			// These links are set by hand in Build; everywhere else they stay null.
			if (t == typeof(UIScroll) || t == typeof(ExtendsListContentMane)) return null;
			if (PerField.Contains(t.Name) || NotInScene.Contains(t.Name)) return Part(t, owner.gameObject, name);
			if (inPrefab) return null;
			return Get(t);
		}
		// Graphic and MaskableGraphic are abstract, so an Image is added for them.
		if (t == typeof(Graphic) || t == typeof(MaskableGraphic)) t = typeof(Image);
		var comp = Child(owner.gameObject, name).AddComponent(t);
		// A Selectable gets an Image on its own object as its target graphic.
		if (comp is Selectable sel) sel.targetGraphic = comp.gameObject.AddComponent<Image>();
		if (comp is SpriteRenderer sr) sr.sprite = Blank(name);
		if (comp is Image im) im.sprite = Blank(name);
		// A game component made here, such as a Selectable subclass, is wired in turn.
		if (IsGame(t)) unwired.Enqueue(comp);
		return comp;
	}

	/// <summary>An object of its own carrying t (a prefab or a per-field part), wired in turn.</summary>
	private static Component Part(Type t, GameObject parent, string name)
	{
		// GameObject is no component, so a bare object is made and its Transform returned.
		var c = Child(parent, name).AddComponent(t == typeof(GameObject) ? typeof(Transform) : t);
		unwired.Enqueue(c);
		return c;
	}
}
