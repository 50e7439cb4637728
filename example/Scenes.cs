/*
 * Registers a builder for each scene name with the engine, and when a scene opens its builder
 * creates the named objects, adds the components the scripts use, and fills their fields and click
 * or value listeners as a scene file would. Register must run before the first scene opens; the
 * Lobby builder keeps the server host and port from it. The builders share a few helpers: Child
 * makes a named object under an optional parent, Add puts one component on it, and Label, Press,
 * Sound and Sprite build texts, buttons, sounds and sprites on top of Add. Piece builds a whole
 * animated piece for the board.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scenes that the scripts load by name, each built from the objects and components
/// that the scripts look up, wire or show, with the inspector values and wiring that a scene would set.
/// Art is a blank sprite whose name's first letter stands for it on the text screen.
/// </summary>
public static class Scenes
{
    public static void Register(string host, int port)
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Dummy", Dummy);
        Engine.RegisterScene("Game", Game);
        Engine.RegisterScene("Difficulty", Difficulty);
        Engine.RegisterScene("LevelsGrid", LevelsGrid);
        // The lambda captures host and port, so every time the Lobby opens it gets the server
        // given on the command line.
        Engine.RegisterScene("Lobby", () => Lobby(host, port));
    }

    static void Menu()
    {
        Menu menu = Add<Menu>("MenuController");
        first_script first = menu.gameObject.AddComponent<first_script>();
        menu.NameField = Add<InputField>("NameField");
        // The chained assignment makes one Text both the field's text component and Menu.NameText,
        // so typed text shows in the label that Menu reads.
        menu.NameText = menu.NameField.textComponent = Label("Name", "", menu.NameField.gameObject);
        menu.NameField.onValueChanged.AddPersistentListener(menu.OnChanging);
        menu.LblNameSettings = Label("NameLabel");
        first.play = (menu.playButton = Press("Play")).gameObject;
        first.single = (menu.Single = Press("Single")).gameObject;
        first.multi = (menu.Multi = Press("Multi")).gameObject;
        menu.settingsButton = Press("Settings");

        // The panel object carries both PopupPanel and SoundPanel, and the controls are its
        // children, so PopupPanel hiding its own object hides them all.
        PopupPanel panel = menu.soundPanel = Add<PopupPanel>("SoundPanel");
        SoundPanel sound = panel.gameObject.AddComponent<SoundPanel>();
        sound.soundToggle = Add<Toggle>("SoundToggle", panel.gameObject);
        sound.soundToggle.gameObject.AddComponent<Image>();
        sound.soundSlider = Add<Slider>("SoundVolume", panel.gameObject);
        sound.musicToggle = Add<Toggle>("MusicToggle", panel.gameObject);
        sound.musicToggle.gameObject.AddComponent<Image>();
        sound.musicSlider = Add<Slider>("MusicVolume", panel.gameObject);
        // Both toggles start on and both sliders at 1, the same as the starting values of
        // NTSound.volume and NTMusic.volume.
        sound.soundToggle.isOn = sound.musicToggle.isOn = true;
        sound.soundSlider.value = sound.musicSlider.value = 1f;
        Press("Close", panel.ClosePanel, panel.gameObject);

        GameObject canvas = Add<Undestroyable>("CanvasSliders").gameObject;
        MuteButton("SoundOnOff", "SoundLevel", 0, canvas);
        MuteButton("MusicOnOff", "MusicLevel", 1, canvas);
        AudioSource music = Add<AudioSource>("Music", canvas);
        music.clip = new AudioClip("theme");
        // NTMusic plays only if no earlier NTMusic still exists, so when Menu is built again this
        // second music object stays silent.
        music.gameObject.AddComponent<NTMusic>();
    }

    static void MuteButton(string name, string sliderName, int whatIsIt, GameObject canvas)
    {
        // The button is made with no click action because the SoundMusicButtonMac whose ChangeOn
        // it needs exists only once VolumeButton returns; the listener is added afterwards.
        SoundMusicButtonMac mac = VolumeButton(name, null, whatIsIt, null, canvas);
        mac.SoundSlider = Add<Slider>(sliderName, canvas);
        mac.GetComponent<Button>().onClick.AddPersistentListener(mac.ChangeOn);
        mac.SoundSlider.onValueChanged.AddPersistentListener(mac.ResetTimer);
    }

    /// <summary>A button whose slider sets the sound volume (whatIsIt 0) or the music volume (1).</summary>
    static SoundMusicButtonMac VolumeButton(string name, UnityAction onClick, int whatIsIt, Slider slider, GameObject parent = null)
    {
        Button button = Press(name, onClick, parent);
        button.gameObject.AddComponent<Image>();
        SoundMusicButtonMac mac = button.gameObject.AddComponent<SoundMusicButtonMac>();
        mac.WhatIsIt = whatIsIt;
        mac.SoundSlider = slider;
        return mac;
    }

    static void Dummy()
    {
        Dummy dummy = Add<Dummy>("Loading");
        dummy.progressLabel = Label("ProgressLabel");
        dummy.progressBar = Add<Slider>("ProgressBar");
    }

    static void Game()
    {
        MyGame game = Add<MyGame>("GameController");
        SetBoard board = Add<SetBoard>("Board");
        // The board and its SmartFoxGame point at each other: SmartFoxGame calls back into the
        // board with multiNames and BoardMove.
        board.sf = board.gameObject.AddComponent<SmartFoxGame>();
        board.sf.sb = board;
        board.new_vamp = Sound("NewVampire");
        board.new_wolf = Sound("NewWolf");
        board.take_vamp = Sound("TakeVampire");
        board.take_wolf = Sound("TakeWolf");
        board.vamp_step = Sound("VampireStep");
        board.wolf_step = Sound("WolfStep");
        // Win, Lose and Tie are kept in no field; NTSound registers each in Awake under its object
        // name, so NTSound.GetSound("Win") finds it.
        Sound("Win");
        Sound("Lose");
        Sound("Tie");
        board.WolfName = Label("WolfName");
        // Both sides' points start at "2".
        board.WolfPoints = Label("WolfPoints", "2");
        board.VampireName = Label("VampireName");
        board.VampirePoints = Label("VampirePoints", "2");
        board.movetext_you = Label("YourMove", "Your move").gameObject;
        board.movetext_opp = Label("OpponentMove", "Opponent's move").gameObject;
        // Cell (i, j) lies at row i, column j of the screen.
        board.left_corner = At("LeftCorner", 0, 0);
        board.up_corner = At("UpCorner", 8, 0);
        board.down_corner = At("DownCorner", 0, -8);
        board.right_corner = At("RightCorner", 8, -8);
        board.Cen = new GameObject("Centers");
        board.WerWolf = Piece("Wolf");
        board.Vampire = Piece("Vampire");
        // Hod1 and Hod2 are clear sprites named "1 step" and "2 jump"; only Hod1 gets a hod_click.
        board.Hod1 = Sprite(Engine.Prefab("Step"), "1 step", Color.clear);
        board.Hod1.AddComponent<hod_click>();
        board.Hod2 = Sprite(Engine.Prefab("Jump"), "2 jump", Color.clear);

        // The lambda wraps InvokePause, because a button action takes no argument.
        Button pause = Press("Pause", () => game.InvokePause(0f));
        pause.gameObject.AddComponent<Image>();
        netScript net = Add<netScript>("Net");
        net.PauseButton = pause;
        net.PauseText = Label("PauseText", "", pause.gameObject);
        game.SoundSlider = Add<Slider>("SoundSlider");
        // Both sliders start hidden; the volume buttons below are wired to ShowSlider and
        // ShowSliderMusic.
        game.SoundSlider.gameObject.SetActive(false);
        game.MusicSlider = Add<Slider>("MusicSlider");
        game.MusicSlider.gameObject.SetActive(false);
        game.SoundButton = VolumeButton("SoundButton", game.ShowSlider, 0, game.SoundSlider).gameObject;
        game.MusicButton = VolumeButton("MusicButton", game.ShowSliderMusic, 1, game.MusicSlider).gameObject;

        game.pausePopup = Add<PopupPanel>("PausePopup");
        // The title stays empty until Localize.Start sets it from the key "pause"; a key with no
        // text gives "pause" itself.
        Label("PauseTitle", "", game.pausePopup.gameObject).gameObject.AddComponent<Localize>().key = "pause";
        Press("Resume", game.pausePopup.ClosePanel, game.pausePopup.gameObject);

        game.finishPopup = Add<PopupPanel>("FinishPopup");
        GameObject finish = game.finishPopup.gameObject;
        // FinishPopup requires a PopupPanel, which Add<PopupPanel> put on this object first.
        finish.AddComponent<FinishPopup>().resultLabel = Label("Result", "", finish);
        board.WolfName_end = Label("WolfNameEnd", "", finish);
        board.WolfPoints_end = Label("WolfPointsEnd", "", finish);
        board.VampireName_end = Label("VampireNameEnd", "", finish);
        board.VampirePoints_end = Label("VampirePointsEnd", "", finish);
        // Replay and Menu get no click action here; only the game controller holds them.
        game.ReplayButton = Press("Replay", null, finish);
        game.MenuButton = Press("Menu", null, finish);
        // WNames runs once the finish popup has been open for its openingTime (0.3 s unless
        // changed), or at once when opened with immediate, and not at all if the popup closes
        // before then.
        game.finishPopup.onPanelOpened.AddPersistentListener(board.WNames);
    }

    /// <summary>
    /// A piece: appears in three frames, idles, is selected, casts a shadow, disappears in three frames.
    /// </summary>
    static GameObject Piece(string side)
    {
        // The piece's own sprite, named after its side, is the idle sprite sp1; the selected
        // sprite's name starts with "+", so for "Wolf" it is "+Wolf selected".
        GameObject piece = Sprite(Engine.Prefab(side), side, Color.clear);
        StandOnBoard idle = piece.AddComponent<StandOnBoard>();
        idle.sp1 = piece.GetComponent<SpriteRenderer>().sprite;
        idle.sp2 = new Sprite(side.ToLower() + " blinks");
        idle.sp3 = new Sprite("+" + side + " selected");
        idle.sp4 = new Sprite(side.ToLower() + " moves");
        appear show = piece.AddComponent<appear>();
        disappear hide = piece.AddComponent<disappear>();
        // Frames 0 to 2 are "Appear" children and 3 to 5 "Disappear" children, each white, at z
        // -0.1 under the piece; all start inactive.
        GameObject[] frames = Enumerable.Range(0, 6)
            .Select(i => Sprite(Child(i < 3 ? "Appear" : "Disappear", piece, -0.1f), i < 3 ? "appearing" : "disappearing", Color.white)).ToArray();
        foreach (GameObject frame in frames) frame.SetActive(false);
        show.apear1 = frames[0];
        show.apear2 = frames[1];
        show.apear3 = frames[2];
        hide.apear1 = frames[3];
        hide.apear2 = frames[4];
        hide.apear3 = frames[5];
        // The shadow child sits at z 0.5 under the piece, and its shadow_script gets the piece's
        // renderer.
        show.sh = Sprite(Child("Shadow", piece, 0.5f), "shadow", Color.clear).AddComponent<shadow_script>();
        show.sh.pers = piece.GetComponent<SpriteRenderer>();
        piece.AddComponent<hod_click>();
        return piece;
    }

    static void Difficulty()
    {
        Difficulty difficulty = Add<Difficulty>("DifficultyController");
        // Each button passes its regime to StartGame, which stores it in GlobalV and loads Game
        // through the loading scene.
        Press("Easy", () => difficulty.StartGame("easy"));
        Press("Normal", () => difficulty.StartGame("normal"));
        Press("Hard", () => difficulty.StartGame("hard"));
        SingleMulty navigation = Add<SingleMulty>("Navigation");
        Press("Levels", navigation.SingleStart);
        Press("Online", navigation.MultiStart);
        Press("Back", navigation.Back);
    }

    static void LevelsGrid()
    {
        // Buttons Level0 to Level5 go to LevelsGrid, whose Start enables them by level
        // availability; with a new LevelManager only Level0 is available, and "press" in Program
        // skips a button that cannot be pressed.
        Add<LevelsGrid>("LevelsController").levelButtons = Enumerable.Range(0, 6).Select(i => Press("Level" + i)).ToArray();
        Press("Back", Add<SingleMulty>("Navigation").Back);
    }

    static void Lobby(string host, int port)
    {
        Lobby lobby = Add<Lobby>("LobbyController");
        // These must be set in the builder, since Lobby.Start connects with them.
        lobby.host = host;
        lobby.port = port;
        Label("Title", "Lobby");
        Press("Back", Add<SingleMulty>("Navigation").Back);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Child(name, parent, 0f).AddComponent<T>();
    }

    static GameObject Child(string name, GameObject parent, float z)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the local position, so z is relative to the parent; with no
        // parent it is the world z.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    static GameObject At(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Sprite(GameObject go, string sprite, Color color)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(sprite);
        renderer.color = color;
        return go;
    }

    static Text Label(string name, string text = "", GameObject parent = null)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Press(string name, UnityAction onClick = null, GameObject parent = null)
    {
        Button button = Add<Button>(name, parent);
        // With a null action the button gets no listener, and the caller can add one later, as
        // MuteButton does.
        if (onClick != null) button.onClick.AddPersistentListener(onClick);
        return button;
    }

    static NTSound Sound(string name)
    {
        // The object and its clip both take the sound's name, which is the name NTSound.GetSound
        // looks it up by.
        AudioSource source = Add<AudioSource>(name);
        source.clip = new AudioClip(name);
        return source.gameObject.AddComponent<NTSound>();
    }
}
