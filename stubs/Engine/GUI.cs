// A plain stand-in of the Unity engine's immediate-mode GUI, not the engine itself: nothing is
// rendered; each call records what it drew in Engine.drawn, and a tap reaches the last button drawn
// under it (the one on top).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// SetPixel and Apply do nothing here, unlike Unity, where they write pixels and upload
		/// them.
		/// </summary>
		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			alignment = other.alignment;
			normal.textColor = other.normal.textColor;
		}

		static public GUIStyle none
		{
			get { return new GUIStyle(); }
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public enum EventType
	{
		Repaint,
		MouseDown,
		MouseUp,
		Used
	}

	public class Event
	{
		static public Event current;
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp; }
		}

		public void Use()
		{
			type = EventType.Used;
		}
	}

	static public class GUIUtility
	{
		/// <summary>
		/// Empty: GUI.matrix is left as it is, unlike Unity, which folds the rotation into it.
		/// </summary>
		static public void RotateAroundPivot(float angle, Vector2 pivot)
		{
		}
	}

	static public class GUI
	{
		static public Matrix4x4 matrix = Matrix4x4.identity;

		static Rect Record(string what, Rect rect)
		{
			Rect r = new Rect(rect.x * matrix.m00 + matrix.m03, rect.y * matrix.m11 + matrix.m13, rect.width * matrix.m00, rect.height * matrix.m11);
			Drawn d = new Drawn();
			d.what = what;
			d.rect = r;
			Engine.drawn.Add(d);
			return r;
		}

		static public void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			if(image != null)
			{
				Record(image.name, position);
			}
		}

		/// <summary>
		/// The style is ignored and nothing is drawn; only the text and the matrix-mapped rect are
		/// recorded.
		/// </summary>
		static public void Label(Rect position, string text, GUIStyle style = null)
		{
			Record(text, position);
		}

		static public void Box(Rect position, Texture image, GUIStyle style)
		{
			Record(image == null ? "box" : image.name, position);
		}

		static internal int buttons;
		static internal int pressed;

		static public bool Button(Rect position, Texture image, GUIStyle style)
		{
			Rect r = Record(image == null ? "button" : image.name, position);
			Event e = Event.current;
			buttons++;
			if(e.type == EventType.MouseDown && r.Contains(e.mousePosition))
			{
				pressed = buttons;
			}
			else if(e.type == EventType.MouseUp && pressed == buttons)
			{
				pressed = 0;
				e.Use();
				return true;
			}
			return false;
		}
	}
}
