/*
 * Runs the in-game shop from a table of ShopInfo entries. Entries 1 and 2 are pickup slots,
 * redrawn from the two BoxGacha boxes once per local calendar day, or when debug key A is pressed.
 * OnIsBuy applies a purchase by unlocking characters or costumes through
 * ScriptManager.charaManagerScript, and gives diamonds for items already owned. Some getters look
 * entries up by orderId while others index shopInfo directly. Save and Load keep the pickup
 * indices, the pickup character ids and each entry's isBuy in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
  /// <summary>
  /// Of these values, the code shown tests only CHARA, in the pickup ownership checks; OnIsBuy
  /// chooses its effect by the entry's array index, not by this type.
  /// </summary>
  public enum GOODS_TYPE {
    PICKUP_DIA_SET = 0,
    PICKUP_CHARA = 1,
    CHARA_SET = 2,
    CHARA = 3,
    DIA_SET_A = 4,      // 180ジュエル
    DIA_SET_B = 5,      // 570ジュエル
    DIA_SET_C = 6,      // 1190ジュエル
    DIA_SET_D = 7,      // 2800ジュエル
    DIA_SET_E = 8,      // 6000ジュエル
    DIA_SET_F = 9,      // 最強応援セット
  }

  /// <summary>
  /// One shop entry, editable in the Inspector. The lookup getters match orderId against their
  /// argument, and getCharaId holds character ids (0 or more) or -1 and -2 for costumes 0 and 6.
  /// </summary>
  [System.Serializable()]
  public class ShopInfo
  {
    public int orderId;
    public GOODS_TYPE goodsType;
    public int[] getCharaId;
    public Sprite sprite;
    public bool isBuy;
    public bool isDetail;
    public string goodsName;
  }

  public Sprite[] bgSprite;
  public ShopInfo[] shopInfo;
  /// <summary>
  /// Read at the same index as pickupCharaSprite and pickupCharaGoodsName, using the values
  /// returned by BoxGacha.GetInBox.
  /// </summary>
  public int[] pickupId;
  public Sprite[] pickupCharaSprite;
  public string[] pickupCharaGoodsName;

  /// <summary>
  /// Indices into the three pickup arrays for slots 1 and 2; Save stores them and Load restores
  /// them.
  /// </summary>
  public int nowPickUpIndex1;
  public int nowPickUpIndex2 = 1;
  /// <summary>
  /// Diamonds added for each item in a set that is already owned; for example, set 11 with
  /// everything already owned adds 10 per non-negative id plus 20 for its two costumes.
  /// </summary>
  public int charaFreeDia = 10;
  public BoxGacha[] boxGatyaScript;

  // Start is called before the first frame update
  void Start () {

  }

  // Update is called once per frame
  void Update() {
    //デバッグを実行
    if ( Input.GetKeyDown( KeyCode.A ) ) {
      //PickUp変更処理
      ChangePickUp();

      //ウインドウ開いている時ショップが開いている場合は閉じる
      if ( ScriptManager.iconManagerScript.GetNowIconType() == IconManager.ICON_TYPE.SHOP ) {
        // Closes the open shop window and calls ButtonTap on the Icon5 object; that object must
        // exist in the scene, or GetComponent on the null result throws.
        ScriptManager.iconManagerScript.DeleteWindow();
        GameObject.Find( "Icon5" ).GetComponent<Icon>().ButtonTap();
      }
    }

    //日付が変わっていた場合
    if ( PlayerPrefs.GetInt( "ShopDay" ) != System.DateTime.Now.Date.Subtract( System.DateTime.MinValue ).Days ) {
      //PickUp変更処理
      ChangePickUp();

      //ウインドウ開いている時ショップが開いている場合は閉じる
      if ( ScriptManager.iconManagerScript.GetNowIconType() == IconManager.ICON_TYPE.SHOP ) {
        // Reached on the first frame where today's day count since DateTime.MinValue differs from
        // ShopDay, for example just after midnight. ShopDay is rewritten right below, so this runs
        // once per day; a missing key reads as 0 and also triggers it.
        ScriptManager.iconManagerScript.DeleteWindow();
        GameObject.Find( "Icon5" ).GetComponent<Icon>().ButtonTap();
      }

      //セーブ
      PlayerPrefs.SetInt( "ShopDay", System.DateTime.Now.Date.Subtract( System.DateTime.MinValue ).Days );
    }
    else {
      //何もしない
    }

    //マウスクリック時
    if ( Input.GetMouseButtonDown( 0 ) ) {
      //ツールチップが表示されていた場合消す
      if ( GameObject.Find( "ShopDetail1(Clone)" ) != null ) {
        // Tooltips are removed on any left click. Each Find returns only one object with that
        // name, so duplicates take further clicks.
        Destroy( GameObject.Find( "ShopDetail1(Clone)" ) );
      }
      if ( GameObject.Find( "ShopDetail2(Clone)" ) != null ) {
        Destroy( GameObject.Find( "ShopDetail2(Clone)" ) );
      }
      if ( GameObject.Find( "ShopDetail3(Clone)" ) != null ) {
        Destroy( GameObject.Find( "ShopDetail3(Clone)" ) );
      }
    }
  }

  //ノード数の最大取得
  public int GetNodeMax() {
    // The node count is the number of background sprites.
    return bgSprite.Length;
  }

  public Sprite GetBgSprite( int index ) {
    return bgSprite[index];
  }

  public Sprite GetButtonBgSprite( int index ) {
    // Linear search by orderId, returning null when no entry matches; GetIsDetail and GetIsBuy
    // search the same way.
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      if ( index == shopInfo[i].orderId ) {
        return shopInfo[i].sprite;
      }
    }
    return null;
  }

  public bool GetIsDetail( int index ) {
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      if ( index == shopInfo[i].orderId ) {
        return shopInfo[i].isDetail;
      }
    }
    return false;
  }

  public string GetGoodsName( int index ) {
    // Indexes by array position, not by orderId.
    return shopInfo[index].goodsName;
  }

  /// <summary>
  /// Needs at least three entries, with a non-empty getCharaId on entries 1 and 2. The daily items
  /// 0 to 2 become buyable again before the pickups are redrawn.
  /// </summary>
  private void ChangePickUp() {
    //購入状態リセット
    shopInfo[0].isBuy = false;
    shopInfo[1].isBuy = false;
    shopInfo[2].isBuy = false;

    //PickUpのキャラクター再取得
    nowPickUpIndex1 = boxGatyaScript[0].GetInBox();
    // The GetInBox result is used directly as an array index, so it must lie within the pickup
    // arrays.
    nowPickUpIndex2 = boxGatyaScript[1].GetInBox();

    //PickUpのキャラクター再設定
    shopInfo[1].getCharaId[0] = pickupId[nowPickUpIndex1];
    shopInfo[2].getCharaId[0] = pickupId[nowPickUpIndex2];
    shopInfo[1].sprite = pickupCharaSprite[nowPickUpIndex1];
    shopInfo[2].sprite = pickupCharaSprite[nowPickUpIndex2];
    shopInfo[1].goodsName = pickupCharaGoodsName[nowPickUpIndex1];
    shopInfo[2].goodsName = pickupCharaGoodsName[nowPickUpIndex2];
  }

  //購入
  public void OnIsBuy( int id ) {
    // id is an array index here. The entry is marked bought before its effect is applied.
    shopInfo[id].isBuy = true;

    switch ( id ) {
      //PickUp1
      case 1:
        //キャラだった場合
        if ( pickupId[ nowPickUpIndex1 ] >= 1 && pickupId[ nowPickUpIndex1 ] <= 11 ) {
          ScriptManager.charaManagerScript.OnIsBuy( pickupId[ nowPickUpIndex1 ] );
        }
        //衣装だった場合
        switch ( pickupId[ nowPickUpIndex1 ] ) {
          //小雪変装ミカエラ衣装
          case -1:
            ScriptManager.charaManagerScript.OnIsBuyCostume( 0 );
            ScriptManager.charaManagerScript.SetCostumeChange( 0, true );
            break;
          //左衣183ナイチンゲール衣装
          case -2:
            ScriptManager.charaManagerScript.OnIsBuyCostume( 6 );
            ScriptManager.charaManagerScript.SetCostumeChange( 6, true );
            break;
          default:
            break;
        }
        break;

      //PickUp2
      case 2:
        //キャラだった場合
        if ( pickupId[ nowPickUpIndex2 ] >= 1 && pickupId[ nowPickUpIndex2 ] <= 11 ) {
          ScriptManager.charaManagerScript.OnIsBuy( pickupId[ nowPickUpIndex2 ] );
        }
        //衣装だった場合
        switch ( pickupId[ nowPickUpIndex2 ] ) {
          //小雪変装ミカエラ衣装
          case -1:
            ScriptManager.charaManagerScript.OnIsBuyCostume( 0 );
            ScriptManager.charaManagerScript.SetCostumeChange( 0, true );
            break;
          //左衣183ナイチンゲール衣装
          case -2:
            ScriptManager.charaManagerScript.OnIsBuyCostume( 6 );
            ScriptManager.charaManagerScript.SetCostumeChange( 6, true );
            break;
          default:
            break;
        }
        break;

      //最強応援セット
      case 9:
        //キャラクターがすでに解放されていたら所持ダイア加算
        for ( int i = 0; i < shopInfo[id].getCharaId.Length; i++ ) {
          if ( shopInfo[id].getCharaId[i] >= 0 ) {
            if ( ScriptManager.charaManagerScript.GetIsBuy( shopInfo[id].getCharaId[i] ) == false ) {
              ScriptManager.charaManagerScript.OnIsBuy( shopInfo[id].getCharaId[i] );
            }
            else {
              ScriptManager.gameManagerScript.AddNowDiamond( charaFreeDia );
            }
          }
        }
        break;

      //お手伝いセット
      case 10:
        //キャラクターがすでに解放されていたら所持ダイア加算
        for ( int i = 0; i < shopInfo[id].getCharaId.Length; i++ ) {
          if ( shopInfo[id].getCharaId[i] >= 0 ) {
            if ( ScriptManager.charaManagerScript.GetIsBuy( shopInfo[id].getCharaId[i] ) == false ) {
              ScriptManager.charaManagerScript.OnIsBuy( shopInfo[id].getCharaId[i] );
            }
            else {
              ScriptManager.gameManagerScript.AddNowDiamond( charaFreeDia );
            }
          }
        }
        break;

      //F4分隊セット
      case 11:
        //キャラクターがすでに解放されていたら所持ダイア加算
        for ( int i = 0; i < shopInfo[id].getCharaId.Length; i++ ) {
          if ( shopInfo[id].getCharaId[i] >= 0 ) {
            if ( ScriptManager.charaManagerScript.GetIsBuy( shopInfo[id].getCharaId[i] ) == false ) {
              ScriptManager.charaManagerScript.OnIsBuy( shopInfo[id].getCharaId[i] );
            }
            else {
              ScriptManager.gameManagerScript.AddNowDiamond( charaFreeDia );
            }
          }
        }
        //小雪変装ミカエラ衣装がすでに解放されていたら所持ダイア加算
        if ( ScriptManager.charaManagerScript.GetIsBuyCostume( 0 ) == false ) {
          ScriptManager.charaManagerScript.OnIsBuyCostume( 0 );
          ScriptManager.charaManagerScript.SetCostumeChange( 0, true );
        }
        else {
          ScriptManager.gameManagerScript.AddNowDiamond( charaFreeDia );
        }
        //左衣183ナイチンゲール衣装がすでに解放されていたら所持ダイア加算
        if ( ScriptManager.charaManagerScript.GetIsBuyCostume( 6 ) == false ) {
          ScriptManager.charaManagerScript.OnIsBuyCostume( 6 );
          ScriptManager.charaManagerScript.SetCostumeChange( 6, true );
        }
        else {
          ScriptManager.gameManagerScript.AddNowDiamond( charaFreeDia );
        }
        break;

      default:
        break;
    }
  }

  //購入したかどうかの判定
  public bool GetIsBuy( int id ) {
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      if ( id == shopInfo[i].orderId ) {
        return shopInfo[i].isBuy;
      }
    }
    return false;
  }

  public int GetCharaId( int id ) {
    // Only the first id of the entry is returned.
    return shopInfo[id].getCharaId[0];
  }

  public int GetCharaId1() {
    return shopInfo[1].getCharaId[0];
  }

  public int GetCharaId2() {
    return shopInfo[2].getCharaId[0];
  }

  //PickUp1のキャラクターを持っているかどうかを判定
  public bool GetIsBuyPickupChara1() {
    // Only CHARA entries with a non-empty id list are checked, and the isBuy of the first whose
    // first id equals the pickup id is returned. The -1 and -2 costume checks sit inside the loop,
    // so they answer only once such an entry is reached; for example, pickup -1 and a first CHARA
    // entry holding 4 returns costume 0's state. With no CHARA entry the result is false.
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      if ( shopInfo[i].getCharaId.Length > 0
        && shopInfo[i].goodsType == GOODS_TYPE.CHARA ) {
        if ( shopInfo[i].getCharaId[0] == pickupId[ nowPickUpIndex1 ]) {
          return shopInfo[i].isBuy;
        }
        if ( pickupId[ nowPickUpIndex1 ] == -1 ) {
          return ScriptManager.charaManagerScript.GetIsBuyCostume(0);
        }
        if ( pickupId[ nowPickUpIndex1 ] == -2 ) {
          return ScriptManager.charaManagerScript.GetIsBuyCostume(6);
        }
      }
    }
    return false;
  }

  //PickUp2のキャラクターを持っているかどうかを判定
  public bool GetIsBuyPickupChara2() {
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      if ( shopInfo[i].getCharaId.Length > 0
        && shopInfo[i].goodsType == GOODS_TYPE.CHARA ) {
        if ( shopInfo[i].getCharaId[0] == pickupId[nowPickUpIndex2] ) {
          return shopInfo[i].isBuy;
        }
        if ( pickupId[nowPickUpIndex2] == -1 ) {
          return ScriptManager.charaManagerScript.GetIsBuyCostume(0);
        }
        if ( pickupId[nowPickUpIndex2] == -2 ) {
          return ScriptManager.charaManagerScript.GetIsBuyCostume(6);
        }
      }
    }
    return false;
  }

  //キャラクターのセットを持っているかどうかを判定
  public bool GetIsBuyCharaSet( int setId ) {
    // Returns false at the first item not owned, and true when every item is owned or the list is
    // empty. A negative id other than -1 or -2 leaves the previous result in place.
    bool isBuy = true;
    for ( int i = 0; i < ScriptManager.charaManagerScript.GetCharaMax(); i++ ) {
      for ( int j = 0; j < shopInfo[setId].getCharaId.Length; j++ ) {
        if ( shopInfo[setId].getCharaId[j] >= 0 ) {
          isBuy = ScriptManager.charaManagerScript.GetIsBuy( shopInfo[setId].getCharaId[j] );
        }
        else if ( shopInfo[setId].getCharaId.Length > 0 ) {
          if ( shopInfo[setId].getCharaId[j] == -1 ) {
            isBuy = ScriptManager.charaManagerScript.GetIsBuyCostume( 0 );
          }
          if ( shopInfo[setId].getCharaId[j] == -2 ) {
            isBuy = ScriptManager.charaManagerScript.GetIsBuyCostume( 6 );
          }
        }
        if ( isBuy == false ) {
          return isBuy;
        }
      }
    }
    return isBuy;
  }

  //PickUp1の番号を取得
  public int GetNowPickUpIndex1() {
    return nowPickUpIndex1;
  }

  //PickUp2の番号を取得
  public int GetNowPickUpIndex2() {
    return nowPickUpIndex2;
  }

  //セーブ関数
  public void Save() {
    for ( int i = 0; i < shopInfo.Length; i++ ) {
      // Only entries 1 and 2 store a character id, since only they change daily. isBuy is stored
      // as bool.ToString text, which Load reads back with bool.Parse.
      if ( i == 1 || i == 2 ) {
        PlayerPrefs.SetInt( "ShopInfoGetCharaId" + i, shopInfo[i].getCharaId[0] );
      }
      PlayerPrefs.SetString( "ShopInfoIsBuy" + i, shopInfo[i].isBuy.ToString() );
    }
    // Storing the indices lets Load restore the same pickups without drawing new ones.
    PlayerPrefs.SetInt( "nowPickUpIndex1", nowPickUpIndex1 );
    PlayerPrefs.SetInt( "nowPickUpIndex2", nowPickUpIndex2 );
  }

  //ロード関数
  public void Load() {
    //セーブデータがあるかどうか
    if ( PlayerPrefs.HasKey( "ShopDay" ) ) {
      //PickupのIndex番号がセーブされていたらショップ変更処理を飛ばす
      if ( PlayerPrefs.HasKey( "nowPickUpIndex1" ) ) {
        // Sprite and name are not saved; they are rebuilt from the restored indices. If ShopDay
        // exists without these keys, the Inspector values are kept.
        nowPickUpIndex1 = PlayerPrefs.GetInt( "nowPickUpIndex1" );
        nowPickUpIndex2 = PlayerPrefs.GetInt( "nowPickUpIndex2" );
        shopInfo[1].sprite = pickupCharaSprite[ nowPickUpIndex1 ];
        shopInfo[2].sprite = pickupCharaSprite[ nowPickUpIndex2 ];
        shopInfo[1].goodsName = pickupCharaGoodsName[ nowPickUpIndex1 ];
        shopInfo[2].goodsName = pickupCharaGoodsName[ nowPickUpIndex2 ];

        for ( int i = 0; i < shopInfo.Length; i++ ) {
          if ( i == 1 || i == 2 ) {
            shopInfo[i].getCharaId[0] = PlayerPrefs.GetInt( "ShopInfoGetCharaId" + i );
          }
          // When a key is missing, the entry's current isBuy is kept as the default.
          shopInfo[i].isBuy = bool.Parse( PlayerPrefs.GetString( "ShopInfoIsBuy" + i, shopInfo[i].isBuy.ToString() ) );
        }
      }
    }
    else {
      // With no ShopDay key, pickups are drawn and today is stored, so Update does not redraw them
      // again on this day.
      ChangePickUp();
      //セーブ
      PlayerPrefs.SetInt( "ShopDay", System.DateTime.Now.Date.Subtract( System.DateTime.MinValue ).Days );
    }
  }
}
