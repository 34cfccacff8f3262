using System;
using UnityEngine;

/// <summary>
/// The match's touch stick: a press inside the input area places the stick there (onInit), and
/// the drag from that center reads as an offset, clamped to the stick's rim, and one of eight
/// directions (onBegin, onMove, onEnd). Screen coordinates throughout.
/// </summary>
public class Joystick_N
{
	public class Result
	{
		// Offset of the stick from its center, inside the rim.
		public Vector2 deltaPosition;
		// Where the stick leans, clockwise from Up; None inside the dead zone.
		public StickDirections direction = StickDirections.None;
	}

	public class Options
	{
		public bool isAvailable = true;
	}

	public class Caches
	{
		public bool isDragStart;
	}

	// Lean below this share of the rim has no direction.
	private const float deadZone = 0.2f;

	public Options options { get; private set; }
	public Caches caches { get; private set; }

	public Action<Vector2> onInit;
	public Action<Result> onBegin;
	public Action<Result> onMove;
	public Action<Result> onEnd;

	private Rect inputArea;
	private float radius = 1.0f;
	private Vector2 center;
	private Vector2 lastPosition;
	private readonly Result result = new Result();

	public Joystick_N()
	{
		options = new Options();
		caches = new Caches();
	}

	public void Init(Rect area)
	{
		inputArea = area;
		ResetData();
	}

	public void OnResize(Rect area)
	{
		inputArea = area;
	}

	// The stick's back now sits at this rect around this center.
	public void OnRePotiion(Rect stickBack, Vector2 center)
	{
		radius = Mathf.Max(1.0f, Mathf.Min(stickBack.width, stickBack.height) * 0.5f);
		center = center;
	}

	public void ResetData()
	{
		caches.isDragStart = false;
		lastPosition = center;
		result.deltaPosition = Vector2.zero;
		result.direction = StickDirections.None;
	}

	public void Clear()
	{
		ResetData();
		onInit = null;
		onBegin = null;
		onMove = null;
		onEnd = null;
	}

	// Reads the pointer once a frame.
	public void OnUpdate()
	{
		Vector2 pos = Input.mousePosition;

		if (!caches.isDragStart)
		{
			if (!options.isAvailable || !Input.GetMouseButtonDown(0) || !InArea(pos))
				return;

			caches.isDragStart = true;
			center = pos;
			if (onInit != null) onInit(pos);
			Read(pos);
			if (onBegin != null) onBegin(result);
			return;
		}

		if (!Input.GetMouseButton(0) || !options.isAvailable)
		{
			Read(lastPosition);
			caches.isDragStart = false;
			if (onEnd != null) onEnd(result);
			return;
		}

		if (pos != lastPosition)
		{
			Read(pos);
			if (onMove != null) onMove(result);
		}
	}

	private bool InArea(Vector2 pos)
	{
		return inputArea.x <= pos.x && pos.x < inputArea.x + inputArea.width
			&& inputArea.y <= pos.y && pos.y < inputArea.y + inputArea.height;
	}

	private void Read(Vector2 pos)
	{
		lastPosition = pos;
		Vector2 delta = pos - center;
		float dist = delta.magnitude;
		if (radius < dist)
			delta = delta * (radius / dist);

		result.deltaPosition = delta;
		result.direction = GetDirection(delta, Mathf.Clamp01(dist / radius));
	}

	private StickDirections GetDirection(Vector2 delta, float ratio)
	{
		if (ratio < deadZone)
			return StickDirections.None;
		// Clockwise from up, in eight 45 degree sectors.
		float angle = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
		if (angle < 0.0f) angle += 360.0f;
		int sector = (int)((angle + 22.5f) / 45.0f) % 8;
		return (StickDirections)sector;
	}
}
