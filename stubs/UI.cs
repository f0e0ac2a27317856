// Stand-in for the Unity engine: the UI components, holding what the scripts set and read.
using System;

namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}

public class Toggle : Component
{
    public bool isOn;
}

public class Image : Component
{
    public Color color = new Color(1, 1, 1, 1);
}

public class Slider : Component
{
    float max = 1, current;

    public float minValue => 0;

    public float maxValue
    {
        get => max;
        set
        {
            max = value;
            this.value = current;
        }
    }

    public float value
    {
        get => current;
        set => current = Math.Clamp(value, minValue, max);
    }
}
