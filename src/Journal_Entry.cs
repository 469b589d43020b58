using UnityEngine;
using UnityEngine.UI;

public class Journal_Entry : MonoBehaviour
{
    public string titleText;
    public string bodyText;
    public GameObject title;
    public GameObject body;
    // Start is called before the first frame update
    public void Start()
    {
        // Title and body each need a Text component, or GetComponent returns null and this throws.
        title.GetComponent<Text>().text = titleText;
        body.GetComponent<Text>().text = bodyText;
    }
}
