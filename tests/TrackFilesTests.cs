/*
 * Checks how saved track layouts are stored, listed, parsed, deleted and typed through
 * CreatedRoadsAPI, with CommonStaticData writing the files under prefixed names such as
 * "RailAndRoad_" or "trackData_". It also covers the extra-component options of race, HQD and kart
 * tracks: saving them, reading them into structs, toggles or out parameters, and removing their
 * file when every option is off. Further checks cover per-type car starting points and mapping
 * name prefixes back to a TrackTypeAPI value. Files land in dataDir, which the delete test expects
 * to be empty once each track's files are deleted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using API = GallaDex.TrackAndTrainFramework.CreatedRoadsAPI;

public class TrackFilesTests : EngineTest
{
    [Fact]
    public void SavedLayoutsAreListedByTypeAndAllWithoutPictures()
    {
        CommonStaticData.saveStringList(new List<string> { "base(3)#rail_0", "base(17)#curve_1" }, "RailAndRoad_Loop");
        CommonStaticData.saveStringList(new List<string> { "base(5)#kerb_2" }, "trackData_Race");
        CommonStaticData.saveTexure("RailAndRoad_Loop", new Texture2D(2, 2));

        // Only the layout saved under the RailAndRoad prefix is listed for that type. The picture
        // saved for it adds no entry to any list.
        Assert.Equal(new[] { "RailAndRoad_Loop" }, API.getSingleCreatedRoads(API.TrackTypeAPI.RailAndRoad));
        Assert.Equal(new[] { "RailAndRoad_Loop", "trackData_Race" }, API.getAllCreatedRoads().OrderBy(s => s));
        // The OnlyName variants drop the prefix up to the underscore, so "RailAndRoad_Loop"
        // becomes "Loop" and "trackData_Race" becomes "Race".
        Assert.Equal(new[] { "Loop", "Race" }, API.getAllCreatedRoadsOnlyName().OrderBy(s => s));
        Assert.Equal(new[] { "Race" }, API.getSingleCreatedRoadsOnlyName(API.TrackTypeAPI.RedAndYellowRaceTrack));
        Assert.Equal(new[] { "Loop" }, API.getSingleCreatedRoadsOnlyName(API.TrackTypeAPI.RailAndRoad));

        var parts = API.getCompleteListOfTrackParts("Race", API.TrackTypeAPI.RedAndYellowRaceTrack);
        // The entry "base(5)#kerb_2" splits into position index "5", the digits inside base(), and
        // part name "kerb_2", the text after '#'.
        Assert.Equal("5", parts.Single().partPositionIdx);
        Assert.Equal("kerb_2", parts.Single().partName);
        // An unknown layout gives null, not an empty list.
        Assert.Null(API.getCompleteListOfTrackParts("Missing", API.TrackTypeAPI.RedAndYellowRaceTrack));
        // The Dirty variant returns the stored strings unparsed.
        Assert.Equal(new[] { "base(5)#kerb_2" }, API.getCompleteListOfTrackPartsDirty("Race", API.TrackTypeAPI.RedAndYellowRaceTrack));
    }

    /// <summary>
    /// Creates a Toggle on a new GameObject with the given starting state.
    /// </summary>
    static Toggle NewToggle(bool on)
    {
        Toggle t = new GameObject().AddComponent<Toggle>();
        t.isOn = on;
        return t;
    }

    [Fact]
    public void ExtraComponentsOfEachTrackTypeAreSavedReadAndSet()
    {
        API.saveExtraComponentOnRaceTrack(new API.ExtraComponentOnRaceTrack { WantFences = true, WantTires = true }, "Race");
        // A prefixed name passed with true is stored so that the bare name "Hill" reads it back
        // below.
        API.saveExtraComponentOnHQDRoad(new API.ExtraComponentOnHQDRoad { WantPropsOnHQDTrack = true }, "HQDRoadData_Hill", true);
        API.saveExtraComponentOnKartTrack(new API.ExtraComponentOnKartTrack { WantTreesOnKartTrack = true }, "Kart");

        var race = API.getExtraComponentValueOnRaceTrack("Race");
        Assert.True(race.WantFences && race.WantTires && !race.WantLamp && !race.WantLightOnLamp);
        Assert.True(API.getExtraComponentValueOnHQDRoad("Hill").WantPropsOnHQDTrack);
        Assert.False(API.getExtraComponentValueOnHQDRoad("Hill").WantLampsOnHQDTrack);
        Assert.True(API.getExtraComponentValueOnKartTrack("Kart").WantTreesOnKartTrack);

        // Toggles: listed options go on, the others keep their state; a missing file turns all off.
        Toggle lightOn = NewToggle(false), lamps = NewToggle(true), fences = NewToggle(false), tires = NewToggle(false);
        API.setExtraComponentOnTrackRace(lightOn, lamps, fences, tires, "Race");
        // The file for "Race" holds fences and tires, so those turn on. Lamps was already on and
        // keeps its state, and lightOn stays off.
        Assert.Equal(new[] { false, true, true, true }, new[] { lightOn.isOn, lamps.isOn, fences.isOn, tires.isOn });
        API.setExtraComponentOnTrackRace(lightOn, lamps, fences, tires, "Other");
        // No file exists for "Other", so every toggle turns off, including the lamps that were on.
        Assert.Equal(new[] { false, false, false, false }, new[] { lightOn.isOn, lamps.isOn, fences.isOn, tires.isOn });

        Toggle t1 = NewToggle(false), t2 = NewToggle(false), t3 = NewToggle(false);
        API.setExtraComponentOnHQDRoad(t1, t2, t3, "Hill");
        Assert.Equal(new[] { false, true, false }, new[] { t1.isOn, t2.isOn, t3.isOn });
        API.setExtraComponentOnKartTrack(t1, t2, t3, "Kart");
        // The kart order is trees, props, rail, so t1 turns on for the saved trees option.
        Assert.True(t1.isOn);

        // Outs take prefixed names too.
        API.setExtraComponentOnTrackRace(out bool oLight, out bool oLamps, out bool oFences, out bool oTires, "trackData_Race");
        Assert.Equal(new[] { false, false, true, true }, new[] { oLight, oLamps, oFences, oTires });
        API.setExtraComponentOnHQDRoad(out bool hLamps, out bool hProps, out bool hLights, "HQDRoadData_Hill");
        Assert.True(hProps && !hLamps && !hLights);
        API.setExtraComponentOnKartTrack(out bool kTrees, out bool kProps, out bool kRail, "KartTrackData_Kart");
        Assert.True(kTrees && !kProps && !kRail);

        // Saving with every option off removes the file, which reads back as all off.
        API.saveExtraComponentOnRaceTrack(new API.ExtraComponentOnRaceTrack(), "trackData_Race", true);
        // The extra-component file sits under its own prefix followed by the bare name, not under
        // "trackData_Race".
        Assert.False(File.Exists(Path.Combine(dataDir, API.namePrefixExtraComponentOnRedAndYellowRaceTrack + "Race")));
        Assert.False(API.getExtraComponentValueOnRaceTrack("Race").WantFences);
    }

    [Fact]
    public void CarStartingPointIsSetAndReadBackPerType()
    {
        API.setCarStartingPoint("HQDRoadData_Hill", 7, API.TrackTypeAPI.HQDRoad);
        API.setCarStartingPoint("KartTrackData_Kart", 3, API.TrackTypeAPI.KartTrack);

        // The setter takes the prefixed name and the getter the bare name; both getters return the
        // index as a string.
        Assert.Equal("7", API.getCarStartingPointIdx("Hill", API.TrackTypeAPI.HQDRoad));
        Assert.Equal("7", API.getCarStartingPointIdxUsingPrefixAndName("HQDRoadData_Hill", API.TrackTypeAPI.HQDRoad));
        Assert.Equal("3", API.getCarStartingPointIdx("Kart", API.TrackTypeAPI.KartTrack));
        // Asking under a different track type finds nothing and gives "0".
        Assert.Equal("0", API.getCarStartingPointIdx("Hill", API.TrackTypeAPI.SimpleCityRoad));
        API.setCarStartingPoint("RailAndRoad_Loop", 4, API.TrackTypeAPI.RailAndRoad);
        // For RailAndRoad the index reads back as "0" even after it was set to 4.
        Assert.Equal("0", API.getCarStartingPointIdxUsingPrefixAndName("RailAndRoad_Loop", API.TrackTypeAPI.RailAndRoad));
    }

    [Fact]
    public void DeletingATrackRemovesItsFiles()
    {
        CommonStaticData.saveStringList(new List<string> { "base(1)#a" }, "HQDRoadData_Hill");
        API.saveExtraComponentOnHQDRoad(new API.ExtraComponentOnHQDRoad { WantLampsOnHQDTrack = true }, "Hill");
        API.setCarStartingPoint("HQDRoadData_Hill", 2, API.TrackTypeAPI.HQDRoad);
        CommonStaticData.saveStringList(new List<string> { "base(1)#rail_0" }, "RailAndRoad_Loop");

        API.deleteCompleteTracksFiles(API.TrackTypeAPI.HQDRoad, "Hill");
        API.deleteCompleteTracksFiles(API.TrackTypeAPI.RailAndRoad, "Loop");

        // Deleting by type and bare name must remove the layout, extra-component and
        // starting-point files of both tracks for the directory to be empty.
        Assert.Empty(Directory.GetFiles(dataDir));
    }

    [Fact]
    public void TrackTypeComesFromThePrefixWithOrWithoutUnderscore()
    {
        // With true the prefix must include the trailing underscore, and with false it must not;
        // the match is case-sensitive, so "railandroad_" gives Null.
        Assert.Equal(API.TrackTypeAPI.KartTrack, API.getTrackTypeBasedOnPrefixName("KartTrackData_", true));
        Assert.Equal(API.TrackTypeAPI.RailAndRoad, API.getTrackTypeBasedOnPrefixName("RailAndRoad", false));
        Assert.Equal(API.TrackTypeAPI.Null, API.getTrackTypeBasedOnPrefixName("RailAndRoad", true));
        Assert.Equal(API.TrackTypeAPI.Null, API.getTrackTypeBasedOnPrefixName("railandroad_", true));
    }
}
