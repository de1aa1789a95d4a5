using System.Collections.Generic;
using UnityEngine;

namespace DorteTro.Shared.Pool
{
	/// Reuses instances of a prefab: Get hands out a returned one or makes a new one.
	public class PrefabInstancePool : MonoBehaviour
	{
		public GameObject prefab;

		private readonly List<GameObject> _free = new List<GameObject>();

		public GameObject Get()
		{
			while (_free.Count > 0)
			{
				GameObject instance = _free[_free.Count - 1];
				_free.RemoveAt(_free.Count - 1);
				if (instance != null)
				{
					return instance;
				}
			}
			return Object.Instantiate(prefab);
		}

		public void Return(GameObject instance)
		{
			instance.SetActive(false);
			_free.Add(instance);
		}
	}
}
