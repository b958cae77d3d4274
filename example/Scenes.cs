// The game's scenes, built in code as the scene files would hold them: each object with the
// components that the scene needs and the fields set as the Inspector would set them. There is no
// art here: models, sprites and sounds are blank placeholders.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using WarEffects;

/// <summary>
/// Builds each scene's objects in code and registers a builder under each scene name; those names
/// are the strings that scene loads elsewhere use, such as "MenuScene" for the Home button.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("MenuScene", Menu);
		Engine.RegisterScene("LoadingScene", Loading);
		// The three gameplay scenes share one builder and differ only in their level list, which
		// the lambda reads from StaticVariables each time it runs.
		Engine.RegisterScene("GamePlay1", () => GamePlay(StaticVariables._Scene1_Levels));
		Engine.RegisterScene("GamePlay2", () => GamePlay(StaticVariables._Scene2_Levels));
		Engine.RegisterScene("GamePlay3", () => GamePlay(StaticVariables._Scene3_Levels));
	}

	/// <summary>
	/// Makes a named object under parent at the parent's origin; passing false leaves it inactive,
	/// as for the Upgrades, LevelPage and DailyBonus panels.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Same as the other overload, but always active and placed at the given local position.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 position)
	{
		GameObject go = Child(parent, name);
		go.transform.localPosition = position;
		return go;
	}

	// Adds the component and fills its unset object fields with new child objects named after
	// the field; arrays and data are set by hand.
	static T Add<T>(GameObject go) where T : Component
	{
		return Fill(go.AddComponent<T>());
	}

	/// <summary>
	/// Walks every instance field that is public or marked SerializeField, skips any marked
	/// HideInInspector or already set, and gives each GameObject, Transform or Component field a
	/// new child named after the field; for a component field it adds the field's declared type.
	/// For example, UIHandler.txt_Title gets a child "txt_Title" with a Text. Fields of other
	/// types, such as arrays, are left alone.
	/// </summary>
	static T Fill<T>(T c) where T : Component
	{
		GameObject go = c.gameObject;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Fields already set keep their value, so Fill can run after some fields have been set
			// by hand and only fills the rest, as it does for the player and the shooter.
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(go, f.Name));
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, Child(go, f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Child(go, f.Name).AddComponent(f.FieldType));
		}
		return c;
	}

	/// <summary>
	/// Makes count filled children numbered from 1: Children&lt;Image&gt;(dailyBonus, "Day", 6)
	/// gives Day1 to Day6.
	/// </summary>
	static T[] Children<T>(GameObject parent, string name, int count) where T : Component
	{
		var list = new T[count];
		for (int i = 0; i < count; i++) list[i] = Add<T>(Child(parent, name + (i + 1)));
		return list;
	}

	static AudioClip Clip(string name) { return new AudioClip(name); }

	/// <summary>
	/// Builds the shared UI, sounds and settings that the first scene holds.
	/// </summary>
	static void Splash()
	{
		var ui = Add<CommonUIHandler>(new GameObject("CommonUI"));
		// obj_Store is the child that Fill made for that field; it takes a ShopHandler, is renamed
		// "Store" and then hidden.
		Add<ShopHandler>(ui.obj_Store).name = "Store";
		ui.obj_Store.SetActive(false);
		ui.obj_camera.AddComponent<Camera>();
		ui.obj_camera.SetActive(false);
		// One entry per gun, each stat rising with the index: gun 1 (i = 0) has accuracy 40, fire
		// rate 30, reload 50, 5 bullets and zoom 200; gun 4 (i = 3) has 49, 39, 56, 6 (3 / 2 is 1
		// in integer division) and 236.
		ui._gunDetails = new GunDetails[StaticVariables.iTotalGuns];
		for (int i = 0; i < ui._gunDetails.Length; i++)
			ui._gunDetails[i] = new GunDetails { Name = "Sniper " + (i + 1), _iAccuracy = 40 + 3 * i, _iFireRate = 30 + 3 * i, _iReloadtime = 50 + 2 * i, _iBulletCount = 5 + i / 2, _iZoom = 200 + 12 * i };
		// UIHandler.Start reads this table at iCurrentLevel - 1, so it must hold an entry for
		// every level number; level 4's required fire rate is 30 + 3 * 3 = 39.
		ui._levelDetails = new LevelDetails[StaticVariables.iTotalLevels];
		for (int i = 0; i < ui._levelDetails.Length; i++)
			ui._levelDetails[i] = new LevelDetails { _Title = "Level " + (i + 1), _description = "Kill the target. Spare the civilians.", _ReqFireRate = 30 + 3 * i };

		var sounds = Add<SoundsHandler>(new GameObject("Sounds"));
		// The order follows eBGSoundSource, whose values index this array: NOSound picks Silence,
		// GamePlay the gameplay music and Menu the menu music.
		sounds._BGSounds = new[] { Clip("Silence"), Clip("GamePlayMusic"), Clip("MenuMusic") };
		sounds._ButtonSound = Clip("Button");
		sounds._LFSound = Clip("LevelFail");
		sounds._LCSound = Clip("LevelComplete");
		sounds._Carchange = Clip("Change");
		sounds._HitWall = Clip("HitWall");
		sounds._CrashSounds = new[] { Clip("Crash") };
		sounds._Hit = new[] { Clip("Hit") };

		var settings = new GameObject("Settings");
		settings.AddComponent<DailyBonusScript>();
		settings.AddComponent<QualitySettingsInGame>();
		settings.AddComponent<DontDestroyGameObject>();
		new GameObject("BackButton").AddComponent<BackButtonScript>();
	}

	/// <summary>
	/// Builds the menu scene; only MainMenu starts active, and MenuHandler.ShowPanel later switches
	/// among the three panels.
	/// </summary>
	static void Menu()
	{
		var menu = new GameObject("Menu");
		var handler = menu.AddComponent<MenuHandler>();

		handler.obj_MainMenu = Child(menu, "MainMenu");
		handler._MenuAnimation = handler.obj_MainMenu.AddComponent<MenuAnimationHandler>();
		handler._MenuAnimation.obj_Title = Child(handler.obj_MainMenu, "Title");
		handler._MenuAnimation.obj_Title.AddComponent<Image>();
		// The Image must be added first, because _img is taken from this same object.
		handler._MenuAnimation.obj_Title.AddComponent<TitleEyeEffect>()._img = handler._MenuAnimation.obj_Title.GetComponent<Image>();
		var buttons = new List<GameObject>();
		// Four buttons named PlayButton, UpgradesButton, StoreButton and SoundButton, each with a
		// click animation.
		foreach (string name in new[] { "Play", "Upgrades", "Store", "Sound" })
		{
			buttons.Add(Child(handler.obj_MainMenu, name + "Button"));
			buttons[buttons.Count - 1].AddComponent<ButtonClickAnimation>();
		}
		handler._MenuAnimation.obj_PlayButton = buttons[0];
		// The first button is the play button; the other three, taken from index 1, scale in as
		// ScaleObjs.
		handler._MenuAnimation.ScaleObjs = buttons.GetRange(1, 3).ToArray();
		Child(handler.obj_MainMenu, "Coins").AddComponent<Text>().gameObject.AddComponent<UpdateCoinCount>();
		// Coins and Diamonds use the same counter; isDiamond tells them apart.
		Child(handler.obj_MainMenu, "Diamonds").AddComponent<Text>().gameObject.AddComponent<UpdateCoinCount>().isDiamond = true;
		Child(handler.obj_MainMenu, "MoreGames").AddComponent<Text>().gameObject.AddComponent<UpdateMoregamesCount>();

		handler.obj_Upgrades = Child(menu, "Upgrades", false);
		var upgrades = Add<UpgradesHandler>(handler.obj_Upgrades);
		upgrades._Guns = new GameObject[StaticVariables.iTotalGuns];
		// Each gun, Gun1 onward, starts inactive under the child that Add created for _GunsParent.
		for (int i = 0; i < upgrades._Guns.Length; i++) upgrades._Guns[i] = Child(upgrades._GunsParent.gameObject, "Gun" + (i + 1), false);

		// One level entry per level, named Level1 onward; iLevelNo is what MenuHandler.GetLevel
		// matches, so it must run from 1 to iTotalLevels.
		handler.obj_LevelPage = Child(menu, "LevelPage", false);
		handler._Levels = new LevelDataUI[StaticVariables.iTotalLevels];
		for (int i = 0; i < handler._Levels.Length; i++)
		{
			GameObject level = Child(handler.obj_LevelPage, "Level" + (i + 1));
			level.AddComponent<Image>();
			handler._Levels[i] = Add<LevelDataUI>(level);
			handler._Levels[i].iLevelNo = i + 1;
		}

		var dailyBonus = Child(menu, "DailyBonus", false);
		Add<DailyBonusUIHandler>(dailyBonus)._TodayButton = Children<Image>(dailyBonus, "Day", 6);
		// The popup sits on the same hidden object; MenuHandler.Start activates it and runs its
		// entry animation when a bonus is available and unclaimed.
		handler._DailyBonusPopUp = Add<PopUpAnimationHandler>(dailyBonus);
		handler._DailyBonusPopUp.ScaleObjs = new[] { Child(dailyBonus, "Panel") };

		var model = new GameObject("Model");
		model.AddComponent<RotateObject>().RotationVal = Vector3.up;
		model.GetComponent<RotateObject>()._fSensitivity = 30f;

		var camera = new GameObject("MenuCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraAspectRatioModifier>();
		camera.AddComponent<CameraRenderingScript>();
	}

	static void Loading()
	{
		Add<LoadingPage>(new GameObject("Loading"));
	}

	/// <summary>
	/// GameManager.Awake picks the group at the position of iCurrentLevel within the scene's level
	/// list, so the groups are built in the list's order.
	/// </summary>
	static void GamePlay(List<int> levels)
	{
		// BulletControl instantiates this effect at the hit point.
		var effect = Engine.Prefab(new GameObject("HitEffect"));
		effect.AddComponent<Light>().intensity = 4f;
		effect.AddComponent<FX_FlashLight>();
		effect.AddComponent<FX_ShakeCamera>().Power = new Vector3(0f, 0.2f, 0f);
		effect.AddComponent<FX_Force>().Radius = 5f;
		effect.AddComponent<FX_LifeTime>().LifeTime = 2f;

		// AIHandler looks up its AIAnimationHandler and NavMeshAgent on its own object, so both
		// sit on the same object as it; the collider's center, one unit up, is where Program's aim
		// command points the camera.
		var character = Engine.Prefab(new GameObject("AICharacter"));
		character.AddComponent<Animator>();
		character.AddComponent<NavMeshAgent>();
		character.AddComponent<Rigidbody>();
		character.AddComponent<Collider>().center = new Vector3(0f, 1f, 0f);
		// SetDataInStart replaces these wearables with the creator's own.
		Add<AIAnimationHandler>(character)._wearablesRef = new Wearables();
		character.AddComponent<AIHandler>();

		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.mg_AICharacters = new[] { character };
		manager._LevelGroups = new GameObject[levels.Count];
		for (int i = 0; i < levels.Count; i++) manager._LevelGroups[i] = LevelGroup(levels[i]);

		var player = new GameObject("Player");
		manager._Player = player.AddComponent<playercontroller>();
		player.GetComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		// Eye height above the player's feet; playercontroller.mycamera is what the aim command
		// turns.
		var camera = Child(player, "MainCamera", new Vector3(0f, 1.6f, 0f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<FX_Camera>();
		camera.AddComponent<CameraRenderingScript>();
		manager._Player.mycamera = camera.transform;
		manager._Player.weaponRoot = Child(camera, "WeaponRoot").transform;
		manager._Player.weaponRoot.gameObject.AddComponent<Animator>();
		// Runs after mycamera and weaponRoot are set, so only the player's other empty fields get
		// children.
		Fill(manager._Player);

		var weapon = Child(manager._Player.weaponRoot.gameObject, "Weapon");
		var animation = weapon.AddComponent<Animation>();
		weapon.AddComponent<weaponSway>();
		var shooter = weapon.AddComponent<genericShooter>();
		shooter.fireAnim = new AnimationClip("Fire", 0.3f);
		shooter.reloadAnim = new AnimationClip("Reload", 2f);
		shooter.readyAnim = new AnimationClip("Ready", 0.5f);
		// Each clip is stored in the Animation under its own name: Fire, Reload and Ready.
		foreach (AnimationClip clip in new[] { shooter.fireAnim, shooter.reloadAnim, shooter.readyAnim }) animation.AddClip(clip, clip.name);
		shooter.emptySound = Clip("Empty");
		shooter.fireSound = Clip("Fire");
		shooter.readySound = Clip("Ready");
		shooter.reloadSound = Clip("Reload");
		shooter.player = player.transform;
		shooter.weaponRoot = manager._Player.weaponRoot;
		// The ray object sits at the camera's origin, so the rays that raycastfire casts from its
		// position start there.
		shooter.rayfirer = Child(camera, "RayFirer").transform;
		shooter.rayfirer.gameObject.AddComponent<raycastfire>();
		shooter.Hands = Child(weapon, "Hands");
		shooter.Hands.AddComponent<SkinnedMeshRenderer>();
		shooter.GunMesh = new[] { Child(weapon, "GunMesh") };
		shooter.GunMesh[0].AddComponent<MeshRenderer>();
		shooter.Scope = Child(weapon, "Scope", false);
		shooter.muzzle = Child(weapon, "Muzzle").transform;
		Child(shooter.muzzle.gameObject, "Flash").AddComponent<ParticleSystem>();
		// An inactive template bullet; BulletControl moves it to the hit point, applies the hit
		// and the effect, and destroys itself.
		shooter.Bullet = Child(weapon, "Bullet", false);
		shooter.Bullet.AddComponent<BulletControl>()._HitEffect = effect;
		shooter.weaponcamera = Child(weapon, "WeaponCamera").AddComponent<Camera>();
		shooter.speed = 1f;
		shooter.normalposition = new Vector3(0.2f, -0.2f, 0.4f);
		shooter.aimposition = new Vector3(0f, -0.1f, 0.3f);
		shooter.spreadNormal = shooter.spreadAim = shooter.inaccuracy = 0.005f;
		shooter.DelayForShoot = 1f;
		shooter.Is_ReadyShoot = true;
		// Runs after all the set fields, so only the shooter's remaining empty fields get
		// children.
		Fill(shooter);

		var hud = new GameObject("HUD");
		var ui = Add<UIHandler>(hud);
		// A bare Fire object: a click on it finds UIHandler.OnButtonClick on its parent, the HUD.
		Child(hud, "Fire");
		// Fill made both popups as children of the HUD; each gets a panel to scale and starts
		// hidden until UIHandler.ShowPopUp activates it.
		foreach (PopUpAnimationHandler popUp in new[] { ui._LevelComplete, ui._LevelFail })
		{
			popUp.ScaleObjs = new[] { Child(popUp.gameObject, "Panel") };
			popUp.gameObject.SetActive(false);
		}
		var zoom = new GameObject("ZoomSlider").AddComponent<ZoomSlider>();
		// The slider is on the same object, so a slide command on ZoomSlider reaches MySlider.
		zoom.MySlider = zoom.gameObject.AddComponent<Slider>();

		var bulletCamera = new GameObject("BulletCamera");
		// Starts disabled; CameraSmoothFollow.SetCameraMovementStatus turns the camera on and off
		// with its following.
		bulletCamera.AddComponent<Camera>().enabled = false;
		bulletCamera.AddComponent<CameraSmoothFollow>();
	}

	// A target and two civilians, each with a start point and a path.
	static GameObject LevelGroup(int level)
	{
		var group = new GameObject("Level" + level);
		// Inactive, so its creators stay inactive until GameManager.Awake activates the current
		// level's group.
		group.SetActive(false);
		// x = -10 + (level % 5) * 4 and z = 20 + level; level 7 gives x = -2, z = 27.
		var at = new Vector3(-10f + level % 5 * 4f, 0f, 20f + level);
		// The target walks 6 units along x, toggles its suitcase and attacks civilians on every
		// third level, then walks back and attacks the player from level 2 on, looping. Level 6
		// carries a gun, does both attacks and attacks when alerted.
		AICreator target = Creator(group, "L" + level + "_Target", at, 0.5f, new Wearables { Gun = level > 1, Suitcase = true },
			new AIPointProperties { _pointToReach = Point(group, at + new Vector3(6f, 0f, 0f)), mAnimState = eANIMATIONSTATE.Walk, _fIdleTime = 1f, isSuitcaseToggle = true, isAttackCivilians = level % 3 == 0 },
			new AIPointProperties { _pointToReach = Point(group, at), mAnimState = eANIMATIONSTATE.Walk, _fIdleTime = 1f, isAttackPlayer = level > 1 });
		target.isTarget = true;
		target.isLoopable = true;
		target.isAttackOnAlert = level % 2 == 0;
		target.isAlertLevelFail = true;
		// The first civilian walks out 7 units along z and runs back, looping; the second walks to
		// one point and, not being loopable, stays there.
		Creator(group, "L" + level + "_Civilian1", at + new Vector3(-8f, 0f, 5f), 1f, new Wearables { Hat = true },
			new AIPointProperties { _pointToReach = Point(group, at + new Vector3(-8f, 0f, 12f)), mAnimState = eANIMATIONSTATE.Walk, _fIdleTime = 2f },
			new AIPointProperties { _pointToReach = Point(group, at + new Vector3(-8f, 0f, 5f)), mAnimState = eANIMATIONSTATE.Run, _fIdleTime = 1f }).isLoopable = true;
		Creator(group, "L" + level + "_Civilian2", at + new Vector3(10f, 0f, -4f), 2f, new Wearables { Bag = true, Phone = true },
			new AIPointProperties { _pointToReach = Point(group, at + new Vector3(14f, 0f, -4f)), mAnimState = eANIMATIONSTATE.Walk, _fIdleTime = 1.5f });
		return group;
	}

	/// <summary>
	/// Each creator gets its start point, delay, wearables and path, with an escape point 40 units
	/// along z from the start, which AIHandler runs to when alerted.
	/// </summary>
	static AICreator Creator(GameObject group, string name, Vector3 start, float delay, Wearables wearables, params AIPointProperties[] path)
	{
		var creator = Child(group, name).AddComponent<AICreator>();
		creator._StPt = Point(group, start);
		creator._fDelayToCreate = delay;
		creator._Wearbles = wearables;
		creator._AiMovementProperties = path;
		creator._AlertEscapePoint = Point(group, start + new Vector3(0f, 0f, 40f));
		return creator;
	}

	/// <summary>
	/// Each point is a child of the level group named "Point", at the given local position.
	/// </summary>
	static Transform Point(GameObject group, Vector3 position)
	{
		return Child(group, "Point", position).transform;
	}
}
