using UnityEngine;

// Creates scriptable objects of the MeritBadge class, one for each achievement
// shown in the achievements menu.
[CreateAssetMenu(fileName = "NewBadge", menuName = "Achievements/Badge")]
public class MeritBadge : ScriptableObject {
    /// <summary>
    /// new hides Object.name, so the display name is kept apart from the asset name.
    /// </summary>
    new public string name = "New Badge";
    public Sprite icon;
    public string description = "Description";

    //The quest whose Success earns the badge; with none the badge stays locked.
    public string questName;
}
