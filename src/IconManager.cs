/*
 * Tracks which menu icon is active, lights its highlight image, remembers which icons have been
 * opened, and stores those flags in PlayerPrefs. DeleteWindow removes whichever menu window clones
 * are present and saves the scroll position of the list menus, which the getters return later when
 * a menu is rebuilt. Update switches a room effect on or off from the game manager's point value
 * every frame. GetIsCheckTouchUguiButton maps the mouse into a centred 640x1136 space and tests it
 * against configured button boxes.
 */
using UnityEngine;
using UnityEngine.UI;


public class IconManager : MonoBehaviour {

	/// <summary>
	/// Values count up from 0 and double as indexes into isOpenIcon. STATUS is 5, so CLOSE (6) and
	/// MAIN_ADS (7) fall outside its six slots.
	/// </summary>
	public enum ICON_TYPE {
		READER = 0,
		NAKAMA,
		MISSION,
		PERFECT_POINT,
		SHOP,
		STATUS,	// ステータス画面表示
		CLOSE,
		MAIN_ADS,
	}

	// nowIconType ⇔ lightImage       と対応
	//			   ⇔ isOpenIcon       と対応
	//			   ⇔ Icon.cs  iconEndY[] と対応
	private ICON_TYPE nowIconType = ICON_TYPE.CLOSE;		// 現在表示しているアイコン

	public string[] iconName;       // アイコン名 Icon.cs  nowIconName[]  と対応

	/// <summary>
	/// One flag per icon from READER to STATUS, indexed by the enum value. Save and Load walk its
	/// full length.
	/// </summary>
	public bool[] isOpenIcon = new bool[6];
	
	/// <summary>
	/// Each scroll value is the world y of the object named "Content", read just before that menu
	/// is destroyed. It stays 0 until the first capture.
	/// </summary>
	private float nakamaScrollPositionY;	// 仲間画面の表示Y座標
	private float readerScrollPositionY;	// リーダー画面の表示Y座標

	private float missionScrollPositionY;	// ミッション画面の表示Y座標
	private float shopScrollPositionY;	// ショップ画面の表示Y座標

	[System.Serializable]
	public class uguiData{
		public GameObject uguiButton;
		/// <summary>
		/// Only x and y are used, as half-widths around the button's local position.
		/// </summary>
		public Vector3 hitRange;
	}
	public uguiData[] uguiDataInfo;

	public Image[] lightImage;

	public Image roomEffect;

	void Start () {

	}

	void Update () {
		// The threshold is inclusive: 99 points hides the effect and 100 shows it.
		if( ScriptManager.gameManagerScript.GetNowPoint() >= 100 ){
			roomEffect.enabled = true;
		}else{
			roomEffect.enabled = false;
		}
	}

	// アイコンをいじった時、各アイコンが明るくなる奴の判定
	public void SetNowIconType( ICON_TYPE setType ){
		nowIconType = setType;
	
		// Only READER, NAKAMA, MISSION and SHOP have highlight images, at indexes 0 to 3. Every
		// other type takes the default branch and turns all images off.
		switch( nowIconType ){
		case ICON_TYPE.READER:
			lightImage[0].enabled = true;
			lightImage[1].enabled = false;
			lightImage[2].enabled = false;
			lightImage[3].enabled = false;
			break;
		case ICON_TYPE.NAKAMA:
			lightImage[1].enabled = true;
			lightImage[0].enabled = false;
			lightImage[2].enabled = false;
			lightImage[3].enabled = false;			
			break;
		case ICON_TYPE.MISSION:
			lightImage[2].enabled = true;
			lightImage[0].enabled = false;
			lightImage[1].enabled = false;
			lightImage[3].enabled = false;			
			break;
		case ICON_TYPE.SHOP:
			lightImage[3].enabled = true;
			lightImage[0].enabled = false;
			lightImage[1].enabled = false;
			lightImage[2].enabled = false;			
			break;
		default:
			for( int i = 0; i < lightImage.Length; i++ ){
				lightImage[i].enabled = false;
			}
			break;
		}
		// Calling SetNowIconType(STATUS) sets isOpenIcon[5]. CLOSE and MAIN_ADS are never
		// recorded.
		if( (int)nowIconType < 6 ){
			isOpenIcon[(int)nowIconType] = true;
		}
	}
	
	// 現在表示しているアイコンを返す
	public ICON_TYPE GetNowIconType(){
		return nowIconType;
	}
	
	// 指定したアイコンが開いているか返す
	public bool GetIsOpenIcon( int index ){
		return isOpenIcon[index];
	}
	
	// 展開しているアイコンを消去
	public void DeleteWindow(){
		ScriptManager.soundManagerScript.PlaySE( SoundManager.SE.BUTTON_SELECT );

		// Detail windows are checked first and return early. So the first call closes only the
		// detail window and leaves the menu, nowIconType and the lights as they were. A second
		// call then closes the menu.
		if( GameObject.Find( "ReaderDetailWindow(Clone)" ) != null ){
			Destroy( GameObject.Find( "ReaderDetailWindow(Clone)" ) );
			return;
		}
		if( GameObject.Find( "NakamaDetailWindow(Clone)" ) != null ){
			DestroyImmediate( GameObject.Find( "NakamaDetailWindow(Clone)" ) );
			return;
		}
		if( GameObject.Find( "StatusMenu(Clone)" ) != null ){
			Destroy( GameObject.Find( "StatusMenu(Clone)" ) );
		}
		if( GameObject.Find( "GantzRoomMenu(Clone)" ) != null ){
			Destroy( GameObject.Find( "GantzRoomMenu(Clone)" ) );
		}
		// The scroll y is read while the menu still exists, before it is destroyed.
		if( GameObject.Find( "NakamaMenu(Clone)" ) != null ){
			nakamaScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "NakamaMenu(Clone)" ) );
		}
		if( GameObject.Find( "ReaderMenu(Clone)" ) != null ){
			readerScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "ReaderMenu(Clone)" ) );
		}
		if( GameObject.Find( "MissionMenu(Clone)" ) != null ){
			missionScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "MissionMenu(Clone)" ) );
		}
		if( GameObject.Find( "ShopMenu(Clone)" ) != null ){
			shopScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "ShopMenu(Clone)" ) );
		}
		if( GameObject.Find( "AdsMainWindow(Clone)" ) != null ){
			Destroy( GameObject.Find( "AdsMainWindow(Clone)" ) );
		}
		if( GameObject.Find( "AdsBossWindow(Clone)" ) != null ){
			// The window's "No" button handler runs before the window is removed, so closing it
			// behaves like declining.
			GameObject.Find( "AdsBossWindow(Clone)" ).transform.FindChild("No").GetComponent<AdsButton>().TapNoBossBattle();
			Destroy( GameObject.Find( "AdsBossWindow(Clone)" ) );
		}

		// This is reached only when no detail window was open, after every menu that was found has
		// been destroyed.
		nowIconType = ICON_TYPE.CLOSE;

		for( int i = 0; i < lightImage.Length; i++ ){
			lightImage[i].enabled = false;
		}
	}
	
	// リーダーメニューを作り直す
	public void ReaderMenuReset(){
		if( GameObject.Find( "ReaderMenu(Clone)" ) != null ){
			readerScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "ReaderMenu(Clone)" ) );
		}
		// The scroll position is saved first, then control passes to the Icon component on the
		// object "Icon1".
		GameObject.Find("Icon1").GetComponent<Icon>().ResetContent();
	}
	
	// 仲間メニューを作り直す
	public void NakamaMenuReset(){
		if( GameObject.Find( "NakamaMenu(Clone)" ) != null ){
			nakamaScrollPositionY = GameObject.Find( "Content" ).transform.position.y;
			Destroy( GameObject.Find( "NakamaMenu(Clone)" ) );
		}
		GameObject.Find("Icon2").GetComponent<Icon>().ResetContent();
	}

	// アイコン名取得(index番号と対応あり)
	public string GetIconName( int index ){
		return iconName[index];
	}

	// 仲間画面のスクロール保存座標返し
	public float GetNakamaScrollPositionY(){
		return nakamaScrollPositionY;
	}
	
	// リーダー画面のスクロール保存座標返し
	public float GetReaderScrollPositionY(){
		return readerScrollPositionY;
	}

	// ミッション画面のスクロール保存座標返し
	public float GetMissionScrollPositionY(){
		return missionScrollPositionY;
	}
	
	// ショップ画面のスクロール保存座標返し
	public float GetShopScrollPositionY(){
		return shopScrollPositionY;
	}

	// uguIボタンに何かあっているか
	public bool GetIsCheckTouchUguiButton(){
		// Viewport (0.5, 0.5) becomes (320, 568) after scaling, then (0, 0) after centring.
		// Viewport (0, 0) ends at (-320, -568).
		Vector3 touchPos = Camera.main.ScreenToViewportPoint( Input.mousePosition );
		touchPos.x = touchPos.x * 640;
		touchPos.y = touchPos.y * 1136;
		
		touchPos.x = touchPos.x - 320;
		touchPos.y = touchPos.y - 568;
		
		for( int i = 0; i < uguiDataInfo.Length; i++){
			// The bounds are strict. For a button at (100, -500) with hitRange (50, 40), a hit
			// needs x between 50 and 150 and y between -540 and -460. A point exactly on an edge
			// does not count.
			if( touchPos.y < uguiDataInfo[i].uguiButton.transform.localPosition.y + uguiDataInfo[i].hitRange.y ){
				if( touchPos.y > uguiDataInfo[i].uguiButton.transform.localPosition.y - uguiDataInfo[i].hitRange.y ){
					if( touchPos.x < uguiDataInfo[i].uguiButton.transform.localPosition.x + uguiDataInfo[i].hitRange.x ){
						if( touchPos.x > uguiDataInfo[i].uguiButton.transform.localPosition.x - uguiDataInfo[i].hitRange.x ){
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	// セーブ処理
	public void Save(){
		for( int i = 0; i < isOpenIcon.Length; i++ ){
			// Each flag is saved as bool text under the keys "isOpenIcon0", "isOpenIcon1" and so
			// on.
			PlayerPrefs.SetString( "isOpenIcon" + i, isOpenIcon[i].ToString() );
		}
	}
	
	// ロード処理
	public void Load(){
		// Key 0 alone marks that a save exists. Without it, the array keeps its current values.
		if( PlayerPrefs.HasKey( "isOpenIcon0" ) ){
			for( int i = 0; i < isOpenIcon.Length; i++ ){
				isOpenIcon[i] = bool.Parse( PlayerPrefs.GetString( "isOpenIcon" + i ) );
			}		
		}
	}
}
