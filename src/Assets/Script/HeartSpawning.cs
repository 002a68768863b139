/*
 * Spawns heart objects on a per-frame countdown. Each Update decrements wait_time, unless the
 * icon's MenuBtn reports its menu open. When wait_time drops below zero, a heart is cloned if
 * fewer than HEART_MAX objects tagged "Enemy" exist. The level taken from ShootHearts.level_point
 * then picks the next wait range, and during the shoot's special time the wait is capped at 10
 * frames. Start must run first to cache m_shoot.
 */
using UnityEngine;
using System.Collections;

public class HeartSpawning : MonoBehaviour {
  public GameObject heart;
  public GameObject icon;
  public GameObject shoot;
  private ShootHearts m_shoot;
  public GameObject[] points;
  private int pointsLength;
  private int wait_time;
  public int getLevel() {
    return level;
  }
  /// <summary>
  /// Only the upper bound is clamped, to 2. Launch overwrites level each time its countdown runs
  /// out.
  /// </summary>
  public void setLevel(int _lv) {
    if (_lv > 2) {
      _lv = 2;
    }
    level = _lv;
  }
  private int level;
  private int HEART_MAX = 30;

  public int[] rush = new int[3];
  public void Start() {
    wait_time = Random.Range(50, 150);
    shoot = GameObject.Find("Shoot");
    m_shoot = shoot.GetComponent<ShootHearts>();
    pointsLength = points.Length;
  }
  public void Update() {

    if (icon) {
      MenuBtn menu = icon.GetComponent<MenuBtn>();
      if (menu.MenuFlg) {
        return;
      }
    }
    Launch();

  }
  private IEnumerable wait(float wait_time) {
    yield return new WaitForSeconds(wait_time);
  }
  void Launch() {
    wait_time -= 1;
    if (m_shoot.CheckSpTime()) {
      if (wait_time > 10) {
        wait_time = 10;
      }
    }
    if (wait_time < 0) {
      // オブジェにTagがつけられたゲームオブジェを配列に入れる
      GameObject[] enemys = GameObject.FindGameObjectsWithTag ("Enemy");
      if (enemys.Length < HEART_MAX) {
        GameObject point = points [(Random.Range (0, pointsLength))];
        // x is random in [-1, 1] and y is 10. z is -4, or -2 in special time. The chosen point
        // object is moved there and then used as the spawn pose.
        Vector3 ran = new Vector3(Random.Range(-1.0f, 1.0f) ,10, -4);
        if (m_shoot.CheckSpTime()) {
          ran.z = -2;
        }
        Quaternion r = new Quaternion (0.0f, 180,0.0f,1.0f);
        point.transform.position = ran;
        point.transform.rotation = r;
        
        GameObject newHeart = (GameObject)Instantiate(heart,point.transform.position,point.transform.rotation);
        newHeart.SetActive (true);
      }
      // For example, level_point 700 gives level 1, so the next wait is 10 to 49 frames. 1200
      // gives level 2. The integer Random.Range excludes its upper bound.
      level = m_shoot.level_point / 500;
      if (level > 2) {
        level = 2;
      }
      
      if (level == 0) {
        wait_time = Random.Range(100, 200);
      } else if (level == 1) {
        wait_time = Random.Range(10, 50);
      } else if (level == 2) {
        wait_time = Random.Range(2, 20);
      }
    }
  }
}
