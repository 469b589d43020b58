/*
 * Shows a badge's icon and makes its button clickable only when its quest has succeeded in the
 * Dialogue System quest log; otherwise it shows the placeholder and disables the button. Clicking
 * passes the badge's info to the AchievementDisplay above it.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class Badge : MonoBehaviour
{
    public MeritBadge badgeInfo;
    public Sprite placeholderSprite;
    public Image badgeImg;
    public Button button;

    //Set the sprite and interactibility of the badge for the achievements menu.
    void Start()
    {
        // A null quest name skips the quest lookup entirely.
        if(badgeInfo.questName == null) {
            badgeImg.sprite = placeholderSprite;
            button.interactable = false;
        }
        else {
            if(QuestLog.GetQuestState(badgeInfo.questName) == QuestState.Success) {
                Debug.Log("Hi");
                badgeImg.sprite = badgeInfo.icon;
                button.interactable = true;
            }
            else {
                badgeImg.sprite = placeholderSprite;
                button.interactable = false;
            }
        }
    }

    public void ShowBadgeInfo()
    {
        // Uses the nearest AchievementDisplay on this object or one of its parents.
        GetComponentInParent<AchievementDisplay>().UpdateFocus(badgeInfo);
    }
}
