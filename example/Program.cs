// Plays the host for level 2: steps frames, presses Gas once the camera's shake hands over, and
// prints the remaining time, the truck's position and what the screen draws, until the level ends.
using System;
using UnityEngine;

Level level = Level.Two();
TextMesh timeLeft = GameObject.Find("TimerDisplay").GetComponent<TextMesh>();
for (int frame = 0; frame < 30 * 120 && !Host.drawn.Contains("Level Complete") && !Host.drawn.Contains("Time Up"); frame++)
{
    if (!Input.mouseHeld && level.truck.GetComponent<Rotation>().enabled)
    {
        Console.WriteLine("Shake handed over: pressing Gas");
        Input.mousePosition = level.uiCamera.WorldToScreenPoint(GameObject.Find("Gas").transform.position);
        Input.mouseHeld = true;
    }
    Host.Step(1 / 30f);
    if (frame % 30 == 0 || Host.drawn.Count > 0)
        Console.WriteLine($"t={Time.time:F1}s  time left {timeLeft.text}  truck at {level.truck.transform.position}  screen: {string.Join(", ", Host.drawn)}");
}
