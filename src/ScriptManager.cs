/*
 * Gives global static access to the scene's singleton-like components, such as managers, camera
 * movement, shop and purchasing. Each property looks up a GameObject by its exact name on first
 * use, takes the named component from it and keeps it in a public static field. Later calls return
 * the cached reference without searching again. Every cached field is refilled on the next read
 * once it compares equal to null. Under Unity's overloaded equality, that includes a component
 * that has been destroyed, for example when a scene is unloaded.
 */
using UnityEngine;

public class ScriptManager : MonoBehaviour {

	/// <summary>
	/// The cache fields are public, so other code can set or clear them directly. A non-null value
	/// placed here is returned as is by the matching property, with no name lookup.
	/// </summary>
	public static CharaManager charaManagerScriptChache;
	public static EnemyManager enemyManagerScriptChache;
	/// <summary>
	/// The explicit null gives the same value as the default the other fields get, so this field
	/// starts out like the rest.
	/// </summary>
	public static GameManager gameManagerScriptChache = null;
	public static SkillManager skillManagerScriptChache;
	public static MissionManager missionManagerScriptChache;
	public static PresentManager presentManagerScriptChache;
	public static LogManager logManagerScriptChache;
	public static SpecialAttackManager specialAttackManagerScriptChache;
	public static SoundManager soundManagerScriptChache;
	public static RandomEntry randomEntryScriptChache;
	public static TimeManager timeManagerScriptChache;
	public static CameraMove cameraMoveScriptChache;
	public static IconManager iconManagerScriptChache;
	public static AdManager adManagerScriptChache;
	public static GetMoneyButton getMoneyButtonScriptChache;
	public static ShopManager shopManagerScriptChache;
	public static Purchaser purchaserScriptChache;


	//ゲームマネージャー
	public static GameManager gameManagerScript{
		get{
			// Because Unity overloads ==, this check also passes for a destroyed component. A
			// stale reference left from an unloaded scene therefore triggers a fresh lookup
			// instead of being returned.
			if(gameManagerScriptChache == null){
				// GameObject.Find searches only active objects by exact name. The lookup depends
				// on the scene object being named "GameManager" and being active when the property
				// is first read.
				gameManagerScriptChache = GameObject.Find("GameManager").GetComponent<GameManager>();
				if(gameManagerScriptChache == null){
					Debug.Log("GameManagerが見つかりません。");
					// Debug.Break only pauses the editor and does not stop this call. The getter
					// still goes on to return the null reference, and the cache stays empty, so
					// the next read searches again.
					Debug.Break();
				}
			}
			return gameManagerScriptChache;
		}
	}

	//キャラクターマネージャー
	public static CharaManager charaManagerScript{
		get{
			if(charaManagerScriptChache == null){
				// Same lazy lookup as the game manager. The object name passed to Find must match
				// the scene object exactly, including case.
				charaManagerScriptChache = GameObject.Find("CharaManager").GetComponent<CharaManager>();
				if(charaManagerScriptChache == null){
					Debug.Log("CharaManagerが見つかりません。");
					Debug.Break();
				}
			}
			return charaManagerScriptChache;
		}
	}

	//敵マネージャー
	public static EnemyManager enemyManagerScript{
		get{
			if(enemyManagerScriptChache == null){
				enemyManagerScriptChache = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
				if (enemyManagerScriptChache == null) {
					Debug.Log ("EnemyManagerが見つかりません。");
					Debug.Break();
				}
			}
			return enemyManagerScriptChache;
		}
	}

	//スキルマネージャー
	public static SkillManager skillManagerScript{
		get{
			if(skillManagerScriptChache == null){
				skillManagerScriptChache = GameObject.Find("SkillManager").GetComponent<SkillManager>();
				if (skillManagerScriptChache == null) {
					Debug.Log ("SkillManagerが見つかりません。");
					Debug.Break();
				}
			}
			return skillManagerScriptChache;
		}
	}

	//ミッションマネージャー
	public static MissionManager missionManagerScript{
		get{
			if(missionManagerScriptChache == null){
				missionManagerScriptChache = GameObject.Find("MissionManager").GetComponent<MissionManager>();
				if (missionManagerScriptChache == null) {
					Debug.Log ("MissionManagerが見つかりません。");
					Debug.Break();
				}
			}
			return missionManagerScriptChache;
		}
	}

	//プレゼントマネージャー
	public static PresentManager presentManagerScript{
		get{
			if(presentManagerScriptChache == null){
				presentManagerScriptChache = GameObject.Find("PresentManager").GetComponent<PresentManager>();
				if (presentManagerScriptChache == null) {
					Debug.Log ("PresentManagerが見つかりません。");
					Debug.Break();
				}
			}
			return presentManagerScriptChache;
		}
	}

	//ログマネージャー
	public static LogManager logManagerScript{
		get{
			if(logManagerScriptChache == null){
				// A first read in a frame where the object has not been created or activated yet
				// gets no cached value. Such a read is retried on each later access until a
				// component is found.
				logManagerScriptChache = GameObject.Find("LogManager").GetComponent<LogManager>();
				if(logManagerScriptChache == null){
					Debug.Log("LogManagerが見つかりません。");
					Debug.Break();
				}
			}
			return logManagerScriptChache;
		}
	}

	//特殊攻撃マネージャー
	public static SpecialAttackManager specialAttackManagerScript{
		get{
			if(specialAttackManagerScriptChache == null){
				specialAttackManagerScriptChache = GameObject.Find("SpecialAttackManager").GetComponent<SpecialAttackManager>();
				if(specialAttackManagerScriptChache == null){
					Debug.Log("SpecialAttackManagerが見つかりません。");
					Debug.Break();
				}
			}
			return specialAttackManagerScriptChache;
		}
	}

	//サウンドマネージャー
	public static SoundManager soundManagerScript{
		get{
			if(soundManagerScriptChache == null){
				soundManagerScriptChache = GameObject.Find("SoundManager").GetComponent<SoundManager>();
				if(soundManagerScriptChache == null){
					Debug.Log("SoundManagerが見つかりません。");
					Debug.Break();
				}
			}
			return soundManagerScriptChache;
		}
	}

	//ランダムエントリー
	public static RandomEntry randomEntryScript{
		get{
			if(randomEntryScriptChache == null){
				// The object name matches the type name here, as it does for most of these
				// properties.
				randomEntryScriptChache = GameObject.Find("RandomEntry").GetComponent<RandomEntry>();
				if(randomEntryScriptChache == null){
					Debug.Log("RandomEntryが見つかりません。");
					Debug.Break();
				}
			}
			return randomEntryScriptChache;
		}
	}

	//タイムマネージャー
	public static TimeManager timeManagerScript{
		get{
			if(timeManagerScriptChache == null){
				timeManagerScriptChache = GameObject.Find("TimeManager").GetComponent<TimeManager>();
				if(timeManagerScriptChache == null){
					Debug.Log("TimeManagerが見つかりません。");
					Debug.Break();
				}
			}
			return timeManagerScriptChache;
		}
	}

	//カメラ動き
	public static CameraMove cameraMoveScript{
		get{
			if(cameraMoveScriptChache == null){
				// Unlike most properties, the object name differs from the component type.
				// CameraMove must be attached to the object named "Main Camera", so renaming the
				// camera breaks this lookup.
				cameraMoveScriptChache = GameObject.Find("Main Camera").GetComponent<CameraMove>();
				if(cameraMoveScriptChache == null){
					Debug.Log("CameraMoveが見つかりません。");
					Debug.Break();
				}
			}
			return cameraMoveScriptChache;
		}
	}

	//アイコンマネージャー
	public static IconManager iconManagerScript{
		get{
			if(iconManagerScriptChache == null){
				iconManagerScriptChache = GameObject.Find("IconManager").GetComponent<IconManager>();
				if(iconManagerScriptChache == null){
					Debug.Log("IconManagerが見つかりません。");
					Debug.Break();
				}
			}
			return iconManagerScriptChache;
		}
	}

	//広告マネージャー
	public static AdManager adManagerScript{
		get{
			if(adManagerScriptChache == null){
				// A successful result stays cached across calls for as long as the component is
				// alive. After that, the next read looks it up by name again.
				adManagerScriptChache = GameObject.Find("AdManager").GetComponent<AdManager>();
				if(adManagerScriptChache == null){
					Debug.Log("AdManagerが見つかりません。");
					Debug.Break();
				}
			}
			return adManagerScriptChache;
		}
	}

	//無料でお金をもらう
	public static GetMoneyButton getMoneyScript{
		get{
			if(getMoneyButtonScriptChache == null){
				// The object name here is "GetMoneyButton", the same as the component type.
				getMoneyButtonScriptChache = GameObject.Find("GetMoneyButton").GetComponent<GetMoneyButton>();
				if(getMoneyButtonScriptChache == null){
					Debug.Log("GetMoneyButtonが見つかりません。");
					Debug.Break();
				}
			}
			return getMoneyButtonScriptChache;
		}
	}

	//お店表示
	public static ShopManager shopManagerScript{
		get{
			if(shopManagerScriptChache == null){
				shopManagerScriptChache = GameObject.Find("ShopManager").GetComponent<ShopManager>();
				if(shopManagerScriptChache == null){
					Debug.Log("ShopManagerが見つかりません。");
					Debug.Break();
				}
			}
			return shopManagerScriptChache;
		}
	}

	//アイテム購入
	public static Purchaser purchaserScript{
		get{
			if(purchaserScriptChache == null){
				// The Purchaser component is looked up on an object named "IAPManager", not
				// "Purchaser". That scene object must carry this component.
				purchaserScriptChache = GameObject.Find("IAPManager").GetComponent<Purchaser>();
				if(purchaserScriptChache == null){
					// The log text uses the lowercase "purchaser", unlike the type-name messages
					// in the other properties.
					Debug.Log("purchaserが見つかりません。");
					Debug.Break();
				}
			}
			return purchaserScriptChache;
		}
	}
}
