/*
 * Checks whether an ad video is ready and shows it, calling onFinished only when playback reaches
 * the end.
 */
using UnityEngine;
using Ads;

public class AdManager : MonoBehaviour {

	public bool isVideoReady(){
		return Advertisement.IsReady ();
	}

	// 動画広告を見せる。最後まで見たらonFinished
	public void ShowVideo(System.Action onFinished){
		Advertisement.Show (result => {
			if (result == ShowResult.Finished) {
				onFinished ();
			}
		});
	}
}
