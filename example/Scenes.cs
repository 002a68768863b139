/*
 * Builds each named scene in code: it creates GameObjects, adds the game components, and assigns
 * the values an editor would. Anything left empty is filled through Art.Fill. Build maps scene
 * names to builder methods, with "3dmoe" and "Main" sharing one, and returns false for unknown
 * names. Builders mostly set chosen textures and links first and call Art.Fill last, so Fill only
 * supplies blanks for fields not set by hand. Popups attaches four popup prefabs to a
 * Scene-derived controller.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Unity のシーンファイルの代わり: シーンの物を作り、エディタで入れた値を入れる
/// </summary>
public static class Scenes
{
	/// --list で入れる MessageList のエディタの値
	public static Common.LIST_TYPE ListType = Common.LIST_TYPE.LIST_TYPE_NONE;

	public static bool Build(string name)
	{
		switch (name)
		{
		case "title": Title(); return true;
		case "login": Login(); return true;
		case "3dmoe":
		case "Main": Moe(); return true;
		case "list": List(); return true;
		case "rhytm": Rhythm(); return true;
		case "Sugoroku": Sugoroku(); return true;
		case "menu": Menu(); return true;
		case "popup": Popup(); return true;
		}
		return false;
	}

	static GameObject Obj(string name, params Type[] components)
	{
		// Creates the object with all given component types added at once.
		return new GameObject(name, components);
	}

	static T Add<T>(GameObject go) where T : Component
	{
		// Fill runs right after adding, so fields the caller assigns afterwards replace what Fill
		// put there.
		return Art.Fill(go.AddComponent<T>());
	}

	static GameObject Sound(string name)
	{
		return Obj(name, typeof(AudioSource));
	}

	static GameObject Camera(string name = "Main Camera")
	{
		// Tagged MainCamera, the tag Camera.main looks up, which TapObject relies on. Its
		// AudioSource holds a looping 60-second clip.
		GameObject go = Obj(name, typeof(Camera), typeof(AudioSource));
		go.tag = "MainCamera";
		go.audio.clip = Art.Clip("bgm", 60);
		go.audio.loop = true;
		return go;
	}

	// ポップアップのプレハブを Scene に入れる
	static void Popups(Scene scene)
	{
		// Each popup is a Host prefab with its component added and filled, then stored in the
		// scene controller's matching popup field.
		PopupDialog dialog = Art.Fill(Host.Prefab("PopupDialog").AddComponent<PopupDialog>());
		scene.m_pop_dialog = dialog.gameObject;

		PopupItemGet item = Art.Fill(Host.Prefab("PopupItemGet").AddComponent<PopupItemGet>());
		// Assigned after Fill, so this 720×540 texture replaces whatever Fill put there.
		item.m_base = Art.Tex("item_window", 720, 540);
		scene.m_pop_item = item.gameObject;

		PopupLoginBonus login = Art.Fill(Host.Prefab("PopupLoginBonus").AddComponent<PopupLoginBonus>());
		login.m_base_tex = Art.Tex("login_board", 660, 900);
		login.m_icon_tex = new Texture[] { Art.Tex("icon_point", 140, 140), Art.Tex("icon_cake", 140, 140), Art.Tex("icon_dress", 140, 140) };
		login.m_cover_tex = Art.Tex("cover", 140, 140);
		login.m_get_tex = Art.Tex("got", 140, 140);
		scene.m_pop_login = login.gameObject;

		// Unlike the other popups, this one is filled only at the end, after its icons and text
		// lists are set.
		PopupSugoroku sugoroku = Host.Prefab("PopupSugoroku").AddComponent<PopupSugoroku>();
		sugoroku.m_icons = Art.Texs("item_icon", 4, 150, 150);
		sugoroku.textListA = Art.Text("text/pokekano_txt_a");
		sugoroku.textListB = Art.Text("text/pokekano_txt_b");
		sugoroku.textListC = Art.Text("text/pokekano_txt_c");
		// Text lists load from text/ and are reloaded from text_jp/ for Japanese. Fill does not
		// make TextAssets, so a path Resources.Load cannot find leaves the field null.
		if (Common.GetLanguage().Equals("Japanese"))
		{
			sugoroku.textListA = Art.Text("text_jp/pokekano_txt_a");
			sugoroku.textListB = Art.Text("text_jp/pokekano_txt_b");
			sugoroku.textListC = Art.Text("text_jp/pokekano_txt_c");
		}
		scene.m_pop_sugoroku = Art.Fill(sugoroku).gameObject;
	}

	static MainMessage Message()
	{
		// MainMessage lives on its own MessageData object, and its three text lists are set before
		// Fill.
		MainMessage message = Obj("MessageData").AddComponent<MainMessage>();
		message.textListA = Art.Text("text/pokekano_txt_a");
		message.textListB = Art.Text("text/pokekano_txt_b");
		message.textListC = Art.Text("text/pokekano_txt_c");
		return Art.Fill(message);
	}

	static Header Header(GameObject go)
	{
		// Header gets an AudioSource and a 720×180 GUITexture. GUITexture positions are in
		// viewport space, so (0.5, 1) is the top centre.
		go.AddComponent<AudioSource>();
		go.AddComponent<GUITexture>().texture = Art.Tex("header_bg", 720, 180);
		go.guiTexture.pixelInset = new Rect(0, 0, 720, 180);
		go.transform.position = new Vector3(0.5f, 1, 0);
		Header header = go.AddComponent<Header>();
		header.m_CommentBaseTex = Art.Tex("comment_base", 640, 100);
		return Art.Fill(header);
	}

	static Footer Footer(GameObject go)
	{
		go.AddComponent<AudioSource>();
		Footer footer = go.AddComponent<Footer>();
		// m_Tex holds pairs: index 2i is a button's normal texture and 2i+1 its _on version, e.g.
		// 6 is btn_ranking and 7 btn_ranking_on.
		string[] names = { "rhythm", "present", "voice", "ranking", "custom" };
		footer.m_Tex = new Texture2D[names.Length * 2];
		for (int i = 0; i < names.Length; i++)
		{
			footer.m_Tex[i * 2] = Art.Tex("btn_" + names[i], 130, 130);
			footer.m_Tex[i * 2 + 1] = Art.Tex("btn_" + names[i] + "_on", 130, 130);
		}
		footer.m_NumberTex = Art.Tex("number", 200, 30);
		footer.m_sleep_icon_off = Art.Tex("btn_sleep", 150, 150);
		footer.m_sugoroku_icon_off = Art.Tex("btn_sugoroku", 150, 150);
		return Art.Fill(footer);
	}

	static void Title()
	{
		GameObject cam = Camera();
		// TitleMenu and Title share the camera object, and Title receives the popups.
		cam.AddComponent<TitleMenu>();
		Title title = cam.AddComponent<Title>();
		Popups(title);

		GameObject loading = Obj("Loading");
		Art.Fill(loading.AddComponent<Loading>());
		// Loading is built and filled, then deactivated before Title gets it.
		loading.SetActive(false);
		title.m_loading = loading;
		title.MessageText = Obj("MessageText");
		title.MessageText.AddComponent<MessageText>();
		// Filled after m_loading and MessageText are set, so those two keep their assigned
		// objects.
		Art.Fill(title);

		// The two scroll objects have only a renderer and sit at depth 10.
		Obj("scrolla", typeof(Renderer)).transform.position = new Vector3(0.5f, -2.1f, 10);
		Obj("scrollb", typeof(Renderer)).transform.position = new Vector3(0.5f, -1.0f, 10);
		Logo logo = Obj("Logo").AddComponent<Logo>();
		logo.m_logo = Art.Tex("logo", 600, 300);
		logo.m_logo_no = Art.Tex("logo_back", 600, 300);
		Art.Fill(logo);
	}

	static void Login()
	{
		GameObject cam = Camera();
		MainLogin login = cam.AddComponent<MainLogin>();
		Popups(login);
		// Login bonus data is loaded from Json_jp whatever the language.
		login.login_bonus = Art.Text("Json_jp/login_bonus");
		login.m_message = Obj("MiniMessage");
		Art.Fill(login.m_message.AddComponent<MiniMessage>());
		Art.Fill(login);
	}

	static void Moe()
	{
		// The model is created first so ShootHearts and the camera controller below can both point
		// at it.
		GameObject model = Obj("Live2DModel", typeof(LAppModel));
		Message();
		Sound("voice1");
		Sound("voice2");

		GameObject header = Obj("header");
		Header(header);
		GameObject footer = Obj("footer");
		Footer(footer);

		// icon と Tention はメニューが見せる物: MenuBtn より先に並ぶ
		GameObject icon = Obj("icon", typeof(AudioSource));
		Add<Icon>(icon);
		GameObject tention = Obj("Tention");
		Tention t = tention.AddComponent<Tention>();
		t.m_TentionTex = Art.Texs("tention", 4, 200, 80);
		Art.Fill(t);

		GameObject menu = Obj("MenuBtn", typeof(AudioSource));
		MenuBtn btn = Add<MenuBtn>(menu);
		// MenuBtn gets footer, icon and Tention in that order, plus the header.
		btn.m_obj = new GameObject[] { footer, icon, tention };
		btn.header = header;

		GameObject lovechance = Obj("lovechance");
		lovechance.AddComponent<GUITexture>().texture = Art.Tex("lovechance", 300, 50);
		lovechance.AddComponent<LoveChance>();

		// The Heart prefab gets a renderer, sphere collider and the Enemy tag. HeartSpawning
		// receives it with the menu object and three empty point objects.
		GameObject heart = Host.Prefab("Heart", typeof(Renderer), typeof(SphereCollider));
		heart.tag = "Enemy";
		heart.AddComponent<Heart>();

		GameObject shoot = Obj("Shoot", typeof(AudioSource));
		ShootHearts sh = shoot.AddComponent<ShootHearts>();
		sh.explosionEffect = Host.Prefab("explosion");
		sh.header = header;
		sh.m_Model = model;
		sh.kp_base = Art.Tex("kp_base", 250, 60);
		sh.point_tex = new Texture[] { Art.Tex("point_1", 100, 60), Art.Tex("point_2", 100, 60), Art.Tex("point_5", 100, 60), Art.Tex("point_10", 100, 60) };
		Art.Fill(sh);

		GameObject spawn = Obj("HeartLancher");
		HeartSpawning hs = spawn.AddComponent<HeartSpawning>();
		hs.heart = heart;
		hs.icon = menu;
		hs.points = new GameObject[] { Obj("point1"), Obj("point2"), Obj("point3") };

		GameObject cam = Camera();
		// The camera sits 18 units above the origin; pitch 90° points it straight down.
		cam.transform.position = new Vector3(0, 18, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		MainCameraMain main = cam.AddComponent<MainCameraMain>();
		main.m_Model = model;
		main.m_MenuOpen = header;
		main.m_MenuBtn = menu;
		// Popups and Fill run after the model and menu links are set.
		Popups(main);
		Art.Fill(main);
	}

	static void List()
	{
		GameObject cam = Camera();
		MessageList list = cam.AddComponent<MessageList>();
		list.textListA = Art.Text("text/pokekano_txt_a");
		list.textListB = Art.Text("text/pokekano_txt_b");
		list.textListC = Art.Text("text/pokekano_txt_c");
		// Comes from --list, LIST_TYPE_NONE by default.
		list.m_ListType = ListType;
		Popups(list);
		Art.Fill(list);
		// custom_off must hold a GUISkin by now, made by Fill if it was empty. Its box background
		// is then replaced with a 640×150 texture.
		list.custom_off.box.normal.background = Art.Tex("locked", 640, 150);
		cam.AddComponent<ListCamera>();
		Obj("bg", typeof(Renderer));
		Sound("voice1");
	}

	static void Rhythm()
	{
		// Rhythm の Start が RhythmState より先に動くよう、先に並べる
		GameObject main = Obj("Rhythm");
		Rhythm rhythm = main.AddComponent<Rhythm>();
		Sound("Audio");
		Sound("Audio2");
		Sound("voice1");
		GameObject state = Obj("RhythmState", typeof(AudioSource));
		GameObject select = Obj("RhythmSelect");
		GameObject result = Obj("RhythmResult");
		GameObject cam = Camera();
		GameObject header = Obj("header");
		Header(header);
		GameObject model = Obj("Live2DModel", typeof(LAppModel));
		GameObject footer = Obj("footer");
		Footer(footer);
		// The background object carries both a renderer and the Bg component.
		GameObject bg = Obj("Bg", typeof(Renderer), typeof(Bg));
		Message();

		rhythm.m_button_tex = Art.Tex("button", 150, 150);
		rhythm.m_heart_tex = Art.Tex("heart", 500, 200);
		// m_results is ordered miss, good, great, and the tap sounds are 0.2 s clips.
		rhythm.m_results = new Texture[] { Art.Tex("miss"), Art.Tex("good"), Art.Tex("great") };
		rhythm.m_GameOver = Art.Texs("gameover", 2, 400, 200);
		rhythm.m_view_textures = Art.Texs("view", 1, 720, 1280);
		rhythm.m_TapSound = new AudioClip[] { Art.Clip("tap0", 0.2f), Art.Clip("tap1", 0.2f), Art.Clip("tap2", 0.2f) };
		rhythm.m_voices = new AudioClip[] { Art.Clip("ready"), Art.Clip("finish"), Art.Clip("voice_end0"), Art.Clip("voice_end1"), Art.Clip("voice_end2") };
		rhythm.m_BonusTex = Art.Texs("bonus", 3, 300, 100);
		rhythm.m_gauge_icon = Art.Texs("gauge_icon", 4, 60, 60);
		rhythm.m_ModeTexture = new Texture[] { Art.Tex("ready", 400, 150), Art.Tex("start", 400, 150), Art.Tex("finish", 400, 150) };
		rhythm.m_num_tex = Art.Tex("number", 440, 60);
		rhythm.m_combo_num_tex = Art.Tex("combo_number", 400, 60);
		// Rhythm is linked to the camera, model, state and background objects created above.
		rhythm.m_CameraObject = cam;
		rhythm.m_ModelObject = model;
		rhythm.m_StateObject = state;
		rhythm.m_BgObject = bg;
		Popups(rhythm);
		Art.Fill(rhythm);

		// RhythmState goes onto the state object made earlier with an AudioSource, and is linked
		// to every other part of the scene.
		RhythmState rs = state.AddComponent<RhythmState>();
		rs.SelectObject = select;
		rs.MainObject = main;
		rs.ResultObject = result;
		rs.CameraObject = cam;
		rs.HeaderObject = header;
		rs.ModelObject = model;
		rs.MenuObject = footer;
		rs.m_StateInit = 0;
		// 選曲の曲はループ、エリアの曲は一曲 30 秒
		rs.m_Bgm = new AudioClip[] { Art.Clip("bgm_select"), Art.Clip("bgm_area1", 30), Art.Clip("bgm_area2", 30) };

		// The select screen points back at the state object and gets its own popups.
		RhythmSelect rsel = select.AddComponent<RhythmSelect>();
		rsel.m_window = Art.Tex("window", 640, 140);
		rsel.m_win_title_base = Art.Tex("title_base", 460, 50);
		rsel.m_tex_button = new Texture[] { Art.Tex("decide_on", 200, 60), Art.Tex("decide", 200, 60) };
		rsel.m_stateObject = state;
		Popups(rsel);
		Art.Fill(rsel);

		RhythmResult rr = result.AddComponent<RhythmResult>();
		// Tex makes a new Texture2D each call, so these are separate objects from Rhythm's even
		// with the same names.
		rr.m_result_icon = Art.Texs("rank", 4, 150, 150);
		rr.m_result_plate = Art.Tex("result_plate", 640, 700);
		rr.m_GameOver = Art.Texs("gameover", 2, 400, 200);
		rr.m_num_tex = Art.Tex("number", 440, 60);
		rr.m_combo_num_tex = Art.Tex("combo_number", 400, 60);
		rr.m_Main = main;
		rr.m_StateObject = state;
		Art.Fill(rr);
		// RhythmCamera is added to the camera last.
		cam.AddComponent<RhythmCamera>();
	}

	static void Sugoroku()
	{
		GameObject cam = Camera();
		// The camera sits 2 units up and 4 back from the origin.
		cam.transform.position = new Vector3(0, 2, -4);
		GameObject header = Obj("header");
		Header(header);
		GameObject model = Obj("model2d", typeof(LAppModel), typeof(Renderer));

		// The square template has a renderer, sphere collider and Grid component, the tag grid,
		// layer 4 and scale 0.4. Its child Heart gets the scene camera.
		GameObject grid = Obj("Grid", typeof(Renderer), typeof(SphereCollider), typeof(Grid));
		grid.tag = "grid";
		grid.layer = 4;
		grid.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		GameObject heart = Obj("Heart", typeof(Renderer));
		heart.transform.parent = grid.transform;
		heart.AddComponent<SugoHeart>().m_Camera = cam.GetComponent<Camera>();
		// Deactivated before MainSugoroku receives it as m_Grid.
		grid.SetActive(false);

		MainSugoroku main = cam.AddComponent<MainSugoroku>();
		main.m_Grid = grid;
		main.header = header;
		main.model2d = model;
		// Seven button textures at the default 128×128.
		main.m_ButtonList = Art.Texs("grid_tex", 7);
		Popups(main);
		Art.Fill(main);
	}

	/// 残りの部品: メニュー画面の上と下、文字のメニュー、アイテム取得の窓、寝る・すごろくボタン
	static void Menu()
	{
		Camera();
		// Each chain adds a component, fills it, and then replaces one skin's box background,
		// which needs Fill to have made that GUISkin.
		Art.Fill(Obj("MenuSceneBase").AddComponent<MenuSceneBase>()).m_skin_banner.box.normal.background = Art.Tex("banner", 720, 100);
		Art.Fill(Obj("MenuInfo").AddComponent<MenuInfo>()).custom.box.normal.background = Art.Tex("menu_bar", 720, 100);
		GameObject text = Obj("TextMenu");
		text.AddComponent<GUITexture>().texture = Art.Tex("text_menu", 300, 100);
		// The text menu texture is placed at pixel inset (0, 600), sized 300×100.
		text.guiTexture.pixelInset = new Rect(0, 600, 300, 100);
		text.AddComponent<TextMenu>();
		ItemGet item = Obj("ItemGet").AddComponent<ItemGet>();
		item.m_icon = Art.Tex("item_icon", 150, 150);
		Art.Fill(item);
		MainButtons buttons = Obj("MainButtons", typeof(AudioSource)).AddComponent<MainButtons>();
		// Same sleep and sugoroku icon sizes as Footer.
		buttons.m_sleep_icon_off = Art.Tex("btn_sleep", 150, 150);
		buttons.m_sugoroku_icon_off = Art.Tex("btn_sugoroku", 150, 150);
		Art.Fill(buttons);
		Obj("Transition").AddComponent<Transition>();
		Obj("Main").AddComponent<Main>();
		Obj("Graph").AddComponent<Graph>();
	}

	/// 渡されたポップアップを見せるテスト用のシーン
	static void Popup()
	{
		TestPopup test = Camera().AddComponent<TestPopup>();
		Popups(test);
		Art.Fill(test);
		// Called after Popups and Fill, so the popup prefabs and art are in place when createPopup
		// runs.
		test.createPopup(1, new PopupDialogParam("TestPopup", 0, 2));
	}
}
