/*
 * Passes this toggle's click to the ToggleOptions on its parent, which keeps the list of chosen
 * themes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSimple : MonoBehaviour
{
    public void OnClickToggle()
    {
        transform.parent.GetComponent<ToggleOptions>().OnThemeClick(GetComponent<Toggle>());
    }
}
