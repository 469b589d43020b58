/*
 * Tests the hacking minigame on a Hacking scene holding a two-stage HackingMinigame, a wire
 * Connection tagged Player at full strength 100, and a ChipTracker that needs one chip of each
 * colour with a limit of two, the wire and tracker pointing at each other. Chip builds a tagged
 * chip at a height and runs a frame. WireTo drags the wire to it by sending the mouse and trigger
 * messages in the order a real drag would. The tests cover capturing chips and winning, ways of
 * losing the link, and the pegs, tutorial and guide.
 */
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
            // With a loss multiplier of 1, the strength lost equals the drag distance: dragging
            // from y 0 to a chip at y 5 leaves 95.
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
        // The frame runs the chip's new components once before the wire reaches it.
        Engine.Frame();
        return chip;
    }

    /// <summary>Drags the wire from where it is to the chip and releases it there.</summary>
    void WireTo(GameObject chip)
    {
        // The drag starts at the wire's current spot, which after each WireTo is the last chip, so
        // the losses add up hop by hop.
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
        // A captured chip keeps its outline when the wire's collider leaves it, while a peg that
        // is not captured drops back to 0 on exit.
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
        // 88 is 100 less 5, 4, 2 and 1 for the hops to heights 5, 9, 11 and 12, and the next stage
        // keeps 88 as both the current and the maximum strength.
        Assert.Equal(88f, wire.signalStrength, 3);
        Assert.Equal(88f, wire.maxStrength, 3);
    }

    [Fact]
    public void TheLinkIsCutByALongDragTheChipLimitOrAnUnreadyTarget()
    {
        // With the green limit lowered to 1, the first green chip already cuts the link and drops
        // the strength to 0.
        tracker.greenChipLimit = tracker.greenChipsDefault = 1;
        WireTo(Chip("GreenChip", 3f));
        Assert.True(wire.connectionLostPanel.activeSelf);
        Assert.Equal(0f, wire.signalStrength);
        tracker.ResetTracking();
        Assert.Equal(1, tracker.greenChipsNeeded);
        Assert.Equal(0, tracker.greenChipsHave);
        Assert.False(tracker.greenChipsDone);

        wire.connectionLostPanel.SetActive(false);
        wire.signalStrength = 100f;
        // Reaching the target before the chips are collected also cuts the link, and there is no
        // win.
        WireTo(Chip("Target", 4f));
        Assert.True(wire.connectionLostPanel.activeSelf);
        Assert.False(wire.winPanel.activeSelf);

        wire.connectionLostPanel.SetActive(false);
        // A chip 150 units up is too long a drag, and once the link is cut, further drags leave
        // the strength unchanged.
        WireTo(Chip("RedChip", 150f));
        Assert.True(wire.connectionLostPanel.activeSelf);
        var strength = wire.signalStrength;
        Engine.SetMousePosition(new Vector3(0f, 170f, 0f));
        wire.SendMessage("OnMouseDrag");
        Assert.Equal(strength, wire.signalStrength);

        // wire is assigned only in the scene's build action, so it changes only if Restart reloads
        // the scene. The load takes effect on the next frame, after which the old component counts
        // as destroyed and equals null under Object's operator.
        var before = wire;
        wire.Restart();
        Engine.Frame();
        Assert.True(before == null);
        Assert.Equal(100f, wire.signalStrength);
    }

    [Fact]
    public void PegsLightAndCaptureAndTheTutorialAndGuideStep()
    {
        var peg = Chip("Peg", 1f);
        var player = Add<Collider2D>("Player");
        player.tag = "Player";
        peg.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(0.025f, peg.GetComponent<SpriteRenderer>().material.GetFloat("_InnerOutlineFade"));
        peg.SendMessage("OnTriggerExit2D", player);
        Assert.Equal(0f, peg.GetComponent<SpriteRenderer>().material.GetFloat("_InnerOutlineFade"));
        var target = peg.AddComponent<PegTarget>();
        peg.AddComponent<CircleCollider2D>();
        // An exit with no enter before it does not capture, but an enter followed by an exit
        // retags the peg Captured and disables its circle collider.
        target.OnCollisionExit2D(new Collision2D(player.gameObject));
        Assert.Equal("Peg", peg.tag);
        target.OnCollisionEnter2D(new Collision2D(player.gameObject));
        target.OnCollisionExit2D(new Collision2D(player.gameObject));
        Assert.Equal("Captured", peg.tag);
        Assert.False(peg.GetComponent<CircleCollider2D>().enabled);

        var tutorial = Add<HackingIntroTutorial>("Tutorial");
        tutorial.tutorialLines = new[] { "Hello", "Drag the wire", "Find the chips" };
        tutorial.tutorialText = Add<TMPro.TextMeshPro>("Tutorial Text");
        tutorial.tutorialText.gameObject.AddComponent<TMPro.TextMeshProEffect>();
        tutorial.introBox = new GameObject("Intro Box");
        tutorial.arrowIndicator = Hidden("Arrow");
        // Each Return plus a frame shows the next line. After the two lines the arrow shows and
        // the text effect has played once per line, and one more UpdateText past the last line
        // hides the intro box.
        foreach (var line in new[] { "Drag the wire", "Find the chips" })
        {
            Engine.Press(KeyCode.Return);
            Engine.Frame();
            Assert.Equal(line, tutorial.tutorialText.text);
        }
        Assert.True(tutorial.arrowIndicator.activeSelf);
        Assert.Equal(2, tutorial.tutorialText.GetComponent<TMPro.TextMeshProEffect>().timesPlayed);
        tutorial.UpdateText();
        Assert.False(tutorial.introBox.activeSelf);

        var guide = Add<HackingToggleGuide>("Guide");
        guide.gameObject.AddComponent<Animator>();
        // Each call flips the animator's IsOpen flag.
        guide.ToggleAnimatorBool();
        Assert.True(guide.GetComponent<Animator>().GetBool("IsOpen"));
        guide.ToggleAnimatorBool();
        Assert.False(guide.GetComponent<Animator>().GetBool("IsOpen"));
    }
}
