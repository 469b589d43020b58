/*
 * Tests for the map. Loading a room lights its marker on the right floor, and SwapIndicator moves
 * the light between floor-one and floor-two markers. The RoomManager scales the map panel open and
 * shut, an unknown scene lights nothing, and a standalone Map marks its room through animator
 * bools when enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 3: the map.
public class MapTests : GameTest
{
    [Fact]
    public void TheCurrentRoomLightsOnItsFloorAndThePanelOpensAndCloses()
    {
        Load("Entrance", () => Room("Entrance"));
        var map = GM.map;
        // Entrance is floor-one marker 5.
        Assert.True(map.f1indicators[5].activeSelf);
        map.SwapIndicator("Master Bedroom");
        Assert.True(map.f2Map.activeSelf);
        // Master Bedroom turns on the floor-two map and lights only the third floor-two marker.
        Assert.Equal(new[] { false, false, true }, map.f2indicators.Select(m => m.activeSelf));
        map.SwapIndicator("Hallway");
        Assert.False(map.f2Map.activeSelf);
        // Hallway hides the floor-two map, lights floor-one marker 7, and leaves seven floor-one
        // markers dark.
        Assert.Equal(7, map.f1indicators.Count(m => !m.activeSelf));
        Assert.True(map.f1indicators[7].activeSelf);

        var room = GameObject.Find("Canvas").GetComponent<RoomManager>();
        // Opening shows the map, moves the image to (0, 100, 0) and scales it to 0.85. Resetting
        // hides it and restores scale 1.
        room.SetScaleOfMap();
        Assert.True(map.gameObject.activeSelf);
        Assert.Equal(new Vector3(0f, 100f, 0f), GM.mapImage.transform.localPosition);
        Assert.Equal(0.85f, GM.mapImage.transform.localScale.x);
        room.ResetMapScale();
        Assert.False(map.gameObject.activeSelf);
        Assert.Equal(1f, GM.mapImage.transform.localScale.x);
    }

    [Fact]
    public void AnUnknownSceneLightsNoMarker()
    {
        Load("Attic", () => Room("Attic"));
        // Attic matches no marker on either floor.
        Assert.DoesNotContain(GM.map.f1indicators.Concat(GM.map.f2indicators), m => m.activeSelf);
    }

    [Fact]
    public void TheFloorPlanMarksItsRoomWhenEnabled()
    {
        Map map = null;
        Load("Bedroom", () =>
        {
            map = Hidden("Floor Plan").AddComponent<Map>();
            // Reflection gives every public GameObject field of Map its own object with an
            // Animator, named after the field. The test then reads InRoom on the bedroom and
            // kitchen.
            foreach (var field in typeof(Map).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                field.SetValue(map, Add<Animator>(field.Name).gameObject);
        });
        // The Map was added to the Hidden object, and the marking is checked right after it is
        // switched on. Bedroom gets InRoom true and floor 2 is shown over floor 1.
        map.gameObject.SetActive(true);
        Assert.True(map.bedroom.GetComponent<Animator>().GetBool("InRoom"));
        Assert.True(map.floor2.activeSelf);
        Assert.False(map.floor1.activeSelf);
        Assert.False(map.kitchen.GetComponent<Animator>().GetBool("InRoom"));
    }
}
