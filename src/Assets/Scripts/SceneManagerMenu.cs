/*
 * Drives the main menu. On start it loads the top scores and writes them into two matching text
 * columns, and its buttons load scene 1, swap the leaderboard panel with the main buttons, or
 * quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManagerMenu : MonoBehaviour
{
    public GameObject leaderboard;
    public GameObject buttons;
    public GameObject back;

    public GameObject nameObject;
    public GameObject scoresObject;
    private Text names;
    private Text scores;


    // Start is called before the first frame update
    void Start()
    {
        names = nameObject.GetComponent<Text>();
        scores = scoresObject.GetComponent<Text>();
        string nameLines = string.Empty;
        string scoreLines = string.Empty;
        // A blocking network call, so Start waits for the server's answer.
        ScoreList scoreList = DataManager.getTopScores();
        // Both strings gain one line per entry in the same order, so each rank and name lines up
        // with its score; the first entry yields "1 " plus its username beside its score.
        for (int i = 0; i < scoreList.scores.Count; i++)
        {
            nameLines = nameLines + (i + 1) + " " + scoreList.scores[i].username + "\n";
            scoreLines = scoreLines + scoreList.scores[i].score + "\n";
        }
        names.text = nameLines;
        scores.text = scoreLines;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void playButton()
    {
        SceneManager.LoadSceneAsync(1);
    }
    
    public void challengeButton()
    {
        SceneManager.LoadSceneAsync(1);
    }

    public void leaderboardButton()
    {
        buttons.SetActive(false);
        back.SetActive(true);
        leaderboard.SetActive(true);
    }

    public void backButton()
    {
        leaderboard.SetActive(false);
        back.SetActive(false);
        buttons.SetActive(true);
    }
    public void quitButton()
    {
        Application.Quit();
    }
}
