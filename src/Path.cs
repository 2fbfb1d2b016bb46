/*
 * Walks the waypoints back and forth without end: with three points it yields 0, 1, 2, 1, 0, 1 and
 * so on. A single point is yielded forever, and a null or empty array yields nothing. Gizmos draw
 * lines between the non-null points in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Path : MonoBehaviour
{
	public Transform[] Points;

	public IEnumerator<Transform> GetPathsEnumerator()
	{
		if (Points == null || Points.Length < 1)
			yield break;

		var direction = 1;
		var index = 0;
		while (true)
		{
			yield return Points[index];

			if (Points.Length == 1)
				continue;

			if (index <= 0)
				direction = 1;
			else if (index >= Points.Length - 1)
				direction = -1;

			index = index + direction;
		}
	}

	public void OnDrawGizmos()
	{
		if (Points == null || Points.Length < 2)
			return;

		var validPoints = Points.Where(t => t != null).ToList();
		if (validPoints.Count < 2)
			return;

		for (var i = 1; i < validPoints.Count; i++)
			Gizmos.DrawLine(validPoints[i - 1].position, validPoints[i].position);
	}

}
