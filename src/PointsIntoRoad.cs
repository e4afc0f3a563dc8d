/*
 * Rebuilds EasyRoads roads from scene points: each child of this transform is a group of points
 * that sets the markers of the road at the same index in modularRoad. The array must have at least
 * as many entries as there are child groups.
 */
using EasyRoads3Dv3;
using UnityEngine;

public class PointsIntoRoad : MonoBehaviour
{
	public Transform roadTarget;

	public ERModularRoad[] modularRoad;

	private void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			ERModularRoad eRModularRoad = modularRoad[i];
			// Deletes markers from the highest index down so that the remaining indices stay
			// valid, leaving only markers 0 and 1.
			for (int marker = eRModularRoad.road.GetMarkerCount() - 1; marker >= 0; marker--)
			{
				if (marker > 1)
				{
					eRModularRoad.road.DeleteMarker(marker);
				}
			}
			for (int j = 0; j < transform.GetChild(i).childCount; j++)
			{
				if (j == 0 || j == 1)
				{
					// Reuses the two kept markers for the first two points and appends a new
					// marker for each later point.
					eRModularRoad.road.SetMarkerPosition(j, transform.GetChild(i).GetChild(j).transform.position);
				}
				else
				{
					eRModularRoad.road.AddMarker(transform.GetChild(i).GetChild(j).transform.position);
				}
			}
			for (int k = 0; k < transform.GetChild(i).childCount; k++)
			{
				// Writes every point position again after all markers exist.
				eRModularRoad.road.SetMarkerPosition(k, transform.GetChild(i).GetChild(k).transform.position);
			}
		}
	}
}
