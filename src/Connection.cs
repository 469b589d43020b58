/*
 * Drives a drag-to-connect wire. A mouse press appends a line point anchored at the dragged
 * object. Dragging moves the object and drains signalStrength by distance moved, while Update
 * draws the line's live end. 2D trigger entries record which chip or target is near and where to
 * snap. Release snaps the object to that point and either reports the chip's color to ChipTracker,
 * or on the target shows a loss or a win and passes the remaining strength to HackingMinigame. The
 * proximity flags are shared between trigger callbacks and release, which clears them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Connection : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    /// <summary>
    /// Decides, when the target is reached, whether the release wins or shows the connection-lost
    /// panel.
    /// </summary>
    public bool ableToConnect;
    private bool hasConnected;

    public GameObject chipTracker;

    /// <summary>
    /// Drained while dragging; when it reaches 0, hasStrength turns false and dragging stops moving
    /// the object.
    /// </summary>
    public float signalStrength;
    public float maxStrength;
    public UnityEngine.UI.Image signalBar;
    private bool hasStrength;
    private float stabilityUsed;
    public float lossMultiplier;

    public bool hasLetGo;

    private Vector3 curPosition;
    private Vector3 previousPosition;

    private bool isDragging;
    private bool isNearPeg;
    
    /// <summary>
    /// Set by the trigger callbacks and read, then cleared, on release. Every assignment path
    /// leaves at most one of them true.
    /// </summary>
    public bool isNearTarget;
    public bool isNearRed;
    public bool isNearGreen;
    public bool isNearBlue;

    public GameObject currentChip;
    /// <summary>
    /// Position of the last 2D trigger entered; the dragged object returns here on release.
    /// </summary>
    public Vector3 snapPoint;


    private LineRenderer lr;
    /// <summary>
    /// Index of the line point that follows the cursor; it must stay below lr.positionCount.
    /// </summary>
    public int currentLRP;

    public GameObject connectionLostPanel;
    public GameObject winPanel;

    public HackingMinigame gm;

    /// <summary>
    /// Needs an object tagged GameController that has HackingMinigame, and a LineRenderer on this
    /// object.
    /// </summary>
    public void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<HackingMinigame>();
        lr = GetComponent<LineRenderer>();
        hasStrength = true;
    }
    public void Update()
    {
        // Redraws the live end of the line each frame during a drag; OnMouseDrag reads this same
        // point back as its distance reference.
        if(isDragging == true && hasStrength == true)
        {
            lr.SetPosition(currentLRP, curPosition);
            Debug.Log("Dragging");
        }
    }
    private void OnMouseDown()
    {
        // Growing positionCount along with currentLRP keeps the index valid, provided currentLRP
        // started one below the count.
        currentLRP = currentLRP + 1;
        lr.positionCount = lr.positionCount + 1;
        hasLetGo = false;
        lr.SetPosition(currentLRP, transform.position);
        // The offset keeps the grab point under the cursor instead of jumping the object's centre
        // to it.
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        offset = transform.position - Camera.main.ScreenToWorldPoint(
            new Vector3(Input.mousePosition.x, Input.mousePosition.y,
            screenPoint.z));
    }

    private void OnMouseDrag()
    {
        if (hasStrength == true)
        {
            isDragging = true;
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                screenPoint.z);
            curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
            // the signal should be removed based on distance - ex: the farther away from the previous peg, the more it should be removed.
            Vector3 previousPosition = lr.GetPosition(currentLRP);
            float distanceApart = Vector3.Distance(curPosition, previousPosition);
            stabilityUsed = distanceApart * lossMultiplier;
            signalStrength = signalStrength - stabilityUsed;
            signalBar.fillAmount = (signalStrength / maxStrength);
            if(signalStrength <= 0)
            {
                hasStrength = false;
                connectionLostPanel.SetActive(true);
            }

            // After a win has been recorded, an emptied signal is refilled to maxStrength.
            if(ableToConnect == true && hasConnected == true && signalStrength <= 0)
            {
                signalStrength = maxStrength;
            }
        }
    }

    private void OnMouseUp()
    {
        isDragging = false;
        hasLetGo = true;
        // Both branches return the object to snapPoint; only the else branch refunds
        // stabilityUsed, which holds just the last drag step's cost.
        if (isNearPeg == true)
        {
            transform.position = snapPoint;
            lr.SetPosition(currentLRP, transform.position);
        }
        else
        {
            transform.position = snapPoint;
            lr.SetPosition(currentLRP, snapPoint);
            signalStrength = signalStrength + stabilityUsed;
        }

        

        // A win stores the remaining strength in staticStability, which HackingMinigame.NextStage
        // applies as the next stage's starting and maximum strength.
        if(isNearTarget == true)
        {
            if(ableToConnect == false)
            {
                Debug.Log("Beep");
                connectionLostPanel.SetActive(true);
            }
            else 
            {
                winPanel.SetActive(true);
                hasConnected = true;
                Time.timeScale = 1;
                transform.position = snapPoint;
                lr.SetPosition(currentLRP, transform.position);
                gm.staticStability = signalStrength;
                Debug.Log("You won!");
            }
        }
        else
        {
            // At most one chip color is reported per release, checked red, then green, then blue.
            if (isNearRed == true)
            {
                isNearRed = false;
                chipTracker.GetComponent<ChipTracker>().UpdateRed();
            }
            else if (isNearGreen == true)
            {
                isNearGreen = false;
                chipTracker.GetComponent<ChipTracker>().UpdateGreen();
            }
            else if (isNearBlue == true)
            {
                isNearBlue = false;
                chipTracker.GetComponent<ChipTracker>().UpdateBlue();
            }
        }

        // The Captured tag lets Peg keep this chip's outline when the player leaves it.
        if (currentChip != null)
        {
            currentChip.tag = "Captured";
            currentChip.GetComponent<SpriteRenderer>().material.SetFloat("_InnerOutlineFade", 0.025f);
            currentChip = null;
        }

        // Clearing every flag stops a later release from acting on a stale proximity.
        isNearRed = false;
        isNearBlue = false;
        isNearGreen = false;
        isNearTarget = false;

    }
    /// <summary>
    /// Uses 3D trigger callbacks and needs no layer match, unlike OnTriggerEnter2D below.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "RedChip")
        {
            Debug.Log("Near Red");
            isNearRed = true;
            isNearGreen = false;
            isNearBlue = false;
            isNearTarget = false;
        }
        else if (other.gameObject.tag == "GreenChip")
        {
            Debug.Log("Near Green");
            isNearRed = false;
            isNearGreen = true;
            isNearBlue = false;
            isNearTarget = false;
        }

        else if (other.gameObject.tag == "BlueChip")
        {
            Debug.Log("Near Blue");
            isNearRed = false;
            isNearGreen = false;
            isNearBlue = true;
            isNearTarget = false;
        }

        else if (other.gameObject.tag == "Target")
        {
            Debug.Log("Near Target");
            isNearRed = false;
            isNearGreen = false;
            isNearBlue = false;
            isNearTarget = true;
        }
    }

    /// <summary>
    /// The color and target flags need layer 11, but currentChip, snapPoint and isNearPeg are set
    /// for any 2D trigger entered.
    /// </summary>
    private void OnTriggerEnter2D (Collider2D collision)
    {
        if (collision.gameObject.layer == 11 && collision.gameObject.tag == "RedChip")
        {
            Debug.Log("Near Red");
            isNearRed = true;
            isNearGreen = false;
            isNearBlue = false;
            isNearTarget = false;

        }

        else if (collision.gameObject.layer == 11 && collision.gameObject.tag == "GreenChip")
        {
            Debug.Log("Near Green");
            isNearRed = false;
            isNearGreen = true;
            isNearBlue = false;
            isNearTarget = false;

        }

        else if (collision.gameObject.layer == 11 && collision.gameObject.tag == "BlueChip")
        {
            Debug.Log("Near Blue");
            isNearRed = false;
            isNearGreen = false;
            isNearBlue = true;
            isNearTarget = false;

        }

        else if (collision.gameObject.layer == 11 && collision.gameObject.tag == "Target")
        {
            Debug.Log("Near Blue");
            isNearRed = false;
            isNearGreen = false;
            isNearBlue = false;
            isNearTarget = true;
            // Reaching the target also pins the current line point at this object's position.
            lr.SetPosition(currentLRP, transform.position);
        }

        currentChip = collision.gameObject;
        snapPoint = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z);
        isNearPeg = true;

        Debug.Log("near peg");
    }

    /// <summary>
    /// Reloads the current scene by its build index.
    /// </summary>
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
