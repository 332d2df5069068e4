/*
 * Keeps the list of themes chosen with the toggles under this object, capped at
 * GameManager.nbThemesMax. Turning a toggle on at the cap drops the theme added last and unticks
 * its toggle. The Next button turns interactable only once the list is full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script handles toggles of scroll views.
/// There is a max of 6 possibilities.
/// </summary>
public class ToggleOptions : MonoBehaviour
{
    private List<string> themes = new List<string>();
    public List<string> Themes
    {
        get
        {
            return themes;
        }
    }

    public void OnThemeClick(Toggle toggle)
    {
        string theme = toggle.transform.GetChild(0).GetComponent<Text>().text;
        if (!toggle.isOn)
        {
            DeleteTheme(theme);
        }
        else
        {
            if (themes.Count >= GameManager.Instance.nbThemesMax)
            {
                // With a cap of 6, ticking a seventh theme unticks the sixth one chosen, so the
                // count stays at six.
                DeleteTheme(themes[themes.Count - 1]);
            }
            AddTheme(theme);
        }
        UIManager.Instance.OnToggleValueChanged(toggle);
        UIManager.Instance.MakeNextButtonInteractable(themes.Count >= GameManager.Instance.nbThemesMax);
    }

    public void AddTheme(string theme)
    {
        themes.Add(theme);
    }

    private void DeleteTheme(string theme)
    {
        // The toggle is found by its label text; the theme is removed only when a matching child
        // exists.
        foreach (Transform item in this.transform)
        {
            if (item.GetChild(0).GetComponent<Text>().text == theme)
            {
                Toggle toggle = item.GetComponent<Toggle>();
                toggle.isOn = false;
                UIManager.Instance.OnToggleValueChanged(toggle);
                themes.Remove(theme);
                break;
            }
        }
    }
}
