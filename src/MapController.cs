using UnityEngine;

/// <summary>
/// Lights the current room's marker on the floor 1 or floor 2 minimap.
/// </summary>
public class MapController : MonoBehaviour
{
    //there are two minimaps now, one for each floor
    public GameObject f1Map;
    public GameObject[] f1indicators;

    public GameObject f2Map;
    public GameObject[] f2indicators;

    /// <summary>
    /// sceneName must match a case label exactly; any other name leaves every marker hidden.
    /// </summary>
    public void SwapIndicator(string sceneName)
    {
        //will set all coordinate points to false, should keep map clear while finding correct location
        foreach (GameObject coord in f1indicators)
        {
            coord.SetActive(false);
        }
        //same thing for the Upstairs map
        foreach (GameObject coord in f2indicators)
        {
            coord.SetActive(false);
        }

        switch (sceneName)
        {
            case "Hallway":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false);}

                // The array indexes depend on the order set in the inspector, so reordering the
                // array moves the markers.
                f1indicators[7].SetActive(true);
                break;
            case "Dining Room":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[4].SetActive(true);
                break;
            case "Study":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[2].SetActive(true);
                break;
            case "Kitchen":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[3].SetActive(true);
                break;
            case "Den":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[6].SetActive(true);
                break;
            case "Entrance":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[5].SetActive(true);
                break;
            case "Door To Study":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                // "Door To Study" shares index 5 with "Entrance", so both rooms light the same
                // marker.
                f1indicators[5].SetActive(true);
                break;
            case "Laboratory":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[1].SetActive(true);
                break;
            case "ZER":
                //swap to the downstairs map if it's not already
                if (f2Map.activeSelf) { f2Map.SetActive(false); }

                f1indicators[0].SetActive(true);
                break;
            case "Master Bedroom":
                //swap to the upstairs map if it's not already
                if (!f2Map.activeInHierarchy) { f2Map.SetActive(true); }

                f2indicators[2].SetActive(true);
                break;
            case "Utility Closet":
                //swap to the upstairs map if it's not already
                if (!f2Map.activeInHierarchy) { f2Map.SetActive(true); }

                f2indicators[0].SetActive(true);
                break;
            case "Upstairs Landing":
                //swap to the upstairs map if it's not already
                if (!f2Map.activeInHierarchy) { f2Map.SetActive(true); }

                f2indicators[1].SetActive(true);
                break;
            default:break;
        }
    }
}
