/*
 * Draws ints from boxIndex without putting them back, refills the full set once it is empty, and
 * saves the remaining draws under the object's name.
 */
using UnityEngine;
using System.Collections.Generic;

// 引いたものは戻さない抽選。空になったら詰め直す
public class BoxGacha : MonoBehaviour {

	public int[] boxIndex;
	List<int> inBox = new List<int> ();

	public int GetInBox(){
		if (inBox.Count == 0) {
			inBox.AddRange (boxIndex);
		}
		int index = Random.Range (0, inBox.Count);
		int ret = inBox [index];
		inBox.RemoveAt (index);
		return ret;
	}

	public void Save(){
		PlayerPrefs.SetString (gameObject.name + "inBox", string.Join (",", inBox));
	}

	public void Load(){
		inBox.Clear ();
		if (PlayerPrefs.HasKey (gameObject.name + "inBox")) {
			foreach (string value in PlayerPrefs.GetString (gameObject.name + "inBox").Split (',')) {
				// Splitting an empty saved string gives one empty element, which is skipped so an
				// empty box loads as empty.
				if (value != string.Empty) {
					inBox.Add (int.Parse (value));
				}
			}
		}
	}
}
