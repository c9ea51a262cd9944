using UnityEngine;
namespace GallaDex.TrackAndTrainFramework{
/// <summary>
/// Sits on palette images. renewImage false marks a copy laid on a tile, which keeps its image.
/// </summary>
public class BBDragHandler : MonoBehaviour {
    public bool renewImage = true;
}
}
