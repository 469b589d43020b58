/*
 * Tests for the notes folder and the achievement badges. Picking up a note fills the FolderUI
 * slots, and the folder list stops at six entries. An ordinary item pickup never lands in the
 * folder. Badges show their icon and can be clicked only when their quest succeeded, and clicking
 * fills the display's name and description.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

// Jobs 8 and 9: the notes folder and achievements.
public class NotesAndBadgesTests : GameTest
{
    [Fact]
    public void PickedUpNotesFillTheFolderUpToSix()
    {
        // Folder_Control.instance is static and would carry over from an earlier test, so it is
        // cleared before the folder is added.
        Folder_Control.instance = null;
        FolderUI ui = null;
        var letter = Item("Letter");
        Load("Study", () =>
        {
            Add<Folder_Control>("Folder");
            ui = Add<FolderUI>("Folder UI");
            ui.itemsParent = new GameObject("Slots").transform;
            // Only two FolderSlots exist, while the folder list itself holds up to six notes, as
            // checked below.
            for (int i = 0; i < 2; i++) Wired(Engine.Child(ui.itemsParent.gameObject, "Slot " + i).AddComponent<FolderSlots>());
            ui.panel = Add<Animator>("Panel").gameObject;
            Add<AddNote>("Letter").note = letter;
        });
        var slots = ui.itemsParent.GetComponentsInChildren<FolderSlots>();
        GameObject.Find("Letter").GetComponent<AddNote>().PickUp();
        Assert.Same(letter.icon, slots[0].icon.sprite);
        // With one note, the second slot's icon stays disabled.
        Assert.False(slots[1].icon.enabled);
        slots[0].UpdateFocus();
        Assert.Equal("Letter", slots[0].itemName.text);
        ui.ToggleFolder();
        Assert.True(ui.panel.GetComponent<Animator>().GetBool("FolderOpen"));
        ui.ToggleFolder();
        Assert.False(ui.panel.GetComponent<Animator>().GetBool("FolderOpen"));

        Folder_Control.instance.Remove(letter);
        Assert.False(slots[0].icon.enabled);
        // After the letter is removed, seven pages are added. The seventh is refused with the same
        // log text the inventory uses, leaving six.
        for (int i = 0; i < 7; i++) Folder_Control.instance.Add(Item("Page " + i));
        Assert.Equal(6, Folder_Control.instance.notes.Count);
        Assert.Contains("No more space in inventory.", Engine.Logs);

        // AddItem logs that it adds the spoon to the inventory, but the spoon never appears among
        // the folder's notes.
        var picker = Add<AddItem>("Spoon");
        picker.item = Item("Spoon");
        picker.PickUp();
        Assert.Contains("Adding Spoon to inventory", Engine.Logs);
        Assert.DoesNotContain(Folder_Control.instance.notes, n => n.name == "Spoon");
    }

    [Fact]
    public void ABadgeShowsOnlyWhenItsQuestSucceeded()
    {
        // The quest is set before Load, so the badges read it when the scene starts. "Play Zombie
        // Shooter" is never set and stays locked.
        QuestLog.SetQuestState("Play Wrangler", QuestState.Success);
        Badge earned = null, locked = null;
        AchievementDisplay display = null;
        Load("Achievements", () =>
        {
            display = Wired(Add<AchievementDisplay>("Achievements"));
            earned = Badge(display, "Play Wrangler");
            locked = Badge(display, "Play Zombie Shooter");
        });
        Assert.Same(earned.badgeInfo.icon, earned.badgeImg.sprite);
        Assert.True(earned.button.interactable);
        Assert.Same(locked.placeholderSprite, locked.badgeImg.sprite);
        Assert.False(locked.button.interactable);
        // Before any badge is clicked, the name text holds the prompt. ShowBadgeInfo then replaces
        // it with the badge's name and description.
        Assert.Equal("Click badges to view achievements.", display.nameTxt.text);
        earned.ShowBadgeInfo();
        Assert.Equal("Wrangler", display.nameTxt.text);
        Assert.Equal("Won Play Wrangler", display.descTxt.text);
    }

    static Badge Badge(AchievementDisplay display, string quest)
    {
        var badge = Engine.Child(display.gameObject, quest).AddComponent<Badge>();
        badge.badgeInfo = ScriptableObject.CreateInstance<MeritBadge>();
        // Substring(5) drops the first five characters, so "Play Wrangler" gives "Wrangler". A
        // quest name shorter than five characters would throw here.
        badge.badgeInfo.name = quest.Substring(5);
        badge.badgeInfo.description = "Won " + quest;
        badge.badgeInfo.questName = quest;
        badge.badgeInfo.icon = new Sprite();
        badge.placeholderSprite = new Sprite();
        return Wired(badge);
    }
}
