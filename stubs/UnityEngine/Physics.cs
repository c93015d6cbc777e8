// Stand-in for the Unity engine: bodies that hold a velocity and boxes to test against; nothing moves.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    // A box of this size centred on its object's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    // Forces change the velocity as one fixed step of 0.02 s would, at mass 1.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool fixedAngle;

        public void AddForce(Vector2 force) => velocity = velocity + new Vector2(force.x * 0.02f, force.y * 0.02f);
        public void AddRelativeForce(Vector2 force) => AddForce(force);
        public void AddTorque(float torque) => angularVelocity += torque * 0.02f;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        // The enabled colliders on a layer in the mask whose box the circle touches.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return GameObject.scene.SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c, point, radius)).ToArray();
        }

        static bool Touches(Collider2D collider, Vector2 point, float radius)
        {
            Vector2 centre = collider.transform.position;
            var dx = Math.Max(Math.Abs(point.x - centre.x) - collider.size.x / 2, 0);
            var dy = Math.Max(Math.Abs(point.y - centre.y) - collider.size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }
}
