/*
 * Handles the main menu. Picking a language stores it on GameManager and has UIManager reapply the
 * menu texts, and the quit button closes the application.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    private GameManager gameManager;
    private UIManager uiManager;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        uiManager = FindObjectOfType<UIManager>();
    }

    public void OnLanguageButtonClick(string language)
    {
        gameManager.Language = language;
        uiManager.SetLanguageMenus();
    }

    public void OnQuitButtonClick()
    {
        Application.Quit();
    }
}
