using UnityEngine;

/// <summary>
/// Level state on the Main Camera: the index of the car in control and whether the level is over
/// or paused.
/// </summary>
public class GameController : MonoBehaviour
{
    public static bool IsGameOver;
    public static bool IsGamePaused;
    public static int counter;

    public GameObject gameOverPanel;

    // Statics outlive a level, so each level starts them afresh.
    void Start()
    {
        counter = 0;
        IsGameOver = false;
        IsGamePaused = false;
    }

    /// <summary>
    /// Sent by whatever ends the level; only the first call shows the game-over panel.
    /// </summary>
    public void GameOverMessage(int value)
    {
        if (!IsGameOver)
        {
            IsGameOver = true;
            gameOverPanel.SetActive(true);
        }
    }
}
