// Stand-in for the object pool's extension methods: Spawn makes a new live copy of a prefab
// through Instantiate; there is no pool to fill, so CreatePool has nothing to do.
using UnityEngine;

public static class ObjectPool
{
	public static T Spawn<T> (this T prefab, Vector3 position) where T : Component
	{
		return Spawn (prefab, position, Quaternion.identity);
	}

	public static T Spawn<T> (this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		return (T)Object.Instantiate (prefab, position, rotation);
	}

	public static void CreatePool<T> (this T prefab) where T : Component
	{
	}
}
