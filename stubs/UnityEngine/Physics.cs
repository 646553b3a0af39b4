// Stand-in for Unity's physics (UnityEngine): axis-aligned boxes in world space (rotation is ignored).
// A non-kinematic body falls under gravity; when its bottom reaches the top of another active box whose
// footprint it overlaps, both objects' scripts get OnCollisionEnter once for that contact. A body whose
// centre lies over that top rests there; any other tips off and falls on, meeting only boxes without a
// Rigidbody (the ground).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		[NonSerialized] internal BoxCollider restingOn;
		[NonSerialized] internal bool tipped;
		[NonSerialized] internal HashSet<BoxCollider> touched = new HashSet<BoxCollider>();

		internal override void activated()
		{
			restingOn = null;
			tipped = false;
			touched.Clear();
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
		internal Vector3 centre => transform.position;
		internal float top => centre.y + size.y / 2;
		internal float bottom => centre.y - size.y / 2;
		internal bool overlaps(BoxCollider o) => Math.Abs(centre.x - o.centre.x) < (size.x + o.size.x) / 2 && Math.Abs(centre.z - o.centre.z) < (size.z + o.size.z) / 2;
		internal bool centreOver(BoxCollider o) => Math.Abs(centre.x - o.centre.x) <= o.size.x / 2 && Math.Abs(centre.z - o.centre.z) <= o.size.z / 2;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	internal static class Physics
	{
		const float gravity = -9.81f;

		internal static void step(List<Component> live)
		{
			var boxes = live.OfType<BoxCollider>().ToList();
			foreach (var body in live.OfType<Rigidbody>())
			{
				var box = body.GetComponent<BoxCollider>();
				if (body.isKinematic || box == null || !body.gameObject.activeInHierarchy) continue;
				if (body.restingOn != null && body.restingOn.gameObject.activeInHierarchy) continue;
				body.restingOn = null;
				float was = box.bottom;
				body.velocity.y += gravity * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				var hit = boxes.Where(o => o.gameObject != body.gameObject && o.gameObject.activeInHierarchy && !body.touched.Contains(o)
						&& !(body.tipped && o.GetComponent<Rigidbody>() != null) && was >= o.top && box.bottom <= o.top && box.overlaps(o))
					.OrderByDescending(o => o.top).FirstOrDefault();
				if (hit == null) continue;
				body.touched.Add(hit);
				if (box.centreOver(hit))
				{
					var p = body.transform.position;
					p.y += hit.top - box.bottom;
					body.transform.position = p;
					body.velocity = Vector3.zero;
					body.restingOn = hit;
				}
				else body.tipped = true;
				collide(body.gameObject, hit.gameObject);
				collide(hit.gameObject, body.gameObject);
			}
		}

		static void collide(GameObject to, GameObject other)
		{
			foreach (var c in to.components.ToList()) Host.call(c, "OnCollisionEnter", new Collision { gameObject = other });
		}
	}
}
