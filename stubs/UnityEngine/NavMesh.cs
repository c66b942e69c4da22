// Stands in for the Unity engine API UnityEngine.AI (NavMeshAgent moving straight toward its destination, NavMesh queries answering the point itself).
using System;

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public int mask { get; set; }
		public bool hit { get; set; }
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
	public class NavMeshPath
	{
		internal Vector3[] points = new Vector3[0];
		public Vector3[] corners => (Vector3[])points.Clone();
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
		public void ClearCorners() { points = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0, mask = 1, hit = true };
			return true;
		}
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.points = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}

	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

	public partial class NavMeshAgent : Behaviour
	{
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120;
		public float acceleration { get; set; } = 8;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = .5f;
		public float height { get; set; } = 2;
		public float baseOffset { get; set; }
		public int avoidancePriority { get; set; } = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public bool autoBraking { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool isStopped { get; set; }
		public Vector3 velocity { get; set; }
		public bool hasPath { get; private set; }
		public bool pathPending => false;
		public bool isOnNavMesh => isActiveAndEnabled;
		public int areaMask { get; set; } = -1;
		Vector3 m_Destination;
		public Vector3 destination { get => hasPath ? m_Destination : transform.position; set => SetDestination(value); }
		public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
		public Vector3 steeringTarget => destination;
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, m_Destination) : 0;
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
		public NavMeshPath path { get { var p = new NavMeshPath(); if (hasPath) NavMesh.CalculatePath(transform.position, m_Destination, -1, p); return p; } set { if (value.points.Length > 0) SetDestination(value.points[value.points.Length - 1]); } }

		public bool SetDestination(Vector3 target)
		{
			if (!isOnNavMesh) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			m_Destination = target;
			hasPath = true;
			return true;
		}
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, path);
		public bool SetPath(NavMeshPath path) { this.path = path; return true; }
		public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasPath = false; velocity = Vector3.zero; return true; }
		public void Move(Vector3 offset) => transform.position += offset;
		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;

		internal void Tick(float dt)
		{
			if (!isActiveAndEnabled || isStopped || dt <= 0) { if (isStopped) velocity = Vector3.zero; return; }
			if (!hasPath) { if (updatePosition) transform.position += velocity * dt; return; }
			var pos = transform.position;
			var to = m_Destination - pos;
			float dist = to.magnitude;
			if (dist <= Mathf.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; if (stoppingDistance <= 0) hasPath = false; return; }
			float step = Mathf.Min(speed * dt, dist - stoppingDistance);
			var dir = to / dist;
			if (updatePosition) transform.position = pos + dir * step;
			velocity = dir * (step / dt);
			var flat = new Vector3(dir.x, 0, dir.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public enum NavMeshObstacleShape { Capsule, Box }
	public class NavMeshObstacle : Behaviour
	{
		public bool carving { get; set; }
		public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Capsule;
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public float radius { get; set; } = .5f;
		public float height { get; set; } = 2;
	}

	public class NavMeshSurface : Behaviour
	{
		public int layerMask { get; set; } = -1;
		public void BuildNavMesh() { }
		public void RemoveData() { }
	}
}
