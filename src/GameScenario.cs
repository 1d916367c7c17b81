using UnityEngine;

public class GameScenario : MonoBehaviour
{
    private BallControlScript ballControl;
    private CanvasController canvasController;
    void Start()
    {
        ballControl = FindObjectOfType<BallControlScript>();
        canvasController = FindObjectOfType<CanvasController>();
    }
    /// <summary>
    /// The ball reached the target: the level is passed.
    /// </summary>
    public void GameSucces()
    {
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
    }
    /// <summary>
    /// Holds the ball at its first position and shows all throw markers again; ball input stays as it is.
    /// </summary>
    public void GameReset()
    {
        ballControl.transform.position = ballControl.firstPosition.position;
        ballControl.StopTheBall();
        canvasController.FullLife();
    }
}
