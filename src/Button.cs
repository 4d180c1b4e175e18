/*
 * Turns an Image into a hover-and-click button driven by EventSystem pointer events. Entering the
 * button greys it and marks it highlighted, and leaving turns it white again. A click counts only
 * while highlighted: the button reports itself to UI_Core.CheckClicked and then resets itself to
 * unclicked and white.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// The flag is cleared right after CheckClicked, so it reads true only during that call.
    /// </summary>
    private bool isClicked = false;
    private bool isHighlighted = false;
    private UI_Core uiCore;
    private Image buttonImage;

    public bool IsClicked
    {
        get { return isClicked; }
    }

    void Start()
    {
        uiCore = UI_Core.Instance;
        buttonImage = GetComponent<Image>();
        if (buttonImage == null)
        {
            Debug.LogError("ButtonBehavior: No Image component found on this GameObject.");
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Mouse Enter");
        HighlightButton();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        RemoveHighlight();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ToggleClicked();
    }

    private void HighlightButton()
    {
        buttonImage.color = Color.gray;
        isHighlighted = true;
    }
    private void RemoveHighlight()
    {
        buttonImage.color = Color.white; // Revert to default color
        isHighlighted = false;
    }

    private void ToggleClicked()
    {
        // Only HighlightButton sets this flag, so a click that arrives without a prior pointer
        // enter is ignored.
        if (isHighlighted)
        {
            isClicked = !isClicked;
            buttonImage.color = isClicked ? Color.green : Color.gray;

            if (isClicked)
            {
                uiCore.CheckClicked(this);
                // Because of this reset, isClicked is false whenever a click arrives, so every
                // highlighted click flips it to true and reaches CheckClicked again.
                isClicked = !isClicked; // Reset the state
                buttonImage.color = Color.white; // Revert to default color
            }
        }
    }
}
