/*
 * Forwards IRandomAdapter calls to Unity's Random; the integer Range excludes its end and the
 * float Range includes it.
 */
using UnityEngine;

public class UnityRandom : IRandomAdapter
{
	public UnityRandom()
	{}
	public int Range (int start, int end)
	{
		return Random.Range (start, end);
	}
	public float Range (float start, float end)
	{
		return Random.Range (start, end);
	}
	public float Value ()
	{
		return Random.value;
	}

}
