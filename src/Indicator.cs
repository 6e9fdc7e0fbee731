/*
 * Draws a crosshair texture each GUI pass and stores its screen position in focus.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
    [HideInInspector]
    public Vector2 focus;

    public Texture Crosshair;
    int cxx, cyy;

    void Start()
    {

    }

    void Update()
    {


    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(Screen.width / 2 - Crosshair.width / 2 + cxx, Screen.height / 2 - Crosshair.height + cyy, Screen.height / 15f, Screen.height / 15f), Crosshair);
        // Adding Screen.height/30, half the drawn size, moves focus inward from the drawn corner;
        // at a 1080 height that is 36 pixels.
        focus = new Vector2(Screen.width / 2 - Crosshair.width / 2 + cxx + Screen.height / 30f, Screen.height / 2 + Crosshair.height - cyy - Screen.height / 30f);

    }
}
