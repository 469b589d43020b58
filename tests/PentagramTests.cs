/*
 * Tests for the pentagram in the Board Room. The constructor builds a hidden Pentagram with three
 * module buttons and a fourth, unrelated button. Each test sets quest states first, then enables
 * the object or calls RefreshPentagram, and checks which buttons are usable and which modules show
 * their translation. The last test covers the timed hide of ClosePentagram and FadePentagram, and
 * the Awaken trigger from the controller.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 11: the pentagram.
public class PentagramTests : GameTest
{
    /// <summary>
    /// Filled in during Load, so every test starts from a freshly built pentagram.
    /// </summary>
    Pentagram pentagram;

    public PentagramTests()
    {
        Load("Board Room", () =>
        {
            var root = Hidden("Pentagram");
            root.AddComponent<Animator>();
            pentagram = root.AddComponent<Pentagram>();
            pentagram.scientificMethodButton = ModuleButton("Scientific Method");
            pentagram.causationButton = ModuleButton("Causation");
            pentagram.powerButton = ModuleButton("Power");
            // The order matters: the tests index buttons[2] as power and buttons[3] as the fourth
            // button, which has no PentagramButton.
            pentagram.buttons = new[]
            {
                pentagram.scientificMethodButton.GetComponent<Button>(), pentagram.causationButton.GetComponent<Button>(),
                pentagram.powerButton.GetComponent<Button>(), Add<Button>("Fourth Module"),
            };
        });
    }

    /// <summary>
    /// A module button has runes shown and an inactive translation with its own Button.
    /// AssertResearched expects researching to swap these and lock the main button.
    /// </summary>
    static GameObject ModuleButton(string name)
    {
        var button = new GameObject(name);
        button.AddComponent<Button>();
        var module = button.AddComponent<PentagramButton>();
        module.runes = Engine.Child(button, "Runes");
        module.translation = Engine.Child(button, "Translation");
        module.translation.AddComponent<Button>();
        module.translation.SetActive(false);
        return button;
    }

    static void AssertResearched(GameObject button)
    {
        var module = button.GetComponent<PentagramButton>();
        Assert.True(module.translation.activeSelf);
        Assert.False(module.runes.activeSelf);
        Assert.False(button.GetComponent<Button>().interactable);
    }

    [Fact]
    public void OpeningAfterCausationMakesThePowerModuleActiveAndUsable()
    {
        // With both earlier modules succeeded, enabling the pentagram makes the Power Module quest
        // Active and its button interactable.
        QuestLog.SetQuestState("Scientific Method Module", QuestState.Success);
        QuestLog.SetQuestState("Causation Module", QuestState.Success);
        pentagram.gameObject.SetActive(true);
        Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Power Module"));
        Assert.True(pentagram.powerButton.GetComponent<Button>().interactable);
        AssertResearched(pentagram.scientificMethodButton);
        AssertResearched(pentagram.causationButton);
        // A researched module's translation is shown but its own button is not interactable.
        Assert.False(pentagram.scientificMethodButton.GetComponent<PentagramButton>().translation.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ActiveCausationUnlocksOnlyCausationAndAFinishedPowerModuleIsResearched()
    {
        // With only Causation active, just its button unlocks, and power and the fourth button
        // stay locked. Scientific Method shows as researched even though its quest was never set.
        QuestLog.SetQuestState("Causation Module", QuestState.Active);
        pentagram.gameObject.SetActive(true);
        Assert.True(pentagram.causationButton.GetComponent<Button>().interactable);
        Assert.False(pentagram.buttons[2].interactable);
        Assert.False(pentagram.buttons[3].interactable);
        AssertResearched(pentagram.scientificMethodButton);

        QuestLog.SetQuestState("Causation Module", QuestState.Success);
        QuestLog.SetQuestState("Power Module", QuestState.Success);
        // RefreshPentagram re-reads the quest states without the object being toggled, so a
        // succeeded power module turns researched.
        pentagram.RefreshPentagram();
        AssertResearched(pentagram.powerButton);
    }

    [Fact]
    public void CloseAndFadeHideAfterTheirDelaysAndTheButtonsSetTheirState()
    {
        pentagram.gameObject.SetActive(true);
        // SetBoolTrue writes the named Lua variable as true.
        pentagram.SetBoolTrue("UnlockedStudy");
        Assert.True(DialogueLua.GetVariable("UnlockedStudy").AsBool);
        pentagram.ClosePentagram();
        Assert.Equal("Pentagram_FadeOut", pentagram.GetComponent<Animator>().playedState);
        // ClosePentagram plays Pentagram_FadeOut, and the object is still active after four
        // one-second frames but hidden after the fifth.
        Engine.Frame(1f, 4);
        Assert.True(pentagram.gameObject.activeSelf);
        Engine.Frame(1f);
        Assert.False(pentagram.gameObject.activeSelf);

        pentagram.gameObject.SetActive(true);
        var fader = Add<PentagramButtons>("Close Button");
        fader.pentagram = pentagram.gameObject;
        // FadePentagram sets the FadeOut trigger and hides the pentagram after more than 1 second
        // and no more than 1.2 seconds.
        fader.FadePentagram();
        Assert.Contains("FadeOut", pentagram.GetComponent<Animator>().triggers);
        Engine.Frame(1f);
        Assert.True(pentagram.gameObject.activeSelf);
        Engine.Frame(0.2f);
        Assert.False(pentagram.gameObject.activeSelf);

        var controller = Add<Pentagram_Controller>("Controller");
        controller.causationButton = pentagram.causationButton;
        pentagram.causationButton.AddComponent<Animator>();
        // The Animator is added to the causation button just before, since EnableCausation's
        // Awaken trigger is read from it.
        controller.EnableCausation();
        Assert.Contains("Awaken", pentagram.causationButton.GetComponent<Animator>().triggers);
    }
}
