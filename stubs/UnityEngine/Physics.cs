// Stand-in for the Unity engine (UnityEngine): Collider and BoxCollider, a 2D box in x/y for the trigger checks of the frame.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		[System.NonSerialized] internal Rect box;
		public bool enabled { get; set; } = true;

		internal abstract Rect Box();
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal override Rect Box()
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			float w = System.Math.Abs(size.x * s.x), h = System.Math.Abs(size.y * s.y);
			return new Rect(c.x - w / 2, c.y - h / 2, w, h);
		}
	}
}
