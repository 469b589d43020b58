/*
 * Drives the title screen through two plays. The first must reach the intro scene, show the
 * inventory and keep the same GM. The second comes after returning to the title. It must reset the
 * quest but restore the crumb count held when the scene changed. Exiting must then request a quit.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

// Job 1: the title screen.
public class TitleScreenTests : GameTest
{
    [Fact]
    public void NewGameGoesToTheIntroAndPlayLaterLoadsTheSavedGame()
    {
        Engine.AddScene("Title Screen", () => GamePrefabs.TitleScene(gmPrefab));
        Engine.AddScene("_Intro", () => Add<VideoPlayer_Intro>("Intro"));
        Load("Title Screen");
        var gm = GM;
        // The inventory starts hidden on the title screen, and PlayButton has to turn it on.
        Assert.False(gm.inventory.gameObject.activeSelf);
        GameObject.Find("Canvas").GetComponent<TitleScreen>().PlayButton();
        Assert.True(Until(() => ActiveScene == "_Intro"));
        Assert.True(gm.inventory.gameObject.activeSelf);
        Assert.Same(gm, GM);

        GameObject.Find("Intro").GetComponent<VideoPlayer_Intro>().FinishIntro();
        gm.AddCrumbs(3);
        gm.ChangeScene("Title Screen");
        Assert.True(Until(() => ActiveScene == "Title Screen"));
        // These changes happen after reaching the title, and the asserts below expect PlayButton
        // to undo them.
        gm.SubtractCrumbs(3);
        QuestLog.SetQuestState("Talk To Rat Butler", QuestState.Success);

        var title = GameObject.Find("Canvas").GetComponent<TitleScreen>();
        title.PlayButton();
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Talk To Rat Butler"));
        Assert.Equal(3, DialogueLua.GetVariable("CrumbCount").asInt);
        // The scene switch only shows after one more frame.
        Engine.Frame();
        Assert.Equal("_Intro", ActiveScene);
        title.ExitGame();
        Assert.True(Engine.QuitRequested);
    }
}
