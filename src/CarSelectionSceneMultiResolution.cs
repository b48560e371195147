using UnityEngine;

/// <summary>
/// Stretches the bg1 GUITexture over the whole screen, centred on its own position.
/// </summary>
public class CarSelectionSceneMultiResolution : MonoBehaviour
{
    private GUITexture texture1, texture2;
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
        // A negative half-size offset centres the inset, so an 800x480 screen gives the rect
        // (-400, -240, 800, 480).
        Rect textureInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        texture1.pixelInset = textureInset; //uses pixel-based positioning
    }

    // Update is called once per frame
    void Update()
    {

    }
}
