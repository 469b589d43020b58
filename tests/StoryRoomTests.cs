/*
 * Tests for story rooms that set themselves up from quest states and Lua variables. BoardRoomScene
 * loads a Board Room with a trigger preset to the welcome conversation. The tests check which
 * conversation starts, quest changes, and the timed switch to the shooter minigame. Other tests
 * set quests and variables before loading the Entrance and check what each room shows or hides,
 * and which quests change.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 10: story rooms by quest and Lua state.
public class StoryRoomTests : GameTest
{
    /// <summary>
    /// Registers ZombieShooter_3D as the switch target and loads the Board Room. The room object
    /// carries the trigger, preset to Module1/Welcome, and the BoardRoom that uses it.
    /// </summary>
    BoardRoom BoardRoomScene()
    {
        BoardRoom board = null;
        Engine.AddScene("ZombieShooter_3D");
        Load("Board Room", () =>
        {
            var room = Room("Board Room");
            room.gameObject.AddComponent<DialogueSystemTrigger>().conversation = "Module1/Welcome";
            board = room.gameObject.AddComponent<BoardRoom>();
            board.trigger = room.GetComponent<DialogueSystemTrigger>();
        });
        return board;
    }

    [Fact]
    public void TheBoardRoomPicksItsConversationAndSwitchesToAMinigame()
    {
        // With both minigames won, the post-shooter conversation starts instead of the welcome,
        // and the inventory is hidden in this room.
        QuestLog.SetQuestState("Play Wrangler", QuestState.Success);
        QuestLog.SetQuestState("Play Zombie Shooter", QuestState.Success);
        var board = BoardRoomScene();
        Assert.Equal(new[] { "Module1/PostShooterDialogue" }, DialogueSystemTrigger.startedConversations);
        Assert.False(GM.inventory.gameObject.activeSelf);
        // FinishScientificModule makes the Causation Module quest Active.
        board.FinishScientificModule();
        Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Causation Module"));

        board.SwitchToZombieShooter();
        // The switch needs more than 0.5 seconds and no more than 0.7: the scene is still Board
        // Room after five 0.1-second frames and ZombieShooter_3D after two more.
        Engine.Frame(0.1f, 5);
        Assert.Equal("Board Room", ActiveScene);
        Engine.Frame(0.1f, 2);
        Assert.Equal("ZombieShooter_3D", ActiveScene);
    }

    /// <summary>
    /// With the shooter not done, an unassigned Wrangler keeps the preset welcome, and a won
    /// Wrangler starts the scientific method conversation. Exactly one conversation starts either
    /// way.
    /// </summary>
    [Theory]
    [InlineData(QuestState.Unassigned, "Module1/Welcome")]
    [InlineData(QuestState.Success, "Module1/ScientificMethod")]
    public void WithTheShooterNotDoneTheBoardRoomStartsOneConversation(QuestState wrangler, string conversation)
    {
        QuestLog.SetQuestState("Play Wrangler", wrangler);
        BoardRoomScene();
        Assert.Equal(new[] { conversation }, DialogueSystemTrigger.startedConversations);
    }

    [Fact]
    public void RoomsShowWhatTheQuestsAndVariablesUnlocked()
    {
        // A succeeded Rat Butler talk hides the butler. An active Rat City visit hides the
        // merchant and enables the Rat City hole button.
        QuestLog.SetQuestState("Talk To Rat Butler", QuestState.Success);
        QuestLog.SetQuestState("Visit Rat Merchant in Rat City", QuestState.Active);
        Entrance entrance = null;
        DiningRoom dining = null;
        DoorToStudy door = null;
        Study study = null;
        Load("Entrance", () =>
        {
            var room = Room("Entrance");
            entrance = Add<Entrance>("Entrance");
            entrance.ratButler = new GameObject("Rat Butler");
            dining = Add<DiningRoom>("Dining Room");
            dining.ratMerchant = Hidden("Rat Merchant");
            dining.ratCityHole = Add<Button>("Rat City Hole").gameObject;
            dining.ratCityHole.GetComponent<Button>().enabled = false;
            door = Add<DoorToStudy>("Door");
            door.door = Add<Animator>("Study Door");
            study = Add<Study>("Study");
            study.bookcase = new GameObject("Bookcase");
            study.hallwayRevealed = Hidden("Hallway");
            // The variables are set inside the load callback, before the rooms check them. The
            // door plays StudyDoor_Opened, the bookcase hides and the hallway shows.
            DialogueLua.SetVariable("UnlockedStudy", true);
            DialogueLua.SetVariable("UnlockedHallway", true);
            // Having the win screen in the scene leaves Play Wrangler at Success.
            Add<ZombieWranglerWinScreen>("Win Screen");
            room.SetQuestStateActive("Power Module");
        });
        Assert.False(entrance.ratButler.activeSelf);
        Assert.False(dining.ratMerchant.activeSelf);
        Assert.True(dining.ratCityHole.GetComponent<Button>().enabled);
        Assert.Equal("StudyDoor_Opened", door.door.playedState);
        Assert.False(study.bookcase.activeSelf);
        Assert.True(study.hallwayRevealed.activeSelf);
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Play Wrangler"));
        Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Power Module"));
    }

    /// <summary>
    /// With no quest or variable set, the merchant ends up shown, the bookcase stays, and the
    /// hallway stays hidden.
    /// </summary>
    [Fact]
    public void BeforeAnythingIsUnlockedTheRoomsKeepTheirStart()
    {
        DiningRoom dining = null;
        Study study = null;
        Load("Entrance", () =>
        {
            Room("Entrance");
            dining = Add<DiningRoom>("Dining Room");
            dining.ratMerchant = Hidden("Rat Merchant");
            study = Add<Study>("Study");
            study.bookcase = new GameObject("Bookcase");
            study.hallwayRevealed = Hidden("Hallway");
        });
        Assert.True(dining.ratMerchant.activeSelf);
        Assert.True(study.bookcase.activeSelf);
        Assert.False(study.hallwayRevealed.activeSelf);
    }
}
