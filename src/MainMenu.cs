/*
 * Button handlers that load menu or level scenes by build index, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class MainMenu : MonoBehaviour
{

    public int levelMainMenu;

    public int levelToLoad = 1;

    public int levelToLoadButton1 = 2;
    
    



    public void Back()
    {
        SceneManager.LoadScene(levelMainMenu);
        Debug.Log("pressed back");
    }


    public void Play()
    {
        SceneManager.LoadScene(levelToLoad);
    }

    public void Level1()
    {
        // LoadLv1 reads this index (3) as the scene to load after scene levelToLoadButton1 opens.
        LoadLv1.LvlToload = 3;
        SceneManager.LoadScene(levelToLoadButton1);

    }

    public void Quit()
    {
     
       
        Application.Quit();
    }
}
