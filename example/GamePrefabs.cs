using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the prefabs and the title scene as the game's project would hold them.
/// </summary>
public static class GamePrefabs
{
    /// <summary>The Dialogue Manager: the game's database from its data file and a quest log window.</summary>
    public static GameObject DialogueManager()
    {
        var manager = Engine.Prefab("Dialogue Manager");
        manager.tag = "DialogueManager";
        manager.AddComponent<DialogueDatabaseLoader>().database =
            DialogueDatabase.Load(Path.Combine(AppContext.BaseDirectory, "DialogueDatabase.json"));
        Engine.Child(manager, "Quest Log Window").AddComponent<StandardUIQuestLogWindow>();
        return manager;
    }

    /// <summary>The GameManager with the shared UI that its fields point at; the map panel starts closed.</summary>
    public static GameObject GameManager(GameObject dialogueManager)
    {
        var root = Engine.Prefab("GameManager");
        root.tag = "GM";
        root.AddComponent<GameSaver>();
        var gm = root.AddComponent<GameManager>();
        gm.dmPrefab = dialogueManager;
        gm.inventory = Engine.Child(root, "Inventory").AddComponent<Inventory>();
        gm.inventory.slots = new List<Slot>();
        gm.roomLabel = Engine.Child(root, "Room Label");
        gm.roomLabelText = Engine.Child(gm.roomLabel, "Room Name").AddComponent<Text>();
        var mapPanel = Engine.Child(root, "Map");
        gm.map = mapPanel.AddComponent<MapController>();
        gm.map.f1Map = Engine.Child(mapPanel, "Floor 1");
        gm.map.f1indicators = Markers(gm.map.f1Map, 8);
        gm.map.f2Map = Engine.Child(mapPanel, "Floor 2");
        gm.map.f2indicators = Markers(gm.map.f2Map, 3);
        mapPanel.SetActive(false);
        gm.mapImage = Engine.Child(root, "Map Image");
        gm.loadingScreen = Engine.Child(root, "Loading Screen").AddComponent<Animator>();
        gm.screenBottomUI = Engine.Child(root, "Bottom UI");
        gm.crumbsText = Engine.Child(gm.screenBottomUI, "Crumbs").AddComponent<Text>();
        Engine.Child(root, "Main Camera");
        return root;
    }

    static GameObject[] Markers(GameObject floor, int count) =>
        Enumerable.Range(0, count).Select(i => Engine.Child(floor, "Marker " + i)).ToArray();

    /// <summary>The title scene: a camera and the canvas with the title screen.</summary>
    public static void TitleScene(GameObject gameManager)
    {
        new GameObject("Title Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var canvas = new GameObject("Canvas") { tag = "Scene" };
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GameSaver>();
        canvas.AddComponent<TitleScreen>().gmPrefab = gameManager;
    }
}
