// Small working replacement for the on-screen joystick's class: Horizontal and Vertical are the drag's
// offset from the stick's centre over its radius, held inside the unit circle.
using System;
using UnityEngine;

public class Joystick : MonoBehaviour
{
    [SerializeField] private float radius = 100f;

    public float Horizontal { get; private set; }
    public float Vertical { get; private set; }

    public void Drag(float x, float y)
    {
        float outside = Math.Max(1f, (float)Math.Sqrt(x * x + y * y) / radius);
        Horizontal = x / radius / outside;
        Vertical = y / radius / outside;
    }
}
