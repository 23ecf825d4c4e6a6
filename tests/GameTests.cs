/*
 * Drives the game through the Play helpers and checks what players see and hear: confirmation
 * prompts, scene order from splash to levels, fades and music chosen by scene index, persistent
 * singletons, tutorials, sounds, board feedback and touch input. Each test starts from a fresh
 * world. Play.Game loads the registered scenes and then one scene index, while Play.Board loads
 * persistent objects plus a board built by hand. Tests then advance time with Program.Frames or
 * Play.Wait and look up objects by name. Static singletons and Engine state are shared, so the
 * tests rely on the assembly running them one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menus, scene changes, music, tutorials, sound, feedback and touch tracking.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Play.Find calls GetComponent on the result of GameObject.Find, so this throws if no active
    /// BackgroundMusic object exists.
    /// </summary>
    static AudioSource Music()
    {
        return Play.Find<AudioSource>("BackgroundMusic");
    }

    /// <summary>
    /// Writes a non-public instance field by reflection. GetField returns null for an unknown or
    /// public name, so a wrong name fails at SetValue with a NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void RestartAsksFirstAndYesReloadsTheLevel()
    {
        Play.Game(4);
        // Play.Screen turns cell (12, 8) into screen pixels (1250, 850).
        Play.Tap(12, 8);
        Play.Click("Restart");
        Assert.Equal("Are you sure you want to restart this level?", Play.Find<Text>("ConfirmMessage").text);

        Play.Click("Yes");
        Assert.Equal("Level1", Engine.sceneName);
        // Play.Cell(12, 8) is world (12.5, 8.5), the centre of that cell.
        Assert.Equal(Play.Cell(12, 8), (Vector2)GameObject.Find("Slider").transform.position);
        Assert.Null(GameObject.Find("ConfirmPanel"));
    }

    [Fact]
    public void NoHidesThePromptAndClearsItsButtonsSoTheNextPromptActsOnce()
    {
        Play.Game(4);
        TextWriter log = Console.Error;
        StringWriter captured = new StringWriter();
        // Standard error is captured so the test can count how often the main menu load is logged.
        Console.SetError(captured);
        try
        {
            Play.Click("MainMenu");
            Play.Click("No");
            Assert.Null(GameObject.Find("ConfirmPanel"));
            Play.Click("MainMenu");
            Play.Click("Yes");
        }
        finally
        {
            // Restored in finally so a failing click does not leave the redirect in place for
            // later tests.
            Console.SetError(log);
        }
        // Exactly one line is expected. If No had left the first prompt's Yes action bound, the
        // second Yes would run the load twice and log it twice.
        Assert.Single(captured.ToString().Split('\n'), line => line == "Loading main menu");
        Assert.Equal("LevelSelect", Engine.sceneName);
    }

    [Fact]
    public void NextGoesToLevelSelectAfterTheLastLevelAndPreviousStaysBeforeTheFirst()
    {
        Play.Game(4);
        Play.Click("Feedback");
        Assert.Equal("https://example.com/feedback", Application.openedURL);
        Play.Click("Previous");
        // Scene 4 is Level1, treated here as both the first and the last level. Previous keeps it,
        // while Next leaves for level select.
        Assert.Equal("Level1", Engine.sceneName);
        Play.Click("Next");
        Assert.Equal("LevelSelect", Engine.sceneName);
    }

    [Fact]
    public void LevelSelectPlaysTheMusicAndALockedLevelShowsItsMessageForTwoSeconds()
    {
        Play.Game(2);
        Assert.True(Music().isPlaying);
        Assert.Equal(1f, Music().volume);

        Play.Click("Locked");
        Assert.True(GameObject.Find("LockedMessage").activeSelf);
        Assert.Equal("Locked", Play.Find<AudioSource>("Locked").clip.name);
        Assert.True(Play.Find<AudioSource>("Locked").isPlaying);
        // The locked sound plays on its own source, and the music keeps full volume.
        Assert.Equal(1f, Music().volume);
        Play.Wait(2);
        // GameObject.Find returns only active objects, so null means the message was hidden or
        // destroyed after two seconds.
        Assert.Null(GameObject.Find("LockedMessage"));

        Play.Click("Level1");
        Assert.Equal("Intro", Engine.sceneName);
    }

    [Fact]
    public void LoadsFadeOutAndBackInAndPickTheMusicByIndex()
    {
        Play.Game(0);
        // Empty scenes fill indexes 5 to 11 so each load has a target, and the music is chosen by
        // index alone.
        for (int i = 5; i <= 11; i++)
            Engine.AddScene("Scene" + i, () => { });
        Image fader = Play.Find<Image>("Scene_Fader");

        Scene_Manager.Instance.LoadSceneAsyncByIndex(11);
        // Right after the call the fader is still clear. Two frames later it is nearly opaque, and
        // 1.5 s later it is nearly clear again.
        Assert.Equal(0f, fader.color.a);
        Program.Frames(2);
        Assert.True(fader.color.a > .8f);
        Assert.Equal("Credits", Music().clip.name);
        Assert.Equal(1f, Music().volume);
        Play.Wait(1.5);
        Assert.True(fader.color.a < .1f);

        // Index 11 gave Credits at volume 1; index 5 must give MainTheme at 0.4, and index 2
        // returns to volume 1 with the music still playing.
        Scene_Manager.Instance.LoadSceneAsyncByIndex(5);
        Program.Frames(2);
        Assert.Equal("MainTheme", Music().clip.name);
        Assert.Equal(.4f, Music().volume);
        Assert.True(Music().isPlaying);

        Scene_Manager.Instance.LoadSceneAsyncByIndex(2);
        Program.Frames(2);
        Assert.Equal(1f, Music().volume);
        Assert.True(Music().isPlaying);
    }

    [Fact]
    public void ASecondCopyOfAPersistentObjectRemovesItselfAndTheFirstSurvivesLoads()
    {
        Play.Game(1);
        // References to the originals are taken before the duplicates are created.
        Constant_Music music = Constant_Music.BGM;
        Audio_Manager audio = Audio_Manager.Instance;
        GameObject copy = new GameObject("BackgroundMusic");
        copy.AddComponent<AudioSource>();
        copy.AddComponent<Constant_Music>();
        GameObject audioCopy = new GameObject("Audio_Manager");
        audioCopy.AddComponent<Audio_Manager>();

        Program.Frames(1);
        // Uses == null because a destroyed UnityEngine.Object compares equal to null while the C#
        // reference stays set, which Assert.Null would see as non-null.
        Assert.True(copy == null && audioCopy == null);
        Assert.True(music != null && audio != null);
        Assert.Same(music, Constant_Music.BGM);
        Assert.Same(audio, Audio_Manager.Instance);
    }

    [Fact]
    public void SplashTitleAndIntroLeadIntoTheFirstLevel()
    {
        Play.Game(0);
        // The splash scene moves on to Title within 2.5 s.
        Play.Wait(2.5);
        Assert.Equal("Title", Engine.sceneName);
        Play.Click("Play");
        Assert.Equal("LevelSelect", Engine.sceneName);

        // The intro is loaded directly by index 3. The first click already shows slide1, and the
        // third click leaves for Level1.
        SceneManager.LoadScene(3);
        Program.Frames(1);
        Image slide = Play.Find<Image>("Slide");
        Play.Click("Slide");
        Assert.Equal("slide1", slide.sprite.name);
        Play.Click("Slide");
        Assert.Equal("slide2", slide.sprite.name);
        Play.Click("Slide");
        Assert.Equal("Level1", Engine.sceneName);
    }

    [Fact]
    public void TimedLoadsAndTheEndMovieLoadTheirScenes()
    {
        // The board scene "Test" takes index 0 and the two scenes added below take 1 and 2, so
        // sceneIndexToLoad 2 points at Movie.
        Play.Board(() =>
        {
            LoadScene loader = new GameObject("Loader").AddComponent<LoadScene>();
            loader.waitTime = 1;
            loader.sceneIndexToLoad = 2;
        });
        Engine.AddScene("Physx_Zoo", () => { });
        // EndMovie's private LevelSelectScene field is set to "Test" so the movie returns to the
        // board.
        Engine.AddScene("Movie", () => Set(new GameObject("Movie").AddComponent<EndMovie>(), "LevelSelectScene", "Test"));
        // The loader waits its one second: still on Test at 0.8 s and on Movie at 1.0 s.
        Play.Wait(.8);
        Assert.Equal("Test", Engine.sceneName);
        Play.Wait(.2);
        Assert.Equal("Movie", Engine.sceneName);
        // The movie holds for ten seconds: it is still showing at 9.5 s and returns to Test at 10
        // s.
        Play.Wait(9.5);
        Assert.Equal("Movie", Engine.sceneName);
        Play.Wait(.5);
        Assert.Equal("Test", Engine.sceneName);

        // The reloaded Test scene rebuilt its Loader; calling SceneChange reaches Physx_Zoo within
        // one frame.
        Play.Find<LoadScene>("Loader").SceneChange();
        Program.Frames(1);
        Assert.Equal("Physx_Zoo", Engine.sceneName);
    }

    [Fact]
    public void TutorialStepsShowTheNextElementWhenThePieceOrMirrorGetsThere()
    {
        Play.Board(() =>
        {
            Level_Controller levelController = Scenes.Board(15, 8, Vector3.left);
            // Steps 1 and 2 start inactive, and GameObject.Find sees only active objects, so null
            // or not-null below reads as hidden or shown.
            levelController.tutorialArray = new[] { new GameObject("Step0"), new GameObject("Step1"), new GameObject("Step2") };
            levelController.tutorialArray[1].SetActive(false);
            levelController.tutorialArray[2].SetActive(false);
            Reflective_Object mirror = Scenes.Mirror("M", 5, 5, 4, false);
            GameObject blinker = new GameObject("Blinker");
            blinker.AddComponent<Tutorial_Blinker>();
            blinker.transform.SetParent(mirror.transform);
            Tutorial_Component step = new GameObject("Tutorial").AddComponent<Tutorial_Component>();
            step.tutorialObject = mirror.gameObject;
            // (3.5, 8.5) is the centre of cell (3, 8), where the drag below ends.
            step.tutorialEndPosition = new Vector3(3.5f, 8.5f, 0);
            step.levelController = levelController;
            step.toDestroyObjects = new[] { new GameObject("Hint") };
            step.grid = GameObject.Find("Grid").GetComponent<GridLayout>();
            Tutorial_Controller turn = new GameObject("TurnTutorial").AddComponent<Tutorial_Controller>();
            turn.mirror = mirror;
            turn.levelController = levelController;
        });
        Assert.NotNull(GameObject.Find("Blinker"));

        // Moving the mirror from (5, 5) to its end cell removes the blinker child and the hint,
        // shows Step1, keeps Step2 hidden and removes the Tutorial_Component itself.
        Play.Drag(5, 5, 3, 8);
        Assert.Null(GameObject.Find("Blinker"));
        Assert.Null(GameObject.Find("Hint"));
        Assert.NotNull(GameObject.Find("Step1"));
        Assert.Null(GameObject.Find("Step2"));
        Assert.Null(GameObject.Find("Tutorial").GetComponent<Tutorial_Component>());

        // Tapping the mirror at its new cell advances to Step2 and destroys the turn tutorial.
        Play.Tap(3, 8);
        Assert.NotNull(GameObject.Find("Step2"));
        Assert.Null(GameObject.Find("TurnTutorial"));
    }

    [Fact]
    public void SoundsPlayAtTheGameVolumeForTheirLengthAndOneOffsAtAPoint()
    {
        Play.Game(1);
        Audio_Manager audio = Audio_Manager.Instance;
        AudioSource source = audio.GetComponent<AudioSource>();
        // The game volume of 0.5 applies to the next clip, and the Click clip must have stopped
        // within 0.2 s.
        audio.SetGameVolume(.5f);
        audio.PlaySoundByIndex(0);
        Assert.Equal("Click", source.clip.name);
        Assert.Equal(.5f, source.volume);
        Assert.True(source.isPlaying);
        Play.Wait(.2);
        Assert.False(source.isPlaying);

        audio.PlaySoundByIndex(1);
        Assert.False(source.isPlaying);
        audio.MuteSource();
        Assert.Equal(0f, source.volume);

        // The one-off gets a temporary object at (2, 3) that must be gone once the 0.5 given to
        // Scenes.Clip has passed.
        AudioUtil.PlayOneOffAt(new Vector3(2, 3, 0), Scenes.Clip("Boom", .5f));
        AudioSource oneOff = Play.Find<AudioSource>("OneOffAudio");
        Assert.Equal(new Vector2(2, 3), (Vector2)oneOff.transform.position);
        Assert.True(oneOff.isPlaying);
        Play.Wait(.5);
        Assert.Null(GameObject.Find("OneOffAudio"));
    }

    [Fact]
    public void BoardFeedbackShowsExclamationsFlashesMarksTakenCellsAndRemovesTappedObjects()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Piece("Tappable", 2, 2, "Default").AddComponent<Destroy>();
            Scenes.Slider<Exclaim_Anim>("Exclaimer", 5, 5);
            Flashing flashing = Scenes.Piece("Flasher", 8, 8, "Default").AddComponent<Flashing>();
            flashing.mySpriteRenderer = flashing.GetComponent<SpriteRenderer>();
            flashing.delay = 3;
            // Placing the indicator at (8.5, 8.5) puts it over the Flasher at cell (8, 8). It
            // should then refuse placement, show badSprite and use a green channel of 83/255.
            GameObject.Find("TileIndicator").transform.position = new Vector3(8.5f, 8.5f, 0);
        });
        Tile_Indicator indicator = Play.Find<Tile_Indicator>("TileIndicator");
        Assert.True(indicator.dontPlace);
        Assert.Same(indicator.badSprite, Play.Find<SpriteRenderer>("TileIndicator").sprite);
        Assert.Equal(83 / 255f, Play.Find<SpriteRenderer>("TileIndicator").color.g);

        SpriteRenderer flasher = Play.Find<SpriteRenderer>("Flasher");
        // Sampled once per frame for twelve frames: visible for six, hidden for four, then visible
        // again.
        bool[] shown = new bool[12];
        for (int i = 0; i < shown.Length; i++)
        {
            Program.Frames(1);
            shown[i] = flasher.enabled;
        }
        Assert.Equal(new[] { true, true, true, true, true, true, false, false, false, false, true, true }, shown);

        Play.Find<Exclaim_Anim>("Exclaimer").exclaim = true;
        Program.Frames(1);
        // The exclamation appears at (5.75, 5.75), a quarter cell up and right of the slider's
        // centre (5.5, 5.5), and is gone after 0.5 s.
        Assert.Equal(new Vector2(5.75f, 5.75f), (Vector2)GameObject.Find("Exclaim(Clone)").transform.position);
        Play.Wait(.5);
        Assert.Null(GameObject.Find("Exclaim(Clone)"));

        Play.Tap(2, 2);
        Assert.Null(GameObject.Find("Tappable"));
    }

    [Fact]
    public void TouchesBecomeTapAndDragStatesWithTheColliderUnderThem()
    {
        Play.Board(() => Scenes.Piece("Stone", 5, 5, "Blockers"));
        SexyTouch_Behavior touch = SexyTouch_Behavior.Instance;

        // Each Play.Touch is one frame. Began over the stone gives TapStart with that collider as
        // the hit.
        Play.Touch(TouchPhase.Began, 5, 5);
        Assert.Equal(SexyTouchState.TapStart, touch.currentTouchState);
        Assert.Equal("Stone", touch.currentHit.name);
        Play.Touch(TouchPhase.Ended, 5, 5);
        Assert.Equal(SexyTouchState.TapEnd, touch.currentTouchState);
        // TapEnd lasts one frame and then falls back to None.
        Program.Frames(1);
        Assert.Equal(SexyTouchState.None, touch.currentTouchState);

        Play.Touch(TouchPhase.Began, 5, 5);
        // A move of one cell (100 px) turns the tap into a drag and clears the hit.
        Play.Touch(TouchPhase.Moved, 6, 5);
        Assert.Equal(SexyTouchState.DragStart, touch.currentTouchState);
        Assert.Null(touch.currentHit);
        Play.Touch(TouchPhase.Ended, 6, 5);
        Assert.Equal(SexyTouchState.DragEnd, touch.currentTouchState);
    }

    [Fact]
    public void TouchesBecomeSwipesWithStartEndDirectionAndPhase()
    {
        Play.Board(() => { });
        System.Collections.Generic.List<SwipeData> swipes = new System.Collections.Generic.List<SwipeData>();
        Action<SwipeData> record = swipes.Add;
        Swipe_Manager.OnSwipe += record;
        try
        {
            // Raw screen coordinates are used. Began yields no swipe, a move of (10, 5) yields
            // direction None, and ending 200 px higher yields Up with the start kept from Began.
            Engine.Step(Program.frameTime, Program.Finger(TouchPhase.Began, new Vector2(100, 100)));
            Engine.Step(Program.frameTime, Program.Finger(TouchPhase.Moved, new Vector2(110, 105)));
            Engine.Step(Program.frameTime, Program.Finger(TouchPhase.Ended, new Vector2(100, 300)));
        }
        finally
        {
            // OnSwipe is static, so the handler is removed in finally to keep it out of later
            // tests.
            Swipe_Manager.OnSwipe -= record;
        }
        Assert.Equal(2, swipes.Count);
        Assert.Equal(SwipeDirection.None, swipes[0].Direction);
        Assert.Equal(TouchPhase.Moved, swipes[0].currentTouchPhase);
        Assert.Equal(SwipeDirection.Up, swipes[1].Direction);
        Assert.Equal(TouchPhase.Ended, swipes[1].currentTouchPhase);
        Assert.Equal(new Vector2(100, 100), swipes[1].StartPosition);
        Assert.Equal(new Vector2(100, 300), swipes[1].EndPosition);
    }

    [Fact]
    public void TouchBehaviourReportsTheColliderUnderATouchFromItsFirstFrame()
    {
        Play.Board(() =>
        {
            new GameObject("Touch").AddComponent<Touch_Behavoir>();
            Scenes.Piece("Stone", 5, 5, "Blockers");
        });

        Play.Touch(TouchPhase.Began, 5, 5);
        // Cell (5, 5) is sent as screen (550, 550) and must map to world (5.5, 5.5, 0), with the
        // hit reported on the first frame.
        Assert.Equal(new Vector3(5.5f, 5.5f, 0), Touch_Behavoir.Instance.currentTouchPosition);
        Assert.Equal("Stone", Touch_Behavoir.Instance.currentHit.name);
    }
}
