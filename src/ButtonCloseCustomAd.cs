/*
 * Clicking hides the custom ad by calling Show(false) on the CustomAdController of this object's
 * parent, so the button must be a child of that controller's object.
 */
using UnityEngine;

public class ButtonCloseCustomAd : MonoBehaviour
{
    void OnMouseDown()
    {
        this.transform.parent.gameObject.GetComponent<CustomAdController>().Show(false);
    }
}
