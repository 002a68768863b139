/*
 * Fills the award list of the parent MessageList. start sets the tab labels and textures, then
 * chgTab builds entries from Common.Awards whose category equals the tab. Within a run of one
 * type, entries show their names while checkAward passes. The first failing entry shows its
 * condition text, and later ones show "?????" until the type changes. Opened and total counts go
 * to list_open_num and list_all_num.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
  public class ListAward : List
  {
    public ListAward()
    {
    }

    public override void start()
    {
      Parent.ToolbarStrings = new string[] {"normal", "tech", "special"};
      Parent.lbg = (Texture)Resources.Load("List/bg_tile_grade");
      Parent.custom2.label.normal.background = (Texture2D)Resources.Load("List/top_award");
      Parent.icon_tex[0] =  (Texture2D)Resources.Load("List/menu_award_off");
      Parent.icon_tex[1] =  (Texture2D)Resources.Load("List/bottun_grade_on");
      
      Common.Awards.Clear();
      chgTab(0);
    }

    // 表示条件を満たしているかチェック
    private bool checkAward(Common.Award awa) {
      // type selects which save counter is compared with value: 0 is login count, 1 is ALLKP, and
      // 2 to 4 are RushC, RushB and RushA. Any other type never passes.
      switch (awa.type) {
      case 0:
        if (SaveData.LoginCount >= awa.value) {
          return true;
        }
        break;
      case 1:
        if (SaveData.ALLKP >= awa.value) {
          return true;
        }
        break;
      case 2:
        if (SaveData.RushC >= awa.value) {
          return true;
        }
        break;
      case 3:
        if (SaveData.RushB >= awa.value) {
          return true;
        }
        break;
      case 4:
        if (SaveData.RushA >= awa.value) {
          return true;
        }
        break;
      default:
        break;
      }
      return false;
    }

    public override void chgTab(int _tab) {
      base.chgTab(_tab);
      // リスト作成
      int id = 0;
      Parent.messageList.Clear();
      Parent.list_open_num = 0;
      bool locked = false;
      uint prevType = 0;
      foreach(Common.Award awa in Common.Awards) {
        if (_tab == awa.category) {
          ListData data = new ListData();
          // typeの変わり目を考慮
          if (prevType != awa.type) {
            locked = false;
          }
          if (locked) {
            data.name = "?????";
          } else if (checkAward(awa)) {
            // 解放済み
            data.name = awa.name;
            data.un_use = false;
            // icon_index 1 is the "on" texture loaded in start, and price 1 here versus 0 below
            // separates opened from unopened entries.
            data.icon_index = 1;
            data.price = 1;
            Parent.list_open_num ++;
          } else {
            // 未解放
            data.name = awa.conf;
            data.price = 0;
            data.icon_index = 0;
            locked = true;
          }
          prevType = awa.type;
          data.id = awa.id;
          Parent.messageList.Add(data);
          id ++;
        }
      }
      // Counts every entry in the tab, locked ones included.
      Parent.list_all_num = id;
    }
  }
}
