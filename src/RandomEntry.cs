/*
 * Weighted draw over id and weight pairs added with Add after Init clears them.
 */
using UnityEngine;
using System.Collections.Generic;

// 重み付き抽選
public class RandomEntry : MonoBehaviour {

	List<int> entryId = new List<int> ();
	List<int> entryWeight = new List<int> ();

	public void Init(){
		entryId.Clear ();
		entryWeight.Clear ();
	}

	public void Add(int id, int weight){
		entryId.Add (id);
		entryWeight.Add (weight);
	}

	// 何もなければ-1
	public int Get(){
		int sum = 0;
		for (int i = 0; i < entryWeight.Count; i++) {
			sum += entryWeight [i];
		}
		// This covers an empty list and weights that all add up to zero.
		if (sum <= 0) {
			return -1;
		}
		// For weights 1 and 3, value 0 picks the first id and values 1 to 3 pick the second.
		int value = Random.Range (0, sum);
		for (int i = 0; i < entryWeight.Count; i++) {
			if (value < entryWeight [i]) {
				return entryId [i];
			}
			value -= entryWeight [i];
		}
		return -1;
	}
}
