using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a reset engine with the game's GameManager prefab at hand.</summary>
public abstract class GameTest
{
    protected readonly GameObject gmPrefab;

    protected GameTest()
    {
        Engine.Reset();
        gmPrefab = GamePrefabs.GameManager(GamePrefabs.DialogueManager());
    }

    protected static GameManager GM => GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    /// <summary>Registers a scene, loads it and runs its first frame.</summary>
    protected static void Load(string scene, Action build = null)
    {
        Engine.AddScene(scene, build);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>A room as its scene holds it: a camera and a canvas with the room's RoomManager.</summary>
    protected RoomManager Room(string name, bool miniGame = false)
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var canvas = new GameObject("Canvas") { tag = "Scene" };
        canvas.AddComponent<Canvas>();
        var room = canvas.AddComponent<RoomManager>();
        room.roomName = name;
        room.gmPrefab = gmPrefab;
        room.miniGameMode = miniGame;
        return room;
    }

    /// <summary>An item with an icon, whose drop on a scene object sets the quest "Use " + name.</summary>
    protected static InventoryItem Item(string name)
    {
        var item = ScriptableObject.CreateInstance<InventoryItem>();
        item.name = name;
        item.icon = new Sprite();
        item.questInfo = "Use " + name;
        return item;
    }

    protected static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    protected static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>Wires every empty public field as the scene would: a component on a new object named
    /// after the field, a hidden object, four hidden objects for an array, an empty list.</summary>
    protected static T Wired<T>(T component) where T : Component
    {
        foreach (var field in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(component) == null))
        {
            var type = field.FieldType;
            object value = typeof(Component).IsAssignableFrom(type) ? new GameObject(field.Name).AddComponent(type)
                : type == typeof(GameObject) ? Hidden(field.Name)
                : type == typeof(GameObject[]) ? Enumerable.Range(0, 4).Select(i => Hidden(field.Name + i)).ToArray()
                : type == typeof(List<float>) ? new List<float>() : null;
            if (value != null) field.SetValue(component, value);
        }
        return component;
    }

    /// <summary>Runs frames until done holds, at most max of them; returns whether it holds.</summary>
    protected static bool Until(Func<bool> done, float deltaTime = 0.1f, int max = 300)
    {
        for (int i = 0; i < max && !done(); i++) Engine.Frame(deltaTime);
        return done();
    }
}
