// Stand-in for the road tool: a modular road is a list of marker positions; no mesh is built.
using System.Collections.Generic;
using UnityEngine;

namespace EasyRoads3Dv3
{
	public class ERModularRoad : MonoBehaviour
	{
		public RoadMarkers road = new RoadMarkers();
	}

	public class RoadMarkers
	{
		public readonly List<Vector3> markers = new();
		public int GetMarkerCount() => markers.Count;
		public void DeleteMarker(int index) => markers.RemoveAt(index);
		public void SetMarkerPosition(int index, Vector3 position) => markers[index] = position;
		public void AddMarker(Vector3 position) => markers.Add(position);
	}
}
