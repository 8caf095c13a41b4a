using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scenes, built from code with the objects, names, tags and wiring that the scripts look up.
/// Screen points are pixels of an 800 x 600 screen; world units are metres on the x/z floor.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The joystick the levels place: fixed, floating or dynamic.
    /// </summary>
    public static string joystick = "fixed";

    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("SelectedLevelMenu", SelectedLevelMenu);
        Engine.AddPrefab("Prefabs/UI/Panel_level", PanelLevel);
        LevelInfo info = JsonUtility.FromJson<LevelInfo>(Resources.Load<TextAsset>("StreamingAssets/lvlList/lvlInfo").text);
        for (int i = 1; i <= info.nbLevel; i++)
        {
            Engine.AddScene(JsonUtility.FromJson<Level>(Resources.Load<TextAsset>("StreamingAssets/lvlList/lvl" + i).text).scene, Level);
        }
    }

    static void MainMenu()
    {
        GameObject canvas = Ui("Canvas", null, 400, 300);
        GameObject main = Ui("main_menu", canvas);
        GameObject quit = Ui("quit_menu", canvas);
        GameObject options = Ui("options_menu", canvas);
        optionSettings settings = options.AddComponent<optionSettings>();
        main.AddComponent<mainMenuSettings>();
        MainMenuScript menu = canvas.AddComponent<MainMenuScript>();
        Btn("Play", main, menu.LOAD_SELECT_LEVEL_MENU, 0, 100);
        Btn("Options", main, menu.OPTIONS_MENU, 0, 0);
        Btn("Quit", main, menu.ASK_QUIT_GAME, 0, -100);
        Label("question", quit, "?", 0, 100);
        Btn("Yes", quit, menu.QUIT_GAME, -100, 0);
        Btn("No", quit, menu.QUIT_GAME_NO, 100, 0);
        OptionsPanel(options, settings, menu.BACK_OPTIONS_TO_MAIN_MENU);
    }

    static void OptionsPanel(GameObject menu, optionSettings settings, UnityAction back)
    {
        Label("Title", menu, "", 0, 250);
        GameObject box = Ui("intensity_languageBox", menu, -200, 100);
        Label("intensityTitle", box, "", 0, 50);
        GameObject layout = Ui("intensityLayout", box);
        for (int level = 5; level >= 1; level--)
        {
            Btn(level.ToString(), layout, null, 180 - level * 60, 0, level.ToString());
        }
        Btn("Language", box, settings.changeLanguage, 0, -60, "");
        GameObject keys = Ui("inputParams", menu, 200, 100);
        Label("keysTitle", keys, "Touches", 0, 50);
        Ui("InputForward", keys, 0, 0).AddComponent<InputField>();
        Label("keysHint", keys, "Une lettre par direction", 0, -30);
        Ui("InputBackward", keys, 0, -60).AddComponent<InputField>();
        Ui("InputLeft", keys, -60, -30).AddComponent<InputField>();
        Ui("InputRight", keys, 60, -30).AddComponent<InputField>();
        Btn("joyButton", menu, settings.changeJoyPosition, -200, -150, "");
        Btn("Controller", menu, settings.changeInterface, 200, -150, "");
        Btn("Back", menu, back, 0, -250);
    }

    static void SelectedLevelMenu()
    {
        GameObject canvas = Ui("Canvas", null, 400, 300);
        Ui("content", canvas).tag = "contentSelectLevel";
        selectLevel select = canvas.AddComponent<selectLevel>();
        Btn("Back", canvas, select.RETURN_MAIN_MENU, 0, -250);
    }

    static GameObject PanelLevel()
    {
        GameObject panel = Btn("Panel_level", null, null);
        Ui("picture", panel).AddComponent<Image>();
        Label("name", panel, "");
        Label("difficulty", panel, "");
        Label("state", panel, "");
        return panel;
    }

    /// <summary>
    /// Walking on from the start (0, 0): the key pass at z 8, the door at z 20, the exit at z 34. A
    /// guard patrols z 16 from x 12 to x 30 and back; the camera watches the left side of the first room;
    /// a wall along the first room's south side hides a player behind it from every room.
    /// </summary>
    static void Level()
    {
        GameObject player = World("Player", 0, 1, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Animation>();
        PlayerMotor motor = player.AddComponent<PlayerMotor>();
        motor.runSpeed = 8;
        motor.turnStart = 1;
        World("Camera", 0, 27, 10).AddComponent<Camera>();
        World("Ambient light", 0, 10, 0, "ambientLight").AddComponent<Light>();
        World("Lamp 1", 0, 4, 5, "Light").AddComponent<Light>();
        World("Lamp 2", 0, 4, 33, "Light").AddComponent<Light>();

        GameObject rooms = World("Rooms", 0, 0, 0, "Rooms");
        GameObject wayRooms = World("WayRooms", 0, 0, 0, "listRoom");
        Room(rooms, wayRooms, "room1", 0, 5, 12, 14);
        Room(rooms, wayRooms, "room2", 0, 19, 12, 14);
        Room(rooms, wayRooms, "room3", 0, 33, 12, 14);
        Room(rooms, wayRooms, "room4", 21, 17, 18, 14);
        World("Wall", 0, 1, -3).AddComponent<BoxCollider>().size = new Vector3(80, 4, 1);

        GameObject guards = World("Ennemys", 0, 0, 0, "Ennemys");
        Guard(guards, "Guard 1", 90, new Vector3(12, 1, 16), new Vector3(30, 1, 16));
        Guard(guards, "Guard 2", 180, new Vector3(-30, 1, 40), new Vector3(-30, 1, 20));

        GameObject securityCamera = World("Security camera", -3.75f, 1, 5);
        Trigger(securityCamera, 4.5f, 4, 14);
        World("lens", -6, 3, 12, parent: securityCamera).transform.rotation = Quaternion.Euler(0, 180, 0);
        securityCamera.AddComponent<cameraSettings>();

        GameObject pass = World("Key pass", 0, 1, 8);
        Trigger(pass, 1, 2, 1);
        pass.AddComponent<keyPassSettings>();
        GameObject doorSwitch = World("Door switch", 0, 1, 20, "door");
        doorSwitch.AddComponent<Light>();
        doorSwitch.AddComponent<Renderer>();
        doorSwitch.AddComponent<interrupteurSettings>();
        GameObject door = World("Door", 0, 1, 20, parent: doorSwitch);
        Trigger(door, 8, 3, 4);
        swipeDoorSettings slide = door.AddComponent<swipeDoorSettings>();
        slide.orientation = 1;
        slide.indDecalage = 3;
        slide.vitDecalage = 4;
        GameObject exit = World("Exit", 0, 1, 34);
        Trigger(exit, 4, 2, 2);
        exit.AddComponent<Exit>();

        GameObject ui = Ui("UI", null);
        optionSettings settings = ui.AddComponent<optionSettings>();
        UIsettings menus = ui.AddComponent<UIsettings>();
        EndLevelMenu end = ui.AddComponent<EndLevelMenu>();
        Btn("Pause", ui, menus.PAUSE, 750, 550);
        GameObject pause = Ui("pause_menu", ui, 400, 300);
        Btn("Resume", pause, menus.STOP_PAUSE, 0, 100);
        Btn("Options", pause, menus.OPTIONS_MENU, 0, 0);
        Btn("Main menu", pause, menus.RETURN_MAIN_MENU, 0, -100);
        OptionsPanel(Ui("options_menu", ui, 400, 300), settings, menus.BACK_OPTIONS_TO_PAUSE_MENU);
        EndScreen(ui, "defeat_menu", ("Levels", end.LOAD_SELECT_MENU), ("Restart", end.RESTART_LEVEL), ("Menu", end.LOAD_MAIN_MENU));
        EndScreen(ui, "victory_menu", ("Next level", end.NEXT_LEVEL), ("Levels", end.LOAD_SELECT_MENU), ("Menu", end.LOAD_MAIN_MENU));

        GameObject phone = Ui("SmartphoneUI", ui, 400, 300);
        bttPhone flags = phone.AddComponent<bttPhone>();
        GameObject joyBox = Ui("JoyBox", phone, -250, -150);
        joyBox.AddComponent<joystickListener>();
        GameObject area = Ui("Joystick", joyBox);
        GameObject stick = joystick == "fixed" ? area : Ui("background", area);
        Joystick joy = joystick == "floating" ? area.AddComponent<FloatingJoystick>()
            : joystick == "dynamic" ? area.AddComponent<DynamicJoystick>() : (Joystick)area.AddComponent<FixedJoystick>();
        joy.background = stick.GetComponent<RectTransform>();
        joy.background.sizeDelta = new Vector2(200, 200);
        joy.handle = Ui("handle", stick).GetComponent<RectTransform>();
        GameObject buttons = Ui("buttonBox", phone, 250, -150);
        Btn("Up", buttons, null, 0, 60).AddComponent<PressRelay>().press = flags.setUp;
        Btn("Down", buttons, null, 0, -60).AddComponent<PressRelay>().press = flags.setDown;
        Btn("Left", buttons, null, -60, 0).AddComponent<PressRelay>().press = flags.setLeft;
        Btn("Right", buttons, null, 60, 0).AddComponent<PressRelay>().press = flags.setRight;
    }

    static void Room(GameObject rooms, GameObject wayRooms, string name, float x, float z, float width, float depth)
    {
        GameObject room = World(name, x, 1, z, parent: rooms);
        room.transform.localScale = new Vector3(width, 4, depth);
        room.AddComponent<BoxCollider>().isTrigger = true;
        room.AddComponent<roomSettings>();
        World(name, x, 1, z, parent: wayRooms).AddComponent<WayRoomSettings>().nbVoisin = 2;
    }

    static void Guard(GameObject guards, string name, float facing, params Vector3[] points)
    {
        GameObject patrol = World(name + " patrol", 0, 0, 0);
        foreach (Vector3 point in points)
        {
            World("waypoint", point.x, point.y, point.z, parent: patrol).AddComponent<MayPointsSettings>().timerPause = 2;
        }
        GameObject guard = World(name, points[0].x, points[0].y, points[0].z, parent: guards);
        guard.transform.rotation = Quaternion.Euler(0, facing, 0);
        guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<Rigidbody>();
        guard.AddComponent<Animation>();
        Trigger(guard, 1, 2, 1);
        guard.AddComponent<EnnemyLife>().listTargetMove = patrol;
    }

    static void EndScreen(GameObject ui, string name, params (string name, UnityAction click)[] buttons)
    {
        GameObject screen = Ui(name, ui, 400, 300);
        Label("Message", screen, "", 0, 150);
        GameObject row = Ui("buttons", screen);
        for (int i = 0; i < buttons.Length; i++)
        {
            Btn(buttons[i].name, row, buttons[i].click, i * 200 - 200, 0);
        }
    }

    static GameObject World(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent?.transform);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static void Trigger(GameObject obj, float x, float y, float z)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = true;
    }

    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent<RectTransform>();
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static void Label(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        Ui(name, parent, x, y).AddComponent<Text>().text = text;
    }

    static GameObject Btn(string name, GameObject parent, UnityAction click, float x = 0, float y = 0, string label = null)
    {
        GameObject obj = Ui(name, parent, x, y);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        if (label != null)
        {
            Label("Text", obj, label);
        }
        return obj;
    }

    /// <summary>
    /// What an EventTrigger does in the scene: pointer down and up on a phone button set one of
    /// bttPhone's flags.
    /// </summary>
    class PressRelay : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action<bool> press;

        public void OnPointerDown(PointerEventData eventData)
        {
            press(true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            press(false);
        }
    }
}
