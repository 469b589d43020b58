/*
 * Counts red, green and blue chips collected toward per-colour goals and shows each colour's
 * remaining count as "x<n>" in a UI Text. Each Update method handles one chip of its colour: it
 * raises the held count, lowers the remaining count, marks the colour done at zero, and writes
 * state onto the Connection component of the connection object. Reaching a colour's limit shows
 * the connection-lost panel and zeroes signal strength, and all three colours done sets
 * ableToConnect. ResetTracking restores the defaults for another attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChipTracker : MonoBehaviour
{
    // FPGA has x chips it needs to get, and it is tracked using the UI
    public int redChipsNeeded = 0;
    /// <summary>
    /// Remaining counts restored by ResetTracking; Start keeps the inspector value of the Needed
    /// field instead, so the first attempt can differ from later ones.
    /// </summary>
    public int redChipsDefault = 0;
    public int redChipsHave = 0;
    /// <summary>
    /// Held count at which the connection drops; the check is an equality, so with a limit of 5 it
    /// fires on the fifth chip only.
    /// </summary>
    public int redChipLimit = 0;
    public Text redChipText = null;

    public int greenChipsNeeded = 0;
    public int greenChipsDefault = 0;
    public int greenChipsHave = 0;
    public int greenChipLimit = 0;
    public Text greenChipText = null;

    public int blueChipsNeeded = 0;
    public int blueChipsDefault = 0;
    public int blueChipsHave = 0;
    public int blueChipLimit = 0;
    public Text blueChipText = null;

    // Are we done collecting red chips? Green? Blue?
    public bool redChipsDone = false;
    public bool greenChipsDone = false;
    public bool blueChipsDone = false;

    public GameObject connection = null;
    // Start is called before the first frame update
    void Start()
    {
        // Held counts start at zero whatever the inspector holds, while remaining counts keep
        // their inspector values.
        redChipsHave = 0;
        greenChipsHave = 0;
        blueChipsHave = 0;
        redChipText.text = "x"+redChipsNeeded.ToString();
        greenChipText.text = "x" + greenChipsNeeded.ToString();
        blueChipText.text = "x" + blueChipsNeeded.ToString();
    }
    public void UpdateRed()
    {
        redChipsHave++;
        redChipsNeeded--;
        redChipText.text = "x" + redChipsNeeded.ToString();
        // Needed keeps falling past zero: with 2 needed, a third chip leaves -1 and the text shows
        // "x-1", while Done stays true since nothing here clears it.
        if (redChipsNeeded == 0)
        {
            redChipsDone = true;
        }
        if(redChipsHave == redChipLimit)
        {
            Debug.Log("Exceeded limit");
            connection.GetComponent<Connection>().connectionLostPanel.SetActive(true);
            connection.GetComponent<Connection>().signalStrength = 0;
        }
        // Checked after every chip of any colour, so the colour that finishes last sets
        // ableToConnect; only ResetTracking sets it back to false.
        if (redChipsDone && greenChipsDone && blueChipsDone)
        {
            Debug.Log("Able to connect!");
            connection.GetComponent<Connection>().ableToConnect = true;
        }
    }
    public void UpdateGreen()
    {
        Debug.Log("Hi?");
        greenChipsHave++;
        greenChipsNeeded--;
        Debug.Log("Hello?");
        greenChipText.text = "x" + greenChipsNeeded.ToString();
        if (greenChipsNeeded == 0)
        {
            greenChipsDone = true;
        }
        if (greenChipsHave == greenChipLimit)
        {
            Debug.Log("Exceeded limit");
            connection.GetComponent<Connection>().connectionLostPanel.SetActive(true);
            connection.GetComponent<Connection>().signalStrength = 0;
        }
        if (redChipsDone && greenChipsDone && blueChipsDone)
        {
            Debug.Log("Able to connect!");
            connection.GetComponent<Connection>().ableToConnect = true;
        }
    }
    public void UpdateBlue()
    {
        blueChipsHave++;
        blueChipsNeeded--;
        blueChipText.text = "x" + blueChipsNeeded.ToString();
        if(blueChipsNeeded == 0)
        {
            blueChipsDone = true;
        }
        if (blueChipsHave == blueChipLimit)
        {
            Debug.Log("Exceeded limit");
            connection.GetComponent<Connection>().connectionLostPanel.SetActive(true);
            connection.GetComponent<Connection>().signalStrength = 0;
        }
        if (redChipsDone && greenChipsDone && blueChipsDone)
        {
            Debug.Log("Able to connect!");
            connection.GetComponent<Connection>().ableToConnect = true;
        }
    }
    public void ResetTracking()
    {
        // This is used if the player loses connection
        // Whatever chips they have collected so far are dropped, and they must try again
        redChipsHave = 0;
        blueChipsHave = 0;
        greenChipsHave = 0;
        redChipsNeeded = redChipsDefault;
        greenChipsNeeded = greenChipsDefault;
        blueChipsNeeded = blueChipsDefault;
        // The goals must be met again, and the texts show the restored counts.
        redChipsDone = false;
        greenChipsDone = false;
        blueChipsDone = false;
        connection.GetComponent<Connection>().ableToConnect = false;
        redChipText.text = "x" + redChipsNeeded.ToString();
        greenChipText.text = "x" + greenChipsNeeded.ToString();
        blueChipText.text = "x" + blueChipsNeeded.ToString();
    }
}
