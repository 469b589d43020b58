using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplay : MonoBehaviour
{
    public Text nameTxt;
    public Text descTxt;
    // Start is called before the first frame update
    public void Start()
    {
        nameTxt.text = "Click badges to view achievements.";
        descTxt.text = "";
    }

    //Update the name and description of the badge we're showing.
    public void UpdateFocus(MeritBadge badge) {
        nameTxt.text = badge.name;
        descTxt.text = badge.description;
    }
}
