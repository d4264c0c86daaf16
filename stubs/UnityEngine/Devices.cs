// A plain stand-in for the Unity engine's input, clock, devices and renderers: each device writes one line to
// standard output that says what it would do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, A, D, E, Q, R, S, T, W, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // True in the first frame that the key is held.
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine($"AudioSource {gameObject.name}: play");
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine($"Animator {gameObject.name}: trigger {name}");
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmos: {color} line {from} to {to}");

        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos: {color} sphere at {center}, radius {radius}");
    }

    // Keeps its two positions, so that the start can show the line.
    public class LineRenderer : Component
    {
        public bool enabled = true;
        public float startWidth;
        readonly Vector3[] positions = new Vector3[2];

        public void SetPositions(Vector3[] positions) => positions.CopyTo(this.positions, 0);

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }
}
