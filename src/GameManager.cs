using UnityEngine.UI;
using UnityEngine;

/*GameManager instaziato all'inizizio del gioco salvo hiscore e quando ho finito
 * le vite fade in nella scena main menu (pag:90).Score diventa statica per accedere agli altri
 * script (pag:97)
 */
public class GameManager : MonoBehaviour {

    public static GameManager instance;

    //Gestisco il punteggio acquisito nella partita
    public static int Score { get; set; }

    public static int HiScore { get; set; }

    public static int LifePlayer { get; set; }

    public static int OneMoreLifeAd { get; set; }

    public static int GoldScore { get; set; }

    public static float Minuts { get; set; }
    public static float Seconds { get; set; }

    //Gestisco la vita del player e delle visualizzazioni in UI
    public float Starthealth { get; set; }

    //Vita iniziale del player 1
    public int StartLifePlayer { get; set; }

    //Vita corrente del player
    public float Health { get; set; }

    //UI riguardante la vita
    public Text healthText;
    public Image healthBar;

    public Image digitalHealth;
    public Text textLife;

    //UI riguardante lo score
    public Text scoreValue;
    public Text hiScoreValue;

    private void Awake()
    {
        //Vita iniziale
        Starthealth = 100;
        Health = Starthealth;

        //1 vita inizio e 1 vita guardando Ads
        OneMoreLifeAd = 0;
        StartLifePlayer = 1;

        if(PlayerPrefs.HasKey("OneMoreLife"))
        {
            OneMoreLifeAd = PlayerPrefs.GetInt("OneMoreLife");
        }
        else
        {
            OneMoreLifeAd = 0;
        }

        Score = 0;
        GoldScore = 0;

        // For example, 1 starting life plus 1 stored gives 2 lives.
        LifePlayer = StartLifePlayer + OneMoreLifeAd;

        PlayerPrefs.SetInt("OneMoreLife", 0);

        //Minuti e secondi dall inizio
        Minuts = 2;
        Seconds = 30;

        //Se esiste qualcosa senza premere start non partire
        if (instance != null)
            return;

        instance = this;
    }

    private void OnEnable()
    {
        //leggo il punteggio massimo salvato al lancio del personaggio
        if (PlayerPrefs.HasKey("HiScore"))
        {
            // Read on every enable. hiScoreValue must be assigned.
            HiScore = PlayerPrefs.GetInt("HiScore");
        }
        else
        {
            HiScore = 0;
        }
        //nel caso non ce l'ho 0 altrimenti il punteggio salvato
        hiScoreValue.text = HiScore.ToString();
    }

    void Update()
    {
        //aggiorno il punteggio in tempo reale che prendo dalle uccisioni dei nemici
        scoreValue.text = Score.ToString();

        //se il punteggio attuale e maggiore allora lo salvo e visulazzo
        if (HiScore < Score)
        {
            hiScoreValue.text = Score.ToString();
            HiScore = Score;
        }
    }
}
