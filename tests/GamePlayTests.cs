/*
 * Plays levels as a player would, through the host's text commands, and checks what the game
 * exposes afterwards: the shared GameManager lists, animation states, UI texts, played clips and
 * static variables. Each test reaches its level through StartLevel and then advances simulated
 * time with wait commands, so each assertion is pinned to a point on that level's timeline. Static
 * settings a test changes, such as enemy health or the screen size, are put back in finally blocks
 * so that tests run after it start from the same values.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// Read on each access, so after a scene change it returns whichever instance the static field
	/// holds then.
	/// </summary>
	static GameManager Manager { get { return GameManager._instance; } }

	/// <summary>
	/// Any play of the clip since launch counts, so this shows that the clip was played, not when
	/// or how often.
	/// </summary>
	static bool Played(string clip)
	{
		return Get<AudioSource>("_EffectsSoundssource").played.Exists(c => c.name == clip);
	}

	// Zooms, aims at the character and fires; the bullet gets there within three seconds.
	static void Shoot(string character)
	{
		// The second after the slide lets the zoom settle before aiming; the caller's earlier wait
		// gives the character time to spawn.
		Run("slide ZoomSlider 1", "wait 1", "aim " + character, "click Fire OnButtonClick Fire", "wait 3");
	}

	/// <summary>
	/// Timeline of level 3: one enemy is there by 0.6 s after the scene loads, and two civilians by
	/// 2.1 s, though none at 0.6 s.
	/// </summary>
	[Fact]
	public void ALevelSpawnsItsGroupAfterTheDelays()
	{
		StartLevel(3);
		Assert.Equal("Level 3", Text("txt_Title"));
		Assert.Equal("GamePlayMusic", Get<AudioSource>("_BGSoundsource").clip.name);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Empty(Manager._Enemies);
		Run("wait 0.6");
		Assert.Single(Manager._Enemies);
		Assert.Empty(Manager._Civilians);
		Run("wait 1.5");
		Assert.Equal(2, Manager._Civilians.Count);

		Transform target = Manager._Enemies[0];
		// Vector3 == tolerates a difference under 1e-5, so float rounding in the 1.25 scale does
		// not fail the check; level 2's target keeps scale one.
		Assert.True(target.localScale == Vector3.one * 1.25f);
		AIAnimationHandler animation = target.GetComponent<AIAnimationHandler>();
		Assert.True(animation.obj_Gun.activeSelf && animation.obj_Suitcase.activeSelf);
		Assert.False(animation.obj_Hat.activeSelf);
		Assert.Equal(eANIMATIONSTATE.Walk, animation.mAnimState);
		Assert.True(target.GetComponent<Animator>().GetBool("Gun"));
		// The civilian carries the hat that this target lacks.
		Assert.True(Find("L3_Civilian1_AI").GetComponent<AIAnimationHandler>().obj_Hat.activeSelf);
	}

	/// <summary>
	/// Level 2's target, timed from the scene load: at 2.6 s it is on its way, between -1.5 and
	/// 3.5; at 4.8 s it idles at x 4 with the suitcase hidden; at 9.8 s it is back at x -2,
	/// shooting the player, whose hit points then read 75; it walks again by 11.3 s.
	/// </summary>
	[Fact]
	public void CharactersWalkTheirPathsIdleLoopFlipTheSuitcaseAndAttack()
	{
		StartLevel(2);
		Run("wait 0.6");
		Transform target = Manager._Enemies[0];
		AIAnimationHandler animation = target.GetComponent<AIAnimationHandler>();
		Assert.True(target.localScale == Vector3.one);
		Run("wait 2");
		Assert.InRange(target.position.x, -1.5f, 3.5f);
		Run("wait 2.2");
		// Precision 1 rounds both sides to one decimal, so 3.96 passes as 4.0 while 3.94 fails as
		// 3.9.
		Assert.Equal(4f, target.position.x, 1);
		Assert.Equal(eANIMATIONSTATE.Idle, animation.mAnimState);
		Assert.False(animation.obj_Suitcase.activeSelf);
		Run("wait 5");
		Assert.Equal(-2f, target.position.x, 1);
		Assert.Equal(eANIMATIONSTATE.ShootPlayer, animation.mAnimState);
		Assert.Equal("75", Text("txt_HitPoints"));
		Run("wait 1.5");
		Assert.Equal(eANIMATIONSTATE.Walk, animation.mAnimState);
		Run("wait 4");
		// By 15.3 s the suitcase is shown again.
		Assert.True(animation.obj_Suitcase.activeSelf);
	}

	[Fact]
	public void ZoomFireTheBulletCameraAndTheKillCompleteTheLevel()
	{
		StartLevel(1);
		Run("wait 1", "slide ZoomSlider 1", "wait 1");
		// Full zoom narrows the main camera to 45 to 55 degrees and swaps the aim pointer for the
		// scope.
		Assert.InRange(Camera.main.fieldOfView, 45f, 55f);
		Assert.NotNull(Find("Scope"));
		Assert.Null(Find("obj_AimPointer"));
		Transform target = Manager._Enemies[0];
		Run("aim L1_Target_AI", "click Fire OnButtonClick Fire", "wait 0.1");
		genericShooter gun = genericShooter.myScript;
		// One shot leaves 19 rounds of the 20 that the reload below restores.
		Assert.Equal(19, gun.currentammo);
		Assert.NotNull(Find("Bullet(Clone)"));
		// The bullet camera is on while the bullet flies and off once it has landed.
		Assert.True(Get<Camera>("BulletCamera").enabled);

		Run("wait 3");
		Assert.Equal(eANIMATIONSTATE.Dead, target.GetComponent<AIAnimationHandler>().mAnimState);
		Assert.Empty(Manager._Enemies);
		Assert.Null(Find("Bullet(Clone)"));
		Assert.False(Get<Camera>("BulletCamera").enabled);
		Assert.True(gun.Is_ReadyShoot);
		Assert.NotNull(Find("_LevelComplete"));
		Assert.True(Played("LevelComplete"));
		// StartLevel set iUnlockLevels to 1, so the kill unlocked level 2.
		Assert.Equal(2, StaticVariables.iUnlockLevels);

		// An empty gun does not reload while freebullet is set; clearing it starts the reload,
		// which shows 20 rounds by 0.1 s while reloading still runs, and ends within two more
		// seconds.
		gun.currentammo = 0;
		UIHandler.Instance.freebullet = true;
		Run("wait 0.1");
		Assert.False(gun.isreloading);
		UIHandler.Instance.freebullet = false;
		Run("wait 0.1");
		Assert.True(gun.isreloading);
		Assert.Equal(20, gun.currentammo);
		Run("wait 2");
		Assert.False(gun.isreloading);

		// Next sets the current level to 2, and the game reaches GamePlay2.
		Run("click _LevelComplete OnButtonClick Next");
		Assert.Equal(2, StaticVariables.iCurrentLevel);
		WaitForScene("GamePlay2");
	}

	[Fact]
	public void AHitThatLeavesHealthInjures()
	{
		// Health 100 lets one hit injure without killing; finally puts back 7 so later tests in
		// this process see that value.
		StaticVariables.i_EnemyHealth = 100;
		try
		{
			StartLevel(1);
			Run("wait 1");
			Shoot("L1_Target_AI");
			Assert.True(Find("L1_Target_AI").GetComponent<Animator>().GetBool("Injury"));
			Assert.Single(Manager._Enemies);
			Assert.Null(Find("_LevelComplete"));
		}
		finally { StaticVariables.i_EnemyHealth = 7; }
	}

	[Fact]
	public void KillingACivilianFailsTheLevelAndRetryPlaysItAgain()
	{
		// Waits 1.6 s so the civilian is in the level before the shot.
		StartLevel(1);
		Run("wait 1.6");
		Shoot("L1_Civilian1_AI");
		Assert.NotNull(Find("_LevelFail"));
		Assert.Equal("You killed a civilian", Text("txt_DeathReason"));
		Assert.True(Played("LevelFail"));
		Run("click _LevelFail OnButtonClick Retry");
		// Retry queues GamePlay1 and passes through LoadingScene before the level reloads without
		// the fail panel.
		Assert.Equal("GamePlay1", StaticVariables.str_SceneToLoad);
		WaitForScene("LoadingScene");
		WaitForScene("GamePlay1");
		Assert.Null(Find("_LevelFail"));
	}

	[Fact]
	public void ThePlayersDeathFailsTheLevelAndHomeGoesToTheMenu()
	{
		StartLevel(2);
		// With 25 hit points, the level-2 target's attacks kill the player within ten seconds.
		Manager._Player.hitpoints = 25f;
		Run("wait 10");
		Assert.NotNull(Find("_LevelFail"));
		// The same reason text appears when an alerted level-6 target attacks.
		Assert.Equal("你死了. . ! !", Text("txt_DeathReason"));
		Run("click _LevelFail OnButtonClick Home");
		WaitForScene("MenuScene");
	}

	// The target shoots the nearest civilian, which alerts it: it runs away, or it attacks.
	[Theory]
	[InlineData(3, eANIMATIONSTATE.Run, "The target escaped")]
	[InlineData(6, eANIMATIONSTATE.ShootPlayer, "你死了. . ! !")]
	public void AnAlertedTargetEscapesOrAttacksAndTheLevelFails(int level, eANIMATIONSTATE state, string reason)
	{
		// Level 3 starts with two civilians, as the first test shows, so one shot by the target
		// leaves one.
		StartLevel(level);
		Run("wait 6");
		Assert.Single(Manager._Civilians);
		Assert.Null(Find("_LevelFail"));
		Assert.Equal(state, Manager._Enemies[0].GetComponent<AIAnimationHandler>().mAnimState);
		Run("wait 11");
		Assert.NotNull(Find("_LevelFail"));
		Assert.Equal(reason, Text("txt_DeathReason"));
	}

	[Fact]
	public void TheHitEffectFlashesShakesPushesAndGoes()
	{
		StartLevel(1);
		Run("wait 1", "slide ZoomSlider 1", "wait 1", "aim L1_Target_AI", "click Fire OnButtonClick Fire");
		// Runs at most 200 frames until the effect exists; if it never does, Get below throws on
		// the missing object.
		for (int i = 0; i < 200 && Find("HitEffect(Clone)") == null; i++) Engine.Frame();
		Run("wait 0.1");
		// By 0.1 s later the light has dimmed into 3.5 to 3.9, the camera is shaken off its rest
		// position and the target's body is moving.
		Assert.InRange(Get<Light>("HitEffect(Clone)").intensity, 3.5f, 3.9f);
		Assert.True(Find("MainCamera").transform.position != new Vector3(0f, 1.6f, 0f));
		Assert.True(Find("L1_Target_AI").GetComponent<Rigidbody>().velocity.magnitude > 0f);
		Run("wait 2");
		// The effect removes itself within two seconds.
		Assert.Null(Find("HitEffect(Clone)"));
	}

	[Theory]
	[InlineData(1920, 1080, 28.86f)]
	[InlineData(1024, 768, 36.45f)]
	public void TheCamerasCullByLayerAndFitTheScreen(int width, int height, float fieldOfView)
	{
		// Set before Launch so the cameras start with that size; finally restores 1920 by 1080.
		Screen.width = width;
		Screen.height = height;
		try
		{
			Launch();
			// On the menu camera, layer 25 culls at 10 and layer 31 at 100.
			Assert.Equal(10f, Get<Camera>("MenuCamera").layerCullDistances[25]);
			Assert.Equal(100f, Get<Camera>("MenuCamera").layerCullDistances[31]);
			Get<CameraAspectRatioModifier>("MenuCamera").ChangeFieldOfView();
			// Fitting gives 28.86 degrees at 1920 by 1080 and 36.45 at 1024 by 768; passing false
			// doubles that, so the tolerance is doubled to 0.02 to match.
			Assert.Equal(fieldOfView, Get<Camera>("MenuCamera").fieldOfView, 0.01f);
			Get<CameraAspectRatioModifier>("MenuCamera").ChangeFieldOfView(false);
			Assert.Equal(2 * fieldOfView, Get<Camera>("MenuCamera").fieldOfView, 0.02f);
		}
		finally
		{
			Screen.width = 1920;
			Screen.height = 1080;
		}
	}
}
