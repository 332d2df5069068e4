/*
 * Handles clicks and hover on menu toggles and team buttons. Round-count and difficulty toggles
 * pass their choice to GameManager. Team buttons either give a team a point in parts 1 and 2 or
 * pick the team that scores in part 3. Hover and release show or hide the second child, which
 * serves as a highlight icon; on toggles that icon follows the toggle's state rather than the
 * pointer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonsHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public void OnRoundToggleValueChanged()
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle.isOn)
        {
            // The round count is read from the label of the "Text" child, so a label of "5" sets
            // five rounds in every part; a label that is not a number makes Convert.ToInt32 throw.
            int nb = Convert.ToInt32(transform.Find("Text").GetComponent<Text>().text);
            GameManager.Instance.SetNumberOfRounds(nb);
        }
        ToggleChoice(toggle.isOn);
    }
    public void OnDifficultyToggleValueChanged(int mode)
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle.isOn)
        {
            GameManager.Instance.SetDifficulty(mode);
        }
        ToggleChoice(toggle.isOn);
    }

    /// <summary>
    /// Finds the team whose name matches the button label. In part 3 it records that team and opens
    /// the number-of-words choice, returning before NextTeam so the turn advances only after the
    /// count is picked.
    /// </summary>
    public void OnPart1TeamButtonClick(Text name)
    {
        foreach (TeamStats team in GameManager.Instance.teams)
        {
            if (team.name == name.text)
            {
                if (GameManager.Instance.CurrentPart == 3)
                {
                    UIManager.Instance.DisplayNumberOfWords();
                    GameManager.Instance.SetTheWinningTeam(team);
                    return;
                }
                else
                {
                    GameManager.Instance.AddPointsToTeam(team.id, 1);
                }
                break;
            }
        }
        GameManager.Instance.NextTeam();
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        ToggleIcon(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ToggleIcon(false);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ToggleIcon(false);
    }

    private void ToggleIcon(bool active)
    {
        Transform icon = null;
        // A button with one child has no icon and is left untouched.
        if (transform.childCount > 1)
        {
            icon = transform.GetChild(1);
        }
        if (icon != null)
        {
            Toggle toggle = transform.GetComponent<Toggle>();
            if (toggle != null)
            {
                ToggleChoice(toggle.isOn);
            }
            else
            {
                ToggleChoice(active);
            }
        }
    }

    /// <summary>
    /// Expects a second child; the toggle handlers call this without the child-count check that
    /// ToggleIcon makes.
    /// </summary>
    private void ToggleChoice(bool active)
    {
        transform.GetChild(1).gameObject.SetActive(active);
    }
}
