// Stands in for the Unity engine API UnityEngine.AI (a NavMeshAgent walks straight toward its destination; NavMesh queries answer the point itself).
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// This always succeeds with the point itself, ignoring maxDistance and areaMask, while
			// Unity returns the nearest baked NavMesh point or false when none is within
			// maxDistance.
			hit = new NavMeshHit { position = sourcePosition, hit = true };
			return true;
		}
	}

	public partial class NavMeshAgent : Behaviour
	{
		Vector3 m_Destination;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120;
		public float stoppingDistance { get; set; }
		public bool updateRotation { get; set; } = true;
		public bool isStopped { get; set; }
		public Vector3 velocity { get; set; }
		public bool hasPath { get; private set; }
		public bool isOnNavMesh => isActiveAndEnabled;
		public Vector3 destination { get => hasPath ? m_Destination : transform.position; set => SetDestination(value); }

		public bool SetDestination(Vector3 target)
		{
			if (!isOnNavMesh) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			m_Destination = target;
			hasPath = true;
			return true;
		}
		public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

		internal void Tick(float dt)
		{
			if (!isActiveAndEnabled || dt <= 0) return;
			if (!hasPath && !isStopped) { transform.position += velocity * dt; return; }
			velocity = Vector3.zero;
			if (!hasPath || isStopped) return;
			// The agent moves in a straight line with no pathfinding or acceleration.
			var to = m_Destination - transform.position;
			float dist = to.magnitude;
			if (dist <= Mathf.Max(stoppingDistance, 1e-4f)) { if (stoppingDistance <= 0) hasPath = false; return; }
			var dir = to / dist;
			float step = Mathf.Min(speed * dt, dist - stoppingDistance);
			transform.position += dir * step;
			velocity = dir * (step / dt);
			var flat = new Vector3(dir.x, 0, dir.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public class NavMeshObstacle : Behaviour { }

	public class NavMeshSurface : Behaviour
	{
	}
}
