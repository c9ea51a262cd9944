/*
 * Unity component that holds a tile prefab and an empty flag, true by default.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
	public class BBOnCreateBaseController : MonoBehaviour {

		public GameObject tilePrefab;

		public bool	isEmpty = true;

	}
}
