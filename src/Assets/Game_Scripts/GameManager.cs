/*
 * Keeps score, plays movement and death sounds, and switches scenes. addScore runs on each
 * accepted step; it updates a per-scene counter and a static total that outlives scene loads. The
 * level label text picks which target count is shown. PlayerDied and PlayerWin stop the music and
 * freeze play by setting Time.timeScale to zero. Restart resets both counters, restores the time
 * scale and reloads the scene named by the label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text scoreText;
    public Text winner;
    public Text level_points;

    public Text gameOverText;
    public Text Level;

    /// <summary>
    /// Static, so it carries over when a scene load replaces this component, such as going from
    /// Level1 to Level2.
    /// </summary>
    public static int total_score = 0;

    /// <summary>
    /// Step targets shown as the denominator of level_points, e.g. "3/12" after three steps in
    /// Level 1.
    /// </summary>
    private static int level1points = 12;
    private static int level2points = 19;

    public AudioSource moving;
    public AudioSource death;
    public AudioSource backgroundmusic;

    private int score;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "Points:" + total_score;
    }

    public int keeping_points()
    {
        return total_score;
    }

    public void addScore()
    {
        moving.Play();
        score++;
        total_score++;
        if (Level.text =="Level 1")
        {
            level_points.text = score + "/" + level1points;
        }

        if (Level.text == "Level 2")
        {
            level_points.text = score + "/" + level2points;
        }



    }

    public void PlayerDied()
    {
        backgroundmusic.Stop();
        death.Play();
        gameOverText.enabled = true;
        Time.timeScale = 0f;
    }

    public void Restart()
    {
        score = 0;
        total_score = 0;
        scoreText.text = "Points: " + score;
        Time.timeScale = 1;
        if (Time.timeScale == 0)
        {
            Debug.Log("entro en la condicion");
            Time.timeScale = 1;
        }
        if (Level.text == "Level 1")
        {
            SceneManager.LoadScene("Level1");
            level_points.text = score + "/" + level1points;
        }

        if (Level.text == "Level 2")
        {
            SceneManager.LoadScene("Level2");
            level_points.text = score + "/" + level2points;
        }

        
    }

    public void PlayerWin()
    {
        backgroundmusic.Stop();          
        winner.enabled = true;
        Time.timeScale = 0f;
    }

    public void LoadLvl2()
    {
        SceneManager.LoadScene("Level2");
    }

    
}
