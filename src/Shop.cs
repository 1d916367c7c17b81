/*
 * Refreshes the canvas controller's money text, using the controller it looks up when started.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    private CanvasController canvasController;
    void Start()
    {
        canvasController = FindObjectOfType<CanvasController>();
    }
    public void UpdateText()
    {
        canvasController.UpdateMoneyText();
    }
}
