using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Awake also runs in the editor, so positions can be applied without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class PositionManager : MonoBehaviour {
	private const int fileListMax = 10;
	
	[Serializable]
	public struct PositionInfo {
		public string fileName;
		public string name;
		public float xPos;
		public float yPos;
		public float zOffset;
	}

	// テキストデータのパス名を登録
	public string[] fileName = new string[fileListMax];
	
	// このスクリプトは、Awakeで全データを一度しか読み込まないため
	// gameObjectがかならずAwakeを持っている必要がある
	public List<PositionInfo> positionList = new List<PositionInfo>();
	private bool isRead = false;
	
	void Awake (){
		ReadText();
	}
	
	// データのロード
	private void ReadText (){
		ForceReadText();
	}
	
	// データのロード 強制実行
	private void ForceReadText (){
		isRead = false;
		// The list is cleared first so that reading again does not add duplicate entries.
		positionList.Clear();
		foreach (string file in fileName) {
			ReadText( file );
		}
	}
	
	// テキストファイル読み込み処理
	private void ReadText( string fileName ) {
		
		// テキストファイルの取得(Resources.Load( "ファイル名" )で取得できる//アセットにはtxtを入れる)
		TextAsset textAsset = Resources.Load (fileName, typeof(TextAsset)) as TextAsset;

		// ファイルがなかったら処理を抜ける
		if( textAsset == null ){
			return;
		}
		
		// テキストデータを文字列に入れる
		StringReader reader = new StringReader( textAsset.text );
		
		// Each line has the form name,x,y,zOffset. For example, "hero.png,1.5,-2,0" becomes name
		// "hero", x 1.5 and y -2, and a line with fewer than four fields throws.
		while( reader.Peek() > -1 ){
			// ファイルを一行ずつ読み込む
			string line = reader.ReadLine();
			
			// コンマで分割する
			string[] values = line.Split(new Char[] {','});
			
			// The extension is removed so that names can be compared directly with sprite names.
			if( values[0].IndexOf( ".png" ) != -1 ){
				values[0] = values[0].Replace( ".png", string.Empty );
			}
			
			PositionManager.PositionInfo positionPos;
			positionPos.fileName = fileName;
			positionPos.name = values[0];

			// The invariant culture makes "1.5" parse the same way on every device locale.
			positionPos.xPos = float.Parse( values[1], System.Globalization.CultureInfo.InvariantCulture );
			positionPos.yPos = float.Parse( values[2], System.Globalization.CultureInfo.InvariantCulture );
			positionPos.zOffset = float.Parse( values[3], System.Globalization.CultureInfo.InvariantCulture );
			
			positionList.Add( positionPos );
		}
		// This is set only after a file actually loads; if none load, each GetPosition call tries
		// reading again.
		isRead = true;
	}
	
	// GameObjectの大きさ、書いたデータの大きさを参照して位置を読み込み
	public bool GetPosition(GameObject obj, string fileName, int nameIndex = 0 ){
		if( isRead == false ){
			ReadText();
		}
		
		if( positionList.Count == 0 ){
			Debug.Log("ERROR : cant set position ... " + obj.name + " index ... " + nameIndex );
			return false;
		}
		
		int nameSameCount = 0;
		string fileNameTmp = positionList[0].fileName;
		
		// 配置位置から探す
		for( int i = 0; i < positionList.Count; i++){
			
			// 同じ位置情報を参照していなければ、同じ名前があっても場所同じにしない
			if( string.IsNullOrEmpty( fileName ) == false && fileNameTmp != positionList[i].fileName ){
				// With a file name given, the occurrence count restarts whenever the entries move
				// to a different file.
				nameSameCount = 0;
			}
			fileNameTmp = positionList[i].fileName;
			
			PositionManager.PositionInfo posInfo = positionList[i];
			// SpriteRendererのとき
			if( obj.GetComponent<SpriteRenderer>() != null ){
				if( posInfo.name == obj.GetComponent<SpriteRenderer>().sprite.name ){
					// nameIndex picks the nth entry with the same sprite name, counting from 0.
					if( nameIndex == nameSameCount ){
						// 位置名が、指定していなければ無視する、
						// 指定した場合は、指定した位置文字列取得
						if( string.IsNullOrEmpty( fileName ) == true || fileName == fileNameTmp ){
							// GameObjectの位置を書込み済テーブルから設定
							Vector3 pos;
							pos.x = posInfo.xPos;
							pos.y = posInfo.yPos;
							// The object keeps its own z; zOffset from the file is not used here.
							pos.z = obj.transform.position.z;
							obj.transform.position = ( pos );
							
							// UIは、anchoredPositionで座標を設定しないといけないので、もしあったら変える
							RectTransform trans = obj.GetComponent<RectTransform>();
							if( trans != null ){
								Vector2 anc;
								anc.x = pos.x;
								anc.y = pos.y;
								trans.anchoredPosition = anc;
							}
							return true;
						}
					}
					nameSameCount++;
				}
			} // UIのとき
			// This is not an else branch, so an object with both a SpriteRenderer and an Image is
			// checked against both.
			if( obj.GetComponent<UnityEngine.UI.Image>() != null ){
				if( posInfo.name == obj.GetComponent<UnityEngine.UI.Image>().sprite.name ){					
					if( nameIndex == nameSameCount ){
						// 位置名が、指定していなければ無視する、
						// 指定した場合は、指定した位置文字列取得
						if( string.IsNullOrEmpty( fileName ) == true || fileName == fileNameTmp ){
							// GameObjectの位置を書込み済テーブルから設定
							Vector3 pos;
							pos.x = posInfo.xPos;
							pos.y = posInfo.yPos;
							pos.z = obj.transform.position.z;
							obj.transform.position = ( pos );
							
							// UIは、anchoredPositionで座標を設定しないといけないので、もしあったら変える
							RectTransform trans = obj.GetComponent<RectTransform>();
							if( trans != null ){
								Vector2 anc;
								anc.x = pos.x;
								anc.y = pos.y;
								trans.anchoredPosition = anc;
							}
							return true;
						}
					}
					nameSameCount++;
				}
			}
		}
		Debug.Log("ERROR : cant set position ... " + obj.name + " index ... " + nameIndex );
		return false;
	}
	
 	// 位置名を指定して、書いたデータから位置を読み込み
	public Vector3 GetPosition(  string positionName, string fileName, int nameIndex = 0 ){
     	// When nothing matches, this zero vector is returned.
     	Vector3 returnPos = new Vector3(0.0f, 0.0f, 0.0f); 
		if( isRead == false ){
			ReadText();
		}
		
		// The count runs across all files when no file name is given.
		int nameSameCount = 0;
		// 配置位置から探す
		for( int i = 0; i < positionList.Count; i++){
			PositionManager.PositionInfo posInfo = positionList[i];
			if( posInfo.name == positionName && ( string.IsNullOrEmpty( fileName ) == true || fileName == posInfo.fileName ) ){
				if( nameIndex == nameSameCount ){
					// GameObjectの位置を書込み済テーブルから設定
					returnPos.x = posInfo.xPos;
					returnPos.y = posInfo.yPos;
					returnPos.z = 0.0f;
					return returnPos;
				}
				nameSameCount++;
			}
		}
		Debug.Log("ERROR : cant set position ... ");
		return returnPos;
	}
	
}
