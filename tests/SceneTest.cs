using UnityEngine;
using Xunit;

// The stand-in's scene, time and input are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and plays the host through Input and Host.Step.</summary>
public abstract class SceneTest
{
    protected const float Frame = 1 / 30f;

    protected SceneTest()
    {
        Host.Clear();
    }

    /// <summary>Presses on the object as the camera shows it, with the mouse or a touch, for one frame.</summary>
    protected static void Press(Camera camera, GameObject target, bool touch = false)
    {
        Vector3 point = camera.WorldToScreenPoint(target.transform.position);
        Input.mousePosition = point;
        Input.mouseHeld = !touch;
        Input.touches = touch ? new[] { new Touch { position = point, phase = TouchPhase.Began } } : new Touch[0];
        Host.Step(Frame);
    }

    /// <summary>Lets go of the mouse or the touch for one frame, then lifts the touch.</summary>
    protected static void Release()
    {
        Input.mouseHeld = false;
        for (int i = 0; i < Input.touchCount; i++)
            Input.touches[i].phase = TouchPhase.Ended;
        Host.Step(Frame);
        Input.touches = new Touch[0];
    }

    protected static void Tap(Camera camera, GameObject target, bool touch = false)
    {
        Press(camera, target, touch);
        Release();
    }

    /// <summary>A click at a point of the GUI, whose y runs down from the top of the screen.</summary>
    protected static void ClickGui(float x, float y)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.mouseHeld = true;
        Host.Step(Frame);
        Release();
    }

    protected static GameObject Box(string name, Vector3 position, bool trigger = false)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }

    protected static GameObject Body(string name, Vector3 position)
    {
        GameObject body = Box(name, position);
        body.AddComponent<Rigidbody>();
        return body;
    }

    protected static void MoveTo(GameObject body, GameObject place)
    {
        body.transform.position = place.transform.position;
        Host.Step(Frame);
    }
}
