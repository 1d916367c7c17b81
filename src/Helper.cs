/*
 * Passes FullLife to the CanvasController found in Start, so UI events can refill the life icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Helper : MonoBehaviour
{
    private CanvasController canvasController;
    void Start()
    {
        canvasController = FindObjectOfType<CanvasController>();
    }
    public void FullLife()
    {
        canvasController.FullLife();
    }


}
