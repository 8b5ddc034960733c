// The start: does the engine's, the scenes' and the player's part for the game's scripts. It
// builds the menu scene, plays the gaze pointer at 60 frames a second and plays one level.
using System;
using UnityEngine;
using UnityEngine.UI;

Application.LoadLevel(1);
Application.RunFrame(0f);
Console.WriteLine("Scene 1: the menu");
GameObject menu = new GameObject("Menu");
menu.AddComponent<ProgressController>();
menu.AddComponent<GazePointerFiller>();
menu.AddComponent<LevelsLoader>();
menu.AddComponent<TextPreferences>();
Text shownText = menu.AddComponent<Text>();
menu.AddComponent<TwitterMessagePosted>();
SceneObject<DemoExpiryChecker>("Demo", checker =>
{
    checker.expires = true;
    checker.expiraryYear = 2026;
    checker.expiraryMonth = 6;
    checker.expiraryDay = 30;
});
SceneObject<VRModeEvent>("Camera mode 0", mode => mode.id = 0);
VRModeEvent spaceshipMode = SceneObject<VRModeEvent>("Camera mode 1", mode => mode.id = 1);
VRGameEvent level3 = SceneObject<VRGameEvent>("Level 3", button => { button.level = 3; button.isPlay = true; }, "Title", "Stars", "Lock", "Shop");
VRGameEvent level2 = SceneObject<VRGameEvent>("Level 2", button => { button.level = 2; button.isPlay = true; });
Application.RunFrame(0f);

Gaze(spaceshipMode, 2f);
Console.WriteLine("Camera mode: " + VRModeEvent.currentId);
Gaze(level3, 3f);
Console.WriteLine("Text shown: " + shownText.text);
Gaze(level2, 3f);

// The level scene; the play itself is stood in for by its result.
GameObject level = new GameObject("Level");
level.AddComponent<GazePointerFiller>();
level.AddComponent<LevelsLoader>();
level.AddComponent<LevelLoad>();
VRGameEvent menuButton = SceneObject<VRGameEvent>("Menu button", button => button.isPlay = false);
Application.RunFrame(0f);
ScoreLabel.isWin = true;
Cosmos.WeaponLauncher.shotsFired = 42;
Console.WriteLine("Level won with 42 shots fired");
Gaze(menuButton, 3f);

// An object of the scene with a button (or none), its children, a script set up as its scene
// holds it, and a script that prints the messages the object gets.
static T SceneObject<T>(string name, Action<T> setup, params string[] children) where T : Component, new()
{
    GameObject button = new GameObject(name);
    button.SetActive(false);
    button.AddComponent<Button>();
    button.AddComponent<MessagePrinter>();
    foreach (string child in children)
        new GameObject(child).transform.SetParent(button.transform);
    T script = button.AddComponent<T>();
    setup(script);
    button.SetActive(true);
    return script;
}

// The player looks at a button until a scene loads or the time is up, then looks away.
static void Gaze(Component button, float seconds)
{
    Console.WriteLine("Gaze at " + button.gameObject.name);
    int scene = Application.loadedLevel;
    button.SendMessage("ButtonEnter");
    for (int frame = 0; frame < seconds * 60 && Application.loadedLevel == scene; frame++)
        Application.RunFrame(1f / 60);
    if (Application.loadedLevel == scene) button.SendMessage("ButtonExit");
    else Console.WriteLine("Scene " + Application.loadedLevel + " loaded");
}

class MessagePrinter : MonoBehaviour
{
    void DemoExpired() { Console.WriteLine("Message: DemoExpired"); }
    void CameraModeChanged() { Console.WriteLine("Message: CameraModeChanged"); }
    void LevelButtonSelected() { Console.WriteLine("Message: LevelButtonSelected"); }
}
