using UnityEngine;

public class Journal : MonoBehaviour
{
	//Array of journal entries.
	public GameObject[] entries;
	//Current Entry Chosen.
	public int entryIndex;
	//Function for whether the entry is active.
	public GameObject currentEntry;

	public GameObject previousEntry;

    // Start is called before the first frame update
    public void Start()
    {
        //Set journal as default open.
        currentEntry = entries[entryIndex];
        currentEntry.SetActive(true);
    }

    // Update is called once per frame
    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftArrow)) {
        	//Switch to the last page
        	entryIndex -=1;
        	// Wraps to the last page. With 4 entries, going left from 0 gives 3.
        	if(entryIndex < 0)
        	{
        		entryIndex = entries.Length - 1;
        	}
        	previousEntry = currentEntry;
        	UpdateJournalEntry();
        }
        if(Input.GetKeyDown(KeyCode.RightArrow)) {
        	//Switch to the next page
        	entryIndex +=1;
        	// Wraps to the first page. With 4 entries, going right from 3 gives 0.
        	if(entryIndex >= entries.Length)
        	{
        		entryIndex = 0;
        	}
        	previousEntry = currentEntry;
        	UpdateJournalEntry();
        }
    }

    //Function for whether the current entry is active on the Journal.
    void UpdateJournalEntry()
    {
    	/* 
    	 * Array for entries*/
	   currentEntry = entries[entryIndex];

	    // Every entry is hidden first, so exactly one page is visible afterwards.
	    foreach(GameObject entry in entries)
	    {
	    	entry.SetActive(false);
	    }
	    
	    /* 
	     * Decide which entry can be seen */
	    previousEntry.SetActive(false);
	    currentEntry.SetActive(true);
	    Debug.Log("updated entry");
    }
}
