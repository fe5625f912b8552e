// Stand-in for Easy Touch Controls' ETCInput: the on-screen buttons and axes, whose states the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();

    // The button is down for the next frame alone.
    public static void Press(string buttonName) => pressed[buttonName] = Engine.frame + 1;
    public static bool GetButtonDown(string buttonName) => pressed.TryGetValue(buttonName, out int f) && f == Engine.frame;
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
}
