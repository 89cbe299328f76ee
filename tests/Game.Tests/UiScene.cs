/*
 * Builds the UIScreen scene out of plain GameObjects for the menu tests. Register tells Host to
 * run Build when "UIScreen" loads and Card when any of three panel prefab paths is asked for. Open
 * then sets ProgressionManager's screen, loads the level and runs time forward. Build wires each
 * page's component fields to the named children it creates, and fills the static fields that
 * Swipe, Find and the tests read. Because Swipe uses cam and Find uses ScreenManager.Instance,
 * both need a scene to have been built first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UIScreen scene as the menu tests build it: a camera, the fader, the items RefAccessories
/// shows, the shop mannequin, and the ScreenManager with its pages ("MainMenuScene",
/// "LevelSelectorScene", "LevelSelectorBeachScene", "StoreScene", "HowToScene", "CreditsScene"),
/// each holding what its code looks up. The fields point at the last scene built.
/// </summary>
public static class UiScene
{
	/// <summary>
	/// Is null until Build runs. Every oCamera-style field points at this one camera, and Swipe
	/// uses it to turn world positions into pixels.
	/// </summary>
	public static Camera cam;
	public static MainMenuScreen menu;
	public static LevelSelectorScreen map;
	public static LevelSelectionPanel beach;
	public static StoreScene store;
	public static TutorialManager tutorial;
	public static CreditsSreen credits;

	public static void Register()
	{
		// Open calls this again each time, so a test does not have to register before loading.
		Host.RegisterScene("UIScreen", Build);
		foreach (string card in new string[] { "Prefabs/Panel", "Prefabs/PanelStore", "Prefabs/PanelSection" })
			Host.RegisterPrefab(card, Card);
	}

	/// <summary>
	/// Loads UIScreen on that page, as a level asking for it does, and lets its transition end.
	/// </summary>
	public static void Open(ScreenManager.Screens screen)
	{
		Register();
		// This is set before LoadLevel, so the value is already in place when the new scene is
		// built.
		ProgressionManager.Instance.ScreenToLoad = screen;
		Application.LoadLevel("UIScreen");
		Host.RunSeconds(1.5f);
	}

	public static string Active { get { return ScreenManager.Instance.ActiveScreen; } }

	public static GameObject Find(string path)
	{
		// The path is relative to the ScreenManager object, for example
		// "LevelSelectorScene/btnBack". A missing path throws, because Transform.Find returns
		// null.
		return ScreenManager.Instance.transform.Find(path).gameObject;
	}

	/// <summary>
	/// A finger put down on the object, moved by (dx, dy) pixels over a few frames, and lifted.
	/// </summary>
	public static void Swipe(GameObject from, float dx, float dy)
	{
		// The screen point keeps the z that WorldToScreenPoint gives. The finger therefore starts
		// exactly over the object.
		Vector3 start = cam.WorldToScreenPoint(from.transform.position);
		Input.mousePosition = start;
		Input.SetMouseButton(0, true);
		// The button is held for two frames at the start point before any movement, so the press
		// lands on the object itself.
		Host.RunFrames(2);
		for (int i = 1; i <= 5; i++)
		{
			// The move is split into fifths. For dx = 100 the finger sits at 20, 40, 60, 80 and
			// 100 pixels from the start, one step per frame.
			Input.mousePosition = start + new Vector3(dx, dy, 0) * i / 5f;
			Host.Frame();
		}
		Input.SetMouseButton(0, false);
		// After release, 1.5 seconds run so any easing or page change can finish.
		Host.RunSeconds(1.5f);
	}

	static void Build()
	{
		new GameObject("CameraFade").AddComponent<CameraFade>();
		// The camera is tagged MainCamera and sits at z = -10. Its orthographic size of 10 shows
		// world y from -10 to 10, so buttons placed within ±8 are on screen.
		GameObject eye = Go(null, "Main Camera", 0, 0);
		eye.tag = "MainCamera";
		eye.transform.position = new Vector3(0, 0, -10);
		cam = eye.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 10;
		// A single Item prefab backs every RefAccessories field. Each accessory, world logo and
		// credits entry therefore builds the same object.
		GameObject item = Host.Prefab(Item);
		RefAccessories refs = new GameObject("RefAccessories").AddComponent<RefAccessories>();
		refs.defaultTshirtNoArm = refs.defaultTshirtNormal = refs.defaultTshirtLong = refs.bandana = refs.basketBall = refs.bomb = item;
		refs.bowlingBall = refs.boxing = refs.goggles = refs.Radish = refs.Backpack1 = refs.brain = refs.mariachi = item;
		refs.mo_worldDesert = refs.mo_worldBayou = refs.crewName = refs.groupName = refs.logoGaldavo = refs.logoLanriTra = refs.creditsEnd = item;
		new GameObject("ShopZombie").AddComponent<AccessoryLinkerShop>();
		GameObject pages = new GameObject("ScreenManager");
		pages.AddComponent<ScreenManager>();

		GameObject page = Go(pages, "MainMenuScene", 0, 0);
		menu = page.AddComponent<MainMenuScreen>();
		// The menu's three camera fields all share the one scene camera.
		menu.oCamera = menu.btnCamera = menu.oCameraZombro = cam;
		menu.btnPlay = Btn(page, "btnPlay", 0, 4);
		menu.btnHowTo = Btn(page, "btnHowTo", 0, 2);
		menu.btnStore = Btn(page, "btnStore", 0, 0);
		menu.btnOption = Btn(page, "btnOption", 0, -2);
		menu.btnOpenFeint = Btn(page, "btnOpenFeint", 0, -4);
		menu.btnOpenFeint.AddComponent<PackedSprite>();
		menu.Zombro = Btn(page, "Zombro", 6, 0);
		menu.mZombroTC = menu.Zombro.AddComponent<AccessoryLinker>();
		// The popups sit at y 40 and 80, outside the camera's ±10 view.
		menu.mo_popup = Popup(page, "Popup", 40);
		menu.mo_optionScreen = Popup(page, "OptionScreen", 80);
		Btn(menu.mo_optionScreen.gameObject, "btn_Credits", 0, 8);
		// The effects and music buttons each get a child named "mute".
		Go(Btn(menu.mo_optionScreen.gameObject, "btn_fx", -6, 0), "mute", 0, 0);
		Go(Btn(menu.mo_optionScreen.gameObject, "btn_music", 6, 0), "mute", 0, 0);

		page = Go(pages, "LevelSelectorScene", 0, 0);
		Btn(page, "btnBack", -8, 8);
		Btn(page, "btnStore", 8, 8);
		Go(page, "BG", 0, 0);
		map = page.AddComponent<LevelSelectorScreen>();
		map.oCamera = cam;
		map.btnStart = Btn(page, "btnStart", -8, -8);
		// Both gain effects share one prefab whose root carries a ParticleEmitter.
		map.FX_gainpositiveWorld = map.FX_gainpositiveSection = Host.Prefab(delegate { return Go(null, "FX", 0, 0).AddComponent<ParticleEmitter>().gameObject; });
		map.worldMapData = new WorldMapData[3];
		GameObject country = Go(page, "Country", 0, 0);
		for (int w = 1; w <= 3; w++)
		{
			GameObject state = Go(country, "State0" + w, 0, 0);
			WorldMapData world = map.worldMapData[w - 1] = new WorldMapData();
			// World buttons are spaced by 6w - 12. Worlds 1, 2 and 3 land at x -6, 0 and 6, all at
			// y -6.
			world.btnWorld = Btn(state, "World", 6 * w - 12, -6);
			world.fuelNeed = Text(state, "WorldFuel");
			world.mlock = Go(state, "Lock", 0, 0).AddComponent<PackedSprite>();
			Text(world.mlock.gameObject, "FuelNeed");
			// World 2 gets four sections and the others three. That makes ten sections in all, the
			// same length as sectionsEmitter.
			world.sectionData = new SectionMapData[w == 2 ? 4 : 3];
			for (int s = 1; s <= world.sectionData.Length; s++)
			{
				SectionMapData section = world.sectionData[s - 1] = new SectionMapData();
				// Names follow the pattern "State02_btn04". The position is x = 3s - 6 (section 1
				// at -3, section 4 at 6) and y = 2w - 2 (0, 2 and 4 for the three worlds).
				section.btnSection = Btn(state, "State0" + w + "_btn0" + s, 3 * s - 6, 2 * w - 2);
				section.btnSection.AddComponent<PackedSprite>();
				section.fuelNeed = Text(section.btnSection, "FuelNeed");
				// Each section adds its own child named "Road" under the state, so one state holds
				// several objects with that name.
				section.mRoad = Go(state, "Road", 0, 0);
				Go(section.mRoad, "ray1", 0, 0).AddComponent<PackedSprite>();
			}
		}
		map.popupJerrican = Popup(page, "PopupJerrican", 40);
		map.jerricanText = Text(page, "Jerrican");
		map.totalScore = Text(page, "TotalScore");
		// Both emitter arrays are created with all entries null.
		map.worldsEmitter = new ParticleEmitter[3];
		map.sectionsEmitter = new ParticleEmitter[10];
		map.loadingScreen = Go(page, "Loading", 0, 0);

		page = Go(pages, "LevelSelectorBeachScene", 0, 0);
		Text(Go(page, "TotalFuelTank", 0, 0), "FuelTxt");
		Text(page, "SectionTitle");
		beach = Go(page, "Cards", 0, 0).AddComponent<LevelSelectionPanel>();
		beach.clickCamera = cam;
		beach.btnBack = Btn(page, "btnBack", -8, 8).AddComponent<BackBtn>();
		beach.btnBack.oCamera = cam;

		page = Go(pages, "StoreScene", 0, 0);
		Btn(page, "btnBack", -8, 6).AddComponent<ScaleOnPress>().oCamera = cam;
		Btn(Go(page, "TempMove", 0, 0), "StarBrain", 8, 8);
		GameObject tabs = Go(page, "Tabs", 0, 0);
		store = page.AddComponent<StoreScene>();
		store.oCamera = cam;
		store.tShirtsCSS = Btn(tabs, "Onglet_shirt", -4, 8).AddComponent<StyleSheet>();
		store.brainsCSS = Btn(tabs, "Onglet_brain", 0, 8).AddComponent<StyleSheet>();
		store.accessoriesCSS = Btn(tabs, "Onglet_umbrella", 4, 8).AddComponent<StyleSheet>();
		GameObject shops = Go(page, "PanelManager", 0, 0);
		// The six shop panels are empty named children of PanelManager.
		foreach (string shop in new string[] { "PanelTShirt", "PanelBrains", "PanelAccessories", "panelTshirt_s", "panelTshirt_n", "panelTshirt_l" })
			Go(shops, shop, 0, 0);
		store.popupBuy = Popup(page, "PopupBuy", 40);
		store.loadingScreen = Go(page, "Loading", 0, 0);
		store.brainNumber = Text(Go(page, "Brains", 0, 0), "Number");
		store.scaleBrain = Go(page, "ScaleBrain", 0, 0);
		store.FXBrain = Go(page, "FXBrain", 0, 0).AddComponent<ParticleEmitter>();
		store.mr_backPanel = Go(page, "BackPanel", 0, 0).AddComponent<MeshRenderer>();

		page = Go(pages, "HowToScene", 0, 0);
		Btn(page, "btnBack", -8, 8);
		page.AddComponent<HowToScene>().oCamera = cam;
		tutorial = Go(page, "Tutorial", 0, 0).AddComponent<TutorialManager>();
		GameObject tutoPage = Host.Prefab(delegate { return Go(null, "Page", 0, 0).AddComponent<StyleSheet>().gameObject; });
		// The same Page prefab is listed twice, so the tutorial has two pages.
		tutorial.mPageList = new List<GameObject> { tutoPage, tutoPage };
		tutorial.mDotSelector = Host.Prefab(delegate { GameObject dot = Text(null, "Dot").gameObject; dot.AddComponent<StyleSheet>(); dot.AddComponent<TutorialSelectorDot>(); return dot; });
		// The tutorial background gets a 16 by 10 box collider.
		tutorial.mTutoBG = Host.Prefab(delegate { GameObject bg = Go(null, "TutoBG", 0, 0); bg.AddComponent<BoxCollider>().size = new Vector3(16, 10, 1); return bg; });

		page = Go(pages, "CreditsScene", 0, 0);
		credits = page.AddComponent<CreditsSreen>();
		credits.State_credits = Go(page, "State_credits", 0, 0);
		credits.State_animation = Go(page, "State_animation", 0, 0);
		credits.mo_btnBack = Btn(credits.State_credits, "btnBack", -8, 8);
		credits.mtr_Container = Go(credits.State_credits, "Container", 0, 0).transform;
		credits.mtr_cameraCredits = Go(page, "CreditsCamera", 0, 0).transform;
		credits.mc_Camera = cam;
		// Each clip object is a child named after its clip, and its Animation holds that clip
		// under the same name.
		credits.animBus = Clip(credits.State_animation, "Take 001");
		credits.animZombro = Clip(credits.State_animation, "Ending");
	}

	/// <summary>
	/// With a null parent the object is a root, and its local position is also its world position.
	/// </summary>
	static GameObject Go(GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A button is an object with a MeshRenderer and a BoxCollider. The collider is what a raycast
	/// from the camera can hit.
	/// </summary>
	static GameObject Btn(GameObject parent, string name, float x, float y)
	{
		GameObject go = Go(parent, name, x, y);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static SpriteText Text(GameObject parent, string name)
	{
		GameObject go = Go(parent, name, 0, 0);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<SpriteText>();
	}

	/// <summary>
	/// This reads cam, so it only works after cam is set. In Build, cam is assigned before the
	/// first Popup call.
	/// </summary>
	static WarningPopup Popup(GameObject page, string name, float y)
	{
		WarningPopup popup = Go(page, name, 0, y).AddComponent<WarningPopup>();
		popup.oCamera = cam;
		// The yes and no buttons sit 20 units left and right of the popup and 17 below it. A
		// Definition text holds the message.
		popup.btnYes = Btn(popup.gameObject, "btnYes", 20, -17);
		popup.btnNo = Btn(popup.gameObject, "btnNo", -20, -17);
		popup.definition = Text(popup.gameObject, "Definition");
		return popup;
	}

	static GameObject Clip(GameObject parent, string clip)
	{
		GameObject go = Go(parent, clip, 0, 0);
		go.AddComponent<Animation>().AddClip(new AnimationClip(clip, 2f), clip);
		return go;
	}

	static GameObject Item()
	{
		// The item's root is itself a SpriteText with a StyleSheet, and it has a BonusNumber text
		// child.
		GameObject item = Text(null, "Item").gameObject;
		item.AddComponent<StyleSheet>();
		Text(item, "BonusNumber");
		return item;
	}

	static GameObject Card()
	{
		// Card builds the prefab for all three panel paths. The root holds a collider, a
		// StyleSheet and PanelInfo. The Polaroid child holds the bonus, score and title texts,
		// plus the logoLvl sprite that PanelInfo uses as its lock.
		GameObject card = Go(null, "Card", 0, 0);
		card.AddComponent<BoxCollider>();
		card.AddComponent<StyleSheet>();
		PanelInfo info = card.AddComponent<PanelInfo>();
		GameObject polaroid = Go(card, "Polaroid", 0, 0);
		polaroid.AddComponent<StyleSheet>();
		Go(polaroid, "Bonus", 0, 0);
		Text(polaroid, "BonusNumber");
		Text(polaroid, "ScorePts");
		info.levelTitle = Text(polaroid, "LevelTitle");
		info.m_EquipLock = Go(polaroid, "logoLvl", 0, 0).AddComponent<PackedSprite>();
		for (int i = 1; i <= 3; i++)
			Go(Go(Go(polaroid, "FuelTank" + i, 0, 0), "HUD_Tank", 0, 0), "Tank", 0, 0).AddComponent<MeshFilter>();
		return card;
	}
}
