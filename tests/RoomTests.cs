/*
 * Tests moving between rooms. Loading a room scene sets up the persistent GM, its label, inventory
 * and canvas camera. LoadLevel first fades out, moves the map marker and saves, and only a few
 * frames later changes scene. The same GM survives the change and the new canvas gets the new main
 * camera.
 */
using UnityEngine;
using Xunit;

// Job 2: moving between rooms.
public class RoomTests : GameTest
{
    [Fact]
    public void RoomSceneCreatesTheGmAndLoadLevelChangesSceneAfterTheFade()
    {
        // The target scene has a MainCamera-tagged camera and a Scene-tagged canvas, which the
        // move checks are made against.
        Engine.AddScene("Dining Room", () =>
        {
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("Canvas") { tag = "Scene" }.AddComponent<Canvas>();
        });
        Load("Entrance", () => Room("Entrance"));
        var gm = GM;
        Assert.Equal("Entrance", gm.roomLabelText.text);
        Assert.True(gm.inventory.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera);

        GameObject.Find("Canvas").GetComponent<RoomManager>().LoadLevel("Dining Room");
        // After 0.05 seconds the scene is still Entrance, but the fade-out has played, the marker
        // has moved from 5 to Dining Room's 4, and the save is logged.
        Engine.Frame(0.05f);
        Assert.Equal("Entrance", ActiveScene);
        Assert.Equal("LoadingScreen_FadeOut", gm.loadingScreen.playedState);
        Assert.True(gm.map.f1indicators[4].activeSelf);
        Assert.False(gm.map.f1indicators[5].activeSelf);
        Assert.Contains("Game saved in scene Entrance", Engine.Logs);

        // Two more frames later the scene is Dining Room, GM is the same object, and the canvas
        // camera is the new main camera.
        Engine.Frame(0.05f, 2);
        Assert.Equal("Dining Room", ActiveScene);
        Assert.Same(gm, GM);
        Assert.Same(Camera.main, GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera);
    }
}
