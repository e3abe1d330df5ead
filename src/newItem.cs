/*
 * Toggles a news item between a focused state and a resting state. WatNews flips isActive and
 * messages the office and text objects. Update eases the item toward newsFocusPos or back to where
 * it started.
 */
using System;
using UnityEngine;

[Serializable]
public class newItem : MonoBehaviour
{
    public int newsNumber;
    public GameObject textRef;
    public GameObject officeRef;
    public Transform newsFocusPos;
    public bool isActive;
    public Vector3 origPos;
    public GameObject blockOther;

    public virtual void Start()
    {
        // Records the resting local position that Update returns to.
        origPos = transform.localPosition;
    }
    public virtual void WatNews()
    {
        if (!isActive)
        {
            isActive = true;
            officeRef.SendMessage("ShowPop", newsNumber);
            textRef.SendMessage("On");
            blockOther.SetActive(true);
        }
        else
        {
            isActive = false;
            textRef.SendMessage("Off");
            blockOther.SetActive(false);
        }
    }
    public virtual void Update()
    {
        // Resting lerps in local space at rate 9, and focus lerps in world space at rate 7; each
        // frame covers a deltaTime-scaled share of the remaining gap.
        if (!isActive)
            transform.localPosition = Vector3.Lerp(transform.localPosition, origPos, Time.deltaTime * 9); else transform.position = Vector3.Lerp(transform.position, newsFocusPos.position, Time.deltaTime * 7);
    }
    public virtual void Main()
    {
    }
}
