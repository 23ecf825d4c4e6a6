/*
 * Builds every scene in code. Register hands the engine one build action per scene and wraps each
 * so that it first clears the shown list the host prints from. Small helpers create clips,
 * sprites, buttons and messages. Piece and its wrappers place objects on board cells with a layer
 * and a collider. Board sets up the laser, the level controller with its grid and tile indicator,
 * and the Exclaim prefab that Slider looks up by name, so Board must run before any Slider.
 * Persistent runs only from Splash, the first scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code from the real scripts, with blank sprites and silent clips, and
/// sets their fields as the scenes would. Cell (x, y) of the 16x10 board has its centre at
/// (x + 0.5, y + 0.5).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What the host prints: the pieces, buttons, messages and images of the current scene.
    /// </summary>
    public static List<GameObject> shown = new List<GameObject>();

    public static void Register()
    {
        // The array order fixes the build indices used below: Splash 0, Title 1, LevelSelect 2,
        // Intro 3, Level1 4. NextSceneIndex 1, OnClickLoadLevel(3) and the Menu_Controller indices
        // all depend on this order. The scene name printed by the host is the method name.
        foreach (System.Action build in new System.Action[] { Splash, Title, LevelSelect, Intro, Level1 })
            Engine.AddScene(build.Method.Name, () => { shown.Clear(); build(); });
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // Clips are mono at 44100 Hz; 0.2 s gives 8820 samples, and the stub reads the length back
        // as 8820 / 44100 = 0.2 s.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    public static GameObject Shown(string name)
    {
        // Objects made through here are the only ones the host prints; those made with a plain new
        // GameObject, such as the camera, laser, controller and prefab, stay out of the listing.
        GameObject go = new GameObject(name);
        shown.Add(go);
        return go;
    }

    public static Button Button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        Button button = go.AddComponent<Button>();
        // A null onClick makes a button with no listener; the Yes and No buttons of the confirm
        // panel are made this way.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    public static GameObject Message(string name, string text, bool active)
    {
        GameObject go = Shown(name);
        go.AddComponent<Text>().text = text;
        // The active state is set after creation, and the host skips inactive messages, so
        // LockedMessage stays unlisted until something activates it.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The camera and the objects that live across scenes.
    /// </summary>
    public static void Persistent()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        // With the stub camera's orthographic size of 5 and its 1600x1000 pixel screen, one pixel
        // is 0.01 units. Centring at (8, 5) maps screen (0, 0) to world (0, 0) and (1600, 1000) to
        // (16, 10), which gives the 100 pixels per cell in the usage text. For example, tap 350
        // 250 hits world (3.5, 2.5), the centre of cell (3, 2).
        cam.transform.position = new Vector3(8, 5, -10);
        cam.AddComponent<Camera>();
        // The camera is marked to outlive scene loads here. Swipe_Manager marks itself in its own
        // Start. Since Persistent runs only in Splash, none of these objects is built again later.
        Object.DontDestroyOnLoad(cam);

        Scene_Manager sceneManager = new GameObject("Scene_Manager").AddComponent<Scene_Manager>();
        sceneManager.lumenMainClip = Clip("MainTheme", 60);
        sceneManager.creditsClip = Clip("Credits", 60);

        GameObject fader = new GameObject("Scene_Fader");
        // The fader is given the Image on its own object.
        fader.AddComponent<Scene_Fader>().img = fader.AddComponent<Image>();

        GameObject music = new GameObject("BackgroundMusic");
        // Background music starts with the main theme clip that was also handed to the scene
        // manager.
        music.AddComponent<AudioSource>().clip = sceneManager.lumenMainClip;
        music.AddComponent<Constant_Music>();

        new GameObject("Audio_Manager").AddComponent<Audio_Manager>().Sounds = new[] { Clip("Click", 0.2f) };
        new GameObject("SexyTouch").AddComponent<SexyTouch_Behavior>();
        new GameObject("Swipe_Manager").AddComponent<Swipe_Manager>();
    }

    static void Splash()
    {
        Persistent();
        // Splash is told to move on to index 1, the Title scene.
        new GameObject("Splash").AddComponent<SplashAnim_Component>().NextSceneIndex = 1;
    }

    static void Title()
    {
        GameObject play = Shown("Play");
        // The Play button's only listener is SceneChange of the Load_Lvl1 on the same object.
        Button(play, play.AddComponent<Load_Lvl1>().SceneChange);
    }

    static void LevelSelect()
    {
        LevelSelect_Controller controller = new GameObject("LevelSelect").AddComponent<LevelSelect_Controller>();
        controller.messageText = Message("LockedMessage", "Finish the levels before this one to unlock it", false);
        // The Level1 button asks for index 3, which is the Intro scene, not Level1 at index 4.
        Button(Shown("Level1"), () => controller.OnClickLoadLevel(3));
        GameObject lockedButton = Shown("Locked");
        LockedSound locked = lockedButton.AddComponent<LockedSound>();
        locked.audioSource = lockedButton.AddComponent<AudioSource>();
        locked.audioClip = Clip("Locked", 0.5f);
        // The Locked button has two listeners that run in order: the controller with -1 first,
        // then the locked sound. Button returns the Button, so the second AddListener chains onto
        // it.
        Button(lockedButton, () => controller.OnClickLoadLevel(-1)).onClick.AddListener(locked.playClip);
    }

    static void Intro()
    {
        GameObject slide = Shown("Slide");
        IntroScene intro = slide.AddComponent<IntroScene>();
        intro.animSprites = new[] { Blank("slide0"), Blank("slide1"), Blank("slide2") };
        intro.introSceneButton = slide.AddComponent<Image>();
        // The slide shows the first of its three sprites until clicks reach OnAnimButtonClick.
        intro.introSceneButton.sprite = intro.animSprites[0];
        Button(slide, intro.OnAnimButtonClick);
    }

    public static GameObject Piece(string name, int x, int y, string layer)
    {
        GameObject piece = Shown(name);
        // Cell (x, y) is placed at its centre; for example, (3, 8) becomes (3.5, 8.5). The
        // BoxCollider2D added below is what lets an overlap test at that point find the piece.
        piece.transform.position = new Vector3(x + .5f, y + .5f, 0);
        piece.layer = LayerMask.NameToLayer(layer);
        piece.AddComponent<SpriteRenderer>().sprite = Blank(name);
        piece.AddComponent<BoxCollider2D>();
        return piece;
    }

    public static Reflective_Object Mirror(string name, int x, int y, int orientation, bool fixedMirror)
    {
        Reflective_Object mirror = Piece(name, x, y, "Reflectors").AddComponent<Reflective_Object>();
        mirror.orientation = orientation;
        mirror.fixedMirror = fixedMirror;
        // Each mirror gets its own clip object.
        mirror.mirrorClip = Clip("Mirror", 0.3f);
        return mirror;
    }

    public static Bomb_Behavior Bomb(string name, int x, int y, string layer, Level_Controller levelController)
    {
        GameObject piece = Piece(name, x, y, layer);
        piece.AddComponent<Animator>();
        Bomb_Behavior bomb = piece.AddComponent<Bomb_Behavior>();
        // The blinker is a child at the bomb's position, so it moves and is destroyed with the
        // bomb.
        bomb.blinker = new GameObject("Blinker");
        bomb.blinker.transform.SetParent(piece.transform);
        bomb.blinker.transform.position = piece.transform.position;
        bomb.explodeClip = Clip("Explode", 1);
        bomb.deactivateClip = Clip("Deactivate", 1);
        bomb.levelController = levelController;
        // Only bombs on the BombsMovable layer are flagged movable; in Level1 that is MovableBomb
        // alone.
        bomb.movableBomb = layer == "BombsMovable";
        return bomb;
    }

    public static Bomb_Behavior Core(string name, int x, int y, Level_Controller levelController)
    {
        Bomb_Behavior core = Bomb(name, x, y, "Bombs", levelController);
        // finalBomb makes the host print this as "core". The CoreSprite and Glow children are
        // added after the regular bomb setup.
        core.finalBomb = true;
        foreach (string child in new[] { "CoreSprite", "Glow" })
        {
            GameObject part = new GameObject(child);
            part.AddComponent<SpriteRenderer>();
            part.transform.SetParent(core.transform);
            part.transform.position = core.transform.position;
        }
        return core;
    }

    public static Destructable_Behavior Wall(string name, int x, int y)
    {
        return Piece(name, x, y, "Destructable").AddComponent<Destructable_Behavior>();
    }

    public static T Slider<T>(string name, int x, int y) where T : MonoBehaviour
    {
        GameObject piece = Piece(name, x, y, "Blockers");
        // The prefab is found by name, so Board must already have created the Exclaim object;
        // Level1 calls Board first.
        piece.AddComponent<Exclaim_Anim>().exclaimPrefab = GameObject.Find("Exclaim");
        return piece.AddComponent<T>();
    }

    /// <summary>
    /// The laser, the LevelController object with its grid and tile indicator, and the prefab of
    /// the exclamation.
    /// </summary>
    public static Level_Controller Board(int laserX, int laserY, Vector3 laserDirection)
    {
        GameObject laser = new GameObject("Laser");
        laser.tag = "Laser";
        laser.transform.position = new Vector3(laserX + .5f, laserY + .5f, 0);
        Light_Controller light = laser.AddComponent<Light_Controller>();
        light.laser_path = laser.AddComponent<LineRenderer>();
        light.initialDirection = laserDirection;

        GameObject exclaimPrefab = new GameObject("Exclaim");
        // The prefab and the tile indicator start at (-5, -5), off the 16x10 board and so outside
        // the area the camera maps to the screen.
        exclaimPrefab.transform.position = new Vector3(-5, -5, 0);
        exclaimPrefab.AddComponent<SpriteRenderer>();

        GameObject indicator = new GameObject("TileIndicator");
        indicator.transform.position = new Vector3(-5, -5, 0);
        // The indicator's sprite starts hidden.
        indicator.AddComponent<SpriteRenderer>().enabled = false;
        Tile_Indicator tileIndicator = indicator.AddComponent<Tile_Indicator>();
        tileIndicator.safeSprite = Blank("safe");
        tileIndicator.badSprite = Blank("bad");

        GameObject controller = new GameObject("LevelController");
        controller.tag = "LevelController";
        Level_Controller levelController = controller.AddComponent<Level_Controller>();
        levelController.endLevelClip = Clip("LevelEnd", 1);
        // The Menu object is created here only to hold the Animator; Menu later adds
        // Menu_Controller to it, and the host reads EndAnim from it.
        levelController.menuAnimator = new GameObject("Menu").AddComponent<Animator>();
        Interaction_Controller interaction = controller.AddComponent<Interaction_Controller>();
        // The grid sits at the origin, so the stub's WorldToCell floors world coordinates straight
        // to cells: (3.5, 8.5) becomes cell (3, 8).
        interaction.gridLayout = new GameObject("Grid").AddComponent<Tilemap>();
        interaction.tileIndicatorSprite = indicator;
        interaction.placedClip = Clip("Placed", 0.2f);
        return levelController;
    }

    static void Level1()
    {
        // The laser starts in cell (15, 8) heading left; the slider in cell (12, 8) and the fixed
        // mirror in cell (3, 8) share its row.
        Level_Controller levelController = Board(15, 8, Vector3.left);
        Light_Blocker slider = Slider<Light_Blocker>("Slider", 12, 8);
        slider.topDown = true;
        slider.stepValue = 1;
        slider.scrapeClip = Clip("Scrape", 0.3f);
        Mirror("Fixed", 3, 8, 2, true);
        Bomb("Bomb", 3, 6, "Bombs", levelController);
        Wall("Wall", 3, 5);
        Mirror("M1", 3, 2, 4, false);
        Movable_Object cart = Slider<Movable_Object>("Cart", 6, 2);
        cart.topDown = true;
        cart.stepValue = 1;
        cart.scrapeClip = Clip("Scrape", 0.3f);
        Wall("Wall2", 12, 2);
        Bomb("MovableBomb", 9, 0, "BombsMovable", levelController);
        Mirror("M2", 13, 0, 4, false);
        Core("Core", 14, 5, levelController);
        // The menu is built on the Menu object that Board created.
        Menu(levelController.menuAnimator.gameObject);
    }

    /// <summary>
    /// The level's menu: Restart and MainMenu ask first in the confirm panel.
    /// </summary>
    static void Menu(GameObject menuObject)
    {
        Menu_Controller menu = menuObject.AddComponent<Menu_Controller>();
        // Index 4 is Level1 itself and index 2 is LevelSelect, by the order set in Register.
        menu.currSceneIndex = 4;
        menu.levelSelectSceneIndex = 2;
        menu.lastSceneIndex = 2;
        menu.nextLevelIndex = -1;
        menu.feedbackURL = "https://example.com/feedback";
        menu.confirmPanel = new GameObject("ConfirmPanel");
        menu.confirmMessage = Message("ConfirmMessage", "", true).GetComponent<Text>();
        menu.buttonConfirm = Button(Shown("Yes"), null);
        menu.buttonDecline = Button(Shown("No"), null);
        // The message and both buttons become children of the panel, so deactivating the panel
        // just below makes them inactive in the hierarchy, and the host skips them until the panel
        // is opened.
        foreach (Component part in new Component[] { menu.confirmMessage, menu.buttonConfirm, menu.buttonDecline })
            part.transform.SetParent(menu.confirmPanel.transform);
        menu.confirmPanel.SetActive(false);
        // Restart passes 0 and MainMenu passes 1 to OpenConfirmPanel.
        Button(Shown("Restart"), () => menu.OpenConfirmPanel(0));
        Button(Shown("MainMenu"), () => menu.OpenConfirmPanel(1));
        Button(Shown("Next"), menu.LoadNextLevel);
        Button(Shown("Previous"), menu.LoadPreviousLevel);
        Button(Shown("Feedback"), menu.OpenFeedbackURL);
    }
}
