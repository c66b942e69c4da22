// Stand-in for PathCreation: a path component with the centre point the scripts steer to.
using UnityEngine;

namespace PathCreation
{
	public class PathCreator : MonoBehaviour
	{
		public Vector3 heart;
	}
}
