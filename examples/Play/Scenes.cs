// The start: builds the scenes in code (objects, components and the field values a scene would give; blank art).
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		// Game_t1 and Game_t2 below share the Race builder, so both names build the same track.
		Engine.RegisterScene("Splash", () => Add<Splash>(Obj("Splash")));
		Engine.RegisterScene("Application", Menus);
		Engine.RegisterScene("Game_t1", Race);
		Engine.RegisterScene("Game_t2", Race);
	}

	// ---- helpers ----
	static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		// Components are added in the order given, after parenting.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

	/// <summary>
	/// A phrase key adds a localizer next to the text; without one, the text stays as given.
	/// </summary>
	static SpriteText Text(GameObject parent, string name, string text, string key = null)
	{
		GameObject go = Obj(name, parent);
		SpriteText t = Add<SpriteText>(go);
		t.Text = text;
		if (key != null)
			Add<GuiTextLocalizer>(go).phraseKey = key;
		return t;
	}

	/// <summary>
	/// The button gets no target here; only buttons passed to Press are found by Tap's button
	/// search.
	/// </summary>
	static GameObject Button(GameObject parent, string name, string text, string key = null)
	{
		GameObject go = Text(parent, name, text, key).gameObject;
		Add<UIButton>(go);
		return go;
	}

	// A button the script presses through, as a scene sets it.
	static void Press(UIButton button, MonoBehaviour script, string method)
	{
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
	}

	/// <summary>
	/// The object's name is the field's identifier, so TypeText finds the field by its object name.
	/// </summary>
	static UITextField Field(GameObject parent, string name) => Add<UITextField>(Obj(name, parent));

	// A panel of a UIPanelManager; hidden until brought in.
	static GameObject Panel(GameObject manager, string name, int index, string page = null)
	{
		// The panel is deactivated only after its components are added; it stays hidden until the
		// manager brings it in, which is also why Show lists only panels brought in.
		GameObject p = Obj(name, manager);
		Add<UIPanel>(p).index = index;
		if (page != null)
			Add<GUIAnalytics>(p).name = page;
		p.SetActive(false);
		return p;
	}

	/// <summary>
	/// A score row: a name text, a value text, both with renderers, and a background line.
	/// </summary>
	static Transform Row(GameObject parent, string name, string label = "")
	{
		GameObject r = Obj(name, parent);
		ScoreMeter m = Add<ScoreMeter>(r);
		m.myName = Text(r, "Name", label);
		m.myValue = Text(r, "Value", "");
		m.myName.gameObject.AddComponent<MeshRenderer>();
		m.myValue.gameObject.AddComponent<MeshRenderer>();
		m.myBackground = Add<PackedSprite>(Obj("Line", r));
		return r.transform;
	}

	static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation a = Add<Animation>(go);
		foreach (AnimationClip c in clips)
			a.AddClip(c, c.name);
		// An Anim call with no clips leaves the Animation without a default clip.
		a.clip = clips.Length > 0 ? clips[0] : null;
		return a;
	}

	// ---- the menus ----
	static void Menus()
	{
		Add<Localization>(Obj("Localization"));
		GameObject gui = Obj("GUI");
		UIPanelManager ui = Add<UIPanelManager>(gui);
		ScreenController sc = Add<ScreenController>(Obj("ScreenController"));
		sc.manager = ui;
		GameObject prefabs = Obj("Prefabs");

		// Panel indices run from 0 to 11; both how-to panels use index 6.
		GameObject lang = Panel(gui, "00 GUI Language", 0, "Language");
		Add<GUILanguageScreen>(lang);
		Text(lang, "Languages", "English | Dansk | Francais | Deutsch | Italiano | Nederlands | Norsk | Portugues | Espanol | Svenska");
		sc.languageScreen = lang;

		GameObject start = Panel(gui, "01 GUI Start", 1, "Start");
		Add<GUIStartScreen>(start).panel = start.GetComponent<UIPanel>();
		Add<GUISelectTrackScreen>(start);
		// The four menu buttons start disabled; each key serves as object name, text and phrase
		// key.
		foreach (string k in new[] { "MENU_START", "MENU_HIGHSCORE", "MENU_FEATURES", "MENU_CONTACT" })
			Button(start, k, k, k).GetComponent<UIButton>().controlIsEnabled = false;
		Button(start, "TrackAdvanced", "Track 1");
		Button(start, "TrackBasic", "Track 2");
		ui.initialPanel = start.GetComponent<UIPanel>();
		sc.startScreen = start;

		GameObject trucks = Panel(gui, "02 GUI Trucks", 2, "Trucks");
		Add<GUISelectTruckScreen>(trucks);
		Button(trucks, "Truck1", "4 wheels");
		Button(trucks, "Truck2", "3 wheels");

		GameObject contact = Panel(gui, "03 GUI Contact", 3, "Contact");
		GUIContactScreen cs = Add<GUIContactScreen>(contact);
		cs.manager = ui;
		cs.selectedDropdownText = Text(contact, "Market", "");
		cs.headerText = Text(contact, "Dealer", "");
		cs.callText = Text(contact, "Phone", "");
		cs.wwwText = Text(contact, "Web", "");
		cs.mailText = Text(contact, "Email", "");
		cs.snailMailText = Text(contact, "Address", "");
		cs.textBoxPlacement = Add<EZScreenPlacement>(Obj("TextBox", contact));
		cs.callButton = Add<UIButton>(Obj("BtnCall", contact));
		Press(cs.callButton, cs, "ButtonCall");
		cs.listItemPrefab = Obj("ListItem", prefabs, typeof(UIListItem));
		cs.dropDownList = Obj("DropDownList", prefabs);
		Add<UIScrollList>(Obj("List", cs.dropDownList)).methodToInvoke = "ListItemSelected";
		GameObject form = Obj("MailForm", contact);
		GUIMail mail = Add<GUIMail>(form);
		mail.submitButton = Add<UIButton>(Obj("BtnSend", form));
		Press(mail.submitButton, mail, "SubmitMail");
		// The field object names match the script's field names, so "type mail ..." finds the
		// field either way.
		mail.mailerName = Field(form, "mailerName");
		mail.mail = Field(form, "mail");
		mail.message = Field(form, "message");

		GameObject features = Panel(gui, "04 GUI Features", 4, "Features");
		Text(features, "Title", "", "MENU_FEATURES");
		Add<UIScrollList>(Obj("List", features));
		Add<GUIFeaturesScreen>(features);

		GameObject high = Panel(gui, "05 GUI Highscore", 5, "Highscore");
		GUIHighscoreScreen hs = Add<GUIHighscoreScreen>(high);
		hs.scores = Obj("Scores", high);
		// The high-score list has exactly ten rows, Row0 to Row9.
		hs.scoreList = new Transform[10];
		for (int i = 0; i < 10; i++)
			hs.scoreList[i] = Row(hs.scores, "Row" + i);
		hs.loadingIcon = Text(high, "Loading", "").gameObject;
		hs.loadingIcon.AddComponent<MeshRenderer>();
		hs.textTrack = Text(high, "Headline", "");
		hs.btnTrack1 = Add<UIStateToggleBtn>(Obj("BtnTrack1", high));
		hs.btnTrack2 = Add<UIStateToggleBtn>(Obj("BtnTrack2", high));

		GameObject howto = Panel(gui, "06 GUI HowTo", 6, "HowTo");
		Add<GUIHowToScreen>(howto);
		Text(howto, "Text", "", "HOWTO_TEXT");
		Text(Panel(gui, "06 GUI HowTo_WEB", 6, "HowTo_WEB"), "Text", "", "HOWTO_TEXT");

		GameObject loading = Panel(gui, "07 GUI Loading", 7, "Loading");
		Add<GUILoading>(loading);
		Text(loading, "Text", "", "LOADING");

		GameObject enter = Panel(gui, "08 GUI EnterName", 8, "EnterName");
		GUIEnterName en = Add<GUIEnterName>(enter);
		en.entryFont = new Font();
		en.txtName = Field(enter, "txtName");
		en.txtEmail = Field(enter, "txtEmail");
		en.submitButton = Add<UIBtnChangePanel>(Obj("BtnSubmit", enter));
		Press(en.submitButton, en, "Submit");
		en.loadingText = Text(enter, "Posting", "");

		GameObject score = Panel(gui, "09 GUI Score", 9, "Score");
		GUIScore gs = Add<GUIScore>(score);
		// The three score rows are crash cost, best lap and total time, in that order.
		gs.parametersList = new[] { Row(score, "CrashCost", "Cost of crash"), Row(score, "BestLap", "Best lap"), Row(score, "TotalTime", "Total time") };
		gs.submitHighscoreButton = Button(score, "BtnHighscore", "Submit score");
		gs.submitFacebookButton = Button(score, "BtnFacebook", "Share");
		// Only the share button gets a target; the high-score button has none.
		Press(gs.submitFacebookButton.GetComponent<UIButton>(), gs, "SubmitFacebook");
		sc.scoreScreen = score;

		GameObject legal = Panel(gui, "10 GUI Legal", 10, "Legal");
		GUILegal gl = Add<GUILegal>(legal);
		gl.manager = ui;
		gl.delayTime = 8;
		Text(legal, "Text", "", "LEGAL_TEXT");

		GameObject saver = Panel(gui, "11 GUI ScreenSaver", 11, "ScreenSaver");
		GUIScreenSaver ss = Add<GUIScreenSaver>(saver);
		ss.manager = ui;
		sc.screenSaver = ss;
		// The screen controller gets both the screensaver and its 60-second delay.
		sc.timeToShowScreensaver = 60;
	}
}
