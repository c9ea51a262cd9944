/*
 * Stores user-built tracks as small text files whose names are a fixed per-type prefix plus a
 * track name, and turns a stored layout into scene objects. The listing methods scan the paths
 * returned by CommonStaticData.getAllDirFiles. Save and load pairs write and parse keyword lists
 * for extra props and a single integer for the car starting slot, and deleteCompleteTracksFiles
 * removes a track's files together. createTrackImagesFromFile paints stored parts onto editor
 * slots. The startGame coroutine fills a station panel, instantiates rail prefabs under a base
 * track and gives every locomotive and wagon one shared list of path nodes. activateTrains and
 * setRailSwitchOnRunnigMode then work on the vehicles and the switch list that startGame produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GallaDex.TrackAndTrainFramework
{
    /// <summary>
    /// Every member is static or a nested type, and no method reads instance state, so callers use
    /// the class name directly and need no instance in the scene.
    /// </summary>
    public class CreatedRoadsAPI : MonoBehaviour
    {

        /// <summary>
        /// Track kinds with explicit integer values. Null is what getTrackTypeBasedOnPrefixName
        /// returns for an unrecognised prefix. No switch below has a Null case.
        /// </summary>
        public enum TrackTypeAPI
        {
            RedAndYellowRaceTrack = 0,
            SimpleCityRoad = 1,
            HQDRoad = 2,
            KartTrack = 3,
            RailAndRoad = 4,
            Null = 5
        }




        #region VAR
        //-----------VARIABLE - NAME PREFIX ---------->>>>>>>>>>>>>>>>>>>>>>>>>>

        // --- TRACK DATA FILENAME-A PREFIX WITHOUT _
        public const string namePrefixRaceTrackNoUnderscore = "trackData";
        /// <summary>
        /// These bare prefixes, without the trailing underscore, are matched only by
        /// getTrackTypeBasedOnPrefixName when isWithUnderscoreSign is false, e.g. 'KartTrackData'
        /// maps to KartTrack.
        /// </summary>
        public const string namePrefixSimpleCityRoadNoUnderscore = "cityRoadData";
        public const string namePrefixHQDRoadNoUnderscore = "HQDRoadData";
        public const string namePrefixKartTrackNoUnderscore = "KartTrackData";
        public const string namePrefixRailAndRoadNoUnderscore = "RailAndRoad";


        // --- TRACK DATA FILENAME-A PREFIX
        public const string namePrefixRaceTrack = "trackData_";
        /// <summary>
        /// A track's part-list file is named with this prefix followed directly by the track name:
        /// 'cityRoadData_' + 'Town' gives 'cityRoadData_Town'. Every lookup rebuilds the same
        /// string, so renaming a prefix stops existing files from being found. The listing methods
        /// split such names on '_' and keep element 1, so a track name that itself contains '_'
        /// comes back cut at that underscore.
        /// </summary>
        public const string namePrefixSimpleCityRoad = "cityRoadData_";
        public const string namePrefixHQDRoad = "HQDRoadData_";
        public const string namePrefixKartTrack = "KartTrackData_";
        public const string namePrefixRailAndRoad = "RailAndRoad_";

        // --- TRACK CAR STARTING POINT FILENAME-A PREFIX
        public const string namePrefixCarStartingPointRaceTrak = "redYellowCarPointIdx_";
        /// <summary>
        /// Each car-start file holds one integer as text. setCarStartingPoint writes it and the get
        /// methods read it back trimmed. The file name is prefix + bare track name, e.g.
        /// 'HQDRoadCarPointIdx_Town'.
        /// </summary>
        public const string namePrefixCarStartingPointHQDRoad = "HQDRoadCarPointIdx_";
        public const string namePrefixCarStartingPointSimpleCityRoad = "cityRoadCarPointIdx_";
        public const string namePrefixCarStartingPointKartTrack = "kartTrackCarPointIdx_";
        public const string namePrefixCarStartingPointRailAndRoad = "RailAndRoadCarPointIdx_";



        // --- EXTRA COMPONENT ON TRACK FILENAME-A PREFIX
        public const string namePrefixExtraComponentOnHQDRoad = "trackExtraPropsHQDTrack_";
        /// <summary>
        /// Each extra-prop file holds one keyword per entry, such as 'fences' or 'HQDLamps'. The
        /// save methods write these keywords and the get/set methods compare them exactly, so both
        /// sides must use identical strings. Within this class, the SimpleCityRoad prefix is used
        /// only by deleteCompleteTracksFiles.
        /// </summary>
        public const string namePrefixExtraComponentOnRedAndYellowRaceTrack = "trackExtraProps_";
        public const string namePrefixExtraComponentOnSimpleCityRoad = "NoExtraComponentInThisTrack_";
        public const string namePrefixExtraComponentOnKartTrack = "trackExtraPropsKartTrack_";
        public const string namePrefixExtraComponentOnRailAndRoad = "trackExtraPropsRailAndRoad_";


        //<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<-----------VARIABLE - NAME PREFIX ---------- 
        #endregion




        #region STATISC FUNCTION
        //------------------->STATIC FUNCTIONS<----------------------------
        public static List<string> getAllCreatedRoads()
        {
            // These are full paths of every file in the data directory. The tests below check
            // whether a prefix appears anywhere in the path, not only at the start of the file
            // name.
            string[] tmpFiles=CommonStaticData.getAllDirFiles();

            //search for data prefix-in all files.
            //return its filenames in to list

            Debug.Log("dir : " + Application.persistentDataPath);


            List<string> allRoads = new List<string>();
            foreach (string fileName in tmpFiles)
            {
                // A path qualifies if it contains any of the five data prefixes. The returned
                // entry keeps its prefix, e.g. 'trackData_Loop', so it can be passed to the
                // methods that take a prefixed name.
                if ( fileName.Contains(CreatedRoadsAPI.namePrefixRaceTrack) ||
                    fileName.Contains(CreatedRoadsAPI.namePrefixSimpleCityRoad)||
                    fileName.Contains(CreatedRoadsAPI.namePrefixHQDRoad)||
                    fileName.Contains(CreatedRoadsAPI.namePrefixKartTrack) ||
                    fileName.Contains(CreatedRoadsAPI.namePrefixRailAndRoad))
                {
                    // GetFileName drops the directory part. The '.png' test below still looks at
                    // the whole path.
                    string tmpName = System.IO.Path.GetFileName(fileName);

                    // Paths containing '.png' are left out even when they carry a data prefix, so
                    // only non-image entries reach the list.
                    if (fileName.Contains(".png"))
                    {
                        continue;
                    }
                    allRoads.Add(tmpName);
                }
                
            }
            return allRoads;
        }

        /// <summary>
        /// This is the same scan as getAllCreatedRoads, but it returns only the track name.
        /// 'KartTrackData_Hill' splits into ['KartTrackData', 'Hill'] and 'Hill' is added. Two
        /// types that share a track name therefore produce two identical entries.
        /// </summary>
        public static List<string>  getAllCreatedRoadsOnlyName()
        {
            string[] tmpFiles=CommonStaticData.getAllDirFiles();

            //search for data prefix-in all files.
            //return its filenames in to list
            List<string> allRoads = new List<string>();
            foreach (string fileName in tmpFiles)
            {
               

                if (fileName.Contains(CreatedRoadsAPI.namePrefixRaceTrack) || 
                    fileName.Contains(CreatedRoadsAPI.namePrefixSimpleCityRoad)||
                    fileName.Contains(CreatedRoadsAPI.namePrefixHQDRoad)||
                    fileName.Contains(CreatedRoadsAPI.namePrefixKartTrack) ||
                    fileName.Contains(CreatedRoadsAPI.namePrefixRailAndRoad))
                {
                    string tmpName = System.IO.Path.GetFileName(fileName);
                    // Element 1 is the text between the first and second underscore, so
                    // 'trackData_Old_Town' yields 'Old'.
                    string[] parts = tmpName.Split('_');


                    // The image test here is on element 1, not on the path. 'trackData_Hill.png'
                    // gives 'Hill.png' and is skipped.
                    if (parts[1].Contains(".png"))
                    {
                        continue;
                    }

                    allRoads.Add(parts[1]);
                }
                
            }
            return allRoads;
        }

        /// <summary>
        /// Lists the full file names of one track type, with the prefix kept. The switch picks that
        /// type's underscore prefix, e.g. KartTrack searches for 'KartTrackData_'.
        /// </summary>
        public static List<string> getSingleCreatedRoads(TrackTypeAPI trackType)
        {
            string[] tmpFiles=CommonStaticData.getAllDirFiles();

            //search for data prefix-in all files.
            //return its filenames in to list
            List<string> allRoads = new List<string>();

            string searchString = string.Empty;
            switch (trackType)
            {
                case TrackTypeAPI.HQDRoad:
                    searchString = CreatedRoadsAPI.namePrefixHQDRoad;
                    break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                    searchString = CreatedRoadsAPI.namePrefixRaceTrack;
                    break;

                case TrackTypeAPI.SimpleCityRoad:
                    searchString = CreatedRoadsAPI.namePrefixSimpleCityRoad;
                    break;

                case TrackTypeAPI.KartTrack:
                    searchString = CreatedRoadsAPI.namePrefixKartTrack;
                    break;

                case TrackTypeAPI.RailAndRoad:
                    searchString =CreatedRoadsAPI.namePrefixRailAndRoad;
                    break;
            }

            foreach (string fileName in tmpFiles)
            {
                // Matching works as in getAllCreatedRoads: a substring test on the full path, and
                // '.png' entries are dropped afterwards.
                if (fileName.Contains(searchString))
                {
                    string tmpName = System.IO.Path.GetFileName(fileName);
                    if (fileName.Contains(".png"))
                    {
                        continue;
                    }
                    allRoads.Add(tmpName);
                }

            }
            return allRoads;
        }

        /// <summary>
        /// Returns bare track names for one type, using the same '_' split and '.png' rule as
        /// getAllCreatedRoadsOnlyName. For example, HQDRoad with the file 'HQDRoadData_Town' yields
        /// 'Town'.
        /// </summary>
        public static List<string>  getSingleCreatedRoadsOnlyName(TrackTypeAPI trackType)
        {
             string[] tmpFiles=CommonStaticData.getAllDirFiles();

            //search for data prefix-in all files.
            //return its filenames in to list
            List<string> allRoads = new List<string>();

            string searchString=string.Empty;

            switch (trackType)
            {
                case TrackTypeAPI.HQDRoad:
                    searchString = CreatedRoadsAPI.namePrefixHQDRoad;
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                    searchString = CreatedRoadsAPI.namePrefixRaceTrack;
                break;

                case TrackTypeAPI.SimpleCityRoad:
                    searchString = CreatedRoadsAPI.namePrefixSimpleCityRoad;
                break;
                
                case TrackTypeAPI.KartTrack:
                    searchString = CreatedRoadsAPI.namePrefixKartTrack;
                break;

                case TrackTypeAPI.RailAndRoad:
                    searchString = CreatedRoadsAPI.namePrefixRailAndRoad;
                break;
            }


            foreach (string fileName in tmpFiles)
            {
               

                if (fileName.Contains(searchString))
                {
                    string tmpName = System.IO.Path.GetFileName(fileName);
                    string[] parts = tmpName.Split('_');

                    if (parts[1].Contains(".png"))
                    {
                        continue;
                    }

                    allRoads.Add(parts[1]);
                }
            }
            return allRoads;
        }

        /// <summary>
        /// Returns the stored lines of a track's part list unparsed. The result is null when no
        /// file exists for prefix + trackName or when the type has no case here (RailAndRoad,
        /// Null), so callers must check for null. getCompleteListOfTrackParts parses the same lines
        /// into TrackPartData.
        /// </summary>
        public static List<string> getCompleteListOfTrackPartsDirty(string trackName, TrackTypeAPI type)
        {
            List<string> tmpList=null;


            switch (type)
            {
                case TrackTypeAPI.HQDRoad:
                    if (CommonStaticData._fileExists(namePrefixHQDRoad + trackName))
                    {
                        tmpList = CommonStaticData.getStringList(namePrefixHQDRoad + trackName);
                    }
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                    if (CommonStaticData._fileExists(namePrefixRaceTrack + trackName))
                    {
                        tmpList = CommonStaticData.getStringList(namePrefixRaceTrack + trackName);
                    }
                break;

                case TrackTypeAPI.SimpleCityRoad:
                    if (CommonStaticData._fileExists(namePrefixSimpleCityRoad + trackName))
                    {
                        tmpList = CommonStaticData.getStringList(namePrefixSimpleCityRoad + trackName);
                    }
                break;

                case TrackTypeAPI.KartTrack:
                    if (CommonStaticData._fileExists(namePrefixKartTrack + trackName))
                    {
                        tmpList = CommonStaticData.getStringList(namePrefixKartTrack + trackName);
                    }
                break;
            }
            return tmpList;
        }


        /// <summary>
        /// Turns each stored line into a TrackPartData. The slot index is the text
        /// CommonStaticData.getValueBetweenChar takes between '(' and ')', and the part name is the
        /// text after the first '#'. For a line 'slot(12)#curveA' this gives partPositionIdx '12'
        /// and partName 'curveA'. When the file is missing the method returns null, not an empty
        /// list.
        /// </summary>
        public static List<TrackPartData> getCompleteListOfTrackParts(string trackName, TrackTypeAPI type)
        {
            List<TrackPartData> tmpList = null;

            List<string> tmpStringList=new List<string>();

            string tmpNameSearch=string.Empty;

            switch (type)
            {
                case TrackTypeAPI.HQDRoad:
                tmpNameSearch = namePrefixHQDRoad + trackName;
                break;

                case TrackTypeAPI.SimpleCityRoad:
                tmpNameSearch = namePrefixSimpleCityRoad + trackName;
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                tmpNameSearch = namePrefixRaceTrack + trackName;
                break;

                case TrackTypeAPI.KartTrack:
                tmpNameSearch = namePrefixKartTrack + trackName;
                break;
            }
            // tmpList is created only inside this branch, which is why a missing file leads to
            // null rather than an empty list.
            if (CommonStaticData._fileExists(tmpNameSearch))
            {
                tmpList = new List<TrackPartData>();
                tmpStringList = CommonStaticData.getStringList(tmpNameSearch);
                for (int i=0; i<tmpStringList.Count; i++)
                {   
                    TrackPartData data=new TrackPartData();
                    data.trackName=trackName;
                    data.trackType=type;
                    data.partPositionIdx = CommonStaticData.getValueBetweenChar('(', ')', tmpStringList[i]);
                    string[] tmpString = tmpStringList[i].Split('#');
                    // A line without '#' has no element 1 and throws IndexOutOfRangeException. Any
                    // text after a second '#' is dropped.
                    data.partName = tmpString[1];
                    tmpList.Add(data);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// All four race-track flags start false, and each recognised keyword in the stored list
        /// turns one of them on. Unknown keywords are ignored and duplicates simply set the same
        /// flag again. With no file, the all-false struct is returned, which matches what
        /// saveExtraComponentOnRaceTrack produces when every flag is off, since it then writes no
        /// file.
        /// </summary>
        public static ExtraComponentOnRaceTrack getExtraComponentValueOnRaceTrack(string trackName)
        {
            ExtraComponentOnRaceTrack tmpData = new ExtraComponentOnRaceTrack();

            //init ------!
            tmpData.WantFences = false;
            tmpData.WantLamp = false;
            tmpData.WantLightOnLamp = false;
            tmpData.WantTires = false;


            if (CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName))
            {
                List<string> tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "fences":
                        tmpData.WantFences=true;
                        break;

                        case "tires":
                        tmpData.WantTires=true;
                        break;

                        case "lamp":
                        tmpData.WantLamp=true;
                        break;

                        case "lightOnLamp":
                        tmpData.WantLightOnLamp=true;
                        break;
                    }
                }
            }
            return tmpData;
        }

        /// <summary>
        /// Works like the race-track reader. The keywords 'HQDLamps', 'HQDProps' and
        /// 'HQDTrafficLights' each switch one flag on, and a missing file returns all three false.
        /// </summary>
        public static ExtraComponentOnHQDRoad getExtraComponentValueOnHQDRoad(string trackName)
        {
            ExtraComponentOnHQDRoad tmpData = new ExtraComponentOnHQDRoad();

            //init ----!
            tmpData.WantLampsOnHQDTrack=false;
            tmpData.WantPropsOnHQDTrack=false;
            tmpData.WantTrafficLightsOnHQDTrack=false;

           
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad + trackName))
            {
                List<string> tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnHQDRoad + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "HQDLamps":
                        tmpData.WantLampsOnHQDTrack=true;
                        break;

                        case "HQDProps":
                        tmpData.WantPropsOnHQDTrack=true;
                        break;

                        case "HQDTrafficLights":
                        tmpData.WantTrafficLightsOnHQDTrack=true;
                        break;
                    }
                }
            }
            return tmpData;
        }

        /// <summary>
        /// Works like the other readers, except that here the stored keywords are spelled exactly
        /// like the struct fields, e.g. 'WantRailOnKartTrack'. A missing file returns all three
        /// false.
        /// </summary>
        public static ExtraComponentOnKartTrack getExtraComponentValueOnKartTrack(string trackName)
        {
            ExtraComponentOnKartTrack tmpData=new ExtraComponentOnKartTrack();

            //init ----!
            tmpData.WantPropsOnKartTrack=false;
            tmpData.WantRailOnKartTrack=false;
            tmpData.WantTreesOnKartTrack=false;

            if (CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack + trackName))
            {
                List<string> tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnKartTrack + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "WantPropsOnKartTrack":
                        tmpData.WantPropsOnKartTrack=true;
                        break;

                        case "WantRailOnKartTrack":
                        tmpData.WantRailOnKartTrack=true;
                        break;

                        case "WantTreesOnKartTrack":
                        tmpData.WantTreesOnKartTrack=true;
                        break;
                    }
                }
            }
            return tmpData;
        }





        /// <summary>
        /// Reads the saved starting slot for a bare track name as trimmed text, leaving parsing to
        /// the caller. It returns '0' when the file is absent or when the type has no case here
        /// (RailAndRoad, Null).
        /// </summary>
        public static string getCarStartingPointIdx(string trackName, TrackTypeAPI type)
        {
            string tmp="0";

            switch (type)
            {
                case TrackTypeAPI.HQDRoad:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointHQDRoad + trackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointHQDRoad + trackName).Trim();
                    }
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointRaceTrak + trackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointRaceTrak + trackName).Trim();
                    }
                break;

                case TrackTypeAPI.SimpleCityRoad:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointSimpleCityRoad + trackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointSimpleCityRoad + trackName).Trim();
                    }
                break;

                case TrackTypeAPI.KartTrack:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointKartTrack + trackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointKartTrack + trackName).Trim();
                    }
                break;
            }
            return tmp;
        }

        /// <summary>
        /// Same lookup, but trackName must carry the data prefix. 'trackData_Loop' splits on '_',
        /// 'Loop' is used, and the file read is 'redYellowCarPointIdx_Loop'. A name without '_' has
        /// no element 1 and throws IndexOutOfRangeException before any file is checked.
        /// </summary>
        public static string getCarStartingPointIdxUsingPrefixAndName(string trackName, TrackTypeAPI type)
        {
            string tmp="0";
            string[] prefixName=trackName.Split('_');
            string realTrackName=prefixName[1];

            switch (type)
            {
                case TrackTypeAPI.HQDRoad:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointHQDRoad + realTrackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointHQDRoad + realTrackName).Trim();
                    }
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointRaceTrak + realTrackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointRaceTrak + realTrackName).Trim();
                    }
                break;

                case TrackTypeAPI.SimpleCityRoad:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointSimpleCityRoad + realTrackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointSimpleCityRoad + realTrackName).Trim();
                    }
                break;

                case TrackTypeAPI.KartTrack:
                    if (CommonStaticData._fileExists(namePrefixCarStartingPointKartTrack + realTrackName))
                    {
                        tmp = CommonStaticData.readOneLineFromFile(namePrefixCarStartingPointKartTrack + realTrackName).Trim();
                    }
                break;
            }

            Debug.Log("----------------------------------->> : "+trackName+" : "+realTrackName+" : "+type+" namePrefixCarStartingPointRaceTrak : "+namePrefixCarStartingPointRaceTrak + " tmpRet : " +tmp);
            return tmp;
        }


        /// <summary>
        /// Stores val as text in the car-start file of the track. trackPerfixAndName must carry the
        /// data prefix: 'KartTrackData_Hill' with val 3 writes '3' to 'kartTrackCarPointIdx_Hill',
        /// which getCarStartingPointIdx("Hill", KartTrack) reads back as '3'. RailAndRoad and Null
        /// have no case, so nothing is written for them.
        /// </summary>
        public static void setCarStartingPoint(string trackPerfixAndName, int val, TrackTypeAPI type)
        {
            Debug.Log("*************setCarStartingPoint : "+trackPerfixAndName+" type : "+type);
            string [] prefixName=trackPerfixAndName.Split('_');

            string tmp = prefixName[1];

            switch (type)
            {
                case TrackTypeAPI.HQDRoad:
                CommonStaticData.saveStringToFile(namePrefixCarStartingPointHQDRoad+tmp, val.ToString());
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                CommonStaticData.saveStringToFile(namePrefixCarStartingPointRaceTrak + tmp, val.ToString());
                break;

                case TrackTypeAPI.SimpleCityRoad:
                CommonStaticData.saveStringToFile(namePrefixCarStartingPointSimpleCityRoad+tmp, val.ToString());
                break;

                case TrackTypeAPI.KartTrack:
                CommonStaticData.saveStringToFile(namePrefixCarStartingPointKartTrack + tmp, val.ToString());
                break;
            }
        }

        //--- create track image or rail and road from loaded file
        public static void createTrackImagesFromFile(string fileName, Sprite[] toDragImgList, string receiverSlotContainerNamePrefix, bool isDropReceiver, char charIdxSeparator, bool isReceiverImage, TrackTypeAPI type)
        {
            // For each stored line, this method finds the scene slot named
            // receiverSlotContainerNamePrefix + '(' + index + ')'. When a sprite in toDragImgList
            // has a texture named like the stored part, it puts the Resources sprite of that name
            // on the slot's SpriteRenderer and sizes the slot for the track type.
            List<string> tmpStringList = new List<string>();

            tmpStringList=CommonStaticData.getStringList(fileName);
            for (int i=0; i<tmpStringList.Count; i++)
            {
               
                // Lines are parsed as in getCompleteListOfTrackParts, except that the index is
                // taken from the text before the first '#' only.
                string[] tmpString = tmpStringList[i].Split('#');

                string imageName = tmpString[1];
               

                string tmpPosIdx = CommonStaticData.getValueBetweenChar('(', ')', tmpString[0]);
                // GameObject.Find only sees active objects. If no object has this name it returns
                // null, the .transform access throws NullReferenceException, and the remaining
                // lines are not processed.
                Transform receiverTransform = GameObject.Find(receiverSlotContainerNamePrefix + "(" + tmpPosIdx + ")").transform;
                foreach (Sprite comp in toDragImgList)
                {
                    
                    if (isReceiverImage)
                    {
                       
                        continue;
                    }

                    // Matching compares the texture name of each candidate, not the sprite name,
                    // with the stored part name. Several matches would each reload and rescale the
                    // same slot.
                    if (comp.texture.name == imageName)
                    {
                        if (type == TrackTypeAPI.RailAndRoad)
                        {
                            // RailAndRoad parts are loaded from the RailAndRoadImages Resources
                            // folder, and every other type from the Resources root. If nothing
                            // exists at that path, Resources.Load returns null and the slot is
                            // left without a sprite.
                            receiverTransform.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("RailAndRoadImages/" + imageName);
                        }
                        else
                        {
                            receiverTransform.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(imageName);
                        }
                        

                        //we need to scale the receiver object to the correct size for the track type!!!!!! --->
                        switch (type)
                        {
                            // BoxCollider2D size is in local units and is scaled by the transform.
                            // Scale 1 with size 5.12 and scale 2 with size 2.56 therefore both
                            // give a footprint of 5.12 units relative to the parent (2 × 2.56 =
                            // 5.12). Each pair must be changed together to keep slots the same
                            // size.
                            case TrackTypeAPI.RedAndYellowRaceTrack:
                            receiverTransform.localScale = new Vector3(1f, 1f, 1f);

                            // The collider is resized only when the slot has one, so slots without
                            // a BoxCollider2D still get their scale.
                            if(receiverTransform.GetComponent<BoxCollider2D>())
                            receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);

                            break;

                             case TrackTypeAPI.SimpleCityRoad:
                            receiverTransform.localScale = new Vector3(2f, 2f, 2f);

                            if(receiverTransform.GetComponent<BoxCollider2D>())
                            receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(2.56f, 2.56f);
                            break;

                             case TrackTypeAPI.HQDRoad:
                            receiverTransform.localScale = new Vector3(2f, 2f, 2f);

                            if (receiverTransform.GetComponent<BoxCollider2D>())
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(2.56f, 2.56f);
                            break;

                            case TrackTypeAPI.KartTrack:
                            receiverTransform.localScale = new Vector3(1f, 1f, 1f);

                            if (receiverTransform.GetComponent<BoxCollider2D>())
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);
                            break;

                            case TrackTypeAPI.RailAndRoad:
                            receiverTransform.localScale = new Vector3(1f, 1f, 1f);

                            if (receiverTransform.GetComponent<BoxCollider2D>())
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same line parsing and slot lookup as the Sprite overload, but candidates are GameObjects
        /// matched by the texture of their UI Image sprite. With isReceiverImage set, the first
        /// matching candidate is cloned into the slot. Otherwise the slot's own SpriteRenderer is
        /// repainted and the slot is marked non-empty.
        /// </summary>
        public static void createTrackImagesFromFile(string fileName, GameObject[] toDragImgList, string receiverSlotContainerNamePrefix, bool isDropReceiver, char charIdxSeparator, bool isReceiverImage, TrackTypeAPI type)
        {
            List<string> tmpStringList = new List<string>();

            tmpStringList=CommonStaticData.getStringList(fileName);
            for (int i=0; i<tmpStringList.Count; i++)
            {
               
                string[] tmpString = tmpStringList[i].Split('#');

                string imageName = tmpString[1];
               

                string tmpPosIdx = CommonStaticData.getValueBetweenChar('(', ')', tmpString[0]);
                Transform receiverTransform = GameObject.Find(receiverSlotContainerNamePrefix + "(" + tmpPosIdx + ")").transform;
                foreach (GameObject comp in toDragImgList)
                {
                    
                    if (isReceiverImage)
                    {
                        // Every candidate must have an Image with a sprite, or this comparison
                        // throws NullReferenceException.
                        if (comp.gameObject.GetComponent<Image>().sprite.texture.name == imageName)
                        {
                            // The clone starts at the template's world position and rotation.
                            // SetParent with one argument keeps the world position, so only the
                            // local scale is reset to 1 afterwards.
                            GameObject tmpGoToDrop = GameObject.Instantiate(comp.gameObject, comp.transform.position, comp.transform.rotation);
                            tmpGoToDrop.transform.SetParent(receiverTransform);
                            // The clone is named after its slot, e.g. 'propImage(12)'. The break
                            // after it means one line adds at most one clone.
                            tmpGoToDrop.name = "propImage(" + tmpPosIdx + ")";
                            tmpGoToDrop.transform.localScale = new Vector3(1f, 1f, 1f);
                            if (isDropReceiver)
                            {
                                // renewImage is switched off only when isDropReceiver is true. The
                                // template must carry a BBDragHandler, or GetComponent returns
                                // null and this line throws.
                                tmpGoToDrop.GetComponent<BBDragHandler>().renewImage = false;
                            }
                            break;
                        }
                    }
                    else
                    {
                        if (comp.gameObject.GetComponent<Image>().sprite.texture.name == imageName)
                        {
                            if (type == TrackTypeAPI.RailAndRoad)
                            {
                                receiverTransform.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("RailAndRoadImages/" + imageName);
                            }
                            else
                            {
                                receiverTransform.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(imageName);
                            }
                             
                            
                            // startGame uses the same isEmpty flag on station slots to decide
                            // which slots get a prefab. The slot must carry
                            // BBOnCreateBaseController, or this line throws.
                            receiverTransform.gameObject.GetComponent<BBOnCreateBaseController>().isEmpty = false;

                            //we need to scale the receiver object to the correct size for the track type!!!!!! --->
                            switch (type)
                            {
                                // Uses the same scale and collider pairs as the Sprite overload,
                                // but here the BoxCollider2D is accessed directly, so a slot
                                // without one throws. RailAndRoad has no case here, so its slot
                                // keeps its current scale.
                                case TrackTypeAPI.RedAndYellowRaceTrack:
                                receiverTransform.localScale = new Vector3(1f, 1f, 1f);
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);
                                break;

                                 case TrackTypeAPI.SimpleCityRoad:
                                receiverTransform.localScale = new Vector3(2f, 2f, 2f);
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(2.56f, 2.56f);
                                break;

                                 case TrackTypeAPI.HQDRoad:
                                receiverTransform.localScale = new Vector3(2f, 2f, 2f);
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(2.56f, 2.56f);
                                break;

                                case TrackTypeAPI.KartTrack:
                                receiverTransform.localScale = new Vector3(1f, 1f, 1f);
                                receiverTransform.GetComponent<BoxCollider2D>().size = new Vector2(5.12f, 5.12f);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the kart-track prop file for a bare track name. Any existing file is deleted
        /// first, then one keyword is added per true flag. If all flags are false no file is
        /// written, and the readers treat a missing file as all false. Deleting first is what lets
        /// a save with every flag off clear earlier settings.
        /// </summary>
        public static void saveExtraComponentOnKartTrack(ExtraComponentOnKartTrack data, string trackName)
        {
            Debug.Log("saveExtraComponentOnKartTrack ---->>> : "+trackName);

            List<string> list = new List<string>();
            if(CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack + trackName)){
                CommonStaticData.deleteFile(namePrefixExtraComponentOnKartTrack + trackName);
            }

            

            //process list for boolean --->
            if (data.WantPropsOnKartTrack)
                list.Add("WantPropsOnKartTrack");
            if (data.WantRailOnKartTrack)
                list.Add("WantRailOnKartTrack");
            if (data.WantTreesOnKartTrack)
                list.Add("WantTreesOnKartTrack");

            //------>

            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnKartTrack + trackName);
            }
        }

        /// <summary>
        /// If usePrefixAndName is false, the call goes to the bare-name overload. If it is true,
        /// the name must be prefixed like 'KartTrackData_Hill', and element 1 ('Hill') is used. A
        /// prefixed name without '_' throws on tmp[1].
        /// </summary>
        public static void saveExtraComponentOnKartTrack(ExtraComponentOnKartTrack data, string trackName, bool usePrefixAndName)
        {
            if (!usePrefixAndName)
            {
                saveExtraComponentOnKartTrack(data, trackName);
                return;
            }

            string[] tmp=trackName.Split('_');
            List<string> list=new List<string>();
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack + tmp[1]))
            {
                CommonStaticData.deleteFile(namePrefixExtraComponentOnKartTrack + tmp[1]);
            }

            //process list for boolean --->
            if (data.WantPropsOnKartTrack)
                list.Add("WantPropsOnKartTrack");
            if (data.WantRailOnKartTrack)
                list.Add("WantRailOnKartTrack");
            if (data.WantTreesOnKartTrack)
                list.Add("WantTreesOnKartTrack");

            //------>

            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnKartTrack + tmp[1]);
            }
        }




        /// <summary>
        /// Same delete-then-write rule for HQD roads. The flags become 'HQDLamps', 'HQDProps' and
        /// 'HQDTrafficLights', and the file is named namePrefixExtraComponentOnHQDRoad + trackName.
        /// </summary>
        public static void saveExtraComponentOnHQDRoad(ExtraComponentOnHQDRoad data, string trackName)
        {
            
            List<string> list = new List<string>();
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad + trackName))
            {
                CommonStaticData.deleteFile(namePrefixExtraComponentOnHQDRoad + trackName);
            }

            
            //process list for boolean --->
            if (data.WantLampsOnHQDTrack)
                list.Add("HQDLamps");
            if (data.WantPropsOnHQDTrack)
                list.Add("HQDProps");
            if (data.WantTrafficLightsOnHQDTrack)
                list.Add("HQDTrafficLights");

            
            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnHQDRoad + trackName);
            }
        }

        /// <summary>
        /// Prefixed-name form of the HQD save: 'HQDRoadData_Town' writes to the props file for
        /// 'Town'. Passing false falls back to the bare-name overload.
        /// </summary>
        public static void saveExtraComponentOnHQDRoad(ExtraComponentOnHQDRoad data, string trackName, bool usePrefixAndName)
        {
            if (!usePrefixAndName)
            {
                saveExtraComponentOnHQDRoad(data, trackName);
                return;
            }
            string[] tmp=trackName.Split('_');
            List<string> list=new List<string>();
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad + tmp[1]))
            {
                CommonStaticData.deleteFile(namePrefixExtraComponentOnHQDRoad + tmp[1]);
            }

            //process list for boolean --->
            if (data.WantLampsOnHQDTrack)
                list.Add("HQDLamps");
            if (data.WantPropsOnHQDTrack)
                list.Add("HQDProps");
            if (data.WantTrafficLightsOnHQDTrack)
                list.Add("HQDTrafficLights");
            

            //------>
            
            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnHQDRoad + tmp[1]);
            }
        }





        /// <summary>
        /// Race-track version of the delete-then-write save. The keywords written are 'fences',
        /// 'lamp', 'lightOnLamp' and 'tires', in that order, and are read back by
        /// getExtraComponentValueOnRaceTrack and setExtraComponentOnTrackRace.
        /// </summary>
        public static void saveExtraComponentOnRaceTrack(ExtraComponentOnRaceTrack data, string trackName)
        {
            //process ----------------->
            
            List<string> list = new List<string>();
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName))
            {
                CommonStaticData.deleteFile(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName);
            }
            

            //process list for boolean --->
            if (data.WantFences)
                list.Add("fences");
            if (data.WantLamp)
                list.Add("lamp");
            if (data.WantLightOnLamp)
                list.Add("lightOnLamp");
            if (data.WantTires)
                list.Add("tires");

            //------>
            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName);
            }
        }

        /// <summary>
        /// Prefixed-name form of the race-track save: 'trackData_Loop' writes the file for 'Loop'.
        /// A name without '_' throws on tmp[1].
        /// </summary>
        public static void saveExtraComponentOnRaceTrack(ExtraComponentOnRaceTrack data, string trackName, bool usePrefixAndName)
        {
            if (!usePrefixAndName)
            {
                saveExtraComponentOnRaceTrack(data, trackName);
                return;
            }
            
            string [] tmp=trackName.Split('_');
            List<string> list=new List<string>();

            if (CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack + tmp[1]))
            {
                CommonStaticData.deleteFile(namePrefixExtraComponentOnRedAndYellowRaceTrack + tmp[1]);
            }

            //process list for boolean --->
            if (data.WantFences)
                list.Add("fences");
            if (data.WantLamp)
                list.Add("lamp");
            if (data.WantLightOnLamp)
                list.Add("lightOnLamp");
            if (data.WantTires)
                list.Add("tires");

            //------>
            if (list.Count > 0)
            {
                CommonStaticData.saveStringList(list, namePrefixExtraComponentOnRedAndYellowRaceTrack + tmp[1]);
            }
        }

        /// <summary>
        /// Sets UI toggles from the stored kart keywords, using trackName as given with no prefix
        /// stripping. When a file exists, toggles are only switched on, and a toggle whose keyword
        /// is absent keeps its current state. When no file exists, all three are switched off.
        /// Assigning isOn raises the toggle's onValueChanged whenever the value actually changes.
        /// </summary>
        public static void setExtraComponentOnKartTrack(Toggle t_trees, 
                                                            Toggle t_props, 
                                                            Toggle t_rail,
                                                            string trackName)
        {
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack + trackName))
            {
                List<string> tmpList = new List<string>();

                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnKartTrack + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "WantPropsOnKartTrack":
                        t_props.isOn = true;
                        break;

                        case "WantRailOnKartTrack":
                        t_rail.isOn = true;
                        break;

                        case "WantTreesOnKartTrack":
                        t_trees.isOn = true;
                        break;
                    }
                }
            }
            else
            {
                t_rail.isOn = false;
                t_props.isOn = false;
                t_trees.isOn = false;
            }
        }

        public static void setExtraComponentOnKartTrack(out bool t_trees, 
                                                            out bool t_props, 
                                                            out bool t_rail,
                                                            string trackName)
        {
            // Out-parameter version. All flags start false, and a name containing '_' is reduced
            // to element 1, so 'KartTrackData_Hill' and 'Hill' read the same file. A name such as
            // 'KartTrackData_Old_Hill' keeps only 'Old'.
            t_rail =false;
            t_props=false;
            t_trees=false;

            string[] tmpName=trackName.Split('_');
            if (tmpName.Length > 1)
            {

                trackName = tmpName[1];
            }

            if (CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack + trackName))
            {
                List<string> tmpList = new List<string>();
                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnKartTrack + trackName);
                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "WantPropsOnKartTrack":
                            t_props= true;
                            break;

                        case "WantRailOnKartTrack":
                            t_rail= true;
                            break;

                        case "WantTreesOnKartTrack":
                            t_trees= true;
                            break;
                    }
                }
            }
            else
            {
                t_rail= false;
                t_props= false;
                t_trees= false;
            }
        }

        /// <summary>
        /// Same toggle rule for HQD roads: with a file, matching keywords switch toggles on and the
        /// rest are untouched. Without a file, all three are switched off. trackName is used
        /// unchanged.
        /// </summary>
        public static void setExtraComponentOnHQDRoad(Toggle t_lamps, 
                                                            Toggle t_props, 
                                                            Toggle t_trafficLights,
                                                            string trackName)
        {
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad + trackName))
            {
                List<string> tmpList = new List<string>();

                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnHQDRoad + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "HQDLamps":
                        t_lamps.isOn = true;
                        break;

                        case "HQDProps":
                        t_props.isOn = true;
                        break;

                        case "HQDTrafficLights":
                        t_trafficLights.isOn = true;
                        break;
                    }
                }
            }
            else
            {
                t_lamps.isOn = false;
                t_props.isOn = false;
                t_trafficLights.isOn = false;
            }
        }

        public static void setExtraComponentOnHQDRoad(out bool t_lamps, 
                                                            out bool t_props, 
                                                            out bool t_trafficLights,
                                                            string trackName)
        {
            // All three outputs start false, and an optional data prefix is stripped at the first
            // '_', so both 'HQDRoadData_Town' and 'Town' read the props file for 'Town'.
            t_lamps=false;
            t_props=false;
            t_trafficLights=false;

            string[] tmpName=trackName.Split('_');
            if (tmpName.Length > 1)
            {
                trackName = tmpName[1];
            }

            
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad + trackName))
            {
                List<string> tmpList = new List<string>();

                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnHQDRoad + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "HQDLamps":
                            t_lamps = true;
                            break;

                        case "HQDProps":
                            t_props = true;
                            break;

                        case "HQDTrafficLights":
                            t_trafficLights = true;
                            break;
                    }
                }
            }
            else
            {
                t_lamps= false;
                t_props= false;
                t_trafficLights= false;
            }
        }





        /// <summary>
        /// Race-track toggles follow the same rule: with a file, 'fences', 'tires', 'lightOnLamp'
        /// and 'lamp' each switch one toggle on. Without a file, all four are switched off. The
        /// argument order puts t_lightOnLamps first, unlike the struct field order.
        /// </summary>
        public static void setExtraComponentOnTrackRace(Toggle t_lightOnLamps, 
                                                            Toggle t_lamps, 
                                                            Toggle t_fences, 
                                                            Toggle t_tires,
                                                            string trackName)
        {
            if (CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName))
            {
                List<string> tmpList = new List<string>();
                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "fences":
                        t_fences.isOn = true;
                        break;

                        case "tires":
                        t_tires.isOn = true;
                        break;

                        case "lightOnLamp":
                        t_lightOnLamps.isOn = true;
                        break;

                        case "lamp":
                        t_lamps.isOn = true;
                        break;
                    }
                }
            }
            else
            {
                t_lamps.isOn = false;
                t_lightOnLamps.isOn = false;
                t_fences.isOn = false;
                t_tires.isOn = false;
            }
        }

        public static void setExtraComponentOnTrackRace(out bool t_lightOnLamps, 
                                                            out bool t_lamps, 
                                                            out bool t_fences, 
                                                            out bool t_tires,
                                                            string trackName)
        {
            // All four outputs start false. A prefixed name is cut to element 1, e.g.
            // 'trackData_Loop' becomes 'Loop', before the props file is looked up.
            t_lamps = false;
            t_lightOnLamps = false;
            t_fences = false;
            t_tires = false;
            
            string[] tmpName=trackName.Split('_');
            if (tmpName.Length > 1)
            {
                trackName = tmpName[1];
            }

            if (CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName))
            {
                
                List<string> tmpList = new List<string>();
                tmpList = CommonStaticData.getStringList(namePrefixExtraComponentOnRedAndYellowRaceTrack + trackName);

                foreach (string tmp in tmpList)
                {
                    switch (tmp)
                    {
                        case "fences":
                            t_fences =  true;
                            break;

                        case "tires":
                            t_tires =  true;
                            break;

                        case "lightOnLamp":
                            t_lightOnLamps = true;
                            break;

                        case "lamp":
                            t_lamps =  true;
                            break;
                    }
                }
            }
            else
            {
                t_lamps =  false;
                t_lightOnLamps =  false;
                t_fences =  false;
                t_tires = false;
            }
        }
        //----
        public static void deleteCompleteTracksFiles(TrackTypeAPI type,string trackName){
            // Deletes the part-list file without checking that it exists, then deletes the prop
            // and car-start files only when present. trackName is the bare name. For
            // SimpleCityRoad, the prop file looked for uses the 'NoExtraComponentInThisTrack_'
            // prefix. For RailAndRoad, only the 'RailAndRoad_' data file is removed.
            Debug.Log("deleteCompleteTracksFiles --> : "+type+" : "+trackName);
            switch(type){

                case TrackTypeAPI.HQDRoad:
                CommonStaticData.deleteFile(namePrefixHQDRoad+trackName);
                if(CommonStaticData._fileExists(namePrefixExtraComponentOnHQDRoad+trackName)){
                    CommonStaticData.deleteFile(namePrefixExtraComponentOnHQDRoad+trackName);
                }
                if(CommonStaticData._fileExists(namePrefixCarStartingPointHQDRoad+trackName)){
                    CommonStaticData.deleteFile(namePrefixCarStartingPointHQDRoad + trackName);
                }
                break;

                case TrackTypeAPI.KartTrack:
                CommonStaticData.deleteFile(namePrefixKartTrack+trackName);
                if(CommonStaticData._fileExists(namePrefixExtraComponentOnKartTrack+trackName)){
                    CommonStaticData.deleteFile(namePrefixExtraComponentOnKartTrack+trackName);
                }
                if(CommonStaticData._fileExists(namePrefixCarStartingPointKartTrack + trackName)){
                    CommonStaticData.deleteFile(namePrefixCarStartingPointKartTrack + trackName);
                }
                break;

                case TrackTypeAPI.RedAndYellowRaceTrack:
                CommonStaticData.deleteFile(namePrefixRaceTrack+trackName);
                if(CommonStaticData._fileExists(namePrefixExtraComponentOnRedAndYellowRaceTrack+trackName)){
                    CommonStaticData.deleteFile(namePrefixExtraComponentOnRedAndYellowRaceTrack+trackName);
                }
                if(CommonStaticData._fileExists(namePrefixCarStartingPointRaceTrak+trackName)){
                    CommonStaticData.deleteFile(namePrefixCarStartingPointRaceTrak + trackName);
                }
                break;

                case TrackTypeAPI.SimpleCityRoad:
                CommonStaticData.deleteFile(namePrefixSimpleCityRoad+trackName);
                if(CommonStaticData._fileExists(namePrefixExtraComponentOnSimpleCityRoad+trackName)){
                    CommonStaticData.deleteFile(namePrefixExtraComponentOnSimpleCityRoad+trackName);
                }
                if(CommonStaticData._fileExists(namePrefixCarStartingPointSimpleCityRoad+trackName)){
                    CommonStaticData.deleteFile(namePrefixCarStartingPointSimpleCityRoad + trackName);
                }
                break;

                case TrackTypeAPI.RailAndRoad:
                CommonStaticData.deleteFile(namePrefixRailAndRoad+trackName);
                break;
            }
        }

        /// <summary>
        /// Maps a prefix back to a track type by exact, case-sensitive comparison with the
        /// constants. 'HQDRoadData_' with true gives HQDRoad. The same string with false gives
        /// Null, and so does any full file name. The prefixes must stay const, because C# string
        /// case labels require constants.
        /// </summary>
        public static TrackTypeAPI getTrackTypeBasedOnPrefixName(string prefix, bool isWithUnderscoreSign)
        {

            TrackTypeAPI tmpType = CreatedRoadsAPI.TrackTypeAPI.Null;

            if (isWithUnderscoreSign)
            {
                switch (prefix)
                {
                    case namePrefixHQDRoad:
                    tmpType = CreatedRoadsAPI.TrackTypeAPI.HQDRoad;
                    break;

                    case namePrefixKartTrack:
                    tmpType = CreatedRoadsAPI.TrackTypeAPI.KartTrack;
                    break;

                    case namePrefixRaceTrack:
                    tmpType = CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack;
                    break;

                    case namePrefixSimpleCityRoad:
                    tmpType = CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad;
                    break;

                    case namePrefixRailAndRoad:
                    tmpType = CreatedRoadsAPI.TrackTypeAPI.RailAndRoad;
                    break;
                }
            }
            else
            {
                switch (prefix)
                {
                    case namePrefixHQDRoadNoUnderscore:
                        tmpType = CreatedRoadsAPI.TrackTypeAPI.HQDRoad;
                        break;

                    case namePrefixKartTrackNoUnderscore:
                        tmpType = CreatedRoadsAPI.TrackTypeAPI.KartTrack;
                        break;

                    case namePrefixRaceTrackNoUnderscore:
                        tmpType = CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack;
                        break;

                    case namePrefixSimpleCityRoadNoUnderscore:
                        tmpType = CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad;
                        break;

                    case namePrefixRailAndRoadNoUnderscore:
                        tmpType = CreatedRoadsAPI.TrackTypeAPI.RailAndRoad;
                        break;
                }
            }

            return tmpType;
        }

        //----
        public class StartGameDataContainer
        {
            /// <summary>
            /// Carries both input and output of startGame. baseStationController is the panel
            /// holding the base(n) slots, trackData holds the stored part lines, and
            /// CompleteRealBaseTrack is a prefab that startGame replaces with its scene instance.
            /// startGame fills the lists and smoothFollowOnCamera for later calls.
            /// </summary>
            public GameObject baseStationController;
            public List<string> trackData;
            public List<SpriteRenderer> listOfTrainIndicatorOnStationPanel=new List<SpriteRenderer>();
            public List<SpriteRenderer> listOfSwitchIndicatorOnStationPanel=new List<SpriteRenderer>();
            /// <summary>
            /// startGame looks up base(0) through base(numberOfTilesOnStationPanel - 1) on the
            /// panel. Each of these needs children named 'New Sprite' and 'New Sprite (1)';
            /// otherwise Find returns null and the coroutine throws.
            /// </summary>
            public int numberOfTilesOnStationPanel=140;

            public GameObject CompleteRealBaseTrack;
            /// <summary>
            /// removeTrackContainerTiles hides every MeshRenderer in the base track instance.
            /// removeRailBolts destroys each block's bolts object. removeTilesBasement hides a
            /// block's '_canRemove' child, or the block's own MeshRenderer if that child is
            /// missing.
            /// </summary>
            public bool removeTrackContainerTiles;
            public bool removeRailBolts=true;
            public bool removeTilesBasement;
            /// <summary>
            /// Copied onto SplineWalker.speed of each locomotive as it is spawned.
            /// </summary>
            public float trainSpeedAtStart;

            /// <summary>
            /// startGame adds one switch entry per block whose name contains 'Swich' and one
            /// DataOnTrainBlock per 'DoubleToOne' block, each tied to its slot index.
            /// </summary>
            public List<CommonStaticData.RotateRailSwitchData> listOfRotateSwitchController=new List<CommonStaticData.RotateRailSwitchData>();
            public List<DataOnTrainBlock> listOfOneTwoController=new List<DataOnTrainBlock>();
            /// <summary>
            /// Spawned blocks in ascending slot order. The shared path-node route is built in this
            /// order.
            /// </summary>
            public List<GameObject> trackPartsList = new List<GameObject>();

            ////---->
            public Vector4 m_playerCarCameraSettings=Vector4.zero;
            public Vector4 m_playerTrainLocomotorCameraSettings=Vector4.zero;
            

            /// <summary>
            /// Holds a prefab when startGame begins. It is replaced with the spawned instance only
            /// when at least one locomotive exists.
            /// </summary>
            public GameObject MainCameraTrainPrefab;
            public SmoothFollow smoothFollowOnCamera;
            /// <summary>
            /// Added to each block's powerPole local position: on z for RampUp blocks and on y for
            /// all others. The default of 1 moves the pole one local unit.
            /// </summary>
            public float powerPoleYScale=1f;
            
        }

        /// <summary>
        /// One parsed line of a track part list. partPositionIdx stays the string taken between '('
        /// and ')'; callers parse it if they need a number.
        /// </summary>
        public struct TrackPartData
        {
            public CreatedRoadsAPI.TrackTypeAPI trackType;
            public string trackName;
            public string partName;
            public string partPositionIdx;
        }

        /// <summary>
        /// Each field corresponds to one stored keyword: lightOnLamp, lamp, fences or tires. A
        /// false field means the keyword is simply absent from the file.
        /// </summary>
        public struct ExtraComponentOnRaceTrack
        {
            public bool WantLightOnLamp;//go!!!!
            public bool WantLamp;//go!!!!
            public bool WantFences;//go!!!!
            public bool WantTires;//go!!!!
        }

        /// <summary>
        /// The fields correspond to the stored keywords HQDLamps, HQDProps and HQDTrafficLights.
        /// </summary>
        public struct ExtraComponentOnHQDRoad
        {
            public bool WantLampsOnHQDTrack;//go!!!!
            public bool WantPropsOnHQDTrack;//go!!!!
            public bool WantTrafficLightsOnHQDTrack;//go!!!!
        }

        /// <summary>
        /// Field names equal the stored keywords exactly, e.g. 'WantTreesOnKartTrack'.
        /// </summary>
        public struct ExtraComponentOnKartTrack
        {
            public bool WantRailOnKartTrack;//go!!!!
            public bool WantPropsOnKartTrack;//go!!!!
            public bool WantTreesOnKartTrack;//go!!!!
        }



        /// <summary>
        /// Per-vehicle record built by activateTrains. lastPos and previousPos start at -1, and
        /// wagonsNumber is the length of the SplineWalker wagon list at that moment. speed is not
        /// set there.
        /// </summary>
        public struct PlayerVehiclesData
        {
            public string locomotorName;
            public int lastPos;
            public int previousPos;
            public float speed;
            public SplineWalker _splineWalker;

            public int wagonsNumber;
        }
        #endregion

        ////////////////////////UNITY FUNCTION/////////////////////////////////
        #region UNITY_FUNCTIONS
        public static IEnumerator startGame(StartGameDataContainer startGameDataContainer)
        {
            //-add to list of space slot for indicator of train and switch in station first --->
    
            for (int ts=0; ts < startGameDataContainer.numberOfTilesOnStationPanel; ts++)
            {

                // The indicator lists are filled by index, so entry i belongs to base(i): 'New
                // Sprite' goes to the train list and 'New Sprite (1)' to the switch list. Reusing
                // a container for a second startGame appends another full set.
                startGameDataContainer.listOfTrainIndicatorOnStationPanel.Add(startGameDataContainer.baseStationController.transform.Find("base(" + ts + ")").Find("New Sprite").GetComponent<SpriteRenderer>());
                startGameDataContainer.listOfSwitchIndicatorOnStationPanel.Add(startGameDataContainer.baseStationController.transform.Find("base(" + ts + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>());
            }

            // startGame is a coroutine, so nothing runs until it is passed to StartCoroutine. The
            // spawning after the WaitForEndOfFrame yield completes later in that frame. _train and
            // the two vehicle lists gather what the spawn loop finds, for the wiring step at the
            // end.
            GameObject _train = null;

            List<GameObject> VehiclesListTrain = new List<GameObject>();
            List<GameObject> VehiclesListWagon = new List<GameObject>();


            //istantiate all blocks with spline to complete the path --->
            //here we have the base station controller --->baseStationController
            //and the string array from the load function => trackData
            #region LOAD_STATION_CONTROLLER


            OnMouseEventController[] _imageContainer = startGameDataContainer.baseStationController.GetComponentsInChildren<OnMouseEventController>();
            OnMouseEventController[] newImageContainer;
            // newImageContainer has one entry per OnMouseEventController child, and entry i is
            // looked up by the name base(i). The index therefore equals the slot number whatever
            // the child order, and base(0) through base(length - 1) must exist.
            newImageContainer = new OnMouseEventController[_imageContainer.Length];

            for (int i = 0; i < _imageContainer.Length; i++)
            {
                //---> find station bases to get the prefab to load --->!!!!
                newImageContainer[i] = startGameDataContainer.baseStationController.transform.Find("base(" + i + ")").GetComponent<OnMouseEventController>();
            }

            for (int k = 0; k < startGameDataContainer.trackData.Count; k++)
            {
                // Each line is parsed as in getCompleteListOfTrackParts: slot index between '('
                // and ')', part name after '#'. The part's sprite is loaded from RailAndRoadImages
                // and painted on base(index), which is marked non-empty. The spawn loop later
                // loads a prefab by that sprite's name, so image and prefab names must match.
                string tmpPosIdx = CommonStaticData.getValueBetweenChar('(', ')', startGameDataContainer.trackData[k]);

                string[] tmpString = startGameDataContainer.trackData[k].Split('#');

                Sprite tmpSprite = Resources.Load<Sprite>("RailAndRoadImages/" + tmpString[1]);

                // An index with no base slot of that name makes Find return null, and the next
                // line throws.
                Transform tmpTransformContainer = startGameDataContainer.baseStationController.transform.Find("base(" + tmpPosIdx + ")");
                tmpTransformContainer.GetComponent<SpriteRenderer>().sprite = tmpSprite;

                //------>
                tmpTransformContainer.GetComponent<BBOnCreateBaseController>().isEmpty = false;
            }
            #endregion




            //---->>> istantiate station model and disable tiles if needed --->!!!!!!!!!!!
            startGameDataContainer.CompleteRealBaseTrack = GameObject.Instantiate(startGameDataContainer.CompleteRealBaseTrack, new Vector3(0, 0, 0), Quaternion.identity);
            // The container's prefab reference has just been overwritten with the instance. From
            // here on, CompleteRealBaseTrack is the scene object in which the base_j lookups below
            // search.
            if (startGameDataContainer.removeTrackContainerTiles)
            {
                MeshRenderer[] tmp = startGameDataContainer.CompleteRealBaseTrack.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer tmp1 in tmp)
                {
                    tmp1.enabled = false;
                }
            }



            // Yields once. Everything below runs at the end of the current frame.
            yield return new WaitForEndOfFrame();

            for (int j = 0; j < newImageContainer.Length; j++)
            {
                Transform tmpBaseTransform = startGameDataContainer.baseStationController.transform.Find("base(" + j + ")");
                // Slots left empty by the loading loop are skipped. j is both the panel slot index
                // and the number in the base_j name on the real track.
                if (!tmpBaseTransform.GetComponent<BBOnCreateBaseController>().isEmpty)
                {
                    // The prefab path is 'RoadAndTrainPrefabs/' plus the slot sprite's name, e.g.
                    // a slot showing 'railCurve_1' loads 'RoadAndTrainPrefabs/railCurve_1'. If no
                    // such prefab exists, the as-cast gives null and Instantiate throws.
                    GameObject tmp2 = Resources.Load("RoadAndTrainPrefabs/" + tmpBaseTransform.GetComponent<SpriteRenderer>().sprite.name) as GameObject;
                    GameObject instanceRailBlock = GameObject.Instantiate(tmp2);

                    DataOnTrainBlock dataBlock;
                    // Every prefab must carry DataOnTrainBlock. dataBlock and the repeated
                    // GetComponent calls below are used without null checks.
                    dataBlock = instanceRailBlock.GetComponent<DataOnTrainBlock>();
                    //process!!
                    if (dataBlock.powerPole != null)
                    {
                        Transform tmpTrans = instanceRailBlock.GetComponent<DataOnTrainBlock>().powerPole;
                        // This test uses the clone's name, which at this point is still the prefab
                        // name followed by '(Clone)'.
                        if (instanceRailBlock.name.Contains("RampUp"))
                        {
                            tmpTrans.localPosition = new Vector3(tmpTrans.localPosition.x, tmpTrans.localPosition.y, tmpTrans.localPosition.z+startGameDataContainer.powerPoleYScale);
                        }
                        else
                        {
                            tmpTrans.localPosition = new Vector3(tmpTrans.localPosition.x, tmpTrans.localPosition.y+startGameDataContainer.powerPoleYScale, tmpTrans.localPosition.z);
                        }
                    }

                    if(dataBlock.basePlane!=null){
                        // basePlane is hidden whenever it is present, whatever the container flags
                        // say.
                        dataBlock.basePlane.SetActive(false);
                    }
                    if (startGameDataContainer.removeRailBolts && dataBlock.bolts != null)
                    {
                        // Unity defers Destroy to the end of the frame, so the bolts object still
                        // exists for the rest of this iteration.
                        GameObject.Destroy(dataBlock.bolts);
                    }
                    if (startGameDataContainer.removeTilesBasement)
                    {
                        Transform tmpTransformContainerToDirtyRemove = instanceRailBlock.transform.Find("_canRemove");
                        // Transform converts to bool only for a live object. When the block has no
                        // '_canRemove' child, its own MeshRenderer, if any, is hidden instead.
                        if (tmpTransformContainerToDirtyRemove)
                        {
                            tmpTransformContainerToDirtyRemove.gameObject.SetActive(false);
                        }
                        else
                        {
                            MeshRenderer tmpConToRem = instanceRailBlock.GetComponent<MeshRenderer>();
                            if (tmpConToRem != null)
                            {
                                tmpConToRem.enabled = false;
                            }
                        }
                    }

                    //set the station bord indicator image, if there is a switch
                    if (instanceRailBlock.name.Contains("Swich"))
                    {
                        // Every switch block is registered in the GoAhead state with its slot
                        // index j. setRailSwitchOnRunnigMode finds it by that index.
                        CommonStaticData.RotateRailSwitchData tmpData = new CommonStaticData.RotateRailSwitchData();
                        tmpData.bBRotateRailSwitchScript = instanceRailBlock.GetComponentInChildren<BBRotateRailSwitch>();
                        tmpData.switchState = BBRotateRailSwitch.SwitchState.GoAhead;
                        tmpData.positionIdx = j;
                        startGameDataContainer.listOfRotateSwitchController.Add(tmpData);


                        //---->
                        Transform tmpTransform = newImageContainer[j].transform.Find("New Sprite (1)");
                        tmpTransform.GetComponent<SpriteRenderer>().enabled = true;
                         // Instantiate names the clone '<prefab>(Clone)'. For a prefab named like
                         // 'Swich_3', element 1 is '3(Clone)', which selects the indicator
                         // rotation. These name checks must run before the block is renamed to
                         // railBlock_j further down.
                         string[] tmpName = instanceRailBlock.name.Split('_');
                        // Rotations are about z. Suffix 3 turns the indicator -90°, 1 turns it
                        // +90°, 0 turns it -180°, and 2 leaves it as it is. Any other suffix also
                        // leaves it unchanged.
                        switch (tmpName[1])
                        {
                            case "3(Clone)":
                            //------go down!!! -90° or 270°
                            tmpTransform.Rotate(Vector3.forward * (-90));
                            break;

                            case "2(Clone)":
                            //------go down!! -180° or 180°-- no rotation need anymore!!!!
                            break;

                            case "1(Clone)":
                            //------go up!! 90° or -270°
                            tmpTransform.Rotate(Vector3.forward * 90);
                            break;

                            case "0(Clone)":
                            //------go up!!! -180°or 180°
                            tmpTransform.Rotate(Vector3.forward*(-180));
                            break;
                        }
                    } //----
                    if (instanceRailBlock.name.Contains("DoubleToOne"))
                    {
                        //set the station bord indicator image, if it's a one-two track!
                        instanceRailBlock.GetComponent<DataOnTrainBlock>().oneTwoPositionIdx = j;


                        //add to list of ontwo
                        startGameDataContainer.listOfOneTwoController.Add(instanceRailBlock.GetComponent<DataOnTrainBlock>());

                        //---->
                        Transform tmpTransform = newImageContainer[j].transform.Find("New Sprite (1)");
                        tmpTransform.GetComponent<SpriteRenderer>().enabled = true;

                        string baseSpriteName = tmpBaseTransform.GetComponent<SpriteRenderer>().sprite.name;

                        // The checks run in the order _1, _0, _2, _3 and are not exclusive. When a
                        // name contains several of these, the last match sets both sprite and
                        // code, e.g. 'x_1_3' ends with code 3.
                        if (baseSpriteName.Contains("_1"))
                        {
                            tmpTransform.GetComponent<SpriteRenderer>().sprite = instanceRailBlock.GetComponent<DataOnTrainBlock>().OneTwoImageDXVert;
                            instanceRailBlock.GetComponent<DataOnTrainBlock>().directionCodeOneTwo = 1;
                        }

                        if (baseSpriteName.Contains("_0"))
                        {
                            tmpTransform.GetComponent<SpriteRenderer>().sprite = instanceRailBlock.GetComponent<DataOnTrainBlock>().OneTwoImageSXHoriz;
                            instanceRailBlock.GetComponent<DataOnTrainBlock>().directionCodeOneTwo = 0;
                        }

                        if (baseSpriteName.Contains("_2"))
                        {
                            tmpTransform.GetComponent<SpriteRenderer>().sprite = instanceRailBlock.GetComponent<DataOnTrainBlock>().OneTwoImageDXHoriz;
                            instanceRailBlock.GetComponent<DataOnTrainBlock>().directionCodeOneTwo = 2;
                        }

                        if (baseSpriteName.Contains("_3"))
                        {
                            tmpTransform.GetComponent<SpriteRenderer>().sprite = instanceRailBlock.GetComponent<DataOnTrainBlock>().OneTwoImageSXVert;
                            instanceRailBlock.GetComponent<DataOnTrainBlock>().directionCodeOneTwo = 3;
                        }
                    }

                    //check A: if its a train
                    bool isEnteredInTrain = false;
                    // isTrainContainer marks a block that carries a locomotive. Its locomotor and
                    // wagons are collected after the block has been placed.
                    if (instanceRailBlock.GetComponent<DataOnTrainBlock>().isTrainContainer)
                    {
                        isEnteredInTrain = true;
                    }


                    //add it to its base --->!
                    Transform tmpContainer;
                    // The real track needs a child named base_j (underscore form, unlike base(j)
                    // on the panel) for every used slot j. A missing one makes Find return null
                    // and SetParent throw.
                    tmpContainer = startGameDataContainer.CompleteRealBaseTrack.transform.Find("base_" + j);
                    instanceRailBlock.transform.SetParent(tmpContainer.transform);
                    instanceRailBlock.transform.localPosition = new Vector3(0, 0, 0);

                    // Renaming happens after every name-based check. The tunnel test is the last
                    // one that can still see the prefab name.
                    if (instanceRailBlock.name.Contains("Tunnel"))
                    {
                        instanceRailBlock.name = "tunnelrailBlock_" + j.ToString();
                    }
                    else
                    {
                        instanceRailBlock.name = "railBlock_" + j.ToString();
                    }
                    startGameDataContainer.trackPartsList.Add(instanceRailBlock);
                    //------>

                    //------------------------------------------------->>>
                    if (isEnteredInTrain)
                    {

                        // The locomotor is renamed trainLocomotor_j. activateTrains splits vehicle
                        // names on '_' and reads element 1, which for this name is j.
                        _train = instanceRailBlock.GetComponent<DataOnTrainBlock>().locomotor;

                        _train.name = "trainLocomotor_" + j.ToString();
                        _train.GetComponent<SplineWalker>().speed = startGameDataContainer.trainSpeedAtStart;
                        VehiclesListTrain.Add(_train);

                        // Null entries in the wagons array are skipped. Wagons are matched to
                        // locomotives later through SplineWalker.theLocomotor, not through the
                        // block they came from.
                        for (int ws = 0; ws < instanceRailBlock.GetComponent<DataOnTrainBlock>().wagons.Length; ws++)
                        {
                            if (instanceRailBlock.GetComponent<DataOnTrainBlock>().wagons[ws] != null)
                            {
                                VehiclesListWagon.Add(instanceRailBlock.GetComponent<DataOnTrainBlock>().wagons[ws]);
                            }
                        }
                    }
                }
            }


            //-----------> handle loaded data and object!
            if (VehiclesListTrain.Count > 0)
            {
                //set the main camera --->

                startGameDataContainer.MainCameraTrainPrefab = GameObject.Instantiate(startGameDataContainer.MainCameraTrainPrefab);

                //-being part !!!
                List<pathNodes> allpathNodes = new List<pathNodes>();

                // This wiring runs only when at least one locomotive was spawned; otherwise the
                // camera prefab is not instantiated and no walker gets nodes. Each block is
                // detached from base_j before its pathNodes are collected. Nodes are appended in
                // slot order, then in each block's child order, forming one route shared by all
                // vehicles.
                foreach (GameObject go in startGameDataContainer.trackPartsList)
                {
                    go.transform.SetParent(null);
                    pathNodes[] node = go.GetComponentsInChildren<pathNodes>();
                    foreach (pathNodes node1 in node)
                    {
                        allpathNodes.Add(node1);
                    }
                }
                //-----can be part !!
                foreach (GameObject walker in VehiclesListTrain)
                {
                    // Each walker gets its own array, but the array holds the same node objects,
                    // so every locomotive follows the same sequence.
                    walker.GetComponent<SplineWalker>()._pathNodesGO = new GameObject[allpathNodes.Count];
                    for (int i = 0; i < allpathNodes.Count; i++)
                    {
                        walker.GetComponent<SplineWalker>()._pathNodesGO[i] = allpathNodes[i].gameObject;


                    }


                    //------>->
                    for (int i = 0; i < VehiclesListWagon.Count; i++)
                    {
                        // A wagon belongs to this locomotive when its theLocomotor refers to this
                        // exact object. Each matched wagon is appended to the locomotive's list
                        // and sets locomotorHasVagons.
                        if (VehiclesListWagon[i].GetComponent<SplineWalker>().theLocomotor == walker)
                        {

                            walker.GetComponent<SplineWalker>().allLocomotorVagonsList.Add(VehiclesListWagon[i]);
                            walker.GetComponent<SplineWalker>().locomotorHasVagons = true;
                        }
                    }



                    //----set on -!

                    walker.SetActive(true);
                    walker.transform.SetParent(null);



                }

                // Wagons get the same node route and are activated after all locomotives. Unlike
                // locomotives, they are not unparented here.
                for (int i = 0; i < VehiclesListWagon.Count; i++)
                {
                    VehiclesListWagon[i].GetComponent<SplineWalker>()._pathNodesGO = new GameObject[allpathNodes.Count];
                    for (int j = 0; j < allpathNodes.Count; j++)
                    {
                        VehiclesListWagon[i].GetComponent<SplineWalker>()._pathNodesGO[j] = allpathNodes[j].gameObject;
                    }
                    VehiclesListWagon[i].SetActive(true);
                }

                
                //----->
                startGameDataContainer.smoothFollowOnCamera = startGameDataContainer.MainCameraTrainPrefab.GetComponent<SmoothFollow>();
                //------------------------------<<<
                //-----------------

            }

        }

        

        //this function is usefull after you create a train or run something----------????
        public static void activateTrains(SmoothFollow _smoothFollowOnCamera,out SmoothFollow smoothFollowOnCamera,out GameObject [] playerVehicles, out PlayerVehiclesData[] playerVehiclesData, out GameObject currentActiveLocomotor, out string currentCameraIsOnTrainIdx,bool updateStationPanel)
        {
            //process to find the player train and set a player data and set all data on the train
            //--------> OF COURSE FIND GAME OBJECTS IS NOT GOOD FOR PERFORMANCE!!!!!

            currentActiveLocomotor = null;
            // The results come back through out parameters: the camera passed in, every active
            // object tagged Player with one PlayerVehiclesData each, and the first of them as the
            // active locomotive. With no tagged objects the arrays are empty,
            // currentActiveLocomotor is null and currentCameraIsOnTrainIdx is string.Empty.
            currentCameraIsOnTrainIdx = string.Empty;
            smoothFollowOnCamera=_smoothFollowOnCamera;
            
            // FindGameObjectsWithTag returns only active objects, so vehicles that are still
            // inactive are not included.
            playerVehicles = GameObject.FindGameObjectsWithTag("Player");
            playerVehiclesData = new PlayerVehiclesData[playerVehicles.Length];
            for (int i = 0; i < playerVehiclesData.Length; i++)
            {
                playerVehiclesData[i].locomotorName = playerVehicles[i].name;
                playerVehiclesData[i].lastPos = -1;
                playerVehiclesData[i].previousPos = -1;

                // Every tagged object must carry a SplineWalker. wagonsNumber reads its wagon
                // list, which startGame filled.
                playerVehiclesData[i]._splineWalker=playerVehicles[i].GetComponent<SplineWalker>();


                playerVehiclesData[i].wagonsNumber = playerVehicles[i].GetComponent<SplineWalker>().allLocomotorVagonsList.Count;
            }

            if (playerVehicles.Length > 0)
            {
                // The camera follows playerVehicles[0]. A name like 'trainLocomotor_17' gives
                // currentCameraIsOnTrainIdx '17', while a name without '_' throws
                // IndexOutOfRangeException.
                smoothFollowOnCamera.target = playerVehicles[0].transform;
                currentActiveLocomotor = playerVehicles[0];

                string[] locomotorNAme = playerVehicles[0].transform.name.Split('_');
                currentCameraIsOnTrainIdx = locomotorNAme[1];

                //set boolean that se the visualization or no data on station panel!!!---------
                
                foreach (GameObject tmp in playerVehicles)
                {
                    // The same updateStationPanel value is copied to every vehicle found, not only
                    // the followed one.
                    tmp.GetComponent<SplineWalker>().m_updateStationPanel = updateStationPanel;
                }
                

            }
        }
        #endregion


        ////////////////////////USER FUNCTION/////////////////////////////////
        #region USER_FUNCTION

        public static void setRailSwitchOnRunnigMode(string posIdx, SpriteRenderer switchName, List<CommonStaticData.RotateRailSwitchData> listOfRotateSwitchController)
        {
            //------->
            string[] tmpName = switchName.sprite.name.Split('_');
            // switchName is a panel slot renderer. Its sprite name is split on '_', and element 1,
            // expected to be '0' to '3', picks the arrow direction, e.g. 'Swich_2' gives '2'. The
            // arrow is the slot's 'New Sprite (1)' child, the indicator startGame enabled for
            // switches.
            SpriteRenderer imageSwitch = switchName.transform.Find("New Sprite (1)").GetComponent<SpriteRenderer>();


            for (int i = 0; i < listOfRotateSwitchController.Count; i++)
            {
                // posIdx is parsed with int.Parse, so text that is not a number throws
                // FormatException. Only the first entry whose positionIdx equals it is handled,
                // because of the break at the end.
                if (listOfRotateSwitchController[i].positionIdx==int.Parse(posIdx))
                {
                    
                    CommonStaticData.RotateRailSwitchData tmp = listOfRotateSwitchController[i];
                    switch (listOfRotateSwitchController[i].switchState)
                    {
                        // GoAhead becomes GoTurn. The arrow depends on both suffix and
                        // isInverseSwitch: for suffix '0', an inverse switch points right and a
                        // normal one points left.
                        case  BBRotateRailSwitch.SwitchState.GoAhead:
                        //--------->
                        tmp.switchState=BBRotateRailSwitch.SwitchState.GoTurn;

                        if (listOfRotateSwitchController[i].bBRotateRailSwitchScript.isInverseSwitch)
                        {
                            switch (tmpName[1])
                            {
                                case "0":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationRight;
                                break;

                                case "1":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationDown;
                                break;

                                case "2":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationleft;
                                break;

                                case "3":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationUp;
                                break;
                            }
                        }

                        else
                        {
                            switch (tmpName[1])
                            {
                                case "0": //equal to 0° to 90°
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationleft;
                                break;

                                case "1": //equal to 270° so -90°
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationUp;
                                break;

                                case "2": //equal to 180°
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationRight;
                                break;

                                case "3": //equal to 90° so -270°
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationDown;
                                break;
                            }
                        }
                        
                        break;

                        // GoTurn becomes GoAhead. For both switch kinds, suffix '0' points the
                        // arrow down, '1' left, '2' up and '3' right.
                        case  BBRotateRailSwitch.SwitchState.GoTurn:
                        //--------->
                        tmp.switchState=BBRotateRailSwitch.SwitchState.GoAhead;
                        if (listOfRotateSwitchController[i].bBRotateRailSwitchScript.isInverseSwitch)
                        {
                            switch (tmpName[1])
                            {
                                case "0":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationDown;
                                break;

                                case "1":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationleft;
                                break;

                                case "2":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationUp;
                                break;

                                case "3":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationRight;
                                break;
                            }
                        }

                        else
                        {
                            switch (tmpName[1])
                            {
                                case "0":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationDown;
                                break;

                                case "1":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationleft;
                                break;

                                case "2":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationUp;
                                break;

                                case "3":
                                imageSwitch.transform.rotation = CommonStaticData.arrowRotationRight;
                                break;
                            }
                        }
                        break;
                    }
                    // The button is the first Button found under the root of the switch script's
                    // hierarchy. GetComponentInChildren skips inactive objects by default, so with
                    // no active button it returns null and .gameObject throws.
                    GameObject goyBBRotateRailSwitchButton=listOfRotateSwitchController[i].bBRotateRailSwitchScript.transform.root.GetComponentInChildren<Button>().gameObject;
                    
                    // The switch script is then told to act on that button with true, after the
                    // panel arrow has already been turned.
                    listOfRotateSwitchController[i].bBRotateRailSwitchScript.goyRailSwitchButton(goyBBRotateRailSwitchButton,true);
                    //-----------
                    break;
                }
            }
        }

        #endregion

    }//class_end--
}
