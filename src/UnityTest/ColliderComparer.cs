/*
 * Compares two Bounds for overlap, passing or failing on intersection according to the selected
 * compareType; any other enum value throws.
 */
using UnityEngine;
using System;

namespace UnityTest
{
	public class ColliderComparer : ComparerBaseGeneric<Bounds>
	{
		public enum CompareType
		{
			Intersects,
			DoesNotIntersect
		}
		
		public CompareType compareType;
	
		protected override bool Compare (Bounds a, Bounds b)
		{
			switch (compareType)
			{
			case CompareType.Intersects:
				return a.Intersects(b);

			case CompareType.DoesNotIntersect:
				return !a.Intersects(b);

			default:
				throw new Exception();
			}
		}	
	}
}
