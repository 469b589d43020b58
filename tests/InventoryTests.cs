/*
 * xUnit tests for the inventory and for using an item on a scene object. Each test gets a fresh
 * instance, so the constructor rebuilds the setup every time. It wires a two-slot inventory onto
 * the GameManager prefab, then loads an Entrance scene whose door needs the key. The tests cover
 * filling and emptying slots, the space limit, refilling on start, the separate InventorySlot, and
 * dragging an icon onto the door or back to its slot. The later tests only work because there are
 * just two slots and the door accepts nothing but the key.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 6 and 7: the inventory, and using an item on a scene object.
public class InventoryTests : GameTest
{
    /// <summary>
    /// The three items are new per test, and the tests compare them by reference with Assert.Same,
    /// so these exact instances must be the ones handed out.
    /// </summary>
    readonly InventoryItem key = Item("Key"), lamp = Item("Lamp"), coin = Item("Coin");
    Inventory inventory;
    Slot[] slots;
    InteractableObject door;

    public InventoryTests()
    {
        // The prefab is edited before Load, and the fields are read from GM only after it.
        // StartRefillsTheSlotsThatHoldItems relies on prefab edits showing up in the GM that a
        // later Load produces.
        var prefabInventory = gmPrefab.GetComponent<GameManager>().inventory;
        prefabInventory.gameObject.AddComponent<Canvas>();
        var toggle = prefabInventory.inventoryToggle = prefabInventory.gameObject.AddComponent<ToggleInventoryView>();
        toggle.inventoryAnim = prefabInventory.gameObject.AddComponent<Animator>();
        toggle.bottomGradient = Engine.Child(prefabInventory.gameObject, "Gradient");
        toggle.bottomGradient.AddComponent<Animator>();
        toggle.itemDescriptionText = Engine.Child(prefabInventory.gameObject, "Description");
        var itemText = toggle.itemDescriptionText.AddComponent<Text>();
        // Exactly two slots. A third Give in AFullInventoryOrOneAtItsLimitTakesNoMore therefore
        // has nowhere to go.
        for (int i = 0; i < 2; i++)
        {
            var slot = Engine.Child(prefabInventory.gameObject, "Slot " + i).AddComponent<Slot>();
            slot.slotNumber = i;
            // All slots share one description Text, so ShowItemDetails on any slot writes to this
            // same object.
            slot.itemText = itemText;
            var icon = Engine.Child(slot.gameObject, "Icon");
            icon.AddComponent<RectTransform>();
            icon.AddComponent<CanvasGroup>();
            slot.itemIcon = icon.AddComponent<Image>();
            // The icon's DragDrop uses the Canvas added to the inventory above.
            icon.AddComponent<DragDrop>().canvas = prefabInventory.GetComponent<Canvas>();
            prefabInventory.slots.Add(slot);
        }
        Load("Entrance", () =>
        {
            Room("Entrance");
            door = Add<InteractableObject>("Door");
            door.gameObject.AddComponent<Image>();
            door.gameObject.AddComponent<DialogueSystemTrigger>().conversation = "Door/Open";
            // Only the key is the door's necessaryItem. The lamp is the wrong-item case in
            // AWrongItemDoesNothingAndAnEndedDragGlidesBack.
            door.necessaryItem = key;
        });
        inventory = GM.inventory;
        // The array is a snapshot in slot-number order, so slots[0] and slots[1] match slotNumber
        // 0 and 1.
        slots = inventory.slots.ToArray();
    }

    /// <summary>
    /// Each call adds a new Giver object and advances one frame before handing the item over.
    /// Repeated gives therefore never reuse a giver.
    /// </summary>
    void Give(InventoryItem item)
    {
        var giver = Add<GiveItem>("Giver");
        giver.item = item;
        Engine.Frame();
        giver.PassItemToInventory();
    }

    [Fact]
    public void GivingFillsTheFirstEmptySlotAndRemoveEmptiesIt()
    {
        Give(key);
        Give(lamp);
        // The key took slot 0, so the lamp shows that a give fills the first empty slot, slot 1.
        Assert.Same(lamp, slots[1].currentItem);
        Assert.Same(lamp.icon, slots[1].itemIcon.sprite);
        // A filled icon is sized 100 by 100, while the emptied slot below shrinks back to 20 by
        // 20.
        Assert.Equal(new Vector2(100f, 100f), slots[1].itemIcon.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(1, lamp.slotNumber);
        Assert.True(lamp.inInventory);
        slots[1].ShowItemDetails();
        Assert.Equal("<b>Lamp</b> - Description", slots[1].itemText.text);

        inventory.Remove(key);
        Assert.Null(slots[0].currentItem);
        Assert.Equal(new Vector2(20f, 20f), slots[0].itemIcon.GetComponent<RectTransform>().sizeDelta);
        // Slot 0 was freed by Remove, so the coin takes slot 0 instead of going after the lamp.
        Give(coin);
        Assert.Same(coin, slots[0].currentItem);

        Engine.Press(KeyCode.I);
        Engine.Frame();
        Assert.True(inventory.inventoryToggle.inventoryAnim.GetBool("IsOn"));
        Assert.True(inventory.inventoryToggle.bottomGradient.activeSelf);
    }

    [Fact]
    public void AFullInventoryOrOneAtItsLimitTakesNoMore()
    {
        Give(key);
        Give(lamp);
        Give(coin);
        // Key and lamp fill both slots, so the coin ends up in no slot.
        Assert.DoesNotContain(slots, s => s.currentItem == coin);

        inventory.Remove(lamp);
        // Slot 1 is free again here, so the refusal and the log line come from the space limit of
        // 2, not from a lack of slots.
        inventory.space = 2;
        Give(coin);
        Assert.Null(slots[1].currentItem);
        Assert.Contains("No more space in inventory.", Engine.Logs);
    }

    [Fact]
    public void StartRefillsTheSlotsThatHoldItems()
    {
        var prefabInventory = gmPrefab.GetComponent<GameManager>().inventory;
        // The key is listed first in items, yet only slot 1 holds an item. Slot 0 staying empty
        // shows that the refill follows each slot's currentItem, not the list order.
        prefabInventory.items = new List<InventoryItem> { key, lamp };
        prefabInventory.slots[1].currentItem = lamp;
        // Destroying the current GM makes the next Load give a GM built from the edited prefab.
        Object.Destroy(GM.gameObject);
        Load("Hallway", () => Room("Hallway"));
        Assert.Null(GM.inventory.slots[0].currentItem);
        Assert.Same(lamp.icon, GM.inventory.slots[1].itemIcon.sprite);
    }

    [Fact]
    public void AnInventorySlotAddsFocusesAndClearsItsItem()
    {
        // InventorySlot is a different component from Slot. It toggles its Button and icon, and
        // fills the name and image on focus.
        var slot = Wired(Add<InventorySlot>("Slot"));
        slot.gameObject.AddComponent<Button>();
        slot.AddItem(key);
        Assert.True(slot.GetComponent<Button>().interactable);
        Assert.True(slot.icon.enabled);
        slot.UpdateFocus();
        Assert.Equal("Key", slot.itemName.text);
        Assert.Same(key.icon, slot.itemImage.sprite);
        slot.ClearSlot();
        Assert.False(slot.GetComponent<Button>().interactable);
        Assert.False(slot.icon.enabled);
    }

    /// <summary>Gives the item and drags its icon by delta out of the first slot.</summary>
    DragDrop Drag(InventoryItem item, Vector2 delta, out PointerEventData drag)
    {
        Give(item);
        var icon = slots[0].GetComponentInChildren<DragDrop>();
        // Setting pointerDrag to the icon lets drop targets find the dragged object. The same
        // event is reused for the later OnDrop, OnEndDrag and OnPointerEnter calls.
        drag = new PointerEventData { pointerDrag = icon.gameObject, delta = delta };
        icon.OnBeginDrag(drag);
        icon.OnDrag(drag);
        return icon;
    }

    [Fact]
    public void DroppingTheRightItemUsesItAndStartsTheConversation()
    {
        var icon = Drag(key, new Vector2(30f, 40f), out var drag);
        // While dragging, the icon fades to alpha 0.4 and sits exactly at the delta from the slot
        // origin, here (30, 40).
        Assert.Equal(0.4f, icon.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new Vector2(30f, 40f), icon.GetComponent<RectTransform>().anchoredPosition);
        door.OnPointerEnter(drag);
        // Hovering the door sets its outline fade to 1, and a successful drop sets it back to 0.
        Assert.Equal(1f, door.GetComponent<Image>().material.GetFloat("_OuterOutlineFade"));

        door.OnDrop(drag);
        // A successful drop sets the quest "Use " plus the item name, here "Use Key", to Success.
        // It also empties the slot, drops the key from items, opens the view and starts the door's
        // conversation.
        Assert.Equal(QuestState.Success, QuestLog.GetQuestState("Use Key"));
        Assert.Null(slots[0].currentItem);
        Assert.DoesNotContain(key, inventory.items);
        Assert.True(inventory.inventoryToggle.inventoryIsOn);
        Assert.Equal(new[] { "Door/Open" }, DialogueSystemTrigger.startedConversations);
        Assert.Equal(0f, door.GetComponent<Image>().material.GetFloat("_OuterOutlineFade"));
        // After 0.2 seconds of 0.05-second frames, the icon is back at the slot origin with full
        // alpha.
        Engine.Frame(0.05f, 4);
        Assert.Equal(new Vector2(0f, 0f), icon.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(1f, icon.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void AWrongItemDoesNothingAndAnEndedDragGlidesBack()
    {
        var icon = Drag(lamp, new Vector2(10f, 0f), out var drag);
        // The lamp is not the door's necessaryItem. The slot keeps it, "Use Lamp" stays
        // Unassigned, and no conversation starts.
        door.OnDrop(drag);
        Assert.Same(lamp, slots[0].currentItem);
        Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Use Lamp"));
        Assert.Empty(DialogueSystemTrigger.startedConversations);

        icon.OnEndDrag(drag);
        Engine.Frame(0.05f);
        // One 0.05-second frame after the drag ends, the x lies strictly between 0 and 10. The
        // icon glides back rather than jumping, and reaches 0 after three more frames.
        Assert.InRange(icon.GetComponent<RectTransform>().anchoredPosition.x, 0.1f, 9.9f);
        Engine.Frame(0.05f, 3);
        Assert.Equal(0f, icon.GetComponent<RectTransform>().anchoredPosition.x);

        // Dragging again and dropping on its own slot returns x to 0 at once, with no frames in
        // between.
        icon.OnDrag(drag);
        slots[0].OnDrop(drag);
        Assert.Equal(0f, icon.GetComponent<RectTransform>().anchoredPosition.x);
    }
}
