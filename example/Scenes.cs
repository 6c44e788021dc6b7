using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using static Anomaly.AnomalyType;
using static Anomaly.RoomName;

/// <summary>
/// The scenes in build order, built in code with their objects, fields and wiring as the Unity
/// scenes would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The array position is the build index. Boot loads entry 0, Intro, and LoadScene(n) builds
    /// entry n at the end of a frame. The last three entries all run Ending, so they build the same
    /// single button and differ only in the scene name.
    /// </summary>
    public static readonly (string name, Action build)[] BuildSettings =
    {
        ("Intro", Intro),
        ("Main Menu", Menu),
        ("Night", Night),
        ("Puzzle Solved", Ending),
        ("Night Over", Ending),
        ("Death", Ending),
    };

    // Layer 8 is the interactable layer.
    const int Interactable = 8;

    static void Intro()
    {
        var intro = Make("Intro");
        intro.AddComponent<VideoPlayer>().length = 3;
        intro.AddComponent<PlayIntro>();
    }

    static void Menu()
    {
        // The button is made a child of the menu object, so hiding or destroying the menu takes
        // the button with it.
        var menu = Make<MainMenu>("Menu");
        Button("Play", menu.PlayGame, menu.gameObject);
    }

    static void Ending()
    {
        var menu = Make<MainMenu>("Menu");
        Button("Main Menu", menu.ReturnMainMenu, menu.gameObject);
    }

    static void Night()
    {
        // This order must match cameraRooms below, index by index. Index 2 is Office Cam, which
        // the lock uses later, and index 4 is Painting Cam, which the painting scripts use.
        var cameras = new[] { "Gallery Cam", "Gallery 2 Cam", "Office Cam", "Loft Cam", "Painting Cam" }
            .Select(name => Make<Camera>(name)).ToArray();
        // The lock's zoomOutPosition of (10, 1, -14) lies 4 units further along -z than this
        // camera position.
        cameras[2].transform.position = new Vector3(10, 1, -10);
        var paintingCamera = cameras[4];
        // (0, 1, -10) equals painting.defaultPosition and swatches.defaultCameraPosition set
        // further down, and zoomedInPosition (0, 1, -3) is 7 units closer along z.
        paintingCamera.transform.position = new Vector3(0, 1, -10);

        // Clock and cameras
        var game = Make<GameManager>("GameManager");
        var anomalies = Make<AnomalyManager>("AnomalyManager");
        game.startTime = 22;
        game.endTime = 6;
        game.timeDisplay = Make<TextMeshProUGUI>("Clock");
        game.cameras = cameras.Select(c => c.gameObject).ToArray();
        game.cameraRooms = new[] { Gallery, Gallery2, Office, Loft, Painting };
        game.anomalyManager = anomalies;
        // With no parent these buttons are root objects, so Load's pass over the roots wakes them
        // once the build ends.
        Button("Next", game.NextCamera);
        Button("Previous", game.PreviousCamera);

        // Anomalies
        anomalies.roomName = Make<TextMeshProUGUI>("Room");
        anomalies.warning = Make("Warning", active: false);
        anomalies.gameManager = game;
        // The Static object gets its Image and ImagePulseEffect at the end of Night. It is kept in
        // a local so that both steps reach the same object.
        var overlay = Make("Static");
        anomalies.deactivateForPainting.Add(overlay);
        anomalies.activateForPainting.Add(Make("Painting Light", active: false));
        AddAnomaly("Statue", Gallery, ObjectMovement);
        AddAnomaly("Vase", Gallery, MissingObject);
        AddAnomaly("Portrait", Gallery, PaintingChange);
        AddAnomaly("Bench", Gallery2, ExtraObject);
        AddAnomaly("Sculpture", Gallery2, DistortedObject);
        AddAnomaly("Lamp", Gallery2, LightAnomaly);
        AddAnomaly("Office Door", Office, DoorOpening);
        AddAnomaly("Chair", Office, ObjectMovement);
        AddAnomaly("Figure", Office, Supernatural);
        AddAnomaly("Crate", Loft, MissingObject);
        AddAnomaly("Loft Door", Loft, DoorOpening);
        AddAnomaly("Loft Light", Loft, LightAnomaly);
        // AddAnomaly returns the Anomaly, so the two notes are built like the others, with isNote
        // true, and are also listed in noteAnomalies.
        anomalies.noteAnomalies.Add(AddAnomaly("Office Note", Office, ExtraObject, true));
        anomalies.noteAnomalies.Add(AddAnomaly("Loft Note", Loft, Supernatural, true));

        // Reporting and notes
        var report = Make<AnomalyReportingSystem>("Reporting System");
        var rooms = Make<ToggleGroup>("Rooms");
        report.roomToggleGroup = rooms;
        // The toggle names use spaces, as in "Gallery 2", where the RoomName values have none, as
        // in Gallery2. Only Gallery starts on, so the group begins with exactly one selection.
        foreach (var room in new[] { "Gallery", "Gallery 2", "Office", "Loft" })
        {
            var toggle = Make<Toggle>(room, rooms.gameObject);
            toggle.group = rooms;
            toggle.isOn = room == "Gallery";
        }
        var panel = Make("Report Panel", active: false);
        // No listener is passed here because the lambdas capture open. They are added once the
        // variable holds the button; a click then shows the panel and hides this button.
        var open = Button("Open Report", null);
        open.onClick.AddListener(() => panel.SetActive(true));
        open.onClick.AddListener(() => open.gameObject.SetActive(false));
        report.openPanel = open.gameObject;
        report.reportingPanel = panel;
        report.anomalyTypeDropdown = Make<TMP_Dropdown>("Anomaly Type", panel);
        report.reportButton = Button("Report", null, panel);
        report.reportingText = Make<TextMeshProUGUI>("Reporting");
        report.reportResultText = Make<TextMeshProUGUI>("Result");
        report.glitchEffect = Make("Glitch", active: false);
        report.viewNotesButton = Button("View Notes", null);
        var notes = Make<NotesDisplay>("Notes", active: false);
        report.notesPanel = notes.gameObject;
        report.notesDisplay = notes;
        notes.allNotes.AddRange(new[] { "Note 1", "Note 2" });
        notes.notesText = Make<TextMeshProUGUI>("Note Text", notes.gameObject);
        notes.nextButton = Button("Next Note", null, notes.gameObject);
        notes.previousButton = Button("Previous Note", null, notes.gameObject);
        Button("Close Notes", notes.CloseNotesPanel, notes.gameObject);

        // Painting puzzle
        var painting = Make<InteractiveHighlight>("Painting");
        MakeInteractable(painting.gameObject);
        painting.gameObject.AddComponent<Outline>();
        painting.useOutline = true;
        painting.zoomedInPosition = new Vector3(0, 1, -3);
        painting.defaultPosition = new Vector3(0, 1, -10);
        painting.paintingCamera = paintingCamera;
        painting.backButton = Button("Back", null).gameObject;
        painting.palette = Make("Palette");
        painting.gameObject.AddComponent<PaintingHoverTarget>().objectToActivate = Make("Painting Hint", active: false);
        var colors = new[] { "Red", "Yellow", "Blue", "Green" };
        var swatches = Make<SwatchManager>("Swatch Manager");
        swatches.paintSwirls = colors.Select(color => MakeInteractable(Make(color, painting.palette))).ToArray();
        // Makes three stacks, Swatch 1 to Swatch 3, each parented to the palette. The loop below
        // gives each stack an inactive child per color, so 3 × 4 = 12 swatch objects.
        swatches.swatchStacks = Enumerable.Range(1, 3).Select(i => Make("Swatch " + i, painting.palette)).ToArray();
        foreach (var stack in swatches.swatchStacks)
        {
            foreach (var color in colors)
            {
                Make(color, stack, false);
            }
        }
        swatches.mixButton = Button("Mix", swatches.MixColors, painting.palette).gameObject;
        swatches.redoButton = Button("Redo", swatches.ResetSwatches, painting.palette).gameObject;
        // Three entries, one for each swatch stack.
        swatches.correctColors = new[] { "Red", "Yellow", "Blue" };
        swatches.symbolToActivate = Make("Symbol", active: false);
        swatches.interactableScript = painting;
        swatches.palette = painting.palette;
        swatches.paintingCamera = paintingCamera;
        swatches.defaultCameraPosition = new Vector3(0, 1, -10);
        swatches.defaultCameraRotation = Quaternion.identity;
        swatches.interactableLayer = 1 << Interactable;
        var hover = Make<PaintingInteractables>("Painting Interactables");
        hover.anomalyManager = anomalies;
        hover.paintingCamera = paintingCamera;
        hover.interactableLayer = 1 << Interactable;

        // Combination lock
        var combo = Make<ComboLock>("Lock");
        // Three digits, matching the three dials created below with dialIndex 0 to 2.
        combo.correctCode = new[] { 3, 1, 2 };
        combo.lockCamera = cameras[2];
        combo.zoomOutPosition = new Vector3(10, 1, -14);
        combo.lockObject = combo.gameObject;
        combo.objectToReveal = Make("Key", active: false);
        combo.gameManager = game;
        // ToArray forces the lazy Select, so each dial is created once, here, as a child of the
        // lock. The dials are named Dial 1 to Dial 3, while their dialIndex runs 0 to 2.
        combo.dials = Enumerable.Range(0, 3).Select(i =>
        {
            var dial = Make<DialClick>("Dial " + (i + 1), combo.gameObject);
            dial.dialIndex = i;
            dial.comboLock = combo;
            dial.gameObject.AddComponent<Collider>();
            dial.gameObject.AddComponent<Outline>();
            dial.gameObject.AddComponent<ObjectHighlight>();
            dial.gameObject.AddComponent<HighlightonMouse>();
            return dial.transform;
        }).ToArray();

        // Overlay and sound
        var rec = Make<BlinkScript>("Rec");
        rec.targetObject = Make("Rec Dot", rec.gameObject);
        overlay.AddComponent<Image>();
        overlay.AddComponent<ImagePulseEffect>();
        var sound = Make<SoundManager>("SoundManager");
        sound.musicSource = Make<AudioSource>("Music", sound.gameObject);
        sound.effectsSource = Make<AudioSource>("Effects", sound.gameObject);
    }

    /// <summary>
    /// Each anomaly gets two children: the normal version, active, and the distorted version,
    /// inactive. The scene therefore starts with every anomaly object in its normal form.
    /// </summary>
    static Anomaly AddAnomaly(string name, Anomaly.RoomName room, Anomaly.AnomalyType type, bool isNote = false)
    {
        var anomaly = Make<Anomaly>(name);
        anomaly.roomName = room;
        anomaly.anomalyType = type;
        anomaly.isNote = isNote;
        anomaly.normalVersion = Make(name + " (normal)", anomaly.gameObject);
        anomaly.distortedVersion = Make(name + " (distorted)", anomaly.gameObject, false);
        return anomaly;
    }

    /// <summary>
    /// Returns the same object so the call can be used inside the Select that builds the paint
    /// swirls.
    /// </summary>
    static GameObject MakeInteractable(GameObject gameObject)
    {
        gameObject.layer = Interactable;
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    /// <summary>
    /// A null onClick attaches nothing, so the button gets no listener from here.
    /// </summary>
    static Button Button(string name, UnityAction onClick, GameObject parent = null)
    {
        var button = Make<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// Creates the GameObject first, then adds T. It returns the component, whose gameObject
    /// property gives the object.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The parent is set before SetActive so that activeInHierarchy already counts the parent.
    /// During a scene build the engine's Activated returns at once, so no Awake runs here. After
    /// the build, Load wakes the active objects under each root; objects made inactive wake only
    /// when they are later set active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        gameObject.SetActive(active);
        return gameObject;
    }
}
