// Stand-in for the dialogue-system asset (PixelCrushers.DialogueSystem): quest states, Lua variables, a
// database that sets their first values, conversation triggers that record which conversation started,
// the quest log window and a game saver. The dialogue UI and the Lua interpreter are not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PixelCrushers.DialogueSystem
{
    public enum QuestState { Unassigned, Active, Success }

    internal static class DialogueState
    {
        internal static Dictionary<string, QuestState> quests = new Dictionary<string, QuestState>();
        internal static Dictionary<string, object> variables = new Dictionary<string, object>();
        internal static readonly List<string> conversations = new List<string>();
        internal static (Dictionary<string, QuestState> quests, Dictionary<string, object> variables, string scene)? saved;

        internal static void Reset()
        {
            quests.Clear();
            variables.Clear();
            conversations.Clear();
            saved = null;
        }
    }

    public static class QuestLog
    {
        /// <summary>An unknown quest is Unassigned.</summary>
        public static QuestState GetQuestState(string questName) =>
            DialogueState.quests.TryGetValue(questName, out var state) ? state : QuestState.Unassigned;

        public static void SetQuestState(string questName, QuestState state) => DialogueState.quests[questName] = state;
    }

    /// <summary>A Lua variable's value, read as the scripts need it.</summary>
    public struct LuaResult
    {
        readonly object value;

        internal LuaResult(object value) { this.value = value; }

        public bool AsBool => value is bool b ? b : value is string s && bool.TryParse(s, out var parsed) && parsed;
        public int asInt => value is string || value == null ? 0 : Convert.ToInt32(value);
    }

    public static class DialogueLua
    {
        public static LuaResult GetVariable(string variableName) =>
            new LuaResult(DialogueState.variables.TryGetValue(variableName, out var value) ? value : null);

        public static void SetVariable(string variableName, object value) => DialogueState.variables[variableName] = value;
    }

    /// <summary>A conversation as a field's type; the stand-in plays none.</summary>
    public class Conversation { }

    public class DialogueSystemTrigger : MonoBehaviour
    {
        public string conversation;

        /// <summary>Every conversation started, in order.</summary>
        public static IReadOnlyList<string> startedConversations => DialogueState.conversations;

        public void OnUse()
        {
            Debug.Log("Conversation started: " + conversation);
            DialogueState.conversations.Add(conversation);
        }
    }

    public class StandardUIQuestLogWindow : MonoBehaviour
    {
        public bool isOpen { get; private set; }

        public void Open() => isOpen = true;
        public void Close() => isOpen = false;
    }

    /// <summary>The first quest states and Lua variables of a game, read from a JSON data file with the
    /// objects "quests" (name: state) and "variables" (name: value).</summary>
    public class DialogueDatabase : ScriptableObject
    {
        readonly Dictionary<string, QuestState> quests = new Dictionary<string, QuestState>();
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public static DialogueDatabase Load(string path)
        {
            var database = CreateInstance<DialogueDatabase>();
            using var document = JsonDocument.Parse(File.ReadAllText(path));
            foreach (var quest in document.RootElement.GetProperty("quests").EnumerateObject())
                database.quests[quest.Name] = Enum.Parse<QuestState>(quest.Value.GetString());
            foreach (var variable in document.RootElement.GetProperty("variables").EnumerateObject())
            {
                var v = variable.Value;
                database.variables[variable.Name] = v.ValueKind == JsonValueKind.Number ? v.GetDouble()
                    : v.ValueKind == JsonValueKind.String ? v.GetString() : (object)v.GetBoolean();
            }
            return database;
        }

        internal void Apply()
        {
            foreach (var quest in quests) DialogueState.quests[quest.Key] = quest.Value;
            foreach (var variable in variables) DialogueState.variables[variable.Key] = variable.Value;
        }
    }

    /// <summary>On the Dialogue Manager: applies the database once when the manager is created, and
    /// keeps the manager across scenes.</summary>
    public class DialogueDatabaseLoader : MonoBehaviour
    {
        public DialogueDatabase database;

        void Awake()
        {
            database.Apply();
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>Keeps one saved game: the quest states, the Lua variables and the active scene.</summary>
    public class GameSaver : MonoBehaviour
    {
        public void SaveGame()
        {
            string scene = SceneManager.GetActiveScene().name;
            DialogueState.saved = (new Dictionary<string, QuestState>(DialogueState.quests),
                new Dictionary<string, object>(DialogueState.variables), scene);
            Debug.Log("Game saved in scene " + scene);
        }

        /// <summary>Restores the saved game and loads its scene; with nothing saved it changes nothing.</summary>
        public void LoadGame()
        {
            if (!(DialogueState.saved is { } game)) return;
            var (quests, variables, scene) = game;
            DialogueState.quests = new Dictionary<string, QuestState>(quests);
            DialogueState.variables = new Dictionary<string, object>(variables);
            Debug.Log("Game loaded in scene " + scene);
            SceneManager.LoadScene(scene);
        }
    }
}
