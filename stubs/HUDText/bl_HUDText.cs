// Stand-in for bl_HUDText (UI HUD Text asset): with no renderer, a floating text is printed with the
// name of its target.
using System;
using UnityEngine;

public class bl_HUDText : MonoBehaviour
{
    public void NewText(string text, Transform target, Color color, int size, float speed, float yAcceleration, float yAccelerationScaleFactor, bl_Guidance guidance)
    {
        Console.WriteLine("[hud] " + target.name + " " + text);
    }
}
