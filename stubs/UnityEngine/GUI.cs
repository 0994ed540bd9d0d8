// Stand-in for Unity: immediate-mode GUI that draws nothing but keeps the labels of the current frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>A text drawn with GUI.Label, where it starts (top left) in screen pixels.</summary>
		public struct DrawnLabel
		{
			public float x;
			public float y;
			public string text;
		}

		/// <summary>The labels drawn since the start last cleared the list (it clears it each frame).</summary>
		public static readonly List<DrawnLabel> Labels = new List<DrawnLabel>();

		private static readonly Stack<Vector2> groups = new Stack<Vector2>();

		private static Vector2 groupOffset;

		private static GUISkin defaultSkin;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static Color color { get; set; } = Color.white;

		public static GUISkin skin
		{
			get
			{
				if (defaultSkin == null)
				{
					defaultSkin = new GUISkin();
				}
				return defaultSkin;
			}
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(groupOffset);
			groupOffset = new Vector2(groupOffset.x + position.x, groupOffset.y + position.y);
		}

		public static void EndGroup()
		{
			groupOffset = groups.Count > 0 ? groups.Pop() : default(Vector2);
		}

		/// <summary>Keeps where the text starts: the style's alignment places it within the rectangle.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			float x = position.x;
			if (style.alignment != TextAnchor.UpperLeft)
			{
				float spare = position.width - style.CalcSize(new GUIContent(text)).x;
				x += style.alignment == TextAnchor.UpperCenter ? spare / 2f : spare;
			}
			Vector3 at = matrix.MultiplyPoint3x4(new Vector3(groupOffset.x + x, groupOffset.y + position.y, 0f));
			Labels.Add(new DrawnLabel { x = at.x, y = at.y, text = text });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		/// <summary>Unity starts each OnGUI call with these reset; PlayerLoop does the same.</summary>
		internal static void ResetFrameState()
		{
			groups.Clear();
			groupOffset = default(Vector2);
			matrix = Matrix4x4.identity;
			color = Color.white;
		}
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 rotate = default(Matrix4x4);
			rotate.SetTRS(pivotPoint, Quaternion.Euler(0f, 0f, angle), Vector3.one);
			GUI.matrix = rotate * Matrix4x4.Translate(-(Vector3)pivotPoint) * GUI.matrix;
		}
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle();

		public Font font { get; } = new Font();
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; } = new Color(0f, 0f, 0f);
	}

	public sealed class GUIStyle
	{
		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			normal.textColor = other.normal.textColor;
		}

		public Font font { get; set; }

		public int fontSize { get; set; }

		public TextAnchor alignment { get; set; }

		public GUIStyleState normal { get; } = new GUIStyleState();

		/// <summary>A plain measure: each character is 0.6 of the font size wide, each line 1.2 high.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.Length);
			}
			return new Vector2((float)Math.Ceiling(longest * size * 0.6f), (float)Math.Ceiling(lines.Length * size * 1.2f));
		}
	}

	public sealed class GUIContent
	{
		public string text { get; set; }

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public sealed class Font : Object
	{
		public bool HasCharacter(char c) => !char.IsControl(c);
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight
	}
}
