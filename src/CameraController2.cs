/*
 * Each LateUpdate eases the orthographic camera toward one of three framings. While setCameraPos
 * is on, it follows the ball's height once the ball rises above upperBound, and otherwise holds a
 * fixed low view. While setCameraPos is off, it shows a fixed wide overview. CameraSizeUpper
 * switches between play view and overview and also toggles whether the ball accepts input.
 */
using UnityEngine;

public class CameraController2 : MonoBehaviour
{
    public GameScenario gameScenario;
    public Transform ball;
    public float speed;
    public float y;
    public float orthoSpeed = 5.0f;
    public float upperBound = 5.0f;
    public float maxOrthographicSize = 10.0f;
    private Camera myCamera;
    private BallControlScript ballControl;
    private bool setCameraPos = true;
    void Start()
    {
        myCamera = GetComponent<Camera>();
        ballControl = ball.GetComponent<BallControlScript>();
    }

    //ortographic
    void LateUpdate()
    {
        if (setCameraPos)
        {
            if (ball.position.y > upperBound)
            {
             
                // Each frame the Lerp closes a speed*deltaTime share of the remaining gap, so the
                // camera eases in rather than jumping; x stays at 0 and z at -10.
                transform.position = Vector3.Lerp(transform.position, new Vector3(0, ball.transform.position.y + y, -10), speed * Time.deltaTime);
                myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, maxOrthographicSize, orthoSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(0, 3.2f, -10), speed * Time.deltaTime);
                // Zoom returns three times faster than it widens.
                myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, 5.6f, orthoSpeed * 3 * Time.deltaTime);
            }

        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(0, 14.2f, -10), speed * Time.deltaTime);
            myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, 16.25f, orthoSpeed * Time.deltaTime);
        }


    }


    public void CameraSizeUpper()
    {
        setCameraPos = !setCameraPos;
        ballControl.isUse = !ballControl.isUse;
        if(!ballControl.isUse)
        {
            // Switching input off to show the overview also resets the game.
            gameScenario.GameReset();
        }
    }


}
