// Stand-in for the InControl input library: player actions read their bound keys through
// UnityEngine.Input; pad bindings read nothing, as there is no pad. TouchManager hands on the touches
// that the host sets, and the mouse as a touch.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
	public enum Key
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftArrow, RightArrow, UpArrow, DownArrow, Return, Escape, Space, LeftControl, LeftAlt, LeftShift
	}

	public enum InputControlType
	{
		None, DPadUp, DPadDown, DPadLeft, DPadRight, LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		Action1, Action2, Action3, Action4, Start, Back, LeftBumper, RightBumper, LeftTrigger, RightTrigger
	}

	public class OneAxisInputControl
	{
		public virtual float Value { get { return 0f; } }

		public bool IsPressed { get { return Value > 0.5f || Value < -0.5f; } }
	}

	public class PlayerAction : OneAxisInputControl
	{
		public readonly string Name;
		private readonly List<Key> keys = new List<Key>();

		public PlayerAction(string name) { Name = name; }

		public void AddDefaultBinding(params Key[] binding) { keys.AddRange(binding); }

		/// <summary>There is no pad, so a pad binding is kept but reads nothing.</summary>
		public void AddDefaultBinding(InputControlType control) { }

		public override float Value
		{
			get
			{
				foreach (Key k in keys)
				{
					if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), k.ToString()))) return 1f;
				}
				return 0f;
			}
		}
	}

	/// <summary>-1 while the negative action is held, +1 for the positive one.</summary>
	public class PlayerOneAxisAction : OneAxisInputControl
	{
		private readonly PlayerAction negative, positive;

		public PlayerOneAxisAction(PlayerAction negative, PlayerAction positive) { this.negative = negative; this.positive = positive; }

		public override float Value { get { return positive.Value - negative.Value; } }
	}

	public class PlayerActionSet
	{
		protected PlayerAction CreatePlayerAction(string name) { return new PlayerAction(name); }

		protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negative, PlayerAction positive)
		{
			return new PlayerOneAxisAction(negative, positive);
		}
	}

	public class Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class TouchManager
	{
		private static readonly List<Touch> touches = new List<Touch>();

		/// <summary>The host's touches; with none, a held left mouse button counts as one touch, as
		/// InControl's mouse emulation does.</summary>
		public static ReadOnlyCollection<Touch> Touches
		{
			get
			{
				if (touches.Count == 0 && Input.GetMouseButton(0))
				{
					return new List<Touch> { new Touch { position = Input.mousePosition } }.AsReadOnly();
				}
				return touches.AsReadOnly();
			}
		}

		public static Touch GetTouch(int index) { return index < Touches.Count ? Touches[index] : null; }

		/// <summary>The host puts a finger down, moves it, or lifts it (null).</summary>
		public static void SetTouch(Vector2? position)
		{
			touches.Clear();
			if (position.HasValue) touches.Add(new Touch { position = position.Value });
		}
	}
}
