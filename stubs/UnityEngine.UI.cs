// Part of the Unity engine's stand-in (see UnityEngine.cs).
namespace UnityEngine.UI;

public class Text : Component { public string text; }
