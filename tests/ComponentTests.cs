/*
 * Exercises the game's components one at a time. Each test starts the player and reaches a screen
 * through the statically imported Harness helpers, either finds a component that screen already
 * holds or adds one to a new GameObject, then sets its fields. It advances the frame clock with
 * Seconds, Host.Frames or Until and asserts on transforms, texts, flags or saved preferences.
 * Objects added with AddComponent get Awake and OnEnable at once, but Start only on the next
 * frame, so several tests run a frame before they check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Harness;
using Object = UnityEngine.Object;

/// <summary>The game's components on their own, in the Gameplay scene or on new objects as a scene holds them.</summary>
public class ComponentTests
{
	/// <summary>
	/// Parent for the new UI objects, so they sit under the active main menu screen and run.
	/// </summary>
	static Transform Menu { get { return ScreenHandler.instance.mainMenuScreen.transform; } }

	/// <summary>
	/// Compares with Vector3's == and puts both vectors in the failure message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, "expected " + expected + ", was " + actual);
	}

	/// <summary>
	/// A linear curve of duration 0.25 after a 0.2 delay. At 0.15 s it is still at fromPosition,
	/// and by 0.65 s it has reached toPosition with one onFinished. Reversing then starts without
	/// the delay: after 0.1 s the y value lies strictly between the ends. After another 0.3 s,
	/// which exceeds the duration, it is back at fromPosition with one onReverseFinish.
	/// </summary>
	[Fact]
	public void PositionTweenWaitsItsDelayReachesToPositionThenReversesBackWithTheirEvents()
	{
		Start();
		AtMenu();
		GameObject panel = new GameObject("Panel", typeof(RectTransform));
		panel.transform.SetParent(Menu, false);
		UITweenPosition slide = panel.AddComponent<UITweenPosition>();
		slide.fromPosition = new Vector3(0f, -600f, 0f);
		slide.toPosition = new Vector3(100f, 0f, 0f);
		slide.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		slide.startDelay = 0.2f;
		slide.duration = 0.25f;
		slide.onFinished = new UnityEvent();
		slide.onReverseFinish = new UnityEvent();
		int finished = 0, reversed = 0;
		slide.onFinished.AddListener(() => finished++);
		slide.onReverseFinish.AddListener(() => reversed++);
		RectTransform rect = (RectTransform)panel.transform;
		Seconds(0.15f);
		Near(slide.fromPosition, rect.anchoredPosition);
		Seconds(0.5f);
		Near(slide.toPosition, rect.anchoredPosition);
		Assert.Equal((1, 0), (finished, reversed));
		slide.PlayReverse();
		Seconds(0.1f);
		Assert.InRange(rect.anchoredPosition.y, -599f, -1f);
		Seconds(0.3f);
		Near(slide.fromPosition, rect.anchoredPosition);
		Assert.Equal((1, 1), (finished, reversed));
	}

	/// <summary>
	/// Uses the tween already on the second character image. After 0.1 s its x scale must lie
	/// strictly between 1.01 and 1.19, that is, mid-tween. By 0.4 s it equals toScale, and 0.4 s of
	/// reverse brings it back to fromScale. Each direction fires its own event once.
	/// </summary>
	[Fact]
	public void ScaleTweenOfACharacterImageGrowsToToScaleAndShrinksBack()
	{
		Start();
		AtMenu();
		Run("click Characters");
		UITweenScale grow = ScreenHandler.instance.characterScreen.characters[1].characterImage.GetComponent<UITweenScale>();
		grow.onFinished = new UnityEvent();
		grow.onReverseFinish = new UnityEvent();
		int finished = 0, reversed = 0;
		grow.onFinished.AddListener(() => finished++);
		grow.onReverseFinish.AddListener(() => reversed++);
		grow.PlayForward();
		Seconds(0.1f);
		Assert.InRange(grow.transform.localScale.x, 1.01f, 1.19f);
		Seconds(0.3f);
		Near(grow.toScale, grow.transform.localScale);
		Assert.Equal((1, 0), (finished, reversed));
		grow.PlayReverse();
		Seconds(0.4f);
		Near(grow.fromScale, grow.transform.localScale);
		Assert.Equal((1, 1), (finished, reversed));
	}

	/// <summary>
	/// Samples 200 single frames. Local Euler angles come back in 0 to 360, so a value over 180 is
	/// shifted down (356 becomes -4). The peaks must reach about ±4 degrees, and no frame may move
	/// more than 5/60 degree plus a small tolerance, which rules out jumps.
	/// </summary>
	[Fact]
	public void TitleSwingsSmoothlyBetweenMinusAndPlusFourDegreesAboutY()
	{
		Start();
		AtMenu();
		UITweenRotation swing = Object.FindObjectsOfType<UITweenRotation>().Single();
		var angles = new List<float>();
		for (int i = 0; i < 200; i++)
		{
			Host.Frames(1);
			Vector3 euler = swing.transform.localEulerAngles;
			Assert.Equal(0f, euler.x, 3);
			angles.Add(euler.y > 180f ? euler.y - 360f : euler.y);
		}
		Assert.InRange(angles.Max(), 3.9f, 4.001f);
		Assert.InRange(angles.Min(), -4.001f, -3.9f);
		Assert.All(angles.Zip(angles.Skip(1)), p => Assert.InRange(Math.Abs(p.Second - p.First), 0f, 5f / 60f + 1e-3f));
	}

	/// <summary>
	/// With a 0.5 s delay, the text is still empty at 0.4 s. The Until loop records each distinct
	/// text, so the list proves one letter is added at a time with none skipped.
	/// </summary>
	[Fact]
	public void TypewriterWritesTheSentenceLetterByLetterAfterItsDelayAndStopShowsItAll()
	{
		Start();
		AtMenu();
		GameObject label = new GameObject("Typed", typeof(RectTransform));
		label.transform.SetParent(Menu, false);
		Text text = label.AddComponent<Text>();
		UITypewriterEffect typewriter = label.AddComponent<UITypewriterEffect>();
		typewriter.sentence = "Hello";
		typewriter.startDelay = 0.5f;
		Seconds(0.4f);
		Assert.Equal("", text.text);
		var seen = new List<string> { "" };
		Assert.True(Until(() =>
		{
			if (text.text != seen.Last())
				seen.Add(text.text);
			return text.text == "Hello";
		}, 2f));
		Assert.Equal(new[] { "", "H", "He", "Hel", "Hell", "Hello" }, seen);
		Seconds(0.3f);

		// StartTypeWriter clears the text at once and restarts from the delay. 0.8 s later only
		// "He" is shown, and StopTypeWriter puts out the whole sentence, which then stays.
		typewriter.StartTypeWriter();
		Assert.Equal("", text.text);
		Seconds(0.8f);
		Assert.Equal("He", text.text);
		typewriter.StopTypeWriter();
		Assert.Equal("Hello", text.text);
		Seconds(0.2f);
		Assert.Equal("Hello", text.text);
	}

	/// <summary>
	/// One frame first, so the new component has had Start before its fields are set.
	/// </summary>
	[Fact]
	public void MovingObjectStopsAtTheEdgeWaitsThenStopsAtTheCentreOnItsWayToTheOtherEdge()
	{
		Start();
		AtMenu();
		movingObject mover = new GameObject("Mover").AddComponent<movingObject>();
		Host.Frames(1);
		mover.speed = 600f;
		mover.movePositive = true;
		mover.waitTime = 0;
		mover.transform.localPosition = new Vector3(0f, 1f, 2f);
		// At speed 600 a single frame carries x from 0 past 0.5, and it is held at 0.5 with
		// waitTime set to maxWaitTime; y and z are kept. It waits maxWaitTime - 1 frames, flips
		// movePositive on the next frame, and stops at the centre 0 on the frame after. After
		// another maxWaitTime frames it reaches -0.5.
		Host.Frames(1);
		Assert.Equal(new Vector3(0.5f, 1f, 2f), mover.transform.localPosition);
		Assert.Equal(movingObject.maxWaitTime, mover.waitTime);
		Host.Frames(movingObject.maxWaitTime - 1);
		Assert.Equal(0.5f, mover.transform.localPosition.x);
		Assert.True(mover.movePositive);
		Host.Frames(1);
		Assert.False(mover.movePositive);
		Host.Frames(1);
		Assert.Equal(0f, mover.transform.localPosition.x);
		Host.Frames(movingObject.maxWaitTime);
		Assert.Equal(0f, mover.transform.localPosition.x);
		Host.Frames(1);
		Assert.Equal(new Vector3(-0.5f, 1f, 2f), mover.transform.localPosition);
	}

	/// <summary>
	/// distance 2 and speed 1, starting at y = 2. Each half-second sample must be within 0.05 of 2
	/// + 2·(sin t − sin t0), for example about 2 + 2·(sin(t0+0.5) − sin t0). x and z must stay 1
	/// and 3.
	/// </summary>
	[Fact]
	public void ShmMovementSwingsAlongItsDirectionAsDistanceTimesTheSineOfTime()
	{
		Start();
		AtMenu();
		shmMovement bubble = new GameObject("Bubble").AddComponent<shmMovement>();
		bubble.distance = 2f;
		bubble.movementSpeed = 1f;
		bubble.transform.position = new Vector3(1f, 2f, 3f);
		float t0 = Time.time;
		for (int i = 0; i < 7; i++)
		{
			Seconds(0.5f);
			float expected = 2f + 2f * (float)(Math.Sin(Time.time) - Math.Sin(t0));
			Assert.InRange(bubble.transform.position.y, expected - 0.05f, expected + 0.05f);
		}
		Assert.Equal((1f, 3f), (bubble.transform.position.x, bubble.transform.position.z));
	}

	/// <summary>
	/// The camera sits at runner1 (4,1,10) plus offset (1,3,-5), giving (5,4,5). With positiveZ the
	/// offset's z is negated: (6,1,10) + (1,3,5) gives (7,4,15). Once target is set, it wins over
	/// the still-set targetGame1: (-2,0,0) + (1,3,-5) gives (-1,3,-5).
	/// </summary>
	[Fact]
	public void CameraFollowSitsAtItsRunnerPlusTheOffsetWithZFlippedWhenPositiveZ()
	{
		Start();
		AtMenu();
		PlayerRunGame1 runner1 = new GameObject("Runner1").AddComponent<PlayerRunGame1>();
		runner1.transform.position = new Vector3(4f, 1f, 10f);
		cameraFollowFendavan follow = new GameObject("FollowCamera").AddComponent<cameraFollowFendavan>();
		follow.targetGame1 = runner1;
		follow.offset = new Vector3(1f, 3f, -5f);
		Host.Frames(1);
		Assert.Equal(new Vector3(5f, 4f, 5f), follow.transform.position);
		runner1.positiveZ = true;
		runner1.transform.position = new Vector3(6f, 1f, 10f);
		Host.Frames(1);
		Assert.Equal(new Vector3(7f, 4f, 15f), follow.transform.position);
		PlayerRun runner = new GameObject("Runner").AddComponent<PlayerRun>();
		runner.transform.position = new Vector3(-2f, 0f, 0f);
		follow.target = runner;
		Host.Frames(1);
		Assert.Equal(new Vector3(-1f, 3f, -5f), follow.transform.position);
	}

	/// <summary>
	/// During a run, the texture's y offset equals the player's x plus one fixed step of travel at
	/// speed + dashOnSpeed, divided by 30, to four decimals. After Crash the player keeps moving,
	/// but the offset no longer changes.
	/// </summary>
	[Fact]
	public void BackgroundTextureOffsetFollowsThePlayerOverThirtyWhileARunIsOn()
	{
		Start();
		Play();
		backgroundParalexEffect parallax = Object.FindObjectsOfType<backgroundParalexEffect>().Single();
		Material material = parallax.rend.material;
		PlayerMoveX player = PlayerMoveX.instance;
		for (int i = 0; i < 3; i++)
		{
			Seconds(0.5f);
			float expected = (player.transform.position.x + (player.speed + player.dashOnSpeed) * Time.fixedDeltaTime) / 30f;
				Assert.Equal(expected, material.GetTextureOffset("_MainTex").y, 4);
		}
		Crash();
		float offset = material.GetTextureOffset("_MainTex").y, x = player.transform.position.x;
		Seconds(1f);
		Assert.NotEqual(x, player.transform.position.x);
		Assert.Equal(offset, material.GetTextureOffset("_MainTex").y);
	}

	/// <summary>
	/// At the menu Idle plays at half speed. Clicking Play switches to Jump at once, and Idle
	/// returns within a second. A tap during the run shows Jump 0.3 s later and Idle 0.2 s after
	/// that.
	/// </summary>
	[Fact]
	public void PenguinIdlesThenPlaysJumpOnEachDashAndIdleAfter()
	{
		Start();
		AtMenu();
		Animation animation = PenguinAnimation.instance.pAnimation;
		Assert.Equal("Idle", animation.playing);
		Assert.Equal(0.5f, animation["Idle"].speed);
		Run("click Play");
		Assert.Equal("Jump", animation.playing);
		Assert.True(Until(() => animation.playing == "Idle", 1f));
		Run("tap");
		Seconds(0.3f);
		Assert.Equal("Jump", animation.playing);
		Seconds(0.2f);
		Assert.Equal("Idle", animation.playing);
	}

	/// <summary>
	/// The prefs file starts with soundMute=0. The sources are tagged before the settings component
	/// is added, and the mute states are asserted straight after AddComponent, so they are applied
	/// in Awake or OnEnable. musicLabel is set before ToggleMusic writes "Off" to it. The file is
	/// read only after one frame, whose end saves the preferences.
	/// </summary>
	[Fact]
	public void AudioSettingsMuteTaggedSourcesAndSaveTheChoice()
	{
		string prefs = NewPrefs();
		System.IO.File.WriteAllLines(prefs, new[] { "soundMute=0" });
		Start(prefs);
		AtMenu();
		GameObject sfx = new GameObject("Sfx");
		sfx.tag = "sound";
		AudioSource sound = sfx.AddComponent<AudioSource>();
		GameObject tune = new GameObject("Tune");
		tune.tag = "music";
		AudioSource music = tune.AddComponent<AudioSource>();
		AudioButtonSettings settings = new GameObject("AudioSettings").AddComponent<AudioButtonSettings>();
		Assert.Equal((true, false), (sound.mute, music.mute));
		settings.musicLabel = settings.gameObject.AddComponent<GUIText>();
		settings.ToggleSound();
		settings.ToggleMusic();
		Assert.Equal((false, true), (sound.mute, music.mute));
		Assert.Equal("Off", settings.musicLabel.text);
		Host.Frames(1);
		string saved = System.IO.File.ReadAllText(prefs);
		Assert.Contains("soundMute=1", saved);
		Assert.Contains("musicMute=0", saved);
	}

	/// <summary>
	/// Takes the second star controller on the area board. DisableStars hides its own object.
	/// EnableStars(2) shows it again with the first two of three filled stars active.
	/// </summary>
	[Fact]
	public void MissionBoardStarsShowTheGivenCount()
	{
		Start();
		AtMenu();
		Run("click StageSelect");
		LevelUIStarController stars = LevelSelectionScript.instance.areaBoardHolder.GetComponentsInChildren<LevelUIStarController>()[1];
		stars.DisableStars();
		Assert.False(stars.gameObject.activeSelf);
		stars.EnableStars(2);
		Assert.True(stars.gameObject.activeInHierarchy);
		Assert.Equal(new[] { true, true, false }, stars.filledStars.Select(s => s.activeSelf));
	}

	/// <summary>
	/// SetPopup(2, message, false, true) stores type 2, shows the popup with the text unchanged,
	/// hides the positive button and shows the negative one. The Shows output prints the message on
	/// one line, with its newline turned into a space.
	/// </summary>
	[Fact]
	public void PopupShowsItsMessageWithTheChosenButtons()
	{
		Start();
		AtMenu();
		Run("click Characters");
		PopupScreen popup = ScreenHandler.instance.characterScreen.popupScreen;
		Assert.False(popup.gameObject.activeSelf);
		popup.SetPopup(2, "Go to\nthe store?", false, true);
		Assert.Equal(2, popup.popupType);
		Assert.True(popup.gameObject.activeInHierarchy);
		Assert.Equal("Go to\nthe store?", popup.message.text);
		Assert.False(popup.positiveBtn.gameObject.activeSelf);
		Assert.True(popup.negativeBtn.gameObject.activeSelf);
		Assert.Contains("  Message: Go to the store?", Shows);
	}

	/// <summary>
	/// After RestartGame the player runs on the second path, and gaps are judged against that lane.
	/// A gap with no lane parent is gone after one frame; destroyed objects test false.
	/// </summary>
	[Fact]
	public void AGapOnThePlayersLaneWithinOneOnZEndsTheRunUnlessDashing()
	{
		Start();
		Play();
		PlayerMoveX player = PlayerMoveX.instance;
		player.RestartGame();
		Seconds(0.2f);
		Transform lane = player.transform.parent;
		Assert.Equal(PathsManager.instance.paths[1].transform, lane);
		GapsScripts loose = new GameObject("LooseGap").AddComponent<GapsScripts>();
		GapsScripts gap = new GameObject("Gap").AddComponent<GapsScripts>();
		gap.transform.SetParent(lane);
		// 1.5 ahead on z is outside the reach of one, so GameStatus stays 1.
		gap.transform.position = player.transform.position + new Vector3(1f, 0f, 1.5f);
		Host.Frames(1);
		Assert.False(loose);
		Assert.Equal(1, PlayerMoveX.GameStatus);
		// At 0.5 ahead the gap is in reach, but a dash that has not passed dashStopCounter keeps
		// the run on. Once dashOn is cleared, the next frame ends the run (GameStatus 0), and the
		// GameOver screen must show within 3 s.
		player.dashOn = true;
		player.dashStopCounter = player.transform.position.x + 0.5f;
		gap.transform.position = player.transform.position + new Vector3(1f, 0f, 0.5f);
		Host.Frames(1);
		Assert.Equal(1, PlayerMoveX.GameStatus);
		player.dashOn = false;
		Host.Frames(1);
		Assert.Equal(0, PlayerMoveX.GameStatus);
		Assert.True(Until(() => Shown("GameOver"), 3f));
	}
}
