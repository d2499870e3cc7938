/*
 * Builds a fixed sequence of missions in Awake and exposes the active one through CurrentMission,
 * which Start sets to the first and AdvanceMission moves forward one step at a time. Awake runs
 * before Start, so the list already exists when Start reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInfo : MonoBehaviour
{
    private List<Mission> MissionList;
    private int MissionIndex;
    public Mission CurrentMission;
    public int MissionCount;



    private void Awake()
    {
        MissionList = new List<Mission>();
        List<FishType> MissionFish;

        // add all 6 missions here 
        // Mission 1 - Plankton (3)
        MissionFish = new List<FishType>();
        MissionFish.Add(FishType.Plankton_A);
        MissionFish.Add(FishType.Plankton_B);
        MissionFish.Add(FishType.Plankton_C);
        // A goal weight of 0 lets the weight check pass for any catch, so only the fish decide
        // this mission.
        MissionList.Add(new Mission(1, Level.Aquarium, 0, MissionFish));

        // Mission 2 - 100 kg in weight
        MissionFish = new List<FishType>();
        // An empty fish list leaves goal_accomplished with just the weight slot, so weight alone
        // decides this mission.
        MissionList.Add(new Mission(2, Level.Aquarium, 100, MissionFish));

        // Mission 3 - Small Fish (2) + Plankton (2)
        MissionFish = new List<FishType>();
        MissionFish.Add(FishType.Small_A);
        MissionFish.Add(FishType.Small_A);
        MissionFish.Add(FishType.Plankton_A);
        MissionFish.Add(FishType.Plankton_B);
        MissionList.Add(new Mission(3, Level.Lake, 0, MissionFish));

        // Mission 4 - 3500 kg
        MissionFish = new List<FishType>();
        MissionList.Add(new Mission(4, Level.Lake, 3500, MissionFish));

        // Mission 5 - Big Fish (2) + Small Fish (3)
        MissionFish = new List<FishType>();
        MissionFish.Add(FishType.Big_A);
        MissionFish.Add(FishType.Big_A);
        MissionFish.Add(FishType.Small_A);
        MissionFish.Add(FishType.Small_A);
        MissionFish.Add(FishType.Small_A);
        MissionList.Add(new Mission(5, Level.OceanPit, 0, MissionFish));

        // Mission 6 - 40,000 kg
        MissionFish = new List<FishType>();
        MissionList.Add(new Mission(6, Level.OceanPit, 40000, MissionFish));


    }

    void Start()
    {
        MissionIndex = 0;
        // MissionCount stays 0 until Start runs, so other scripts reading it earlier see 0.
        MissionCount = MissionList.Count;
        CurrentMission = MissionList[MissionIndex];

    }

    public void AdvanceMission()
    {
        // Callers must stop once the index reaches MissionCount - 1; there is no wraparound to the
        // first mission.
        MissionIndex++;
        CurrentMission = MissionList[MissionIndex];
    }

}
