// The game's one scene, built in code as Unity would load it: the objects that the scripts' public
// fields and the jobs need, wired as the scripts expect. Missing art is a blank placeholder (an empty
// material, a four-vertex mesh, an empty audio clip, a two-second clip "Take 001").
using System.Collections.Generic;
using UnityEngine;

namespace Example {
	public class GameScene {
		readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
		readonly List<GameObject> roots = new List<GameObject>();
		public readonly List<UIPanelManager> Managers = new List<UIPanelManager>();

		public GameObject Find(string name) {
			GameObject go;
			named.TryGetValue(name, out go);
			return go;
		}

		public IEnumerable<GameObject> Roots { get { return roots; } }

		/// <summary>A root object stays inactive until the whole scene is wired, so Awake sees its fields set.</summary>
		GameObject Obj(string name, GameObject parent) {
			GameObject go = new GameObject(name);
			if (parent == null) {
				go.SetActive(false);
				roots.Add(go);
			} else {
				go.transform.parent = parent.transform;
			}
			named[name] = go;
			return go;
		}

		T Control<T>(string name, GameObject parent, string text) where T : AutoSpriteControlBase {
			GameObject go = Obj(name, parent);
			go.AddComponent<BoxCollider>();
			T c = go.AddComponent<T>();
			if (text != null) c.spriteText.Text = text;
			return c;
		}

		UIButton Button(string name, GameObject parent, string text, MonoBehaviour target, string method) {
			UIButton b = Control<UIButton>(name, parent, text);
			b.scriptWithMethodToInvoke = target;
			b.methodToInvoke = method ?? "";
			return b;
		}

		UIPanelTab Tab(string name, GameObject parent, string text, UIPanelManager manager, UIPanelBase panel) {
			UIPanelTab t = Control<UIPanelTab>(name, parent, text);
			t.panelManager = manager;
			t.panel = panel;
			return t;
		}

		SpriteText Text(string name, GameObject parent, string text) {
			SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
			t.Text = text;
			return t;
		}

		static T Hidden<T>(T c) where T : MonoBehaviour {
			AutoSpriteControlBase control = c as AutoSpriteControlBase;
			if (control != null) control.Hide(true); else (c as SpriteText).Hide(true);
			return c;
		}

		UIPanel Panel(string name, UIPanelManager manager, int index, bool shown) {
			GameObject go = Obj(name, manager.gameObject);
			UIPanel p = go.AddComponent<UIPanel>();
			p.index = index;
			go.SetActive(shown);
			return p;
		}

		UIPanelManager Manager(string name, GameObject parent) {
			UIPanelManager m = Obj(name, parent).AddComponent<UIPanelManager>();
			Managers.Add(m);
			return m;
		}

		static Mesh BlankMesh() {
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
			mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
			return mesh;
		}

		public GameScene(bool deleteAllPrefs) {
			AudioClip clip = new AudioClip();

			// Managers first, so that their Awake runs before the menus ask them.
			Obj("deletePlayerPrefs", null).AddComponent<deletePlayerPrefs>().DeleteAll = deleteAllPrefs;
			Obj("EventManager", null).AddComponent<EventManager>();
			gameController game = Obj("gameController", null).AddComponent<gameController>();
			levelController level = Obj("levelController", null).AddComponent<levelController>();
			windController wind = Obj("windController", null).AddComponent<windController>();
			diceController dice = Obj("diceController", null).AddComponent<diceController>();
			Obj("objectRecycleManager", null).AddComponent<objectRecycleManager>();

			// Awake sets the instance that the home menu and ship tabs read; its form is menu panel 1.
			UI_UnlockBackerController backer = Obj("UI_UnlockBackerController", null).AddComponent<UI_UnlockBackerController>();

			// The world: compass arrow, wind indicator, direction arrow, cameras and planes.
			GameObject compassArrow = Obj("compassArrow", null);
			GameObject windRoot = Obj("windRoot", null);
			GameObject pointer = Obj("windPointer", windRoot);
			GameObject ghost = Obj("windGhost", windRoot);
			GameObject ring = Obj("windRing", windRoot);
			GameObject displayGo = Obj("windDisplayController", windRoot);
			Obj("WindsHolder", displayGo);
			GameObject windPrefab = Obj("windPrefab", null);
			AnimationClip take = new AnimationClip();
			take.length = 2f;
			windPrefab.AddComponent<Animation>().AddClip(take, "Take 001");
			Obj("Wind001", windPrefab).AddComponent<SkinnedMeshRenderer>().sharedMesh = BlankMesh();
			windDisplayController display = displayGo.AddComponent<windDisplayController>();
			display.directionPointerRef = pointer;
			display.ghostWindPointerRef = ghost;
			display.WindDirectionPointerRef = pointer;
			display.WindBaseCircleRef = ring;
			display.WindAnimationsPrefab = windPrefab;

			GameObject windPlane = Obj("windIndicatorPlane", null);
			windPlane.AddComponent<MeshRenderer>().enabled = false;
			GameObject arrow = Obj("directionIndicator", null);

			GameObject camGo = Obj("GyroCam", null);
			camGo.tag = "MainCamera";
			camGo.AddComponent<Camera>().nearClipPlane = 0.01f;
			camGo.AddComponent<GyroCam>().CompassArrowRef = compassArrow;
			camGo.AddComponent<GUIText>();
			camGo.AddComponent<FPSHUD>();

			GameObject webcam = Obj("webCamController", null);
			webcam.AddComponent<MeshRenderer>();
			webcam.AddComponent<webCamController>();
			GameObject fitted = Obj("planeToScreen", null);
			fitted.AddComponent<MeshRenderer>();
			fitted.AddComponent<planeToScreen>();

			// AR: the camera first, so that QCAR runs when the targets wake.
			GameObject arCamera = Obj("ARCamera", null);
			arCamera.AddComponent<QCARBehaviour>();
			arCamera.AddComponent<ComponentFactoryStarterBehaviour>();
			arCamera.AddComponent<KeepAliveBehaviour>();
			GameObject target = Obj("ImageTarget", null);
			target.AddComponent<MeshRenderer>();
			target.AddComponent<MeshFilter>().sharedMesh = BlankMesh();
			target.AddComponent<ImageTargetBehaviour>().mTrackableName = "ImageTarget";
			target.AddComponent<DefaultTrackableEventHandler>();
			target.AddComponent<TurnOffBehaviour>();
			GameObject content = Obj("targetContent", target);
			content.AddComponent<MeshRenderer>().enabled = false;
			content.AddComponent<BoxCollider>().enabled = false;
			GameObject word = Obj("word", null);
			word.AddComponent<MeshRenderer>();
			Obj("Text", word);
			word.AddComponent<TurnOffWordBehaviour>();
			GameObject maskOut = Obj("maskOut", null);
			maskOut.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(), new Material() };
			maskOut.AddComponent<MaskOutBehaviour>().maskMaterial = new Material();
			GameObject uvTest = Obj("messhUVTest", null);
			uvTest.AddComponent<SkinnedMeshRenderer>().sharedMesh = BlankMesh();
			uvTest.AddComponent<messhUVTest>();

			// The menus, and the center panels that the tabs and dice bring in.
			UIPanelManager menu = Manager("menuPanelManager", null);
			UIPanelManager center = Manager("centerPanelManager", null);
			game.menuPanelManagerRef = menu;
			level.windControllerRef = wind;
			wind.centerPanelManagerRef = center;
			wind.windIndicatorCameraPlaneRef = windPlane;
			wind.windDirectionPointerRef = pointer;
			wind.windDirectionGhostRef = ghost;
			dice.centerPanelManagerRef = center;
			dice.DirectionIndicatorRef = arrow;

			UIPanel homePanel = Panel("UI_menuHomeController", menu, 0, true);
			UIPanel backerPanel = Panel("backerPanel", menu, 1, false);
			UIPanel aboutPanel = Panel("UI_aboutMenuController", menu, 2, false);
			UIPanel continuePanel = Panel("UI_ContinuePrompt", menu, 3, false);
			UIPanel hudPanel = Panel("UI_GameHUDController", menu, 4, false);
			UIPanel pausePanel = Panel("UI_pauseGameController", menu, 5, false);
			UIPanel windPanel = Panel("UI_WindIndicator", menu, 6, false);

			GameObject home = homePanel.gameObject;
			UI_menuHomeController homeMenu = home.AddComponent<UI_menuHomeController>();
			homeMenu.welcomeMsgRef = Text("welcomeMsg", home, "");
			homeMenu.UI_PlayGameRef = Hidden(Button("playButton", home, "PLAY", homeMenu, "EventPlayGame"));
			homeMenu.UI_ActivateBackerBtnRef = Tab("activateBackerButton", home, "ACTIVATE BACKER", menu, backerPanel);
			homeMenu.UI_BackerUnlockIconRef = Control<UIButton>("backerUnlockIcon", home, null);
			homeMenu.UI_MoreGamesRef = Button("moreGamesButton", home, "MORE GAMES", homeMenu, "EventMoreGames");
			homeMenu.locationCompassErrorTxtRef = Text("locationCompassError", home, "");
			Tab("aboutTab", home, "ABOUT", menu, aboutPanel);

			GameObject form = backerPanel.gameObject;
			backer.labelMsgRef = Text("emailLabel", form, "EMAIL");
			backer.inputTextRef = Control<UITextField>("emailField", form, null);
			backer.labelPWDMsgRef = Text("passwordLabel", form, "PASSWORD");
			backer.inputTextPasswordRef = Control<UITextField>("passwordField", form, null);
			backer.BTNSubmitRef = Button("submitButton", form, "SUBMIT", backer, "EventProcessUserLogin");
			backer.BTNCreateAccountRef = Button("createAccountButton", form, "CREATE ACCOUNT", backer, "EventCreateUserAccount");
			Button("closeBackerButton", form, "CLOSE", backer, "EventCloseBackerMenu");
			backer.errorMsgRef = Hidden(Text("errorMsg", form, ""));
			backer.successMsgRef = Hidden(Text("successMsg", form, ""));
			Tab("backerBackTab", form, "BACK", menu, homePanel);

			GameObject aboutGo = aboutPanel.gameObject;
			UI_aboutMenuController about = aboutGo.AddComponent<UI_aboutMenuController>();
			about.versionTxt = Text("versionText", aboutGo, "");
			Button("facebookButton", aboutGo, "FACEBOOK", about, "EventLuanchFacebook");
			Button("backerPortalButton", aboutGo, "BACKER PORTAL", about, "EventBackerPortal");
			Tab("aboutBackTab", aboutGo, "BACK", menu, homePanel);

			UI_ContinuePrompt prompt = continuePanel.gameObject.AddComponent<UI_ContinuePrompt>();
			Button("loadGameButton", continuePanel.gameObject, "CONTINUE", prompt, "EventLoadGame");
			Button("newGameButton", continuePanel.gameObject, "NEW GAME", prompt, "EventNewGame");

			GameObject hud = hudPanel.gameObject;
			UI_GameHUDController hudMenu = hud.AddComponent<UI_GameHUDController>();
			hudMenu.puaseButtonRef = Button("pauseButton", hud, "PAUSE", hudMenu, "EventPauseGame");
			hudMenu.windTabRef = Tab("windTab", hud, "WIND", menu, windPanel);

			// The melee tab brings in the sliders' panel, so that they reset in OnEnable.
			UIPanelManager tools = Manager("toolPanelManager", hud);
			UIPanel meleePanel = Panel("meleePanel", tools, 0, false);
			GameObject tabsGo = Obj("UI_TabMenuHelper", hud);
			UI_TabMenuHelper tabs = tabsGo.AddComponent<UI_TabMenuHelper>();
			tabs.animeYPos = true;
			tabs.inActiveAnimeTarget = new Vector3(0, -300, 0);
			string[] tabNames = { "diceTab", "directionTab", "meleeTab", "hitTab", "recoveryTab" };
			string[] tabLabels = { "DICE", "DIRECTION", "MELEE", "HIT", "RECOVERY" };
			for (int i = 0; i < tabNames.Length; i++) {
				UIPanelTab t = Tab(tabNames[i], tabsGo, tabLabels[i], tools, tabNames[i] == "meleeTab" ? meleePanel : null);
				t.transform.localPosition = new Vector3(-200 + 100 * i, 0, 0);
				tabs.tabButtons.Add(t.gameObject);
			}
			tabs.crossButtonRef = Hidden(Button("crossButton", tabsGo, "X", tabs, "EventCloseActiveTab"));
			tabs.crossButtonOffset = new Vector3(40, 40, 0);
			tabs.tabGroupTitleRef = Text("tabGroupTitle", tabsGo, "TOOLS");

			GameObject shipsGo = Obj("UI_ShipTypesTabController", hud);
			UI_ShipTypesTabController ships = shipsGo.AddComponent<UI_ShipTypesTabController>();
			ships.centerPanelManagerRef = center;
			ships.UI_busseRef = Tab("busseTab", shipsGo, "BUSSE", null, null);
			ships.UI_lonshipRef = Tab("longshipTab", shipsGo, "LONGSHIP", null, null);
			ships.UI_merchantRef = Tab("merchantTab", shipsGo, "MERCHANT", null, null);
			ships.UI_faeringRef = Tab("faeringTab", shipsGo, "FAERING", null, null);

			Obj("UI_CenterMenuController", hud).AddComponent<UI_CenterMenuController>().PanelManagerRef = center;
			Control<UIButton>("UI_BackgroundOverlay", hud, null).gameObject.AddComponent<UI_BackgroundOverlay>().animateFade = true;
			Control<UIButton>("UI_HeroBtnPulse", hud, null).gameObject.AddComponent<UI_HeroBtnPulse>();

			UI_sliderController attacker = Slider("attacker", meleePanel.gameObject, true, clip);
			UI_sliderController defender = Slider("defender", meleePanel.gameObject, false, clip);
			attacker.defenderControlRef = defender;
			defender.attackerControlRef = attacker;

			GameObject pause = pausePanel.gameObject;
			UI_pauseGameController pauseMenu = pause.AddComponent<UI_pauseGameController>();
			GameObject soundGo = Obj("UI_SoundController", pause);
			UI_SoundController sound = soundGo.AddComponent<UI_SoundController>();
			UIStateToggleBtn toggle = Control<UIStateToggleBtn>("soundToggle", soundGo, "SOUND");
			toggle.scriptWithMethodToInvoke = sound;
			toggle.methodToInvoke = "EventToggleSound";
			sound.soundButton = toggle;
			pauseMenu.UI_SoundBtnRef = toggle;
			pauseMenu.UI_HomeBtnRef = Button("homeButton", pause, "HOME", pauseMenu, "EventHomeButton");
			pauseMenu.UI_MoreGamesRef = Button("pauseMoreGamesButton", pause, "MORE GAMES", null, null);
			Button("resumeButton", pause, "RESUME", pauseMenu, "EventUnPauseGame");

			GameObject windGo = windPanel.gameObject;
			UI_WindIndicator indicator = windGo.AddComponent<UI_WindIndicator>();
			Button("closeWindButton", windGo, "CLOSE", indicator, "EventCloseWindIndicator");
			Button("changeWindButton", windGo, "CHANGE", indicator, "EventChangeWindDirection");
			GameObject manualGo = Obj("UI_SetWindManual", windGo);
			UI_SetWindManual manual = manualGo.AddComponent<UI_SetWindManual>();
			manual.CompassArrowRef = compassArrow;
			manual.touchAreaRef = Control<UIButton>("touchArea", manualGo, null);
			manual.confirmWindChangeRef = Hidden(Button("confirmWindButton", manualGo, "CONFIRM", manual, "EventConfirmWindDirection"));
			manual.confirmWindChangeRef.gameObject.SetActive(false);

			GameObject meleeResults = Panel("UI_meleeAttackResults", center, 8, false).gameObject;
			UI_meleeAttackResults meleeMenu = meleeResults.AddComponent<UI_meleeAttackResults>();
			meleeMenu.WinTextRef = Text("winText", meleeResults, "");
			meleeMenu.LoserTextActionRef = Text("loserAction", meleeResults, "");
			meleeMenu.DefenderResultRef = Text("defenderResult", meleeResults, "");
			meleeMenu.AttackerResultRef = Text("attackerResult", meleeResults, "");

			HitPanel("UI_HitResults_Faering", "faering", 9, center, clip, dice, "EventGetRandomHitFaering");
			HitPanel("UI_HitResults_Longship", "longship", 10, center, clip, dice, "EventGetRandomHitLongship");

			GameObject windTest = Panel("UI_WindTestResultController", center, 13, false).gameObject;
			UI_WindTestResultController windTestMenu = windTest.AddComponent<UI_WindTestResultController>();
			windTestMenu.TitleResultTextRef = Text("windTestTitle", windTest, "");
			windTestMenu.windChangeSound = clip;

			GameObject distance = Panel("UI_diceDireectionDistanceResult", center, 15, false).gameObject;
			UI_diceDireectionDistanceResult distanceMenu = distance.AddComponent<UI_diceDireectionDistanceResult>();
			distanceMenu.diceNumberRef = Text("distanceNumber", distance, "");
			distanceMenu.footIconRef = Control<UIButton>("footIcon", distance, null);
			distanceMenu.diceRollSound = clip;

			GameObject recovery = Panel("UI_RecoverResultsController", center, 16, false).gameObject;
			UI_RecoverResultsController recoveryMenu = recovery.AddComponent<UI_RecoverResultsController>();
			recoveryMenu.titleRef = Text("recoveryTitle", recovery, "");
			recoveryMenu.RecoveryDeadIcon = Control<UIButton>("deadIcon", recovery, null);
			recoveryMenu.RecoveryUnconsciousIcon = Control<UIButton>("unconsciousIcon", recovery, null);
			recoveryMenu.RecoveryRevivedIcon = Control<UIButton>("revivedIcon", recovery, null);

			GameObject diceNumbers = Panel("UI_diceNumberResultsController", center, 17, false).gameObject;
			UI_diceNumberResultsController diceMenu = diceNumbers.AddComponent<UI_diceNumberResultsController>();
			diceMenu.totalTxtRef = Text("diceTotal", diceNumbers, "");
			for (int i = 1; i <= 6; i++) diceMenu.DiceGridITems.Add(Control<UIButton>("die" + i, diceNumbers, ""));
			diceMenu.diceRollSound = clip;

			GameObject promo = Panel("UI_ShowOverlay", center, 18, false).gameObject;
			UI_ShowOverlay showOverlay = promo.AddComponent<UI_ShowOverlay>();
			GameObject overlay = Obj("backerPromoOverlay", promo);
			Control<UIButton>("backerPromo", overlay, null);
			showOverlay.panalManagerRef = center;
			showOverlay.PanelToActivateRef = overlay.AddComponent<UIPanel>();
			overlay.SetActive(false);

			// Load: every root wakes in the order it was made.
			foreach (GameObject root in roots) root.SetActive(true);
		}

		UI_sliderController Slider(string name, GameObject parent, bool isAttacker, AudioClip clip) {
			GameObject go = Obj(name, parent);
			UI_sliderController s = go.AddComponent<UI_sliderController>();
			s.isAttacker = isAttacker;
			s.sliderRef = Control<UISlider>(name + "Slider", go, null);
			s.rollButtonRef = Button(name + "RollButton", go, "ROLL", s, "EventRollButton");
			s.UI_AttackTxtReadingRef = Text(name + "Reading", go, "0");
			s.numberPointLinePrefab = Control<UIButton>(name + "Marker", go, null).gameObject;
			s.diceRollSound = clip;
			return s;
		}

		void HitPanel(string name, string prefix, int index, UIPanelManager center, AudioClip clip, diceController dice, string reRoll) {
			GameObject panel = Panel(name, center, index, false).gameObject;
			UI_HitResults_Longship hits = panel.AddComponent<UI_HitResults_Longship>();
			hits.ReRollBtnRef = Hidden(Button(prefix + "ReRollButton", panel, "RE-ROLL", dice, reRoll));
			hits.ResultsRollTxtRef = Hidden(Text(prefix + "Result", panel, ""));
			for (int i = 1; i <= 6; i++) hits.UIhitLocations.Add(Hidden(Control<UIButton>(prefix + "Location" + i, panel, null)));
			hits.ShipHitCycleRef = clip;
			hits.ShipHitLocationRef = clip;
		}
	}
}
