/*
 * Defines the stages a mission is tied to, and a mission that checks a catch against required fish
 * and a minimum total weight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public enum Level {
		LevelManager = 0,
		Aquarium,
		Lake,
		OceanPit
}


public class Mission
{
		public int missionID;
		public Level stage;  
		public float goal_weight;
		public List<FishType> goal_fish;
		public bool[] goal_accomplished;

		public Mission (int ID, Level stage, float goal_weight, List<FishType> goal_fish)
		{
				this.missionID = ID;
				this.stage = stage;
				this.goal_weight = goal_weight;
				this.goal_fish = goal_fish;
				//defautl contruct = false																														
				this.goal_accomplished = new bool[goal_fish.Count + 1];					// goal 1,2,3..., goal_weight
		}

		public bool MissionAcomplished (float collected_weight, List<FishType> collected_fish)
		{
				// Copying keeps the caller's list intact while matched fish are removed below.
				List<FishType> temp_fish = new List<FishType> ();

				for (int i = 0; i < collected_fish.Count; i++) {
						temp_fish.Add (collected_fish [i]);
				}

				for (int i = 0; i < goal_fish.Count; i++) {
						// Remove uses up one caught fish per goal entry, so duplicate goals each
						// need their own fish: goals Small_A, Small_A against a catch of one
						// Small_A give true then false.
						goal_accomplished [i] = temp_fish.Remove (goal_fish [i]);
				}

				// The last slot is the weight goal; a goal_weight of 0 passes for any collected
				// weight of 0 or more.
				goal_accomplished [goal_fish.Count] = collected_weight >= this.goal_weight;

				return !goal_accomplished.Contains (false);
		}
}
