/*
 * Drives the menus through the static MenuID and PlayTheme. The Start and Exit buttons set MenuID
 * and restart PLmove.TransitionTimer. Once the timer passes 1, Update acts on MenuID: 1 shows the
 * play UI and unpauses, and 3 reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainTITLE : MonoBehaviour
{
    public GameObject UIplay;
    public GameObject mainMenu;
    public GameObject Pause;
    public GameObject End;
    public AudioSource buttonClick;
    public AudioSource theme;

    public static int MenuID;
    public static int PlayTheme;
    void Start()
    {
        MenuID = 0;
        PlayTheme = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // PlayTheme 1 starts the theme once; moving it to 2 stops the theme restarting every
        // frame.
        if (PlayTheme == 1)
        {
            theme.Play();
            theme.volume = 0.858f;
            PlayTheme = 2;
        }
        if (PLmove.TransitionTimer > 1)
        {
            if (MenuID == 1)
            {
                UIplay.SetActive(true);
                mainMenu.SetActive(false);
                PLmove.Paused = false;
                PLmove.OnMainTitle = false;
            }
            else if (MenuID == 3)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
        // The theme fades by 0.1 per second whenever MenuID is neither 0 nor 4, so from 0.858 it
        // is silent after about 8.6 seconds.
        if (MenuID != 0 && theme.volume >= 0 && MenuID != 4)
        {
            theme.volume -= Time.deltaTime / 10;
        }
    }
    public void ButtonPresed()
    {
        buttonClick.Play();
    }
    public void StartPressed()
    {
        PLmove.TransitionTimer = 0;
        MenuID = 1;
    }
    public void ExitPressed()
    {
        PLmove.TransitionTimer = 0;
        MenuID = 3;
    }
    
    /// <summary>
    /// Reloads at once, with no transition, unlike ExitPressed.
    /// </summary>
    public void ExitPressedGGGGG()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    
    public void EndGame()
    {
        Application.Quit();
    }
    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }
}
