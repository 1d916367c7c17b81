/*
 * Turns a press, drag and release of the Fire1 button into a single throw, pushing the ball's
 * Rigidbody by the drag vector measured at the ball's depth. Each throw spends a life through
 * CanvasController. Entering a collider tagged "Trigger" reports success to GameScenario and
 * freezes the ball. Another throw needs BallReset first, because it clears throwOneTime and makes
 * the body non-kinematic again.
 */
using UnityEngine;

public class BallControlScript : MonoBehaviour
{

    private Vector3 firstPos;
    private Vector3 secondPos;


    /// <summary>
    /// Update reads input only while this is true; CameraController2 and CanvasController both
    /// switch it.
    /// </summary>
    public bool isUse;
    [HideInInspector]
    public bool throwOneTime;
    public float power = 10f;
    public Transform firstPosition;

    private AudioSource audioSource;
    private Rigidbody rb;
    private GameScenario gameScenario;
    private CanvasController canvasController;
    private bool isGrabBall;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Start()
    {

        canvasController = FindObjectOfType<CanvasController>();
        gameScenario = FindObjectOfType<GameScenario>();
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        //for android controller

        if (isUse)
        {

            if (Input.GetButtonDown("Fire1"))
            {
                // With the camera looking along z, a point this far down the mouse ray sits at the
                // ball's depth.
                var dist = Mathf.Abs(Camera.main.transform.position.z - transform.position.z);

                isGrabBall = true;
                var mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                firstPos = new Vector3(mouseRay.GetPoint(dist).x, mouseRay.GetPoint(dist).y, transform.position.z);

            }
            else if (Input.GetButtonUp("Fire1") && isGrabBall && !throwOneTime)
            {
                var distance = Mathf.Abs(Camera.main.transform.position.z - transform.position.z);
                var mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                secondPos = new Vector3(mouseRay.GetPoint(distance).x, mouseRay.GetPoint(distance).y, transform.position.z);

                // Force is the drag times power times 20; for example, a drag of (0,1,0) with
                // power 10 pushes upward with 200.
                rb.AddForce((secondPos - firstPos) * power * 20);
                isGrabBall = false;
                // No further release counts until BallReset clears this.
                throwOneTime = true;
                canvasController.UseLife();
            }

        }
    }

    void OnCollisionEnter(Collision collision)
    {
        audioSource.Stop();
        audioSource.Play();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Trigger")
        {
            gameScenario.GameSucces();
            // Kinematic stops physics from moving the ball after a score.
            rb.isKinematic = true;
        }
    }

    public void BallReset()
    {
        isUse = true;
        throwOneTime = false;
        rb.isKinematic = false;



    }
    public void StopTheBall()
    {
        rb.isKinematic = true;
    }



}
