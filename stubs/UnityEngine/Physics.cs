// Stand-in for the Unity engine (UnityEngine): Collider, a 2D box in x/y for the trigger checks of the frame.
namespace UnityEngine
{
	public class Collider : Component
	{
		[System.NonSerialized] internal Rect box;
		public bool enabled { get; set; } = true;
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		internal Rect Box()
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			float w = System.Math.Abs(size.x * s.x), h = System.Math.Abs(size.y * s.y);
			return new Rect(c.x - w / 2, c.y - h / 2, w, h);
		}
	}
}
