using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Lets the contract pen be dragged across the canvas, shows a tip once dragging starts, and closes
/// the contract scene when Return is pressed.
/// </summary>
public class FeatherPen : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform transform;

    public Canvas canvas;

    public GameObject nextTrigger;
    public GameObject tip;

    // Start is called before the first frame update
    void Start()
    {
        transform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true for one frame only, so the fade, quest update and next conversation
        // each fire once per key press.
        if (Input.GetKeyDown(KeyCode.Return))   // if return is pressed, start decorative animation
        {
            //begin fade out
            canvas.GetComponent<Animator>().SetTrigger("FadeOut");

            //Set the quest state
            QuestLog.SetQuestState("Sign Contract", QuestState.Success); ;

            //begin the next conversation
            nextTrigger.GetComponent<DialogueSystemTrigger>().OnUse();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        tip.SetActive(true);    //show tip after pen has been touched
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The position as a screenspace point divided by screenspace units of area
        transform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
    }

    IEnumerator LoadNextConvo()
    {
        yield return new WaitForSeconds(1.0f);
    }
}
