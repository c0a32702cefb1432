// Stand-in for the Unity 4 engine (UnityEngine): immediate-mode GUI. Nothing is painted: each frame records what was drawn (texture names,
// label texts, buttons) with its screen rect, and a button answers the player's click that falls in its rect after GUI.matrix and the open groups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Records rather than paints: each control called inside OnGUI maps its rect through the open
	/// groups and GUI.matrix to screen space, clips it to the innermost group, and appends it to
	/// the frame's list. EndCall stamps the script's GUI.depth on what it drew, and EndFrame sorts
	/// the list back to front. A button reports a click only when the press and the release both
	/// map into its rect and no earlier control took that click.
	/// </summary>
	public enum ScaleMode { ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum TextClipping { Overflow }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public float fixedWidth, fixedHeight;
		public bool wordWrap;
		public TextClipping clipping;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			alignment = other.alignment; fontSize = other.fontSize; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; wordWrap = other.wordWrap; clipping = other.clipping;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), horizontalSlider = new GUIStyle(), toggle = new GUIStyle();
		public GUIStyle[] customStyles = { new GUIStyle() };
	}

	public sealed class GUILayoutOption { }

	public enum EventType { Repaint }

	// the event OnGUI is called for: the player calls OnGUI once a frame, and that call paints the frame, as Unity's Repaint does
	public sealed class Event
	{
		public static Event current { get; } = new Event();
		/// <summary>
		/// The type is always Repaint here, while Unity also sends Layout, mouse and key events to
		/// OnGUI.
		/// </summary>
		public EventType type => EventType.Repaint;
	}

	public static partial class Engine
	{
		// one thing a frame drew: Kind is image, label, button, repeat, text or slider; Name the texture name or the text; Rect on the screen (y down)
		public sealed class Drawing
		{
			public string Kind, Name;
			public Rect Rect;
			internal int depth;
			public override string ToString() => Kind + " \"" + Name + "\" " + Rect;
		}
		// what the last whole frame drew, back to front as GUI.depth orders the scripts (clipped-out items are left out)
		public static IReadOnlyList<Drawing> Drawn => GUI.shown;
	}

	public static class GUI
	{
		struct Group { public Vector2 offset; public Rect clip; }
		static readonly Stack<Group> groups = new Stack<Group>();
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		internal static List<Engine.Drawing> shown = new List<Engine.Drawing>(), drawing = new List<Engine.Drawing>();
		static Vector2 pressedAt;

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }

		internal static void Reset() { shown = new List<Engine.Drawing>(); drawing = new List<Engine.Drawing>(); groups.Clear(); }
		internal static void BeginFrame()
		{
			drawing = new List<Engine.Drawing>();
			clickUsed = false;
			if (Input.GetMouseButtonDown(0)) pressedAt = MouseOnScreen;
		}
		static int callStart;
		static bool inCall;
		internal static void BeginCall() { inCall = true; groups.Clear(); matrix = Matrix4x4.identity; color = Color.white; skin = null; depth = 0; GUILayout.Reset(); callStart = drawing.Count; }
		internal static void EndCall() { inCall = false; for (int i = callStart; i < drawing.Count; i++) drawing[i].depth = depth; }
		internal static void EndFrame() => shown = drawing.OrderByDescending(d => d.depth).ToList();

		static Vector2 MouseOnScreen => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		static Group Top => groups.Count > 0 ? groups.Peek() : new Group { clip = new Rect(0, 0, Screen.width, Screen.height) };
		internal static Vector2 Offset => Top.offset;

		static Rect OnScreen(Rect r)
		{
			Vector2 o = Top.offset;
			var pts = new[] { new Vector3(r.x, r.y, 0), new Vector3(r.x + r.width, r.y, 0), new Vector3(r.x, r.y + r.height, 0), new Vector3(r.x + r.width, r.y + r.height, 0) }
				.Select(p => matrix.MultiplyPoint(p + new Vector3(o.x, o.y, 0))).ToList();
			float x0 = pts.Min(p => p.x), y0 = pts.Min(p => p.y);
			return new Rect(x0, y0, pts.Max(p => p.x) - x0, pts.Max(p => p.y) - y0);
		}
		static Rect Clip(Rect r, Rect c)
		{
			float x0 = Math.Max(r.x, c.x), y0 = Math.Max(r.y, c.y), x1 = Math.Min(r.xMax, c.xMax), y1 = Math.Min(r.yMax, c.yMax);
			return new Rect(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
		}
		// a label of no size is text overflowing from its point: it shows when the point does
		internal static void Record(string kind, string name, Rect r)
		{
			if (!inCall) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
			Rect o = OnScreen(r), s = Clip(o, Top.clip);
			bool overflow = kind == "label" && (o.width == 0 || o.height == 0) && Top.clip.Contains(new Vector2(o.x, o.y));
			if (overflow || s.width > 0 && s.height > 0) drawing.Add(new Engine.Drawing { Kind = kind, Name = name ?? "", Rect = overflow ? o : s });
		}
		static bool Inside(Rect r, Vector2 screen) => Top.clip.Contains(screen) && r.Contains(matrix.InversePoint2D(screen) - Top.offset);

		// the click of this frame: pressed in the rect on an earlier frame and let go in it now; the first control that takes it uses it up
		static bool clickUsed;
		static bool Clicked(Rect r) => !clickUsed && Input.GetMouseButtonUp(0) && Inside(r, MouseOnScreen) && Inside(r, pressedAt) && (clickUsed = true);

		public static void DrawTexture(Rect position, Texture image) { if (image) Record("image", image.name, position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			if (image) Record("image", image.name + "#" + (texCoords.width == 0 ? 0 : Math.Round(texCoords.x / texCoords.width)), position);
		}
		public static void Label(Rect position, string text) => Record("label", text, position);
		/// <summary>
		/// The style is ignored in this stub, whereas Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static bool Button(Rect position, string text) { Record("button", text, position); return Clicked(position); }
		public static bool Button(Rect position, Texture image) => Button(position, image ? image.name : "");
		public static bool RepeatButton(Rect position, Texture image)
		{
			Record("repeat", image ? image.name : "", position);
			return Input.GetMouseButton(0) && Inside(position, MouseOnScreen);
		}
		/// <summary>
		/// The text comes back unchanged, since no typing reaches this stub, while Unity returns
		/// the edited text.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { Record("text", text, position); return text; }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { Record("text", new string(maskChar, password?.Length ?? 0), position); return password; }
		/// <summary>
		/// The value comes back unchanged, because dragging is not modelled, while Unity returns
		/// the dragged value.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { Record("slider", value.ToString(), position); return value; }

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Group { offset = Top.offset + new Vector2(position.x, position.y), clip = Clip(OnScreen(position), Top.clip) });
		}
		public static void BeginGroup(Rect position, Texture image) { DrawTexture(position, image); BeginGroup(position); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
	}

	public static class GUIUtility
	{
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) => GUI.matrix.InversePoint2D(screenPoint) - GUI.Offset;
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => Around(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one);
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) => Around(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1));
		static void Around(Vector2 pivot, Quaternion q, Vector3 s)
		{
			Vector2 p = pivot + GUI.Offset;
			GUI.matrix = Matrix4x4.TRS(p, q, s) * Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0), Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	// layout without a layout pass: each control takes the next row of the open area (an area inside an area is placed in it)
	public static class GUILayout
	{
		static Rect area = new Rect(0, 0, Screen.width, Screen.height);
		static float y;
		static readonly Stack<(Rect, float)> outer = new Stack<(Rect, float)>();
		internal static void Reset() { area = new Rect(0, 0, Screen.width, Screen.height); y = 0; outer.Clear(); }
		/// <summary>
		/// Every row is 30 units tall and spans the whole area, whereas Unity sizes each control to
		/// its content.
		/// </summary>
		static Rect Row() { var r = new Rect(area.x, area.y + y, area.width, 30); y += 30; return r; }

		public static void BeginArea(Rect screenRect)
		{
			outer.Push((area, y));
			area = new Rect(area.x + screenRect.x, area.y + screenRect.y, screenRect.width, screenRect.height);
			y = 0;
		}
		public static void BeginArea(Rect screenRect, GUIStyle style) => BeginArea(screenRect);
		public static void EndArea() { if (outer.Count > 0) (area, y) = outer.Pop(); }
		/// <summary>
		/// Horizontal and vertical groups do nothing here, so controls in a horizontal group still
		/// stack as rows, unlike in Unity.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// The scroll position comes back unchanged, while Unity returns it moved by the player's
		/// scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
		public static void Box(string text, params GUILayoutOption[] options) => Label(text);
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("label", text, Row());
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(Row(), text);
	}
}
