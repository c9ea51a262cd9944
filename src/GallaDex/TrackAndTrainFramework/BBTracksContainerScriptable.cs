/*
 * A ScriptableObject asset holding named track entries, each with a list of strings and a byte
 * array, plus an integer activeTrackToPlay.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{

    [System.Serializable]
    public class BBTracksContainerScriptable : ScriptableObject
    {




        [System.Serializable]
        public class TracksDataContainer {
            public List<string> TracksData;
            public string trackname;
            [HideInInspector] public byte[] bytes;
        }
        public TracksDataContainer [] tracksDataList;


        public int activeTrackToPlay;

    }
}
