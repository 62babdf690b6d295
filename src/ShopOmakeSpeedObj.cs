using UnityEngine;

/// <summary>
/// Registers its GameObject with ExecManager and reports when the 50% speed boost ends.
/// </summary>
public class ShopOmakeSpeedObj : MonoBehaviour {
  public ExecManager execManagerScript;

  // Start is called before the first frame update
  void Start () {
    //ExecManagerにタイムオーバーページか確認させる
    execManagerScript.SetExecObject( gameObject );
  }

  //なんだかんだでいる
  void Exec () {

  }

  public void ExecFromLoad() {
    ScriptManager.logManagerScript.CreateInformation( "50%速度UPの効果がきれました", LogManager.LOG_COLOR.BLUE );
  }

  // Update is called once per frame
  void Update() {

  }
}
