/*
 * Tests the crumb counter, the quest log toggle and journal paging, each on a scene built through
 * GameTest's Load, with the GameManager found by its GM tag.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 4 and 5: crumbs, the quest journal and journal pages.
public class CrumbsAndJournalTests : GameTest
{
    [Fact]
    public void CrumbsStartFromLuaAndChangeWithTheLabelAndVariable()
    {
        Load("Entrance", () => Room("Entrance"));
        Assert.Equal("0", GM.crumbsText.text);
        GM.AddCrumbs(5);
        Assert.Equal("5", GM.crumbsText.text);
        // Subtracting more than is held goes below zero: 5 minus 8 leaves -3 in the count, the
        // label and the Lua variable CrumbCount.
        GM.SubtractCrumbs(8);
        Assert.Equal(-3, GM.crumbCount);
        Assert.Equal("-3", GM.crumbsText.text);
        Assert.Equal(-3, DialogueLua.GetVariable("CrumbCount").asInt);
    }

    [Fact]
    public void TheToggleOpensAndClosesTheQuestLog()
    {
        Load("Entrance", () => Room("Entrance"));
        var window = GameObject.FindGameObjectWithTag("DialogueManager").GetComponentInChildren<StandardUIQuestLogWindow>();
        GM.JournalToggle();
        Assert.True(window.isOpen);
        GM.JournalToggle();
        Assert.False(window.isOpen);
    }

    [Fact]
    public void ArrowsPageThroughTheEntriesWrappingBothWays()
    {
        var entries = new GameObject[3];
        Load("Study", () =>
        {
            for (int i = 0; i < 3; i++)
            {
                var entry = Hidden("Entry " + i).AddComponent<Journal_Entry>();
                entry.titleText = "Day " + i;
                entry.title = Add<Text>("Title " + i).gameObject;
                entry.body = Add<Text>("Body " + i).gameObject;
                entries[i] = entry.gameObject;
            }
            Add<Journal>("Journal").entries = entries;
        });
        // Presses the key and runs one frame so the journal reads it, then requires that only
        // entry shown is active.
        void Page(KeyCode arrow, int shown)
        {
            Engine.Press(arrow);
            Engine.Frame();
            for (int i = 0; i < 3; i++) Assert.Equal(i == shown, entries[i].activeSelf);
        }
        // Left from the start wraps to the last entry, and right from the last entry wraps back to
        // the first.
        Page(KeyCode.LeftArrow, 2);
        Assert.Equal("Day 0", entries[0].GetComponent<Journal_Entry>().title.GetComponent<Text>().text);
        Page(KeyCode.RightArrow, 0);
        Page(KeyCode.RightArrow, 1);
    }
}
