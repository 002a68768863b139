/*
 * Base class for list variants driven by a MessageList, reached through Parent. The default chgTab
 * empties the parent's messageList and records the selected tab, so Parent must be set before any
 * tab change.
 */
using UnityEngine;

public class List
{
  MessageList p;

  public MessageList Parent {
    get {
      return p;
    }
    set {
      p = value;
    }
  }

  /*
    起動時に呼ばれます
   */
  public virtual void start() {
  }

  /*
    タブ切替時に呼ばれます
   */
  public virtual void chgTab(int _tab) {
    p.messageList.Clear();
    p.select_tab = _tab;
  }

  /*
    描画時に呼ばれます
  */
  public virtual void drawGui() {
  }

  /*
   FixedUpdateと同じ
   */
  public virtual void fixedUpdate() {
  }

  public float BaseScaleX {
    get {
      return Screen.width / 720.0f;
    }
  }

  public float BaseScaleY {
    get {
      return Screen.height / 1280.0f;
    }
  }

  /// <summary>
  /// Scales a size laid out for a 720-pixel-wide screen. For example, 100 on a 1080-wide screen
  /// with _add 1 gives 150.
  /// </summary>
  public int SetViewScale(int _size, float _add = 1) {
    return (int)(_size * BaseScaleX * _add);
  }
}
