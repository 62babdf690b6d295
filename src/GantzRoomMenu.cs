/*
 * Runs a menu with four states: GANTZ_ROOM, TENSEI, WEAPON and REVIVAL. Button handlers switch the
 * state and call OnColorMove. Update then eases the background size and fades the listed Images
 * and Texts in or out by the per-state flags in their ShowInfo entries, until the shared
 * addColor/subColor counters pass their ends. Horizontal mouse drags are turned into the same
 * left/right calls the arrow buttons make. SetCharaData fills the detail texts for the character
 * whose id equals nowCharaIndex. TapDecisionButton spends 100 points on the action of the current
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GantzRoomMenu : MonoBehaviour {
	/// <summary>
	/// Time constant for the size easing in Update. Each frame closes deltaTime/0.25 of the
	/// remaining gap, about 6.7% at 60 fps. GantzRoomMove reads it through GetMoveTime.
	/// </summary>
	private const float moveTime = 0.25f;   //角度移動の秒数
	[SerializeField]
	public RectTransform bgRect;
	/// <summary>
	/// Minimum horizontal distance between the press point and the current pointer for a drag to
	/// count as a swipe. It uses the world units that ScreenToWorldPoint gives in Update.
	/// </summary>
	private const float swipeRange = 40f;

	public enum STATE
	{
		GANTZ_ROOM,//ガンツルーム画面
		TENSEI,//天聖画面
		WEAPON,//武器強化画面
		REVIVAL,//蘇生画面
	};

	/// <summary>
	/// Starts as GANTZ_ROOM, the enum's default value. GantzRoomMove reads it through GetState to
	/// pick its target position.
	/// </summary>
	private STATE state;//現在の状態
	/// <summary>
	/// Pairs one fadeable object with a flag per STATE. Update fades the object in when the flag
	/// for the current state is set and out otherwise. Death marks and gray icons also depend on
	/// the character's death and level.
	/// </summary>
	[System.Serializable]
	public class ShowInfo
	{
		public GameObject obj;//アニメーションオブジェクト
		public bool isGantzRoom;//ガンツルーム画面時に色が変わるか
		public bool isTensei;//天聖画面時に色が変わるか
		public bool isWeapon;//武器強化画面時に色が変わるか
		public bool isRevival;//蘇生画面時に色が変わるか
	}
	public ShowInfo[] imageMoveInfo;//移動データ配列Image型用
	public ShowInfo[] textMoveInfo;//移動データ配列Text型用
	/// <summary>
	/// Update uses one index i for deathMarkInfo, charaGrayIconInfo and the CharaManager slot.
	/// charaGrayIconInfo therefore needs at least as many entries as deathMarkInfo.
	/// </summary>
	public ShowInfo[] deathMarkInfo;//移動データ配列マーク用
	public ShowInfo[] charaIconInfo;//移動データ配列アイコン用
	public ShowInfo[] charaGrayIconInfo;//移動データ配列グレーアイコン用
	private bool isColorMove = false;//色を動かすか
	/// <summary>
	/// subColor falls from 1 and addColor rises from 0, both at 1.5 per second, so a full fade
	/// lasts about 0.67 s. OnColorMove resets both.
	/// </summary>
	private float subColor = 1f;//減色用
	private float addColor = 0.0f;//増色用
	public RoomCharaIconMove[] charaIconMoveScript;//各種キャラアイコン
	/// <summary>
	/// SetCharaData and TapDecisionButton compare this with CharaManager.GetCharaId rather than use
	/// it as a slot. The charaIconInfo helpers use it directly as the index of the icon tinted
	/// white.
	/// </summary>
	public int nowCharaIndex;//現在有効なプレイヤーのインデックス
	private CharaManager charaManagerScript;//キャラマネージャーのスクリプト格納用

	public Text charaNameText;
	public Text charaLvText;
	public Text weaponNameText;
	public Text pointText;
	public Text revivalStrText;
	public Text weaponStrText;

	public Image weaponSprite;
	public Text diaNumText1;//蘇生させるときのダイヤ消費値表示テキスト
	public Text diaNumText2;//蘇生させるときのダイヤ消費値表示テキスト
	public Text diaNumText3;//蘇生させるときのダイヤ消費値表示テキスト

	private float moveSpeed;
	public Vector2[] movePosition;//移動させる位置。0ガンツルーム　1天聖　2武器　3蘇生
	private Vector2 goalSize;//移動させる位置
	private Vector2 touchPosition = Vector2.zero;//画面サイズ内での位置
	private Vector2 touchStartPosition = Vector2.zero;//スワイプ時の始点
	private bool isSwipe; // スワイプしてるか

	private GameManager gameManagerScript;

	public GameObject textEffectData;//武器レベルアップ時のテキスト表示エフェクト

	/// <summary>
	/// Both lookups must come before SetCharaData, which reads charaManagerScript. Objects named
	/// "CharaManager" and "GameManager" must already exist when this runs.
	/// </summary>
	void Start () {
		this.charaManagerScript
			= GameObject.Find ("CharaManager").GetComponent <CharaManager> ();
		this.gameManagerScript = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		this.SetCharaData ();
	}

	void Update () {
		Vector2 tmpSize = this.bgRect.sizeDelta;
		// The target size is 640×1136 in GANTZ_ROOM and 1.33 times that (851.2×1510.88) in every
		// other state.
		this.goalSize = this.state == GantzRoomMenu.STATE.GANTZ_ROOM ?
			new Vector2 (640f, 1136f) : new Vector2 (851.2f, 1510.88f);

		// Speed is proportional to the remaining distance, so the step below is distance ×
		// deltaTime / moveTime and the resize slows as it nears the goal. A zero distance
		// normalizes to a zero vector, so the size stays put. A frame longer than moveTime would
		// carry the size past the goal.
		this.moveSpeed = Vector2.Distance (this.goalSize, tmpSize) / GantzRoomMenu.moveTime;
		Vector2 tmpVec = this.goalSize - tmpSize;
		tmpVec.Normalize ();
		tmpSize += tmpVec * this.moveSpeed * GameManager.deltaTime;
		this.bgRect.sizeDelta = tmpSize;

		// Refreshed every frame, so point changes made anywhere show at once. "N0" adds group
		// separators, e.g. 12345 becomes 12,345.
		this.pointText.text = this.gameManagerScript.GetNowPoint ().ToString ("N0") + "点";

		// Runs only while a fade is active. Any helper that sees its counter past its end sets
		// isColorMove false, but the loops left in this frame still run with the same counters.
		if (this.isColorMove) { //色変化
			//Image型
			for (int i = 0; i < this.imageMoveInfo.Length; ++i) {
				// All four loops follow one pattern: the flag matching the current state picks a
				// fade-in (Add helper) or a fade-out (Sub helper) for each entry.
				switch (this.state) {
				case GantzRoomMenu.STATE.GANTZ_ROOM:
					if (this.imageMoveInfo [i].isGantzRoom) {
						this.SetImageAddColor (i);
					} else {
						this.SetImageSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.TENSEI:
					if (this.imageMoveInfo [i].isTensei) {
						this.SetImageAddColor (i);
					} else {
						this.SetImageSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.WEAPON:
					if (this.imageMoveInfo [i].isWeapon) {
						this.SetImageAddColor (i);
					} else {
						this.SetImageSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.REVIVAL:
					if (this.imageMoveInfo [i].isRevival) {
						this.SetImageAddColor (i);
					} else {
						this.SetImageSubColor (i);
					}
					break;
				}
			}

			//Text型
			for (int i = 0; i < this.textMoveInfo.Length; ++i) {
				switch (this.state) {
				case GantzRoomMenu.STATE.GANTZ_ROOM:
					if (this.textMoveInfo [i].isGantzRoom) {
						this.SetTextAddColor (i);
					} else {
						this.SetTextSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.TENSEI:
					if (this.textMoveInfo [i].isTensei) {
						this.SetTextAddColor (i);
					} else {
						this.SetTextSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.WEAPON:
					if (this.textMoveInfo [i].isWeapon) {
						this.SetTextAddColor (i);
					} else {
						this.SetTextSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.REVIVAL:
					if (this.textMoveInfo [i].isRevival) {
						this.SetTextAddColor (i);
					} else {
						this.SetTextSubColor (i);
					}
					break;
				}
			}

			//キャラアイコン
			for (int i = 0; i < this.charaIconInfo.Length; ++i) {
				switch (this.state) {
				case GantzRoomMenu.STATE.GANTZ_ROOM:
					if (this.charaIconInfo [i].isGantzRoom) {
						this.SetCharaIconAddColor (i);
					} else {
						this.SetCharaIconSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.TENSEI:
					if (this.charaIconInfo [i].isTensei) {
						this.SetCharaIconAddColor (i);
					} else {
						this.SetCharaIconSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.WEAPON:
					if (this.charaIconInfo [i].isWeapon) {
						this.SetCharaIconAddColor (i);
					} else {
						this.SetCharaIconSubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.REVIVAL:
					if (this.charaIconInfo [i].isRevival) {
						this.SetCharaIconAddColor (i);
					} else {
						this.SetCharaIconSubColor (i);
					}
					break;
				}
			}

			//死亡マークとグレーアイコン
			for (int i = 0; i < this.deathMarkInfo.Length; ++i) {
				// In GANTZ_ROOM and TENSEI the gray icon is only ever faded out. It is left
				// untouched when the state's flag is set.
				switch (this.state) {
				case GantzRoomMenu.STATE.GANTZ_ROOM:
					if (this.deathMarkInfo [i].isGantzRoom) {
						this.SetDeathMarkAddColor (i);
					} else {
						this.SetDeathMarkSubColor (i);
					}
					if (this.deathMarkInfo [i].isGantzRoom == false) {
						this.SetCharaGraySubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.TENSEI:
					if (this.deathMarkInfo [i].isTensei) {
						this.SetDeathMarkAddColor (i);
					} else {
						this.SetDeathMarkSubColor (i);
					}
					if (this.deathMarkInfo [i].isTensei == false) {
						this.SetCharaGraySubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.WEAPON:
					// In WEAPON a dead slot shows both the mark and the gray icon. A slot whose
					// level is 0 shows only the gray icon, and any other slot shows neither.
					if (this.deathMarkInfo [i].isWeapon) {
						//天に召されている
						if (this.charaManagerScript.GetIsDie (i)) {
							Debug.Log ("index===" + i);
							this.SetDeathMarkAddColor (i);
							this.SetCharaGrayAddColor (i);
						//まだ仲間になっていない
						} else if (this.charaManagerScript.GetCharaLv (i) == 0) {
							this.SetDeathMarkSubColor (i);
							this.SetCharaGrayAddColor (i);
						} else {
							this.SetDeathMarkSubColor (i);
							this.SetCharaGraySubColor (i);
						}
					} else {
						this.SetDeathMarkSubColor (i);
						this.SetCharaGraySubColor (i);
					}
					break;
				case GantzRoomMenu.STATE.REVIVAL:
					// In REVIVAL the gray icon is the inverse of the mark: dead slots show the
					// mark and living slots the gray icon.
					if (this.deathMarkInfo [i].isRevival) {
						//天に召されている
						if (this.charaManagerScript.GetIsDie (i)) {
							Debug.Log ("index===" + i);
							this.SetDeathMarkAddColor (i);
							this.SetCharaGraySubColor (i);
						} else {
							this.SetDeathMarkSubColor (i);
							this.SetCharaGrayAddColor (i);
						}
					} else {
						this.SetDeathMarkSubColor (i);
						this.SetCharaGraySubColor (i);
					}
					break;
				}
			}

			// The counters advance after all the loops, so the first fade frame uses the values
			// OnColorMove set: alpha 1 for fade-outs and 0 for fade-ins.
			this.subColor -= 1.5f * GameManager.deltaTime;
			this.addColor += 1.5f * GameManager.deltaTime;
		}

		// Projects this object's local position to get a screen depth. The pointer is then
		// unprojected at that depth, so touchPosition shares units with swipeRange and the -250
		// limit below.
		Vector3 arrowPos = Camera.main.WorldToScreenPoint (transform.localPosition);
		Vector3 temporaryPos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x,
			Input.mousePosition.y, arrowPos.z));

		this.touchPosition = temporaryPos;
		// タップされた時
		if (this.touchPosition.y > -250f) {
			// The start point is only set on the press frame. TapButton compares every held frame
			// against it.
			if (Input.GetMouseButtonDown (0))
				this.touchStartPosition = this.touchPosition;
			
			this.TapButton ();

			// On the release frame GetMouseButton is already false, so isSwipe still holds the
			// last held frame's result. Moving back near the start before releasing therefore
			// cancels the swipe.
			if (Input.GetMouseButtonUp (0) && this.isSwipe) {
				this.isSwipe = false;
				this.AddPage ();
			}
		}
	}

	/// <summary>
	/// ボタンタップ時
	/// </summary>
	private void TapButton()
	{
		// Re-evaluated on every held frame, so isSwipe reflects the current distance, not the
		// largest one reached.
		if (Input.GetMouseButton (0))
		{
			if (Mathf.Abs (this.touchPosition.x - this.touchStartPosition.x) < GantzRoomMenu.swipeRange) {
				this.isSwipe = false;

			} else {

				this.isSwipe = true;
			}
		}
	}

	/// <summary>
	/// スワイプ動作で画面移動
	/// </summary>
	private void AddPage()
	{
		// The sign of start minus end picks the direction. A start of 100 and an end of 160 gives
		// -60, a rightward drag, which calls TapLeftArrow; a leftward drag calls TapRightArrow.
		if (this.touchStartPosition.x - this.touchPosition.x < 0) {

			this.TapLeftArrow ();

		} else if (this.touchStartPosition.x - this.touchPosition.x > 0) {
			
			this.TapRightArrow ();

		}
	}

	/// <summary>
	/// 色を徐々になくす関数(image型)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetImageSubColor(int index)
	{
		//色を薄めていく
		this.imageMoveInfo[index].obj.GetComponent<Image> ().color = 
			new Color (1f, 1f, 1f, subColor);
		
		//完全透明になったらオブジェクトを非表示
		if (this.subColor <= 0)
		{
			// When subColor reaches zero or below, the Image is disabled and its alpha pinned to
			// exactly 0, as subColor may have gone negative. RGB is forced to white here, so any
			// tint set on these Images is replaced.
			this.imageMoveInfo[index].obj.GetComponent<Image> ().enabled = false;
			isColorMove = false;
			this.imageMoveInfo[index].obj.GetComponent<Image> ().color = 
				new Color (1f, 1f, 1f, 0f);
		}
	}

	/// <summary>
	/// 色を徐々に付ける関数(Image型)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetImageAddColor(int index)
	{
		//初めて表示させたなら完全透明だとエラー起こすので
		if (this.imageMoveInfo[index].obj.GetComponent<Image> ().color.a < 1f) {
			//オブジェクトを表示して徐々に色をつける
			this.imageMoveInfo [index].obj.GetComponent<Image> ().enabled = true;
			// This runs only while alpha is below 1, so elements already fully shown are skipped.
			// The Image is enabled on every step before alpha takes addColor.
			this.imageMoveInfo [index].obj.GetComponent<Image> ().color = 
				new Color (1f, 1f, 1f, addColor);
			//完全に表示したら処理終了
			if (this.addColor >= 1f) {
				// addColor can overshoot 1, so alpha is pinned to exactly 1. The guard above then
				// fails, and later calls leave the element alone.
				this.isColorMove = false;
				this.imageMoveInfo [index].obj.GetComponent<Image> ().color = 
					new Color (1f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// 色を徐々になくす関数(キャラアイコンスプライト専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetCharaIconSubColor(int index)
	{
		//ガンツルーム画面の時は選択中のものだけ色が変わるから
		if (this.nowCharaIndex == index) {
			//色を薄めていく
			this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
				new Color (1f, 1f, 1f, subColor);
		} else {
			
			// The icon at nowCharaIndex stays white and the others use 0.7 grey RGB, both during
			// the fade and in the final zero-alpha colour. The tint therefore survives until the
			// next fade-in.
			this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
				new Color (0.7f, 0.7f, 0.7f, subColor);
		}
		//完全透明になったらオブジェクトを非表示
		if (this.subColor <= 0)
		{
			this.charaIconInfo[index].obj.GetComponent<Image> ().enabled = false;
			isColorMove = false;

			if (this.nowCharaIndex == index) {
				
				this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
					new Color (1f, 1f, 1f, 0f);
			} else {

			this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
				new Color (0.7f, 0.7f, 0.7f, 0f);
			}
		}
	}

	/// <summary>
	/// 色を徐々に付ける関数(キャラアイコンスプライト専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetCharaIconAddColor(int index)
	{
		// Same guard as the Image helper. The white versus 0.7 grey split keeps the selected icon
		// highlighted while it fades in.
		if (this.charaIconInfo [index].obj.GetComponent<Image> ().color.a < 1f) {
			//オブジェクトを表示して徐々に色をつける
			this.charaIconInfo [index].obj.GetComponent<Image> ().enabled = true;

			if (this.nowCharaIndex == index) {
				this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
					new Color (1f, 1f, 1f, addColor);
			} else {
				this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
					new Color (0.7f, 0.7f, 0.7f, addColor);
			}
			//完全に表示したら処理終了
			if (this.addColor >= 1f) {
				// The final colour keeps the same tint split at alpha 1.
				this.isColorMove = false;

				if (this.nowCharaIndex == index) {
					
					this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
						new Color (1f, 1f, 1f, 1f);
				} else {

					this.charaIconInfo [index].obj.GetComponent<Image> ().color = 
						new Color (0.7f, 0.7f, 0.7f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// 色を徐々になくす関数(マーク型専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetDeathMarkSubColor(int index)
	{
		// Unlike the Image and icon helpers, marks keep their current RGB and change only alpha,
		// so tints set elsewhere survive every fade.
		Color tempColor = this.deathMarkInfo[index].obj.GetComponent<Image> ().color;

		//色を薄めていく
		this.deathMarkInfo[index].obj.GetComponent<Image> ().color = 
			new Color (tempColor.r, tempColor.g, tempColor.b, subColor);

		//完全透明になったらオブジェクトを非表示
		if (this.subColor <= 0)
		{
			this.deathMarkInfo[index].obj.GetComponent<Image> ().enabled = false;
			this.isColorMove = false;
			this.deathMarkInfo[index].obj.GetComponent<Image> ().color = 
				new Color (tempColor.r, tempColor.g, tempColor.b, 0f);
		}
	}

	/// <summary>
	/// 色を徐々に付ける関数(マーク型専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetDeathMarkAddColor(int index)
	{
		//初めて表示させたなら完全透明だとエラー起こすので
		if (this.deathMarkInfo[index].obj.GetComponent<Image> ().color.a < 1f) {
			
			//オブジェクトを表示して徐々に色をつける
			this.deathMarkInfo [index].obj.GetComponent<Image> ().enabled = true;
			// The colour is read after the Image is enabled, so the RGB kept is whatever the mark
			// currently has.
			Color tempColor = this.deathMarkInfo[index].obj.GetComponent<Image> ().color;

			this.deathMarkInfo [index].obj.GetComponent<Image> ().color =
				new Color (tempColor.r, tempColor.g, tempColor.b, addColor);

			//完全に表示したら処理終了
			if (this.addColor >= 1f) {
				this.isColorMove = false;
				this.deathMarkInfo [index].obj.GetComponent<Image> ().color = 
					new Color (tempColor.r, tempColor.g, tempColor.b, 1f);
			}
		}
	}

	/// <summary>
	/// 色を徐々になくす関数(グレーアイコンスプライト専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetCharaGraySubColor(int index)
	{
		// Same alpha-only pattern as the death marks, indexed with the death-mark index from
		// Update.
		Color tempColor = this.charaGrayIconInfo[index].obj.GetComponent<Image> ().color;

		//色を薄めていく
		this.charaGrayIconInfo[index].obj.GetComponent<Image> ().color = 
			new Color (tempColor.r, tempColor.g, tempColor.b, subColor);

		//完全透明になったらオブジェクトを非表示
		if (this.subColor <= 0)
		{
			this.charaGrayIconInfo[index].obj.GetComponent<Image> ().enabled = false;
			this.isColorMove = false;
			this.charaGrayIconInfo[index].obj.GetComponent<Image> ().color = 
				new Color (tempColor.r, tempColor.g, tempColor.b, 0f);
		}
	}

	/// <summary>
	/// 色を徐々に付ける関数(グレーアイコンスプライト専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetCharaGrayAddColor(int index)
	{
		//初めて表示させたなら完全透明だとエラー起こすので
		if (this.charaGrayIconInfo[index].obj.GetComponent<Image> ().color.a < 1f) {

			//オブジェクトを表示して徐々に色をつける
			this.charaGrayIconInfo [index].obj.GetComponent<Image> ().enabled = true;
			Color tempColor = this.charaGrayIconInfo[index].obj.GetComponent<Image> ().color;

			this.charaGrayIconInfo [index].obj.GetComponent<Image> ().color =
				new Color (tempColor.r, tempColor.g, tempColor.b, addColor);

			//完全に表示したら処理終了
			if (this.addColor >= 1f) {
				this.isColorMove = false;
				this.charaGrayIconInfo [index].obj.GetComponent<Image> ().color = 
					new Color (tempColor.r, tempColor.g, tempColor.b, 1f);
			}
		}
	}
	/// <summary>
	/// 色を徐々になくす関数(text型専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetTextSubColor(int index)
	{
		//もとの色を保存
		Color tempColor = this.textMoveInfo[index].obj.GetComponent<Text> ().color;

		//色を薄めていく
		this.textMoveInfo[index].obj.GetComponent<Text> ().color = 
			new Color (tempColor.r, tempColor.g, tempColor.b, subColor);

		//完全透明になったらオブジェクトを非表示
		if (this.subColor <= 0)
		{
			// Disabling the Text at zero alpha stops it drawing until a later fade-in enables it
			// again.
			this.textMoveInfo[index].obj.GetComponent<Text> ().enabled = false;
			this.isColorMove = false;
			this.textMoveInfo[index].obj.GetComponent<Text> ().color = 
				new Color (tempColor.r, tempColor.g, tempColor.b, 0f);
		}
	}

	/// <summary>
	/// 色を徐々に付ける関数(text型専用)
	/// </summary>
	/// <param name="index">インデックス</param>
	private void SetTextAddColor(int index)
	{
		//もとの色を保存
		Color tempColor = this.textMoveInfo[index].obj.GetComponent<Text> ().color;

		//初めて表示させたなら完全透明だとエラー起こすので
		if (this.textMoveInfo[index].obj.GetComponent<Text> ().color.a < 1f) {
			//オブジェクトを表示して徐々に色をつける
			this.textMoveInfo [index].obj.GetComponent<Text> ().enabled = true;
			this.textMoveInfo [index].obj.GetComponent<Text> ().color = 
				new Color (tempColor.r, tempColor.g, tempColor.b, addColor);

			//完全に表示したら処理終了
			if (this.addColor >= 1f) {
				// Pins alpha to 1 so the guard above skips this Text from now on.
				this.isColorMove = false;
				this.textMoveInfo [index].obj.GetComponent<Text> ().color =
					new Color (tempColor.r, tempColor.g, tempColor.b, 1f);
			}
		}
	}

	/// <summary>
	/// ガンツルーム画面から数離れたゲーム画面へ戻るボタンを押したときの処理
	/// </summary>
	public void TapCloseButton()
	{
		// Closes through IconManager.DeleteWindow without changing the state or checking for an
		// active fade.
		GameObject.Find ("IconManager").GetComponent <IconManager> ().DeleteWindow ();
		ScriptManager.soundManagerScript
			.PlaySE (SoundManager.SE.GANTZROOM_SELECT);
	}

	//状態の取得
	public GantzRoomMenu.STATE GetState()
	{
		return this.state;
	}

	//移動時間の取得
	public float GetMoveTime()
	{
		// Read by GantzRoomMove, so its position easing uses the same time constant as the
		// background resize.
		return GantzRoomMenu.moveTime;
	}

	/// <summary>
	/// 天聖ボタンを押したときの処理
	/// </summary>
	public void TapTenseiButton()
	{
		//演出中でない場合のみ
		if (this.isColorMove == false) {

			// The PlayerPrefs key works as a shown-once flag. The help prefab is placed under
			// "Canvas" only while the key is absent, and the key is then saved.
			if (PlayerPrefs.HasKey ("isTenseiHelp") == false) {
				var tenseiHelp = Instantiate (this.tenseiHelpPrefab);
				tenseiHelp.transform.SetParent (GameObject.Find ("Canvas").transform, false);
				PlayerPrefs.SetInt ("isTenseiHelp", 1);
			}
			
			ScriptManager.soundManagerScript
				.PlaySE (SoundManager.SE.GANTZROOM_OK);

			//天聖状態へ
			this.state = GantzRoomMenu.STATE.TENSEI;
			this.OnColorMove();
			// Shows the two diamond costs from EnemyManager and their sum in the third text, e.g.
			// 3 and 5 give "8".
			this.diaNumText1.text =
				ScriptManager.enemyManagerScript.GetTenseiLvDia().ToString();
			this.diaNumText2.text =
				ScriptManager.enemyManagerScript.GetTenseiStepDia().ToString();

			this.diaNumText3.text =
				(ScriptManager.enemyManagerScript.GetTenseiLvDia () +
				ScriptManager.enemyManagerScript.GetTenseiStepDia ()).ToString ();
		}
	}
	/// <summary>
	/// Instantiated by TapTenseiButton while the "isTenseiHelp" key is absent.
	/// </summary>
	public GameObject tenseiHelpPrefab;


	/// <summary>
	/// 決定ボタンを押したときの処理
	/// </summary>
	public void TapDecisionButton()
	{
		//所持ポイントが足りていたら
		if (this.gameManagerScript.GetNowPoint() >= 100) {
			
			//天聖状態なら
			if (this.state == GantzRoomMenu.STATE.TENSEI) {
				//天聖処理をする
				GameObject.Find ("GameManager").GetComponent<GameManager> ()
					.AllTenseiReset ();
				// The 100-point check above covers all states. For TENSEI, AllTenseiReset runs
				// first and the window is then closed.
				GameObject.Find ("IconManager").GetComponent <IconManager> ().DeleteWindow ();
				ScriptManager.soundManagerScript
					.PlaySE (SoundManager.SE.GANTZROOM_OK);
				ScriptManager.soundManagerScript
					.PlaySE (SoundManager.SE.TENSEI);
				// Only completed actions reach an AddPoint(-100). The WEAPON and REVIVAL success
				// paths repeat the deduction.
				this.gameManagerScript.AddPoint(-100);

				//武器強化状態なら
			} else if (this.state == GantzRoomMenu.STATE.WEAPON) {
				//今選択されているプレイヤーが生存しているか。武器Lv0以上か
				for (int i = 0; i < this.charaManagerScript.GetCharaMax (); ++i) {
					// i is the slot passed to CharaManager, and nowCharaIndex is matched against
					// each slot's id. If no slot matches, nothing happens and no points are spent.
					if (this.charaManagerScript.GetCharaId (i) == this.nowCharaIndex) {
						// A dead slot or a level-0 slot gets CreateTarineText and returns without
						// spending points.
						if (this.charaManagerScript.GetIsDie (i) == false && 
							this.charaManagerScript.GetCharaLv (i) > 0) {
							//武器強化
							if (this.charaManagerScript.GetWeaponLv (i) < 
								this.charaManagerScript.GetWeaponLvMax ()) {
								// SetCharaData runs before the effect, so the effect gets the
								// refreshed name. Going from weapon level 2 to 3 changes the
								// suffix to "+2".
								this.charaManagerScript.AddWeaponLv (i);
								this.SetCharaData ();
								ScriptManager.soundManagerScript
									.PlaySE (SoundManager.SE.WEAPON_LVUP);
								GameObject anm 
									= Instantiate (textEffectData);
								anm.transform.SetParent (GameObject.Find ("Canvas").transform, false);
								anm.GetComponent<WeaponLvUpEffectGrp> ().Init (this.weaponNameText.text,
									this.weaponSprite.sprite);
								this.gameManagerScript.AddPoint (-100);

								//武器がMaxLvなのでダメ
							} else {
								// At maximum weapon level only CreateTarineText runs, with no
								// deduction.
								this.gameManagerScript.CreateTarineText ();
							}
						//このプレイヤーは天に召されているのでやらない
						} else {
							this.gameManagerScript.CreateTarineText ();
							return;
						}
						break;
					}
				}
				//蘇生状態なら
			} else if (this.state == GantzRoomMenu.STATE.REVIVAL) {
				Debug.Log ("charaManagerScript.GetCharaId (nowCharaIndex)===" +
					this.nowCharaIndex);
				//天に召されているプレイヤーの死亡フラグを解除する
				for (int i = 0; i < this.charaManagerScript.GetCharaMax (); ++i) {
					if (this.charaManagerScript.GetCharaId (i) == this.nowCharaIndex) {
						// Only a dead slot can be revived. A living slot gets CreateTarineText and
						// no charge.
						if (this.charaManagerScript.GetIsDie (i) == true) {
							this.charaManagerScript.ResetDeathFlag (i);
							GameObject.Find ("LogManager").GetComponent<LogManager> ().
							CreateInformation (this.charaManagerScript.GetCharaName (i) + "をメモリーから再生した",
								LogManager.LOG_COLOR.BLUE);
							// Restarts the fade, so Update's REVIVAL mark and gray-icon rules are
							// applied again for the revived slot.
							this.OnColorMove ();
							ScriptManager.soundManagerScript
								.PlaySE (SoundManager.SE.GANTZROOM_OK);
							ScriptManager.soundManagerScript
								.PlaySE (SoundManager.SE.NAKAMA_REBORN);
							this.gameManagerScript.AddPoint(-100);
						//きれているのでダメ
						} else {
							this.gameManagerScript.CreateTarineText ();
							return;
						}
						break;
					}
				}
			}
			
		//足りてない
		} else {
			// Below 100 points the state is never looked at.
			this.gameManagerScript.CreateTarineText ();
		}
	}

	/// <summary>
	/// 武強化ボタンを押したときの処理
	/// </summary>
	public void TapWeaponButton()
	{
		// Like the TENSEI and REVIVAL buttons, this is ignored during a fade, so it never resets
		// the counters mid-fade.
		if (this.isColorMove == false) {

			ScriptManager.soundManagerScript
				.PlaySE (SoundManager.SE.GANTZROOM_OK);
			this.state = GantzRoomMenu.STATE.WEAPON;
			this.OnColorMove ();
		}
	}

	/// <summary>
	/// 蘇生ボタンを押したときの処理
	/// </summary>
	public void TapRevivalButton()
	{
		if (this.isColorMove == false) {
			
			ScriptManager.soundManagerScript
				.PlaySE (SoundManager.SE.GANTZROOM_OK);
			this.state = GantzRoomMenu.STATE.REVIVAL;
			this.OnColorMove ();
		}	  
	}

	/// <summary>
	/// 詳細画面での戻るボタンを押したときの処理
	/// </summary>
	public void TapDetailBackButton()
	{
		// Unlike the other state buttons, this does not wait for the fade and can reset the
		// counters mid-fade. It does nothing when already in GANTZ_ROOM.
		if (this.state != GantzRoomMenu.STATE.GANTZ_ROOM) {
			this.state = GantzRoomMenu.STATE.GANTZ_ROOM;
			this.OnColorMove ();
			ScriptManager.soundManagerScript
				.PlaySE (SoundManager.SE.GANTZROOM_SELECT);
		}
	}

	/// <summary>
	/// 色変更時に行う処理
	/// </summary>
	private void OnColorMove()
	{
		// Every fade starts from these values: fade-outs at alpha 1 and fade-ins at alpha 0,
		// whatever alpha the elements had before.
		this.isColorMove = true;
		this.addColor = 0f;
		this.subColor = 1f;
	}

	/// <summary>
	/// キャラアイコジェクトを左に移動する処理
	/// </summary>
	public void TapLeftArrow()
	{
		//アニメーション
		for (int i = 0; i < this.charaIconMoveScript.Length; ++i) {
			// Forwards to every RoomCharaIconMove and does not change nowCharaIndex itself.
			this.charaIconMoveScript [i].TapLeftArrow ();
		}
		//音
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.GANTZROOM_SELECT);
	}

	/// <summary>
	/// 現在有効なキャラのインデックスを加算する処理
	/// </summary>
	public void AddNowCharaIndex(int addIndex)
	{
		// Wraps at both ends. With GetCharaMax of 5, 4 + 1 gives 0 and 0 - 1 gives 4.
		this.nowCharaIndex += addIndex;

		if (this.nowCharaIndex < 0) {

			this.nowCharaIndex = this.charaManagerScript.GetCharaMax () - 1;
		} else if (this.nowCharaIndex > this.charaManagerScript.GetCharaMax () - 1) {

			this.nowCharaIndex = 0;
		}

		this.SetCharaData ();

		// The counters are not reset, so the fade resumes from their current values. After any
		// completed fade they are already past their ends, and the next Update snaps elements to
		// their final alpha.
		this.isColorMove = true;

		// Alpha 0.9 keeps each icon below 1, so SetCharaIconAddColor handles it again and
		// reapplies the white/grey split for the new nowCharaIndex. charaIconInfo needs at least
		// GetCharaMax entries.
		for (int j = 0; j < this.charaManagerScript.GetCharaMax (); ++j) {
			//アイコンになってる四角のスプライトの色
			this.charaIconInfo [j].obj.GetComponent<Image> ().color = 
				new Color (1f, 1f, 1f, 0.9f);
		}
	}

	/// <summary>
	/// キャラアイコジェクトを右に移動する処理
	/// </summary>
	public void TapRightArrow()
	{
		for (int i = 0; i < this.charaIconMoveScript.Length; ++i) {
			this.charaIconMoveScript [i].TapRightArrow ();
		}
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.GANTZROOM_SELECT);
	}

	/// <summary>
	/// 武器Lvとかのキャラ情報をセットする
	/// </summary>
	public void SetCharaData()
	{
		for (int i = 0; i < this.charaManagerScript.GetCharaMax (); ++i) {
			// Uses the first slot whose id equals nowCharaIndex. With no match, every text keeps
			// its previous value.
			if (this.charaManagerScript.GetCharaId (i) == this.nowCharaIndex) {
				this.charaNameText.text = this.charaManagerScript.GetCharaName (i);
				this.charaLvText.text = "Lv." + this.charaManagerScript.GetCharaLv (i);
				this.weaponSprite.sprite = this.charaManagerScript.GetWeaponIconSprite (i);

				// Weapon levels 0 and 1 show the plain name. Higher levels show a suffix one lower
				// than the level, e.g. level 3 gives "+2".
				if (this.charaManagerScript.GetWeaponLv (i) == 0 ||
					this.charaManagerScript.GetWeaponLv (i) == 1) {

					this.weaponNameText.text = this.charaManagerScript.GetWeaponName (i);
				} else {

					this.weaponNameText.text = 
						this.charaManagerScript.GetWeaponName (i) + "+" + 
						(this.charaManagerScript.GetWeaponLv (i) - 1);
				}

				//主人公の時は攻撃力合計を表示
				if (i == 0) {
					// Slot 0, not id 0, gets GetPlayerSumStr. Every other slot shows
					// GetNakamaSumStr for that slot.
					this.revivalStrText.text 
						= "攻撃力：" + this.charaManagerScript.GetPlayerSumStr ().ToString ("N0");
				//仲間なら生き返らせた時に入手する攻撃力
				} else {
					this.revivalStrText.text 
						= "攻撃力：" + this.charaManagerScript.GetNakamaSumStr (i).ToString ("N0");
				}

				//現在の攻撃力
				this.weaponStrText.text = this.charaManagerScript.GetWeaponLv (i)
					< this.charaManagerScript.GetWeaponLvMax () ? 
					this.charaManagerScript.GetWeaponStr (i, false).ToString ("N0") + "→" +
					this.charaManagerScript.GetWeaponStr (i, true).ToString ("N0") :
					this.charaManagerScript.GetWeaponStr (i, false).ToString ("N0");
				// Below the maximum weapon level, weaponStrText shows the current and next
				// strength joined by an arrow. At the maximum it shows only the current strength.
				break;
			}
		}
	}
}
