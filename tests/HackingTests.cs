using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 12: the hacking minigame.
public class HackingTests : GameTest
{
    HackingMinigame game;
    ChipTracker tracker;
    Connection wire;

    public HackingTests()
    {
        Load("Hacking", () =>
        {
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            game = Add<HackingMinigame>("Game");
            game.tag = "GameController";
            game.stages = new[] { new GameObject("Stage 1"), Hidden("Stage 2") };
            Wired(game);
            wire = Add<Connection>("Wire");
            wire.tag = "Player";
            wire.gameObject.AddComponent<LineRenderer>();
            wire.signalStrength = wire.maxStrength = 100f;
            wire.lossMultiplier = 1f;
            wire.signalBar = Add<Image>("Signal Bar");
            wire.connectionLostPanel = Hidden("Connection Lost");
            wire.winPanel = Hidden("Win");
            tracker = Wired(Add<ChipTracker>("Tracker"));
            tracker.redChipsNeeded = tracker.greenChipsNeeded = tracker.blueChipsNeeded = 1;
            tracker.redChipLimit = tracker.greenChipLimit = tracker.blueChipLimit = 2;
            tracker.connection = wire.gameObject;
            wire.chipTracker = tracker.gameObject;
        });
    }

    static GameObject Chip(string tag, float y)
    {
        var chip = new GameObject(tag) { tag = tag, layer = 11 };
        chip.transform.position = new Vector3(0f, y, 0f);
        chip.AddComponent<SpriteRenderer>();
        chip.AddComponent<Collider2D>();
        chip.AddComponent<Peg>().chipMat = new Material();
        Engine.Frame();
        return chip;
    }

    /// <summary>Drags the wire from where it is to the chip and releases it there.</summary>
    void WireTo(GameObject chip)
    {
        Engine.SetMousePosition(wire.transform.position);
        wire.SendMessage("OnMouseDown");
        Engine.SetMousePosition(chip.transform.position);
        wire.SendMessage("OnMouseDrag");
        wire.SendMessage("OnTriggerEnter2D", chip.GetComponent<Collider2D>());
        wire.SendMessage("OnMouseUp");
    }

    [Fact]
    public void ChipsCountAndStayOutlinedAndTheTargetWinsWithTheRemainingStrength()
    {
        var red = Chip("RedChip", 5f);
        WireTo(red);
        Assert.Equal(95f, wire.signalStrength, 3);
        Assert.Equal(0.95f, wire.signalBar.fillAmount, 3);
        Assert.Equal("x0", tracker.redChipText.text);
        Assert.Equal("Captured", red.tag);
        red.SendMessage("OnTriggerExit2D", wire.gameObject.AddComponent<Collider2D>());
        Assert.Equal(0.025f, red.GetComponent<SpriteRenderer>().material.GetFloat("_InnerOutlineFade"));

        WireTo(Chip("GreenChip", 9f));
        WireTo(Chip("BlueChip", 11f));
        Assert.True(wire.ableToConnect);
        WireTo(Chip("Target", 12f));
        Assert.True(wire.winPanel.activeSelf);
        Assert.False(wire.connectionLostPanel.activeSelf);

        game.NextStage();
        Assert.True(game.stages[1].activeSelf);
        Assert.Equal(88f, wire.signalStrength, 3);
        Assert.Equal(88f, wire.maxStrength, 3);
    }
}
