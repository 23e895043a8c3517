using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause toggle, plus an ad shown before a retry or a return to the menu.
/// </summary>
public class PauseMenu : MonoBehaviour {

    //Controllo se in pausa
    public static bool GameIsInPause = false;

    //Gameobject pausa
    [SerializeField]
    private GameObject uiPause;

    //Telecamera per audio pausa
    [SerializeField]
    private Camera mainCamera;

    //Audiosource sulla camera per la pausa
    private AudioSource masterAudio;

    //Animazione tra le scene
    public SceneFader sceneFader;

    private string gameId = "YOUR_GAME_ID";
    private bool testMode = false;

    //Scena menu
    public int menuSceneNum = 1; //Assegno partire al primo liv

    // Use this for initialization
    void Start () {

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, testMode);
        }

        masterAudio = mainCamera.GetComponent<AudioSource>();

    }

    //Toogle le pause
    public void Toogle()
    {
        //Toogle del menu pausa
        uiPause.SetActive(!uiPause.activeSelf);
        //Se il menu e attivo eseguo il codice
        if (uiPause.activeSelf)
        {
            //blocco il tempo
            Time.timeScale = 0;
            GameIsInPause = true;

            masterAudio.Pause();
        }
        else //Sblocco il tempo se il menu e disattivo
        {
            Time.timeScale = 1;
            GameIsInPause = false;
            masterAudio.Play();
        }
    }

    //Play Adv e ritorno a playing
    public void Retry()
    {
        ShowRewardedAdRetry();
    }

    //Play Adv e ritorno a Menu
    public void Menu()
    {
        ShowRewardedAdMenu();
    }

    //Chiama Toggle per attivare/disattivare pausa
    public void Continue()
    {
        Toogle();
    }

    //Mostra l'Adv incentivato quando finisce ritorna al Menu
    public void ShowRewardedAdMenu()
    {
        // If the ad is not ready the game goes on as after a failed ad.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResultMenu };
            Advertisement.Show("rewardedVideo", options);
        }
        else HandleShowResultMenu(ShowResult.Failed);
    }

    //Mostra Adv video e ritorna su scena attiva
    public void ShowRewardedAdRetry()
    {
        // Uses the "video" placement, while the menu path uses "rewardedVideo".
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResultRetry };
            Advertisement.Show("video", options);
        }
        else HandleShowResultRetry(ShowResult.Failed);
    }

    //Funzione che va a destinazione se clicco sul'ADV
    private void HandleShowResultMenu(ShowResult result)
    {
        switch (result)
        {

            // timeScale persists across scene loads, so it is reset before fading to avoid
            // starting the menu frozen.
            case ShowResult.Finished:
                        //Metto il tempo che passa sta fermo
                        Time.timeScale = 1;
                        //scena Menu
                        sceneFader.FadeTo(menuSceneNum);
                        // Reset only on the menu path; retry leaves it as is.
                        LoadLv1.LvlToload = 0;
                        break;
                // Skipped or failed ads go on to the menu too, so the game is not left paused.
                case ShowResult.Skipped:

                        goto case ShowResult.Finished;
                case ShowResult.Failed:

                        goto case ShowResult.Finished;
        }
    }

    //Cosa fa tasto retry (live)
    private void HandleShowResultRetry(ShowResult result)
    {
        switch (result)
        {

            // Whatever the ad's result, the scene reloads by its build index.
            case ShowResult.Finished:
                //Metto il tempo che passa sta fermo
                Time.timeScale = 1;
                //ritorno sulla scena attiva
                sceneFader.FadeTo(SceneManager.GetActiveScene().buildIndex);
                break;
            case ShowResult.Skipped:

                        goto case ShowResult.Finished;
            case ShowResult.Failed:

                        goto case ShowResult.Finished;
        }
    }
}
