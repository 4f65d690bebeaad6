/*
 * Each frame writes the current positions of the left and right touch controllers into two UI text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoTouches : MonoBehaviour {
    public Text leftText, rightText;
    public SimpleTouchController leftController, rightController;

    // Update is called once per frame
    void Update()
    {
        leftText.text = $"Left Touch:\nx: {leftController.GetTouchPosition.x}\ny: {leftController.GetTouchPosition.y}";
        rightText.text = $"Right Touch:\nx: {rightController.GetTouchPosition.x}\ny: {rightController.GetTouchPosition.y}";
    }
}
