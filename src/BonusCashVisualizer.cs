/*
 * Spawns a short-lived cash pop-up as a child of this object each time TipEarned runs, spreading
 * successive pop-ups to opposite sides.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusCashVisualizer : MonoBehaviour
{
    public GameObject CashPopup;
    public float minMaxX;
    public float minMaxY;
    /// <summary>
    /// x offset of the previous pop-up, used to mirror the next one.
    /// </summary>
    public float lastX;

    public BonusCashVisualizer()
    {
        minMaxX = 2;
        minMaxY = 1;
    }

    /// <summary>
    /// Places one cash pop-up at a random spot around this object and hides and removes it after 0.8
    /// seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator TipEarned()
    {
        var ImgPos = new Vector3();
        var Popup = (GameObject)Instantiate(CashPopup, transform.position, transform.rotation);
        Popup.transform.parent = transform;
        // Doubling before the clamp pushes many picks to the edges: with minMaxX 2, a roll of 1.3
        // becomes 2.6 and is clamped to 2.
        ImgPos.x = Mathf.Clamp(UnityEngine.Random.Range(-minMaxX, minMaxX) * 2, -minMaxX, minMaxX);
        ImgPos.y = UnityEngine.Random.Range(-minMaxY, minMaxY);
        // A new x on the same side as lastX is flipped, so pop-ups alternate left and right; a
        // lastX of 0 keeps the pick.
        if (ImgPos.x > 0 && lastX > 0)
        {
            ImgPos.x = ImgPos.x * -1;
        }
        else if (ImgPos.x < 0 && lastX < 0)
        {
            ImgPos.x = ImgPos.x * -1;
        }
        // Pop-ups near the centre (|x| < 1) are pushed up or down to 0.6–1.1, so a y of -0.2
        // becomes -0.6.
        if (ImgPos.x < 1 && ImgPos.x > -1)
        {
            if (ImgPos.y >= 0)
            {
                ImgPos.y = Mathf.Clamp(ImgPos.y, 0.6f, 1.1f);
            }
            else
            {
                ImgPos.y = Mathf.Clamp(ImgPos.y, -1.1f, -0.6f);
            }
        }
        lastX = ImgPos.x;
        Popup.transform.localPosition = ImgPos;
        yield return new WaitForSeconds(0.8f);
        Popup.gameObject.SetActive(false);
        Destroy(Popup);
    }

    public virtual void Main()
    {
    }
}
