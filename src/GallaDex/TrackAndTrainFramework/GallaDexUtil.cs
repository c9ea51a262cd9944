using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
	/// <summary>
	/// Tile slot for laying a track piece; it starts empty.
	/// </summary>
	public class GallaDexUtil : MonoBehaviour {

		public GameObject tilePrefab;

		public bool	isEmty = true;

	}
}
